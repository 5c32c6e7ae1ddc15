/*
 * Sets the material colour from inspector values on a 0 to 255 scale, so 255 becomes 1.0.
 */
using UnityEngine;

public class TextColor : MonoBehaviour {
	public float _red;
	public float _green;
	public float _blue;
	public float _alpha;
	
	// Use this for initialization
	void Awake () {
		renderer.material.color = new Color(_red / 255f, _green / 255f, _blue / 255f, _alpha / 255f);
	}
}
