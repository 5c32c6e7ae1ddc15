/*
 * Sets a "potan" body's mass to tagetMass on entering this trigger and to originalMass on leaving,
 * whatever it was before.
 */
using UnityEngine;

public class MassControl : MonoBehaviour {
	public float tagetMass;
	public float originalMass;
	
	void  OnTriggerEnter ( Collider _collider  ){
		if(_collider.gameObject.tag == "potan"){
			_collider.rigidbody.mass = tagetMass;
		}
	}
	
	void  OnTriggerExit ( Collider _collider  ){
		if(_collider.gameObject.tag == "potan"){
			_collider.rigidbody.mass = originalMass;
		}
	}
}
