/*
 * Sets or clears the trigger flag on the SphereCollider of every object in _object.
 */
using UnityEngine;

public class ActiveOrNotControl : MonoBehaviour {
	
	public GameObject[] _object;
	
	public void SwitchActive(bool boo){
		for(int i=0; i<_object.Length; i++){
			_object[i].GetComponent<SphereCollider>().isTrigger = boo;
		}
	}
}
