/*
 * Runs a bubble that grows, rises, can carry a potan-tagged ball and pops. ShowUp waits a second
 * and tweens the scale and position upward, then lets Update push the bubble up. The first potan
 * trigger during play stops the ball's trail, freezes the ball and tweens it to the bubble's
 * centre. After CaptureTiming, Update holds the ball at the bubble's position. DestroyBubble frees
 * the ball, plays the pop, resets the machine button and sets GameInfo.canMakeBubble.
 */
using UnityEngine;
using System.Collections;

public class BubbleControl : MonoBehaviour {
	public GameObject		pop;
	
	private bool			isCapture;
	private GameObject		refObj;
	private Transform		myTransform;
	private bool			canGoUp;
	
	private AudioControl	_audio;
	
	private bool			checkOne = true;	
	private float			upValue = 5;
	
	void Awake () {
		
	}
	
	void Start() {
		myTransform = this.transform;
		StartCoroutine(ShowUp());
		_audio = GameObject.Find("_GameEngine").GetComponent<AudioControl>();
	}
	
	IEnumerator ShowUp() {
		yield return new WaitForSeconds(1);
		_audio.PlayAudio(21);
		Vector3	targetPos = myTransform.localPosition;
		
		iTween.ScaleTo(this.gameObject, iTween.Hash("scale", Vector3.one*3, "time", 2f, "islocal", true));
		iTween.MoveTo(this.gameObject, iTween.Hash("position", new Vector3(targetPos.x, targetPos.y+4, 0), "time", 2f, "islocal", true));		
		canGoUp = true;
	}
	
	void Update() {

		if(canGoUp) {
			this.rigidbody.AddForce(Vector3.up*upValue);
			
			if(refObj != null && isCapture) {
				refObj.transform.localPosition = new Vector3(myTransform.localPosition.x, myTransform.localPosition.y, 0.001f);
			}
			
			// Above world height 35 the bubble pops itself; the canDestroy guard makes any later
			// call before the deferred Destroy do nothing.
			if(myTransform.position.y > 35) {
				DestroyBubble();
			}
		}
	}
	
	void OnTriggerEnter(Collider _collider) {
		if(_collider.gameObject.tag == "potan") {
			if(checkOne && GameInfo.gameState == GameInfo.GameStates.play) {
				checkOne = false;
				
				// Ignoring this pair stops the bubble, once it turns solid below, from colliding
				// with the ball it carries.
				Physics.IgnoreCollision(_collider.gameObject.collider, this.gameObject.collider);
				_collider.gameObject.GetComponent<CannonBallFace>().ResetTrail();
				_collider.rigidbody.isKinematic = true;
				
				iTween.MoveTo(_collider.gameObject, iTween.Hash("position", new Vector3(myTransform.position.x, myTransform.position.y, 0), "time", 0.2f, "islocal", true));
				
				_audio.PlayAudio(16);
				
				StartCoroutine(CaptureTiming());
				refObj = _collider.gameObject;
				
				collider.isTrigger = false;
				// After capture the bubble is solid and rises with a force of 7 instead of 5.
				upValue = 7;
			}
		}
	}
	
	bool	playSound = true;
	
	void OnCollisionEnter(Collision _collision) {
		if(GameInfo.gameState == GameInfo.GameStates.play) {
			// Bump sounds are throttled to one per 0.2 seconds; when muted the flag stays set and
			// no timer starts.
			if(playSound) {
				if(!GameInfo.mute) {
					playSound = false;
					_audio.PlayAudio(16);
					StartCoroutine(PlayTiming());
				}
			}
		}
	}
	
	IEnumerator PlayTiming() {
		yield return new WaitForSeconds(0.2f);
		playSound = true;
	}
	
	IEnumerator CaptureTiming() {
		yield return new WaitForSeconds(0.2f);
		
		isCapture = true;
		refObj.transform.localPosition = myTransform.localPosition;
	}
	
	public void DestroyBubble() {
		if(!canDestroy) return;
		
		canDestroy = false;
		
		if(refObj != null) {
			refObj.rigidbody.isKinematic = false;
			refObj.rigidbody.AddForce(Vector3.down, ForceMode.Impulse);
		}
				
		GameObject	obj = Instantiate(pop) as GameObject;
		_audio.PlayBall(0);
		obj.transform.position = myTransform.position;
		
		PackedSprite ps = obj.GetComponent<PackedSprite>();
		ps.PlayAnim(0);
		
		GameObject.Find("MachineButton").GetComponent<MachineControl>().ResetPosition();
		
		GameInfo.canMakeBubble = true;
		
		if(refObj != null) {
			refObj.rigidbody.isKinematic = false;
		}
		Destroy(this.gameObject);
	}
	
	private bool	canDestroy = true;
}
