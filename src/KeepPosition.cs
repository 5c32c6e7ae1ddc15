using UnityEngine;

public class KeepPosition : MonoBehaviour {



	//Keep the boundaries the same size.
	Transform myTransform;
	Vector3 originalPos;
	
	// Use this for initialization
	void Start () {
		myTransform = transform;
		// Stores the starting local position, which Update forces back every frame so a parent's
		// motion cannot shift it.
		originalPos = myTransform.localPosition;
	}
	
	// Update is called once per frame
	void Update () {
		myTransform.localPosition = originalPos; 
	}
}
