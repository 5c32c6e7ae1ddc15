/*
 * Keeps the attached audio playing while GameInfo.mute is off; the two flags make Update call Stop
 * or Play once when mute changes, not every frame.
 */
using UnityEngine;

public class WindSound : MonoBehaviour {
	private bool check1=true;
	private bool check2=true;
	
	void Awake(){
		if(!GameInfo.mute){
			this.audio.Play();
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(GameInfo.mute && check1){
			check1=false;
			check2=true;
			this.audio.Stop();
		}else if(!GameInfo.mute && check2){
			check1=true;
			check2=false;
			this.audio.Play();
		}
	}
}
