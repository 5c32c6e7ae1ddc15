/*
 * On contact with a "merge" object while GameInfo.canCombine holds, clears the flag so only one
 * merge starts and passes both parents to JellyControl.Merge, this one first.
 */
using UnityEngine;

public class MergeTriggerControl : MonoBehaviour {
	void  OnTriggerEnter ( Collider _collider  ){
		if(_collider.gameObject.tag == "merge" && GameInfo.canCombine){
			GameInfo.canCombine = false;
			JellyControl _jelly_ = GameObject.Find("JellyControl").GetComponent<JellyControl>();
			_jelly_.Merge(this.gameObject.transform.parent.gameObject, _collider.gameObject.transform.parent.gameObject);
		}
	}
}
