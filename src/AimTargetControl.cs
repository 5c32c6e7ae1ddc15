/*
 * On each left click, moves this object to the world point under the mouse but keeps its z;
 * ResetPosition returns it to where it stood in Awake.
 */
using UnityEngine;

public class AimTargetControl : MonoBehaviour {
	
	private Transform myTransform;
	
	private Vector3 originalPosition;
	
	private Vector3 pos;
	
	void Awake () {
		myTransform = transform;
		originalPosition = myTransform.position;
	}
	
	void Update () {
		if(Input.GetKeyDown (KeyCode.Mouse0))
		{
			pos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			myTransform.position = new Vector3(pos.x,pos.y,myTransform.position.z);
		}
	}
	
	public void ResetPosition()
	{
		transform.position = originalPosition;
	}
}
