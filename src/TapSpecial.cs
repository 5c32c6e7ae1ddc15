/*
 * Shows tap hints in order. tap1 appears at start; once it is gone or jelly1 has been destroyed,
 * tap2 is spawned one second later if jelly0 still exists.
 */
using UnityEngine;
using System.Collections;

public class TapSpecial : MonoBehaviour {
	public GameObject jelly0;
	public GameObject jelly1;
	
	public GameObject tap1;
	public GameObject tap2;
	
	private GameObject instantiateTap1;
	private bool check0 = true;
	
	// Use this for initialization
	void Start () {
		instantiateTap1 = Instantiate(tap1) as GameObject;
	}
	
	// Update is called once per frame
	void Update () {
		if(!GameInfo.isPause){
			// Destroyed objects compare equal to null in Unity, and check0 makes only the first of
			// these two triggers count.
			if(instantiateTap1 == null && check0){
				check0 = false;
				StartCoroutine(Timing());
			}
			
			if(jelly1 == null && check0){
				check0 = false;
				Destroy(instantiateTap1);
				StartCoroutine(Timing());
			}
		}
	}
	
	IEnumerator Timing(){
		yield return new WaitForSeconds(1.0f);
		if(jelly0 != null){
			Instantiate(tap2);	
		}
	}
}
