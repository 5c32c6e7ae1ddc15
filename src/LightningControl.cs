/*
 * Moves the object each frame along _direction at 150 units per second in world space. It removes
 * itself once x leaves -40 to 40 or y passes 30, or when it touches "ground". Touching a "potan"
 * calls that object's PlayPopForDestroy.
 */
using UnityEngine;

public class LightningControl : MonoBehaviour {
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
		}else if(_collider.gameObject.tag == "ground") {
			Destroy(gameObject);
		}
	}
	
	public Vector3  _direction;
	
	private Transform myTransform;
	private float _speed = 150;
}
