using UnityEngine;

public class WaterWheelControl : MonoBehaviour {
	private Transform myTransform;
	public bool isRight=true;

	// Use this for initialization
	void Start () {
		myTransform=transform;
	}
	
	// Update is called once per frame
	void Update () {
		// 30 degrees per second; isRight turns clockwise as seen from the camera.
		if(isRight){myTransform.Rotate(Vector3.back*Time.deltaTime*30);}
		else {myTransform.Rotate(Vector3.forward*Time.deltaTime*30);}
	}
}
