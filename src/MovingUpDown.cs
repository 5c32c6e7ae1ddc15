/*
 * Moves the object down along world y at 4 units per second every frame, with no stop.
 */
using UnityEngine;

public class MovingUpDown : MonoBehaviour {
	private Transform myTransform;
	
	void  Start (){
		myTransform = transform;
	}
	
	void  Update (){
		myTransform.Translate(Vector3.down * Time.deltaTime * 4.0f, Space.World);
	}
}
