/*
 * Explodes a bomb once, on contact with a potan-tagged object or with an object on layers 18 to 21
 * that is not tagged merge. ExplodeTiming plays the spark animation and waits until it stops. It
 * then spawns smoke and gives every rigidbody within radius an impulse explosion force, larger for
 * potan objects, before destroying the bomb.
 */
using UnityEngine;
using System.Collections;

public class BombControl : MonoBehaviour {

	public float		radius = 15;
	public float		powerJelly = 200;
	public float		powerPotan = 2000;
	
	public GameObject	smoke;	
	public GameObject	spark;
	
	private Transform	myTransform;
	
	public float		upward;
	
	private PackedSprite	ps;
	private AudioControl	_audio;
	
	private bool	canFire = true;
	
	void Start() {
		myTransform = this.transform;
		
		ps = spark.GetComponent<PackedSprite>();
		_audio = GameObject.Find("_GameEngine").GetComponent<AudioControl>();
	}


	void OnCollisionEnter(Collision _collision) {
		// canFire is cleared on the first qualifying hit, so contacts during the spark animation
		// start no second explosion.
		if(_collision.gameObject.tag == "potan" && canFire) {
			StartCoroutine(ExplodeTiming());
			canFire = false;
		} else if(canFire && _collision.gameObject.layer>=18 && _collision.gameObject.layer<=21 && _collision.gameObject.tag!="merge") {
			canFire = false;
			StartCoroutine(ExplodeTiming());
		}
	}
	
	IEnumerator ExplodeTiming() {
		_audio.PlayAudio(22);
		ps.PlayAnim(0);
		
		while(ps.IsAnimating()) {
			yield return true;
		}
		
		Vector3 explosionPos = myTransform.position;
		
		(Instantiate(smoke) as GameObject).transform.position = explosionPos;
		
		Collider[] colliders = Physics.OverlapSphere(explosionPos, radius);
		
		foreach(Collider hit in colliders) {
			if(hit.rigidbody) {
				_audio.PlayAudio(23);
				if(hit.tag == "potan") {
					hit.rigidbody.AddExplosionForce(powerPotan, explosionPos, radius, upward, ForceMode.Impulse);
				} else {
					hit.rigidbody.AddExplosionForce(powerJelly, explosionPos, radius, upward, ForceMode.Impulse);					
				}
			}
		}	
		Destroy(this.gameObject);
	}
}
