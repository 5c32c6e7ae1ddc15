/*
 * Shows or hides the bottom, right and left dead-zone objects, each one following its own flag.
 */
using UnityEngine;

public class LevelBoundary : MonoBehaviour {

public GameObject bottomDead;
public GameObject rightDead;
public GameObject leftDead;

	public void TurnOnOffDeadZone(bool _bottom, bool _right, bool _left)	{
		
		bottomDead.active = _bottom;
		rightDead.active = _right;
		leftDead.active = _left;
		
	
	}
}
