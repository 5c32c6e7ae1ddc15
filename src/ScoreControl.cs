using UnityEngine;

public class ScoreControl : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Read once at start, so later changes to shootCount are not shown.
		GetComponent<TextMesh>().text = GameInfo.shootCount.ToString();
	}
}
