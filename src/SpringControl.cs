/*
 * When a collider enters the trigger, plays clip 3, shows the _short texture and gives the body an
 * instant velocity change along _direction, then restores _long. checkOne blocks further triggers
 * until the coroutine ends, 0.55 seconds after a push. A cart only gets the texture flip for 0.05
 * seconds and is not pushed.
 */
using UnityEngine;
using System.Collections;

public class SpringControl : MonoBehaviour {

	public Texture2D _long;
	public Texture2D _short;
	
	public enum SpringDirection{
		Up,
		Down,
		Left,
		Right,
		Custom
	}
	
	public SpringDirection _direction;
	public Vector3 customDir;
	public float _power = 100.0f;
	float savePower;
	bool checkOne = true;
	AudioControl _audio;
	
	void Awake(){
		savePower = _power;
		_audio = GameObject.Find("_GameEngine").GetComponent <AudioControl>();
	}
	
	void OnTriggerEnter(Collider _collider){
		if(checkOne && _collider.gameObject.tag == "potan"){
			checkOne = false;
			StartCoroutine(SpringTiming(_collider.gameObject, false));
		}else if(checkOne && (_collider.gameObject.layer >= 18 && _collider.gameObject.layer <= 21) && _collider.gameObject.tag != "merge"){
			checkOne = false;
			StartCoroutine(SpringTiming(_collider.gameObject.transform.parent.gameObject, true));
		}else if(checkOne && _collider.gameObject.name == "Bubble(Clone)"){
			checkOne = false;
			StartCoroutine(SpringTiming(_collider.gameObject, false));
		}else if(checkOne && _collider.gameObject.name == "CartCollider"){
			checkOne = false;
			StartCoroutine(SpringCartTiming(_collider.gameObject.transform.parent.gameObject));
		}
	}
	
	IEnumerator SpringCartTiming(GameObject obj){
		_audio.PlayAudio(3);
		renderer.material.mainTexture = _short;
		yield return new WaitForSeconds(0.05f);
		renderer.material.mainTexture = _long;
		checkOne = true;
	}
	
	IEnumerator SpringTiming(GameObject obj, bool boo){
		_audio.PlayAudio(3);
		renderer.material.mainTexture = _short;
		if(boo){
			// The boost lasts until the restore 0.05 seconds later, which returns to the value
			// saved in Awake: 100 becomes 1500, then 100 again.
			_power *= 15.0f;
		}
		if(_direction == SpringDirection.Up){
			obj.rigidbody.AddForce(Vector3.up * _power, ForceMode.VelocityChange);
		}else if(_direction == SpringDirection.Down){
			obj.rigidbody.AddForce(Vector3.down * _power, ForceMode.VelocityChange);
		}else if(_direction == SpringDirection.Left){
			obj.rigidbody.AddForce(Vector3.left * _power, ForceMode.VelocityChange);
		}else if(_direction == SpringDirection.Right){
			obj.rigidbody.AddForce(Vector3.right * _power, ForceMode.VelocityChange);
		}else if(_direction == SpringDirection.Custom){
			// customDir is used as given, so its length scales the push.
			obj.rigidbody.AddForce(customDir * _power, ForceMode.VelocityChange);
		}
		yield return new WaitForSeconds (0.05f);
		_power = savePower;
		renderer.material.mainTexture = _long;
		yield return new WaitForSeconds(0.5f);
		checkOne = true;
	}
}
