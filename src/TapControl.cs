using UnityEngine;

public class TapControl : MonoBehaviour {
	public GameObject tap;
	// Use this for initialization
	void Start () {
		// Spawns the tap prompt once when this object starts.
		Instantiate(tap);
	}
}
