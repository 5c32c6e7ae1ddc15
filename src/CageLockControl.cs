/*
 * Once the cage sets canMove, slides the lock down at 30 units per second and destroys it below y
 * -30.
 */
using UnityEngine;

public class CageLockControl : MonoBehaviour {
	private Transform	myTransform;
	
	public bool		canMove;
	
	void Start () {
		myTransform = this.transform;
	}
	
	void Update () {
		if(canMove) {
			if(myTransform.position.y < -30) {
				Destroy(this.gameObject);
			} else {
				myTransform.Translate(Vector3.down * Time.deltaTime * 30f);				
			}
		}
	}
}
