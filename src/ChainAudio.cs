/*
 * While playing and unmuted, a "potan" hitting this chain plays effect clip 8 or 9, chosen at
 * random, on the parent's AudioSource.
 */
using UnityEngine;

public class ChainAudio : MonoBehaviour
{
	private AudioControl _audio;
	private Transform myTransform;
	
	void Start () 
	{
		_audio = GameObject.Find("_GameEngine").GetComponent<AudioControl>();
		myTransform = transform;
	}
		
	void OnCollisionEnter(Collision _collision)
	{
		if(GameInfo.gameState == GameInfo.GameStates.play && _collision.gameObject.tag == "potan" && !GameInfo.mute)
		{
			// The integer Random.Range excludes its maximum, so the index is 8 or 9.
			myTransform.parent.audio.clip = _audio._effect[Random.Range(8,10)];
			myTransform.parent.audio.Play();
		}
	}
}
