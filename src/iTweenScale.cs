using UnityEngine;

/// <summary>
/// Has no behaviour yet; adding it to an object changes nothing.
/// </summary>
public class ITweenScale : MonoBehaviour {

	// Use this for initialization
	void Awake () {
	}
	
	void Start () {
		
	}
}
