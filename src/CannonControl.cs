/*
 * Aims and fires the cannon on left-button releases and tracks which balls are in flight. During
 * play with canShoot set, Update converts the release into an angle. It rejects the bottom-left
 * corner and angles outside -45 to 70, then rotates the cannon and starts Reload and Fire. Fire
 * picks a free saveBall slot, places that ball at firePosition and calls its ReadyFire. It then
 * gives the ball a velocity change from the screen-space drag, scaled per screen type.
 */
using UnityEngine;
using System.Collections;

public class CannonControl : MonoBehaviour {
	
	public GameObject		score;	
	private TextMesh		scoreText;	
	
	public GameObject		cannon;			// 대포 발사하면 흔들리는 것...
	
	private Vector3			_power;
	
	public Transform		firePosition;
	public Transform		zeroObj;
	
	private Vector3			wantPos;
	private Vector3			firePos;

	public GameObject		effect1;

	public GameObject[]		balloon;
	public GameObject[]		trails;

	public GameObject[]		ballonFake;
	public Transform[]		movePosition;
	
	public GameObject[]		saveBall;
	
	private Vector3			fake3Position;
	
	private float			touchX;
	private float			touchY;
	private float			zAngles;
	
	private int				_width;
	private int				_height;
	
	public int				createCntIPhone = 10;
	private int				count;
	private int				idx;
	private int				saveDestroyIdx;

	private CannonBallFace[]	ballControl = new CannonBallFace[10];

	private Transform		myTransform;
	
	private Vector3[]		fakePosition = new Vector3[4];
	private GameObject[]	tempObj = new GameObject[3];
	
	private PackedSprite	ps;
	private PackedSprite	effectPS1;

	float baseX = 0.09f;
	float baseY = 0.2f;
	
	float fireX = 0.09f;
	float fireY = 0.25f;
	
	void Awake() {
		// Objects on layer 22 never collide with each other.
		Physics.IgnoreLayerCollision(22,22,true);
		effect1.active = false;
		
		scoreText = score.GetComponent<TextMesh>();
		scoreText.text = GameInfo.shootCount.ToString ();

		_width = Screen.width;
		_height = Screen.height;
		
		myTransform = this.transform;
		
		firePos = new Vector3(fireX, fireY, 0);
		
		int i;
		
		for(i=0; i<4; i++) {
			fakePosition[i] = movePosition[i].localPosition;
		}
		
		fake3Position = ballonFake[3].transform.localPosition;
		
		ps = cannon.GetComponent<PackedSprite>();
		
		effectPS1 = effect1.GetComponent<PackedSprite>();
		
		// balloon and saveBall need at least ten entries each, matching the fixed ballControl
		// array.
		for(i=0; i<10; i++) {
			ballControl[i] = balloon[i].GetComponent<CannonBallFace>() as CannonBallFace;
		}
		
		for(i=0; i<10; i++) {
			saveBall[i] = null;
		}
	}
	
	void Update () {	
		if(GameInfo.gameState == GameInfo.GameStates.ready) {
			if(GameInfo.playLevel == 1) {
				myTransform.localEulerAngles = new Vector3(0, 0, 30);
			}
		} else if(GameInfo.gameState == GameInfo.GameStates.play) {
			if(GameInfo.playLevel == 1) {
				if(onlyOne) {
					onlyOne = false;
					StartCoroutine(ReturnRotation());
				}
			}
			
			if(Input.GetKeyUp(KeyCode.Mouse0)) {
				if(GameInfo.canShoot) {
					touchX = Input.mousePosition.x / _width;
					touchY = Input.mousePosition.y / _height;
		
					// A release in the bottom-left 15% by 30% of the screen fires nothing.
					if(touchX > 0 && touchX < 0.15f && touchY > 0 && touchY < 0.3f) {
					} else {
						// Angle from the base point at 9% across and 20% up, in degrees, less 26.
						// For example, a touch at (0.59, 0.70) gives atan2(0.5, 0.5) = 45, then
						// 19, which is in range.
						zAngles = Mathf.Atan2(touchY - baseY, touchX - baseX) * 180 / Mathf.PI;
		
						zAngles-=26;
						if(zAngles >= -45 && zAngles <= 70) {
							GameInfo.canShoot = false;
	
							myTransform.localEulerAngles = new Vector3(0, 0, zAngles);
								
							wantPos = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0);
							firePos = Camera.main.WorldToScreenPoint(firePosition.position);
							firePos = new Vector3(firePos.x, firePos.y, 0);

							// The launch vector is the pixel drag from the fire point on screen to
							// the touch, with z zeroed.
							_power = wantPos - firePos;

							// idx is only a fallback; Fire prefers the first empty saveBall slot.
							idx = count%createCntIPhone;

							StartCoroutine(Reload());
							StartCoroutine(Fire(_power, idx));
						}							
					}
				}
			}				
		}
	}
	
	IEnumerator Reload() {
		// count is read before Fire's final increment, so each shot rotates which three ballonFake
		// objects go into tempObj.
		if(count%3 == 0) {
			tempObj[0] = ballonFake[0];
			tempObj[1] = ballonFake[1];
			tempObj[2] = ballonFake[2];

		} else if(count%3 == 1) {
			tempObj[0] = ballonFake[1];
			tempObj[1] = ballonFake[2];
			tempObj[2] = ballonFake[0];
		} else if(count%3 == 2) {
			tempObj[0] = ballonFake[2];
			tempObj[1] = ballonFake[0];
			tempObj[2] = ballonFake[1];
		}
		
		yield return new WaitForSeconds(0.25f);
		
		if(GameInfo.gameState == GameInfo.GameStates.play) {
			GameInfo.canShoot = true;
		}
	}
	
	/// <summary>
	/// Lowers the z angle 3 degrees a frame from its current value until it has been set to -30 or
	/// below, then allows shooting. From 30 this takes 21 frames; from 0 it takes eleven.
	/// </summary>
	IEnumerator ReturnRotation() {
		float		_angle = myTransform.localEulerAngles.z;
		
		bool		temp = true;
		
		while(temp) {
			myTransform.localEulerAngles = new Vector3(0, 0, _angle);
		
			if(_angle <= -30) {
				temp = false;
			}
		
			_angle-=3;
			yield return true;
		}
		GameInfo.canShoot = true;
	}
	
	bool	onlyOne = true;
	
	public void ResetData() {
		// Returns every ball home, clears all slots and counters, and reruns ReturnRotation from
		// 0, which re-enables shooting when it ends.
		GameInfo.ballCount = 0;
		GameInfo.lineCount = 0;
		
		idx = 0;
		count = 0;
		effect1.active = false;
		
		int i;
		for(i=0; i<10; i++) {
			ballControl[i].ResetPosition();
			saveBall[i] = null;
		}
		
		ballonFake[3].transform.localPosition = fake3Position;
		
		myTransform.localEulerAngles = new Vector3(0, 0, 0);
		
		StartCoroutine(ReturnRotation());
	}
	
	IEnumerator Fire(Vector3 power, int _idx) {
		ps.PlayAnim(0);
		
		int	idx = _idx;
		
		int i;
		
		// Only when all ten slots are busy does the count-based index stay.
		for(i=0; i<10; i++) {
			if(saveBall[i] == null) {
				idx = i;
				break;
			} 
		}
		
		yield return new WaitForSeconds(0.1f);
		effect1.active = true;
		effectPS1.PlayAnim(0);
		
		if(!GameInfo.mute) {
			audio.Play ();	
		}
		
		yield return new WaitForSeconds(0.04f);
		
		balloon[idx].transform.position = firePosition.position;
		ballControl[idx].ReadyFire();
		
		saveBall[idx] = balloon[idx];
		
		// The divisor per screen type turns the pixel drag into a velocity change. A 300-pixel
		// drag on 960x640 gives 50, and an unlisted type keeps the drag undivided.
		if(GameInfo.screenType == GameInfo.ScreenType.size_480x320) {
			_power /= 3.0f;
		} else if(GameInfo.screenType == GameInfo.ScreenType.size_960x640) {
			_power /= 6.0f;
		} else if(GameInfo.screenType == GameInfo.ScreenType.size_800x480) {
			_power /= 4.6f;
		} else if(GameInfo.screenType == GameInfo.ScreenType.size_854x480) {
			_power /= 4.7f;
		} else if(GameInfo.screenType == GameInfo.ScreenType.size_1280x720) {
			_power /= 6.0f;
		} else if(GameInfo.screenType == GameInfo.ScreenType.size_960x540) {
			_power /= 7.0f;
		} else if(GameInfo.screenType == GameInfo.ScreenType.size_1024x600) {
			_power /= 6.9f;
		} else if(GameInfo.screenType == GameInfo.ScreenType.size_1280x768) {
			_power /= 5.7f;
		}
		
		balloon[idx].rigidbody.isKinematic = false;
		balloon[idx].rigidbody.AddForce(_power, ForceMode.VelocityChange);

		GameInfo.playScore--;		
		GameInfo.shootCount++;
		
		// The label stops updating once shootCount reaches 10000.
		if(GameInfo.shootCount<10000) {
			scoreText.text = GameInfo.shootCount.ToString ();
		}
		
		GameInfo.ballCount++;
		count++;
	}
	
	
	public void CheckTrails(GameObject obj) {
		// A new trail root takes the empty slot of the two, and the other slot's trail is
		// destroyed 0.2 seconds later; if both slots are filled, the new root is not stored.
		if(trails[0] == null && trails[1] ==null) {
			trails[0] = obj;
		} else if(trails[0] == null && trails[1] != null) {
			trails[0] = obj;
			StartCoroutine(DestroyPath(1));
		} else if(trails[0] != null && trails[1] == null) {
			trails[1] = obj;
			StartCoroutine(DestroyPath(0));
		}
	}
	
	IEnumerator DestroyPath(int gubun) {
		yield return new WaitForSeconds(0.2f);
		Destroy(trails[gubun]);		
	}
}
