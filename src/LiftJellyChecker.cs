/*
 * While a collider on layers 18 to 21 that is not tagged merge stays in this trigger, its parent
 * object becomes the jello of this object's MineCartControl.
 */
using UnityEngine;

public class LiftJellyChecker : MonoBehaviour {

	// Use this for initialization
	private void Start () {
		mcr = GetComponent<MineCartControl>();
	}
	
	private MineCartControl mcr;
	
	private void OnTriggerStay(Collider _collider) {
		if(_collider.gameObject.layer >= 18 && _collider.gameObject.layer <= 21 && _collider.gameObject.tag != "merge") {
			mcr.jello = _collider.gameObject.transform.parent.gameObject;
		}
	}
}
