/*
 * While the left button is held and the pointer ray hits a collider named SwipeCheckArea within
 * 100 units, logs how far the mouse moved in x since the last logged frame. The first log measures
 * from 0.
 */
using UnityEngine;

public class ScrollControl : MonoBehaviour {

	public GameObject _target;
	public Transform[] movePosition;
	
	RaycastHit myhit = new RaycastHit();
	Ray myray = new Ray();
	
	float previousX;
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		myray = Camera.main.ScreenPointToRay(Input.mousePosition);
		if (Physics.Raycast (myray, out myhit, 100f)){
			if(myhit.collider.name == "SwipeCheckArea"){
				if(Input.GetKey(KeyCode.Mouse0)){
					float currentX = Input.mousePosition.x;
					Debug.Log(currentX - previousX);
					previousX = currentX;
				}
			}
		}
	}
}
