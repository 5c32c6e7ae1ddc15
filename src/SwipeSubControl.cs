/*
 * Shows or removes the lock on one pack entry of the swipe menu, chosen by packInfo (2, 3 or 4),
 * according to GameInfo's open flags. A locked pack shows its lock, lock text and chain and hides
 * every object in sub. An open pack hides the lock and shows them through UnLockTiming, which with
 * argument 1 first plays a sound and the chain animation. Other packInfo values change nothing.
 */
using UnityEngine;
using System.Collections;

public class SwipeSubControl : MonoBehaviour {
	public int packInfo;
	
	public GameObject _lock;
	public GameObject _lockTex;
	public GameObject _lockChain;
	public GameObject[] sub;
	
	private AudioControl _audio;
	
	// Use this for initialization
	void Awake () {
		// CheckCanOpen(0) runs before _audio is looked up; this works because argument 0 never
		// reaches the audio call.
		CheckCanOpen(0);	
		_audio = GameObject.Find("_GameEngine").GetComponent<AudioControl>();
	}
	
	public void CheckCanOpen(int idx){
		int i=0;
		if(packInfo == 2){
			if(GameInfo.openPack2){
				StartCoroutine(UnLockTiming(idx));
			}
			else{
				_lock.active = true;
				_lockTex.active = true;
				_lockChain.active = true;
				
				for(i=0 ; i<sub.Length ; i++){
					sub[i].active = false;
				}
			}
		}
		else if(packInfo == 3){
			if(GameInfo.openPack3){
				StartCoroutine(UnLockTiming(idx));
			}
			else{
				_lock.active = true;
				_lockTex.active = true;
				_lockChain.active = true;
				
				for(i=0 ; i<sub.Length ; i++){
					sub[i].active = false;
				}
			}
		}
		else if(packInfo == 4){
			if(GameInfo.openPack4){
				StartCoroutine(UnLockTiming(idx));
			}
			else{
				_lock.active = true;
				_lockTex.active = true;
				_lockChain.active = true;
				
				for(i=0 ; i<sub.Length ; i++){
					sub[i].active = false;
				}
			}
		}
	}
	
	/// <summary>
	/// Argument 1 plays the unlock sound and chain animation and waits 0.3 s before the lock
	/// disappears; any other value swaps the objects immediately.
	/// </summary>
	IEnumerator UnLockTiming(int idx){
		if(idx == 1){//활성화
			_audio.CommonAudio(5);
			_lockChain.GetComponent<PackedSprite>().PlayAnim(0);
			yield return new WaitForSeconds(0.3f);
		}
		_lock.active = false;
		_lockTex.active = false;
		_lockChain.active = false;
		
		for(int i=0 ; i<sub.Length ; i++){
			sub[i].active = true;
		}
	}//UnLockTiming
}//main class
