/*
 * Moves back and forth along local x between leftLimit and rightLimit, only in the play or ready
 * state. It moves speed units per frame, not scaled by deltaTime.
 */
using UnityEngine;

public class DynamicBar : MonoBehaviour
{
	public float leftLimit = -8.7f;
	public float rightLimit = 8.7f;
	private float val;
	public float speed = 0.05f;
	public enum direction
	{
		left,
		right
	}
	public direction _direction = direction.right;
	private Transform myTransform;	
	
	void Start () 
	{
		myTransform = transform;
		// The enum is compared by its name, so "left" starts with +speed and "right" with -speed.
		if(_direction.ToString() == "left")
		{
			val = speed;
		}
		else
		{
			val = speed*-1;
		}
	}
	
	void Update () 
	{
		if(GameInfo.gameState == GameInfo.GameStates.play || GameInfo.gameState == GameInfo.GameStates.ready)
		{
			// Between the limits val keeps its last sign. Beyond a limit it is set again on every
			// frame until the object moves back inside.
			if(myTransform.localPosition.x >= rightLimit)
			{
				val = speed;	
			}
			else if(myTransform.localPosition.x <= leftLimit)
			{
				val = speed*-1;
			}
			myTransform.Translate(new Vector3(val, 0, 0));
		}
	}
}
