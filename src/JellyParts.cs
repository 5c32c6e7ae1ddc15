/*
 * Logs a message on every collision enter and every contact frame, and logs again when the other
 * object is named Floor.
 */
using UnityEngine;

public class JellyParts : MonoBehaviour {


	void Start () {
	
	}
	
	void Update () {
	
	}

	void OnCollisionEnter (Collision _collision) {
		Debug.Log("floor");
	
		if(_collision.gameObject.name == "Floor")	{
			Debug.Log("floor");
		}
		
		
	}

	void OnCollisionStay (Collision _collision) {
		Debug.Log("floor");
		
		if(_collision.gameObject.name == "Floor")	{
			Debug.Log("floor");
		}
	}
	
}
