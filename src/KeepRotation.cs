using UnityEngine;

public class KeepRotation : MonoBehaviour {
	
	private Transform myTransform;
	
	// Use this for initialization
	void Start () {
		myTransform = transform;
		myTransform.localPosition = Vector3.zero;
	}
	
	// Update is called once per frame
	void Update () {
		// Pinned again every frame so the object stays on its parent's origin.
		myTransform.localPosition = Vector3.zero;
	}
}
