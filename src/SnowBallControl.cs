using UnityEngine;

public class SnowBallControl : MonoBehaviour {

	private Transform myTransform;
	
	// Use this for initialization
	void Start () {
		myTransform = transform;
	}
	
	// Update is called once per frame
	void Update () {
		// Below y -30 the snowball is removed instead of falling forever.
		if(myTransform.position.y < -30.0f){
			Destroy(gameObject);
		}
	}
}
