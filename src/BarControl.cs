/*
 * While an object on layers 8 to 17 stays in this trigger, its sphere collider becomes a trigger
 * and it is pushed away from this object every physics step. Leaving the trigger turns the
 * collider back to solid.
 */
using UnityEngine;

public class BarControl : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnTriggerStay(Collider _collider){
		if(_collider.gameObject.layer>=8 && _collider.gameObject.layer<=17){
			Vector3 dir =  _collider.transform.position-transform.position;
			_collider.gameObject.GetComponent<SphereCollider>().isTrigger=true;
			// dir is not normalised, so objects farther from the centre get a bigger push.
			_collider.rigidbody.AddForce(dir*2,ForceMode.Impulse);
		}
	}
	
	void OnTriggerExit(Collider _collider){
		if(_collider.gameObject.layer>=8 && _collider.gameObject.layer<=17){
			_collider.gameObject.GetComponent<SphereCollider>().isTrigger=false;
		}
	}
}
