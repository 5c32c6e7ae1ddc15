/*
 * Flies along _direction at 100 units per second in world space and removes itself once x leaves
 * -40 to 40 or y passes 30. Touching a "potan" calls its PlayPopForDestroy without removing the
 * needle.
 */
using UnityEngine;

public class MoleNeedleControl : MonoBehaviour {
	public Vector3  _direction;
	
	private Transform myTransform;
	private float _speed = 100.0f;
	
	void  Awake (){
		myTransform = transform;
	}
	
	void  Update (){
		if(myTransform.position.x > 40 || myTransform.position.x < -40 || myTransform.position.y > 30){
			Destroy(gameObject);
		}else{
			myTransform.Translate(_direction * Time.deltaTime * _speed, Space.World);
		}
	}
	
	void  OnTriggerEnter ( Collider _collider  ){
		if(_collider.gameObject.tag == "potan"){
			_collider.gameObject.GetComponent<CannonBallFace>().PlayPopForDestroy();
		}
	}
}
