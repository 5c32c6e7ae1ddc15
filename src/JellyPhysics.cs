/*
 * SwitchPhysics makes this rigidbody and every rigidbody in parts kinematic, so physics no longer
 * moves them.
 */
using UnityEngine;

public class JellyPhysics : MonoBehaviour {
	
	public GameObject[] parts;
	
	// Use this for initialization
	void Start () {
	}	
	
	
	public void SwitchPhysics()	{
		Debug.Log("fff");
		
		rigidbody.isKinematic = true;
		for(int i = 0; i < parts.Length; i++)	{
			parts[i].rigidbody.isKinematic = true;
		}
	}

}
