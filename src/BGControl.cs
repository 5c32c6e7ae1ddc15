/*
 * Sets the background texture and the matching scene group for a stage index, and chooses
 * background music from the game state. Indices 0 to 3 each show one of bgSub's four groups and
 * hide the other three. Index 0 also spawns a ferris copy and index 1 two cranes, so every such
 * call adds new instances. The music is clip 1 in the play state and clip 0 otherwise.
 */
using UnityEngine;

public class BGControl : MonoBehaviour {
	
	public Texture2D[] _tex;
	
	public AudioClip[] _bgAudio;
	
	public GameObject[] bgSub;
	
	public GameObject ferris;
	public GameObject crane1;
	public GameObject crane2;
	
	public void ChangeTexure(int idx){
		
		renderer.material.mainTexture  = _tex[idx];
		if(idx == 0){
			bgSub[0].SetActiveRecursively(true);
			bgSub[1].SetActiveRecursively(false);
			bgSub[2].SetActiveRecursively(false);
			bgSub[3].SetActiveRecursively(false);
			
			
			Instantiate(ferris);
		}else if(idx==1){
			bgSub[0].SetActiveRecursively(false);
			bgSub[1].SetActiveRecursively(true);
			bgSub[2].SetActiveRecursively(false);
			bgSub[3].SetActiveRecursively(false);
			
			Instantiate(crane1);
			Instantiate(crane2);
		}else if(idx==2){
			bgSub[0].SetActiveRecursively(false);
			bgSub[1].SetActiveRecursively(false);
			bgSub[2].SetActiveRecursively(true);
			bgSub[3].SetActiveRecursively(false);
		}else if(idx==3){
			bgSub[0].SetActiveRecursively(false);
			bgSub[1].SetActiveRecursively(false);
			bgSub[2].SetActiveRecursively(false);
			bgSub[3].SetActiveRecursively(true);
		}
	
		if(GameInfo.mute==false)
		{
			// If the source is silent, the state's clip starts; if the playing clip has the name
			// checked, the state's clip replaces it and restarts; any other playing clip keeps
			// going.
			if(GameInfo.gameState == GameInfo.GameStates.play){
				if(audio.isPlaying==false)
				{
					audio.clip = _bgAudio[1];
					audio.Play();
				}
				else if(audio.clip.name == "BG1"){
					audio.clip = _bgAudio[1];
					audio.Play();	
				}
			}else{
				
				if(audio.isPlaying==false)
				{
					audio.clip = _bgAudio[0];
					audio.Play();
				}
				else if(audio.clip.name == "Main Sound"){
					audio.clip = _bgAudio[0];
					audio.Play();	
				}
			}
		}
	}
	
	public void StopBGSound()
	{
		
		GameInfo.savePackInfo=-1;
		if(audio.isPlaying==true)
			audio.Stop();
	}
	
	/// <summary>
	/// Unlike ChangeTexure, PlayBGSound does not check GameInfo.mute.
	/// </summary>
	public void PlayBGSound(){
		if(GameInfo.gameState == GameInfo.GameStates.play){
			if(audio.isPlaying==false)
			{
				audio.clip = _bgAudio[1];
				audio.Play();
			}
			else if(audio.clip.name == "BG1"){
				audio.clip = _bgAudio[1];
				audio.Play();	
			}
		}else{
			if(audio.isPlaying==false)
			{
				audio.clip = _bgAudio[0];
				audio.Play();
			}
			else if(audio.clip.name == "Main Sound"){
				audio.clip = _bgAudio[0];
				audio.Play();	
			}
		}
	}
	
	/// <summary>
	/// true restarts clip 1 unless muted; false stops playback even when muted.
	/// </summary>
	public void ControlMainSound(bool boo){
		
		if(boo){
			
			if(!GameInfo.mute){
				audio.clip = _bgAudio[1];
				audio.Play();
			}
			
		}
		else{
			
			audio.Stop();
			
		}
		
	}

}
