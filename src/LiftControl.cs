/*
 * Moves a lift up and down between two heights in a loop, with lights, sign textures and sounds.
 * WarmingUp starts the first climb after delay plus one second. Update raises the lift to _to,
 * lowers it to _from, and then hands off to Timing, which holds it at the bottom, turns the signs
 * red and back to blue, and starts the climb again.
 */
using UnityEngine;
using System.Collections;

public class LiftControl : MonoBehaviour {
	/// <summary>
	/// With the defaults the lift covers 28 units each way, which takes about 5.6 s at speed 5.
	/// </summary>
	public float _from = -34f;
	public float _to = -6f;
	public float speed = 5f;
	public float delay;
	public GameObject signObj1;
	public GameObject signObj2;
	public Texture2D _blue;
	public Texture2D _red;
	public GameObject _blueLight;
	
	/// <summary>
	/// canStart gates movement, and takeTurns is true while rising and false while falling.
	/// </summary>
	private bool canStart;
	private bool takeTurns = true;
	private Transform myTransform;
	private AudioControl _audio;
	
	// Use this for initialization
	private void Awake () {
		_blueLight.SetActiveRecursively(false);
	}
	
	private void Start () {
		myTransform = transform;
		
		_audio = GameObject.Find("_GameEngine").GetComponent<AudioControl>();
		StartCoroutine(WarmingUp());
	}
	
	private void Update () {
		if(canStart) {
			if(takeTurns) {
				myTransform.Translate(0, speed * Time.deltaTime, 0f, Space.World);
			}
			else {
				myTransform.Translate(0, -speed * Time.deltaTime, 0f, Space.World);
			}
			
			// The position is checked after the move, so the lift can pass either bound by up to
			// one frame's step.
			if(myTransform.localPosition.y <= _from) {
				canStart = false;
				StartCoroutine(Timing());
			}
			else if(myTransform.localPosition.y >= _to) {
				takeTurns = false;
			}
		}
	}
	
	private IEnumerator Timing() {
		yield return new WaitForSeconds(0.1f);
		_blueLight.SetActiveRecursively(false);
		// Waits one frame before the stop sound and the red signs.
		yield return true;
		
		if(!GameInfo.mute) {
			audio.Stop();
			audio.loop = false;
			audio.clip = _audio._effect[18];
			audio.Play();
		}
		
		signObj1.renderer.material.mainTexture = _red;
		signObj2.renderer.material.mainTexture = _red;
		
		yield return new WaitForSeconds(2f);
		
		if(!GameInfo.mute) {
			audio.Play();
		}
		
		signObj1.renderer.material.mainTexture = _blue;
		signObj2.renderer.material.mainTexture = _blue;
		
		_blueLight.SetActiveRecursively(true);
		
		yield return new WaitForSeconds(0.5f);
		
		// The upward climb and the looping sound return only after the 2 s red phase and a further
		// 0.5 s.
		canStart = true;
		takeTurns = true;
		
		if(!GameInfo.mute) {
			audio.Stop();
			audio.loop = true;
			audio.clip = _audio._effect[19];
			audio.Play();
		}
	}
	
	private IEnumerator WarmingUp() {
		yield return new WaitForSeconds(delay);
		yield return new WaitForSeconds(1f);
		
		_blueLight.SetActiveRecursively(true);
		
		if(!GameInfo.mute) {
			audio.clip = _audio._effect[18];
			audio.Play();
		}
		
		signObj1.renderer.material.mainTexture = _blue;
		signObj2.renderer.material.mainTexture = _blue;
		
		yield return new WaitForSeconds(0.5f);
		
		if(!GameInfo.mute) {
			audio.Stop();
			audio.loop = true;
			audio.clip = _audio._effect[19];
			audio.Play();
		}
		
		canStart = true;
	}
}
