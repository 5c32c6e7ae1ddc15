/*
 * Pushes rigidbodies inside the trigger along _direction on every physics step, with an
 * acceleration scaled by tag: _power for potan, _JellyPower for jelly, and 2 for cloud.
 */
using UnityEngine;

public class WindControl : MonoBehaviour {
	public Vector3 _direction;
	public float _power=250;
	public float _JellyPower=500;
	
	void OnTriggerStay(Collider _collider){
		if(_collider.gameObject.tag=="potan"){
			_collider.rigidbody.AddForce(_direction * _power,ForceMode.Acceleration);
		}else if(_collider.gameObject.tag=="jelly"){
			_collider.rigidbody.AddForce(_direction * _JellyPower,ForceMode.Acceleration);
		}else if(_collider.gameObject.tag=="cloud"){
			_collider.rigidbody.AddForce(_direction * 2,ForceMode.Acceleration);
		}
	}
}
