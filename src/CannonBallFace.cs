/*
 * Runs one cannon ball: its blinking face, flight, trail and return to the cannon. CannonControl
 * places the ball and calls ReadyFire, which makes it physical and starts DrawPath. A ground,
 * water or rail contact calls PlayPop, which after a second plays the pop, lowers
 * GameInfo.ballCount, frees the ball's saveBall slot and returns it to originalPos.
 * PlayPopForDestroy does the same at once, and PlayDeadPop does it without the pop. Other tagged
 * contacts play a material sound once per tag for the ball's lifetime.
 */
using UnityEngine;
using System.Collections;

public class CannonBallFace : MonoBehaviour {
	public int				_index;
	public Texture2D[]		blink;
	
	public GameObject		cannonCenter;	
	public GameObject		_pop;

	private PackedSprite	ps;
	private AudioControl	_audio;
	
	public bool				readyFire;
	
	private Vector3			originalPos;
	private Transform		myTransform;
	
	private Vector3			popPosition;
	private Transform		popTransform;
	
	private CannonControl	cannon;
	
	void Awake() {
		int i;
		string temp = string.Empty;
		
		// As in BallFakeEye, blink needs at least four slots set in the inspector; the
		// low-resolution textures load only at exactly 480 pixels wide.
		if(Screen.width == 480) {		// low
			for(i=0; i<4; i++) {
				temp = "Balloon/Balloon" + i.ToString() + "_low";
				blink[i] = Resources.Load(temp) as Texture2D;	
			}
		} else {
			for(i=0; i<4; i++) {
				temp = "Balloon/Balloon" + i.ToString();
				blink[i] = Resources.Load(temp) as Texture2D;	
			}
		}
		
		this.renderer.material.mainTexture = blink[0];
		
		ps = _pop.GetComponent<PackedSprite>();
		_audio = GameObject.Find("_GameEngine").GetComponent<AudioControl>() as AudioControl;

		_pop.active = false;
		
		readyFire = false;
		
		myTransform = this.transform;
		// Taken before any shot; every reset and pop returns the ball here, facing 180 degrees
		// about y.
		originalPos = myTransform.position;
		
		// Kept so PopReposition can put the pop back under the ball after a pop detaches it.
		popTransform = _pop.transform;
		popPosition = popTransform.position;
		
		StartCoroutine (Blink());
	}
	
	IEnumerator Blink() {
		int		rndNum = 0;
		
		while(true) {
			rndNum = Random.Range(1, 4);
			yield return new WaitForSeconds (rndNum);
			
			this.renderer.material.mainTexture = blink[0];
			yield return true;
			yield return true;	
	
			this.renderer.material.mainTexture = blink[1];
			yield return true;
			yield return true;	
	
			this.renderer.material.mainTexture = blink[2];
			yield return true;
			yield return true;	
	
			this.renderer.material.mainTexture = blink[3];
			yield return true;
			yield return true;	
			yield return true;
			yield return true;	
			yield return true;
			yield return true;	
			
			this.renderer.material.mainTexture = blink[2];
			yield return true;
			yield return true;	
			
			this.renderer.material.mainTexture = blink[1];
			yield return true;
			yield return true;	
			
			this.renderer.material.mainTexture = blink[0];
		}
	}

	void Update () {
		// Leaving x -55 to 55, or dropping below y -44, sends the ball home through ResetPosition,
		// with no pop and no change to ballCount or saveBall.
		if(myTransform.position.x < -55 || myTransform.position.x > 55 || myTransform.position.y < -44) {
			ResetPosition();
		}
	}
	
	public void ReadyFire() {
		// Collisions with layer 22 stay off for the first 0.2 seconds of flight, until
		// CollisionTiming restores them; layer 23 collisions are turned on.
		Physics.IgnoreLayerCollision(this.gameObject.layer, 22, true);
		Physics.IgnoreLayerCollision(this.gameObject.layer, 23, false);
		rigidbody.isKinematic = false;
		readyFire = true;
		forTrail = true;
		StartCoroutine(CollisionTiming());
	}
	
	IEnumerator CollisionTiming() {
		StartCoroutine(DrawPath());
		yield return new WaitForSeconds(0.2f);
		Physics.IgnoreLayerCollision(this.gameObject.layer, 22, false);
	}
	
	public void ResetPosition() {
		readyFire = false;
		myTransform.position = originalPos;
		myTransform.localEulerAngles = localAngles;
		rigidbody.isKinematic = true;
		
		// Clearing canDraw1 ends a running DrawPath loop at its next wait.
		lineCnt1 = 0;
		canDraw1 = false;
	}
	
	public void PlayPop() {
		// Only the first touch of a shot starts the pop, so the ball count goes down once.
		if(readyFire) {
			readyFire = false;
			StartCoroutine(DestroyTiming());
		}
	}
	
	 IEnumerator DestroyTiming() {
		yield return new WaitForSeconds(1f);
		
		// Unparenting keeps the pop playing where the ball was while the ball itself jumps back to
		// originalPos.
		_pop.active = true;
		_pop.transform.parent = null;
		ps.PlayAnim(0);
		_audio.PlayBall(0);
		
		GameInfo.ballCount--;
		readyFire = false;
		myTransform.position = originalPos;
		myTransform.localEulerAngles = localAngles;
		rigidbody.isKinematic = true;
		
		cannonCenter.GetComponent<CannonControl>().saveBall[_index] = null;
		
		StartCoroutine(PopReposition());
	}
	
	
	public void PlayDeadPop() {
		GameInfo.ballCount--;
		readyFire = false;
		myTransform.position = originalPos;
		myTransform.localEulerAngles = localAngles;
		cannonCenter.GetComponent<CannonControl>().saveBall[_index] = null;
		rigidbody.isKinematic = true;
	}
	
	public void PlayPopForDestroy() {
		_pop.active = true;
		_pop.transform.parent = null;
		ps.PlayAnim(0);
		_audio.PlayBall(0);
		
		GameInfo.ballCount--;
		readyFire = false;
		myTransform.position = originalPos;
		myTransform.localEulerAngles = localAngles;
		rigidbody.isKinematic = true;
		
		cannonCenter.GetComponent<CannonControl>().saveBall[_index] = null;
		
		StartCoroutine(PopReposition());
	}
	 
	 IEnumerator PopReposition() {
		yield return new WaitForSeconds(0.1f);
		// After 0.1 seconds the pop returns to its Awake position and becomes a child of the ball
		// again, ready for the next shot.
		popTransform.position = popPosition;
		popTransform.localEulerAngles = Vector3.zero;
		popTransform.parent = this.transform;
	}
	
	
	void OnCollisionEnter(Collision _collider) {
		// The first contact with anything but water ends the trail; water contact alone keeps it
		// drawing.
		if(_collider.gameObject.tag != "waterCollider") {
			if(forTrail) {
				forTrail = false;
				canDraw1 = false;
			}
		}
		// Only these three surfaces end a shot; other contacts just play a sound while the ball
		// flies on.
		if(_collider.gameObject.tag == "ground" || _collider.gameObject.tag == "waterCollider" || _collider.gameObject.tag == "rail") {
			PlayPop();
		} else if(_collider.gameObject.tag == "block") {
			if(blockOne) {
				blockOne = false;
				_audio.PlayBall(3);
			}
		} else if(_collider.gameObject.tag == "wood") {
			if(woodOne) {
				woodOne = false;
				_audio.PlayBall(1);
			}
		} else if(_collider.gameObject.tag == "plastic") {
			if(plasticOne) {
				plasticOne = false;
				_audio.PlayBall(2);
			}
		} else if(_collider.gameObject.tag == "metal") {
			if(metalOne) {
				metalOne = false;
				_audio.PlayBall(4);
			}
		} else if(_collider.gameObject.tag == "stone") {
			if(stoneOne) {
				stoneOne = false;
				_audio.PlayBall(5);
			}
		} else if(_collider.gameObject.name == "Box") {
			if(boxOne) {
				boxOne = false;
				_audio.PlayBall(6);
			}
		}
	}
	
	private bool		woodOne = true;
	private bool		blockOne = true;
	private bool		plasticOne = true;
	private bool		metalOne = true;
	private bool		stoneOne = true;
	private bool		boxOne = true;
	
	private Vector3	localAngles = new Vector3(0, 180, 0);
	
	public GameObject[]	trail;
	private int		lineCnt1;
	
	private GameObject	_trail1;
	private GameObject	instantiatedTrail1;
	private bool		canDraw1 = true;
	
	private bool		forTrail = true;
	
	IEnumerator DrawPath() {
		// The first dot becomes the trail root and is handed to CannonControl.CheckTrails, which
		// may destroy the previous shot's trail.
		instantiatedTrail1 = Instantiate(trail[0]) as GameObject;

		Vector3 tempPosition = this.transform.position;
		instantiatedTrail1.transform.position = new Vector3(tempPosition.x, tempPosition.y, 0.1f);
		
		_trail1 = instantiatedTrail1;
		cannonCenter.GetComponent<CannonControl>().CheckTrails(_trail1);
		
		canDraw1 = true;
		lineCnt1 = 1;

		while (canDraw1) {
			if(_trail1 != null) {
				// Later dots pick a prefab by lineCnt1 mod 3, starting at 1, so counts 1, 2, 3, 4
				// give trail[1], trail[2], trail[0], trail[1]. Each dot is parented to the root,
				// so destroying the root removes the whole path.
				if(lineCnt1 % 3 == 0) {
					instantiatedTrail1 = Instantiate(trail[0]) as GameObject;
				} else if(lineCnt1 % 3 == 1) {
					instantiatedTrail1 = Instantiate(trail[1]) as GameObject;
				} else if(lineCnt1 % 3 == 2) {
					instantiatedTrail1 = Instantiate(trail[2]) as GameObject;
				}
				
				tempPosition = this.transform.position;
				instantiatedTrail1.transform.position = new Vector3(tempPosition.x, tempPosition.y, 0.1f);
				instantiatedTrail1.transform.parent = _trail1.transform;
		
				lineCnt1++;
			}
			// A dot is added every 0.02 seconds until a contact, ResetTrail or ResetPosition
			// clears canDraw1.
			yield return new WaitForSeconds(0.02f);
		}
	}
	
	public void ResetTrail() {
		if(forTrail) {
			forTrail = false;
			canDraw1 = false;
		}
	}
}
