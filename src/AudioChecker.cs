/*
 * Plays a sound through the AudioControl on _GameEngine when this object collides with wood, with
 * objects on layers 18 to 21 not tagged merge, with ground, with blocks or with BoxBar, and when
 * it enters the Seesaw trigger. Flags limit repeats: the ground sound plays only once, the wood
 * and layer sound waits for Timing to re-arm it 0.1 s later, and the Seesaw sound waits until that
 * trigger is left.
 */
using UnityEngine;
using System.Collections;

public class AudioChecker : MonoBehaviour {
	
	private AudioControl _audio;
	
	/// <summary>
	/// When false, Timing never re-arms checkOne or blockOne, so the wood and layer sounds play only
	/// once.
	/// </summary>
	public bool keepGoing=true;
	private bool playAudio=true;
	private bool checkOne = true;
	private bool groundOne=true;
	private bool blockOne=true;
	public _AudioSource _source;
	public enum _AudioSource{
		effect,common
	}
	public int _index;
	
	void Start () {
		_audio = GameObject.Find("_GameEngine").GetComponent<AudioControl>();
		
	}
	
	
	
	void OnCollisionEnter(Collision _collision){
		if(_collision.gameObject.tag=="wood" && checkOne == true)
		{
			checkOne = false;
			// _source picks the effect or the common clip list; the ground, block and BoxBar
			// branches always use the effect list.
			if(_source==_AudioSource.effect)
				_audio.PlayAudio(_index);
			else if(_source==_AudioSource.common)
				_audio.CommonAudio(_index);
			
			StartCoroutine(Timing());
		}
		else if(_collision.gameObject.layer>=18 && _collision.gameObject.layer<=21 && checkOne == true && _collision.gameObject.tag!="merge")
		{
			checkOne = false;
			if(_source==_AudioSource.effect)
				_audio.PlayAudio(_index);
			else if(_source==_AudioSource.common)
				_audio.CommonAudio(_index);
			
			StartCoroutine(Timing());
		}else if(_collision.gameObject.tag =="ground" && groundOne == true)
		{
			groundOne = false;
			_audio.PlayAudio(_index);
		}else if(_collision.gameObject.tag =="block" && blockOne == true)
		{
			_audio.PlayAudio(_index);
		}else if(_collision.gameObject.name == "BoxBar"){
			_audio.PlayAudio(_index);
		}
		
	}
	
	IEnumerator Timing(){
		yield return new WaitForSeconds(0.1f);
		
		if(keepGoing==true){
			checkOne = true;
			blockOne =  true;
		}
	}
	
	void OnCollisionExit(Collision _collision){
		
		if(_collision.gameObject.tag=="wood" && checkOne == true)
		{
			checkOne = true;
		}
	}
	
	void OnTriggerEnter(Collider _collider){
		if(_collider.gameObject.name=="Seesaw" && playAudio)
		{
			playAudio = false;
			_audio.PlayAudio(4);
		}
	}
	
	void OnTriggerExit(Collider _collider){
		if(_collider.gameObject.name=="Seesaw"){
			playAudio = true;
		}
	}
}
