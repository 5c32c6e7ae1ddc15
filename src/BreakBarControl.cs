/*
 * Breaks the bar on its first contact with a potan-tagged object: it spawns the broken prefab at
 * the bar's x and y with z -0.5, plays a glass sound and destroys itself.
 */
using UnityEngine;

public class BreakBarControl : MonoBehaviour {

	public GameObject	broken;
	
	private AudioControl	_audio;
	
	private bool	canBreak = true;
	
	void Start() {
		_audio = GameObject.Find("_GameEngine").GetComponent<AudioControl>();		
	}
	
	void OnCollisionEnter(Collision _collision) {
		if(_collision.gameObject.tag == "potan") {
			if(canBreak) {
				canBreak = false;
				Vector3	tempPosition = this.transform.position;
				(Instantiate(broken) as GameObject).transform.position = new Vector3(tempPosition.x, tempPosition.y, -0.5f);
				_audio.PlayGlass();
				Destroy(this.gameObject);
			}
		}
	}
}
