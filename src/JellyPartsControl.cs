/*
 * When a trigger meets an object named Floor, asks the JellyEffect on the Water object to start
 * its bounce.
 */
using UnityEngine;

public class JellyPartsControl : MonoBehaviour {

JellyEffect _effect;

	// Use this for initialization
	void Start () {
		_effect = GameObject.Find("Water").GetComponent<JellyEffect>();
	}
	
	

	void OnTriggerEnter(Collider _collision) {
		if(_collision.gameObject.name == "Floor")	{
			_effect.StartJellyEffect(gameObject);
		}
	}
}
