/*
 * Opens a cage after five counted hits from potan-tagged objects. A hit counts only if the
 * object's name differs from the last counted one. Each counted hit shows cageTex[hitCount-1], so
 * cageTex needs five entries. The fifth hit also shows the unlock texture, disables three
 * colliders and releases the lock. Below y -30 the cage destroys itself.
 */
using UnityEngine;

public class CageControl : MonoBehaviour {
	public GameObject[]		colliders;
	public Texture2D[]		cageTex;
	
	public GameObject		_lock;
	public Texture2D		unlockTex;
	
	private int				hitCount;
	
	private Transform		myTransform;
	string					previousName = "noname";
	
	void Start() {
		myTransform = this.transform;
	}
	
	void Update () {
		if(myTransform.position.y < -30) {
			Destroy(this.gameObject);
		}
	}
	
	void OnTriggerEnter(Collider _collider) {
		if(_collider.gameObject.tag == "potan") {
			if(_collider.gameObject.name != previousName) {
				hitCount++;
				
				if(hitCount<5) {
					this.renderer.material.mainTexture = cageTex[hitCount-1];
				} else if(hitCount == 5) {
					this.renderer.material.mainTexture = cageTex[hitCount-1];
					_lock.renderer.material.mainTexture = unlockTex;
					
					colliders[0].active = false;
					colliders[1].active = false;
					colliders[2].active = false;
	
					_lock.GetComponent<CageLockControl>().canMove = true;
				} else {
				}	
				previousName = _collider.gameObject.name;
			}
		}
	}
}
