/*
 * Removes this object when a click, outside pause, hits a collider named TapToStart(Clone) within
 * 5 units of the camera ray.
 */
using UnityEngine;

public class TapToStart : MonoBehaviour {
	public GameObject bestTry;
	
	private RaycastHit myhit = new RaycastHit();
	private Ray myray = new Ray();
	
	private bool checkOne = true;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		myray = Camera.main.ScreenPointToRay(Input.mousePosition);
		
		if(Physics.Raycast(myray, out myhit, 5)){
			if(Input.GetMouseButtonDown(0) && checkOne && !GameInfo.isPause){
				if(myhit.collider.name == "TapToStart(Clone)"){
					// checkOne stops a second destroy in a later frame.
					checkOne = false;
					Destroy(gameObject);
						
				}
			}
		}
	}//Update
}
