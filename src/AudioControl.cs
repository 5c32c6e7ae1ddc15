/*
 * Plays the game's sounds: jelly, ball and glass each have their own AudioSource, while effect and
 * common clips share this object's audio source, so starting one cuts off whatever clip it is
 * playing. Every play call does nothing while GameInfo.mute is set.
 */
using UnityEngine;

public class AudioControl : MonoBehaviour {
	
	public AudioSource bgAudio;
	public AudioSource jellyAudio;
	public AudioSource ballAudio;
	public AudioSource glassAudio;
	public AudioSource cannonAudio;
	
	public AudioClip[] _jelly;
	public AudioClip[] _ball;
	public AudioClip[] _common;
	public AudioClip[] _effect;
	
	public void PlayJelly(int idx){
		if(GameInfo.mute){
			return;
		}
		jellyAudio.clip = _jelly[idx];
		jellyAudio.Play();
	}
	
	public void PlayBall(int idx){
		if(GameInfo.mute){
			return;
		}
		ballAudio.clip = _ball[idx];
		ballAudio.Play();
	}
	
	public void PlayAudio (int idx) {
		if(GameInfo.mute){
			return;
		}
		// Effect clips play only in the play state.
		if(GameInfo.gameState == GameInfo.GameStates.play){
			audio.clip = _effect[idx];
			audio.Play();
		}
	}
	
	public void CommonAudio(int idx){
		if(GameInfo.mute){
			return;
		}
		audio.clip = _common[idx];
		audio.Play();
	}
	
	public void CommonStop()
	{
		if(audio.isPlaying)
			audio.Stop();
	}
	
	public void PlayGlass() {
		
		if(GameInfo.mute){
			return;
		}
		
		glassAudio.Play();
	}
}
