/*
 * Resets world rotation to (0, 180, 0) every frame, whatever the parent's rotation.
 */
using UnityEngine;

public class FerrisSubControl : MonoBehaviour
{		
	private Transform myTransform;
	
	void Start () 
	{
		myTransform = transform;
	}
		
	void Update () 
	{	
		myTransform.eulerAngles = new Vector3(0, 180, 0);
	}
}
