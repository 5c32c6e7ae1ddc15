/*
 * Reacts to a "potan" collision only while GameInfo.canMakeBubble is true, and clears the flag at
 * once so later hits are ignored. On that hit it shifts the object 0.12 left and sets the two
 * lights to lightColor[0] and [3]. TouchTiming then plays the sound, shakes machine and spawns the
 * bubble. ResetPosition restores the stored position and the other two textures. Apart from Start,
 * nothing in this class sets canMakeBubble back to true.
 */
using UnityEngine;
using System.Collections;

public class MachineControl : MonoBehaviour {
	public GameObject machine;
	public GameObject bubble;
	public GameObject bubblePosition;
	public GameObject redObj;
	public GameObject blueObj;
	public Texture2D[] lightColor;
	
	private float amount = 0.2f;
	private Transform myTransform;
	private Vector3 originalPos;
	private ParticleEmitter pe;
	private AudioControl _audio;
	
	void  Start (){
		GameInfo.canMakeBubble = true;
		myTransform = transform;
		originalPos = myTransform.localPosition;
		_audio = GameObject.Find("_GameEngine").GetComponent<AudioControl>();
	}
	
	void  OnCollisionEnter ( Collision _collision  ){
		if(_collision.gameObject.tag == "potan" && GameInfo.canMakeBubble){
			GameInfo.canMakeBubble = false;
			myTransform.localPosition -= new Vector3(0.12f, 0, 0);
			redObj.renderer.material.mainTexture = lightColor[0];
			blueObj.renderer.material.mainTexture = lightColor[3];
			StartCoroutine(TouchTiming());
		}
	}
	
	/// <summary>
	/// Waits 0.2 s, then plays clip 15 and shakes machine for 4 s; the further 1.2 s wait makes the
	/// bubble appear 1.4 s after the hit, while the shake is still running.
	/// </summary>
	IEnumerator TouchTiming  (){
		yield return new WaitForSeconds(0.2f);
		_audio.PlayAudio(15);
		iTween.ShakePosition(machine, new Vector3(amount, amount, 0), 4.0f);
		
		yield return new WaitForSeconds(1.2f);
		(Instantiate(bubble) as GameObject).transform.position = bubblePosition.transform.position;
	}
	
	// Activation Control Collider
	void  ColliderControl ( bool boo   ){
		// Each of layers 8 through 17 is paired with layer 26; passing true stops those layers
		// colliding with 26, and false lets them collide again.
		for(int i=8; i<=17; i++){
			Physics.IgnoreLayerCollision(i, 26, boo);
		}
	}
	
	public void  ResetPosition (){
		myTransform.localPosition = originalPos;
		// Restores lightColor[1] and [2], the pair not used on a hit, so lightColor needs at least
		// four entries.
		redObj.renderer.material.mainTexture = lightColor[1];
		blueObj.renderer.material.mainTexture = lightColor[2];
	}
}
