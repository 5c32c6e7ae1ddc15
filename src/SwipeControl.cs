/*
 * Runs a horizontal page swiper. While a press that began inside mouseRect is held, smoothValue
 * follows the pointer; otherwise it eases toward the whole-number page currentValue. When the
 * press ends, a tap opens the chosen package through CheckCanOpen, and a drag snaps to a new page.
 * A release in the bottom-right corner opens the main menu.
 */
using UnityEngine;
using System;
using System.Collections;

public class SwipeControl : MonoBehaviour {
	
	public bool skipAutoSetup;
	public bool controlEnabled = true;
	
	public bool allowInput = true;
	public float partWidth;
	public int startValue;
	
	public int currentValue;
	public int maxValue;
	
	public Rect mouseRect;
	public bool clickEdgeToSwitch = true;
	public Rect leftEdgeRectForClickSwitch;
	public Rect rightEdgeRectForClickSwitch;
	
	float partFactor = 1.0f;
	bool touched;
	
	private int[] fingerStartArea = new int[5];
	int mouseStartArea;
	
	public float smoothValue;
	float smoothStartPos;
	float smoothDragOffset = 0.2f;
	float[] prevSmoothValue = new float[5];
	float lastSmoothValue;
	
	float realtimeStamp;
	public float maxSpeed = 20;
	float xVelocity;
	
	Vector2 mStartPos;
	Vector3 pos;
	Vector2 tPos;
	
	public Matrix4x4 matrix = Matrix4x4.identity;
	public bool debug;
	
	MenuControl _menu;
	
	int touchCheckValue = 800;
	
	float _width, _height;
	
	bool checkOne = true;
	
	IEnumerator Start () {
		GameInfo.gameState = GameInfo.GameStates.menu;
		if(clickEdgeToSwitch && !allowInput) 
			Debug.LogWarning("You have enabled clickEdgeToSwitch, but it will not work because allowInput is disabled!", this);
		yield return new WaitForSeconds (0.2f);
		if(!skipAutoSetup) Setup();
		_menu = GameObject.Find("_GameEngine").GetComponent<MenuControl>();
		
		_width = Screen.width;
		_height = Screen.height;
		
		// This runs after Setup, so the page derived from currentPackage replaces the startValue
		// that Setup assigned.
		CheckCurrentValue();
	}
	
	void CheckCurrentValue(){
		switch (GameInfo.currentPackage) {
		case 1:
			currentValue = 0;
			break;
		case 2:
			currentValue = 1;
			break;
		case 3:
			currentValue = 2;
			break;
		case 4:
			currentValue = 3;
			break;
		case 5:
			currentValue = 4;
			break;
		}
	}
	
	public void Setup() {
		
		// partFactor turns pixels into pages: with partWidth 400, a 200-pixel drag moves
		// smoothValue by 0.5.
		partFactor = 1 / partWidth;
		
		// smoothValue takes currentValue before startValue replaces it, so the view starts from
		// the old page and eases to the new one.
		smoothValue = currentValue;
		currentValue = startValue;
		
		mouseRect = new Rect(-90f,-260f,470f,458f);
		
		// An all-zero left rect counts as unset, so both edge rects are then derived from
		// mouseRect.
		if(leftEdgeRectForClickSwitch == new Rect(0,0,0,0)) CalculateEdgeRectsFromMouseRect();
		if(matrix == Matrix4x4.zero) matrix = Matrix4x4.identity.inverse;
	}
	
	public void SetMouseRect(Rect myRect) {
		mouseRect = myRect;
	}
	
	public void CalculateEdgeRectsFromMouseRect() {
		CalculateEdgeRectsFromMouseRect(mouseRect);
	}
	
	/// <summary>
	/// Splits the rect down the middle: for mouseRect -90,-260,470,458 the left half spans x -90 to
	/// 145 and the right half 145 to 380.
	/// </summary>
	public void CalculateEdgeRectsFromMouseRect(Rect myRect) {
		leftEdgeRectForClickSwitch.x = myRect.x;
		leftEdgeRectForClickSwitch.y = myRect.y;
		leftEdgeRectForClickSwitch.width = myRect.width * 0.5f;
		leftEdgeRectForClickSwitch.height = myRect.height;
		
		rightEdgeRectForClickSwitch.x = myRect.x + (myRect.width * 0.5f);
		rightEdgeRectForClickSwitch.y = myRect.y;
		rightEdgeRectForClickSwitch.width = myRect.width * 0.5f;
		rightEdgeRectForClickSwitch.height = myRect.height;
	}
	
	public void SetEdgeRects(Rect leftRect, Rect rightRect) {
		leftEdgeRectForClickSwitch = leftRect;
		rightEdgeRectForClickSwitch = rightRect;
	}
	
	private float GetAvgValue(float[] arr) {
		float val = 0;
		for (int i=0; i < arr.Length; i++)
			val += arr[i];
		return val / arr.Length;
	}
	
	private void FillArrayWithValue(float[] arr, float val) {
		for (int i=0; i < arr.Length; i++)
			arr[i] = val;
	}
	
	void Update() {
		if(controlEnabled) {
			touched = false;
			if(allowInput) {
				if (Input.GetMouseButton(0) || Input.GetMouseButtonUp(0)) {
					// Flips y to a top-left origin, as GUI coordinates use, then maps the point
					// through the inverse of matrix into mouseRect space.
					pos = new Vector3(Input.mousePosition[0], Screen.height-Input.mousePosition[1], 0);
					tPos = matrix.inverse.MultiplyPoint3x4(pos);
					if(Input.GetMouseButtonDown(0) && mouseRect.Contains(tPos)) {
						mouseStartArea = 1;
					}
					if(mouseStartArea == 1) {
						touched = true;
						
						if(Input.GetMouseButtonDown(0)) {
							mStartPos = tPos;
							// Anchored this way, smoothValue keeps its current value at the press
							// and falls as the pointer moves right.
							smoothStartPos = smoothValue + tPos.x * partFactor;
							FillArrayWithValue(prevSmoothValue, smoothValue);
							//NOTE: invert direction
						}
					
						smoothValue = smoothStartPos - (tPos.x * partFactor);
						
						// Allows an overshoot of 0.12 at either end, e.g. -0.12 to 4.12 when
						// maxValue is 4.
						if(smoothValue < -0.12f) {
							smoothValue = -0.12f;
						} else if(smoothValue > maxValue + 0.12f) {
							smoothValue = maxValue + 0.12f;
						}
						
						if(Input.GetMouseButtonUp(0)) {
							// A mouse move of under 5 units (squared distance 25) counts as a tap.
							if((tPos - mStartPos).sqrMagnitude < 25) {
								CheckCanOpen();
							} else {
								// The last frame's gain over the five-frame average is added as
								// momentum. Example: smoothValue 1.4 with average 1.2 projects to
								// 1.6, which is more than 0.2 from page 1, so it rounds to page 2
								// and xVelocity starts at 0.2.
								if((currentValue - (smoothValue + (smoothValue - GetAvgValue(prevSmoothValue)))) > smoothDragOffset || (currentValue - (smoothValue + (smoothValue - GetAvgValue(prevSmoothValue)))) < -smoothDragOffset) {
									currentValue = (int) Mathf.Round(smoothValue + (smoothValue - GetAvgValue(prevSmoothValue)));
									xVelocity = smoothValue - GetAvgValue(prevSmoothValue);
									if(currentValue > maxValue) {
										currentValue = maxValue;
									} else if(currentValue < 0) {
										currentValue = 0;
									}
								}
							}
							mouseStartArea = 0;
						}
	
						for(int i = prevSmoothValue.Length - 1; i > 0; i--) {
							prevSmoothValue[i] = prevSmoothValue[i-1];
						}
						prevSmoothValue[0] = smoothValue;
					}
				}
				
				// Touches follow the same steps for each finger, tracked in fingerStartArea by
				// fingerId, which must be below 5.
				foreach(Touch touch in Input.touches) {
					pos = new Vector3(touch.position.x, Screen.height-touch.position.y, 0);
					tPos = matrix.inverse.MultiplyPoint3x4(pos);
					if(touch.phase == TouchPhase.Began && mouseRect.Contains(tPos)) {
						fingerStartArea[touch.fingerId] = 1;
					}
					if(fingerStartArea[touch.fingerId] == 1) {
						touched = true;
						
						if(touch.phase == TouchPhase.Began) {
							smoothStartPos = smoothValue + tPos.x * partFactor;
							FillArrayWithValue(prevSmoothValue, smoothValue);
						}
						
						smoothValue = smoothStartPos - (tPos.x * partFactor);
						
						if(smoothValue < -0.12f) {
							smoothValue = -0.12f;
						} else if(smoothValue > maxValue + 0.12f) {
							smoothValue = maxValue + 0.12f;
						}
						
						
						if(touch.phase == TouchPhase.Ended) {
							// Touch taps allow a larger move, up to a squared distance of 800,
							// about 28 units.
							if((tPos - mStartPos).sqrMagnitude < touchCheckValue) {
								CheckCanOpen();
							} else {
								if((currentValue - (smoothValue + (smoothValue - GetAvgValue(prevSmoothValue)))) > smoothDragOffset || (currentValue - (smoothValue + (smoothValue - GetAvgValue(prevSmoothValue)))) < -smoothDragOffset) {
									currentValue = (int) Mathf.Round(smoothValue + (smoothValue - GetAvgValue(prevSmoothValue)));
									xVelocity = smoothValue - GetAvgValue(prevSmoothValue);
									if(currentValue > maxValue) {
										currentValue = maxValue;
									} else if(currentValue < 0) {
										currentValue = 0;
									}
								}
							}
						}

						for(int i = prevSmoothValue.Length - 1; i > 0; i--) {
							prevSmoothValue[i] = prevSmoothValue[i-1];
						}
						prevSmoothValue[0] = smoothValue;
					}
					if(touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled) {
						fingerStartArea[touch.fingerId] = 0;
					}
				}
				
			}//if allowInput
			
			// With nothing touched, eases toward currentValue with a 0.3-second smoothing time
			// capped at maxSpeed. It uses real elapsed time, so it keeps moving when timeScale is
			// zero.
			if(!touched) {
				smoothValue = Mathf.SmoothDamp(smoothValue, currentValue, ref xVelocity, 0.3f, maxSpeed, Time.realtimeSinceStartup - realtimeStamp);
			}
			
			realtimeStamp = Time.realtimeSinceStartup;
		}//controlEnabled
		
		
		// Runs even when controlEnabled is false: a release with x between 80% and 100% of the
		// width and y in the bottom 13% of the height opens the main menu.
		if(Input.GetMouseButtonUp(0)){
			float mouseX = Input.mousePosition.x / _width;
			float mouseY = Input.mousePosition.y / _height;
			if(mouseX > 0.8f && mouseX < 1.0f &&
				mouseY > 0.0f && mouseY < 0.13f){
				GameObject.Find("_GameEngine").GetComponent<MenuControl>().GenerateMenu("main");
				Destroy(this.gameObject);
			}
		}
		
	}
	
	void CheckCanOpen(){
		switch (currentValue) {
		case 0:
			GameInfo.currentPackage = 1;
			break;
		case 1:
			GameInfo.currentPackage = 2;
			break;
		case 2:
			GameInfo.currentPackage = 3;
			break;
		case 3:
			GameInfo.currentPackage = 4;
			break;
		case 4:
			GameInfo.currentPackage = 5;
			break;
		default:
			break;
		}
		
		//apply package number
		if(GameInfo.currentPackage <= 4 && currentValue != 5 && checkOne){
			checkOne = false;
			_menu.GenerateMenu("level");
			Destroy(this.gameObject);
		}
	}
	
	/// <summary>
	/// In debug mode, labels the first touch with its raw and transformed positions and draws
	/// mouseRect through matrix to show the drag area.
	/// </summary>
	void OnGUI() {
		if(debug) {
			if(Input.touchCount > 0)
				GUI.Label(new Rect(Input.GetTouch(0).position.x + 15, Screen.height-Input.GetTouch(0).position.y - 60, 200, 100), "pos : " + pos + "\ntPos: " + tPos);
			
			GUI.matrix = matrix;
			GUI.Box(mouseRect, GUIContent.none);
		}
	}
}
