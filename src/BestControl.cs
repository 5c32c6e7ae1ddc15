/*
 * Shows briefly and removes itself: after 1.5 seconds iTween fades it to zero alpha over 0.5
 * seconds, then it is destroyed.
 */
using UnityEngine;
using System.Collections;

public class BestControl : MonoBehaviour {

	void Start () {
		StartCoroutine(Disappear());
	}
	
	IEnumerator Disappear() {
		yield return new WaitForSeconds(1.5f);
		
		iTween.FadeTo(this.gameObject, iTween.Hash("alpha", 0, "time", 0.5f));
		
		yield return new WaitForSeconds(0.5f);
		
		Destroy(this.gameObject);
	}
}
