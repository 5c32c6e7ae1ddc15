/*
 * Plays effect clip _index through _GameEngine's AudioControl each time this object hits ground,
 * and looks the engine up again on every hit.
 */
using UnityEngine;

public class AudioEachControl : MonoBehaviour {
	
	private AudioControl _audio;
	
	public int _index;
	
	// Use this for initialization
	void Start () {
		
	}
	
	void OnCollisionEnter(Collision _collision){
		
		if(_collision.gameObject.tag =="ground")
		{
			_audio = GameObject.Find("_GameEngine").GetComponent<AudioControl>();
			_audio.PlayAudio(_index);
		}
	}
}
