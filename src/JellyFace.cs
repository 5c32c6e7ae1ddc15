using UnityEngine;
using System.Collections;

/// <summary>
/// Drives the face textures: blinking by default, a bored look after sitting still, a reaction
/// after being moved, and a smile.
/// </summary>
public class JellyFace : MonoBehaviour {	//젤리 표정 실행 스크립트.
	Texture2D[] blink = new Texture2D[4];	//Array to store Blink images.
	Texture2D[] smile  = new Texture2D[9];	//Array to store Smile images.
	Texture2D[] boring = new Texture2D[4];	//Array to store Boring images.
	/// <summary>
	/// Only the first 6 slots are loaded and used; the last 4 stay null.
	/// </summary>
	Texture2D[] sukso  = new Texture2D[10];	//Array to store Sukso images.
	
	SkinnedMeshRenderer skinnedMeshRenderer;	//얼굴.

	float _time;
	int gapTime;
	Transform myTransform;	//젤리 몸체의 포지션.
	Vector3 savePosition;
	
	bool checkMoving;	//젤리가 움직이는지 체크.
	float movingTime;
	
	bool checkOne = true;
	string saveName = string.Empty;
	
	//외부 참조
	AudioControl _audio;
	
	public bool canBlink = true;
	bool canBlinkSub = true;	//깜빡임 플레그(중복 픽스)
	bool playAni = true;	//애니 플레그.
	
	public enum FaceStates	{
		blink,	//눈 깜빡임.
		fastblink, //빠른 눈 깜빡임.
		boring,	//지겨움.
		Sukso,	//숙숙.
		Smile,	//미소.
	}
	
	public FaceStates faceState;
	
	void Awake()	{
		int i = 0;
		string strPath = string.Empty;

		//이미지 초기화 하기.
		if(Screen.width == 480)	{	//저해상도의 경우일 때.
			for(i = 0; i < 4; i++)	{
				strPath = "Jelly/Blink/Blink_" + i.ToString() + "_low";
				blink[i] = Resources.Load(strPath) as Texture2D;
			}
			for(i = 0; i < 9; i++)	{
				strPath = "Jelly/Smile/Smile_" + i.ToString() + "_low";
				smile[i] = Resources.Load(strPath) as Texture2D;
			}
			for(i = 0; i < 4; i++)	{
				strPath = "Jelly/Boring/Boring_" + i.ToString() + "_low";
				boring[i] = Resources.Load(strPath) as Texture2D;
			}
			for(i = 0; i < 6; i++)	{
				strPath = "Jelly/Sukso/Sukso_" + i.ToString() + "_low";
				sukso[i] = Resources.Load(strPath) as Texture2D;
			}
		}
		else	{
			for(i = 0; i < 4; i++)	{
				strPath = "Jelly/Blink/Blink_" + i.ToString();
				blink[i] = Resources.Load(strPath) as Texture2D;
			}
			for(i = 0; i < 9; i++)	{
				strPath = "Jelly/Smile/Smile_" + i.ToString();
				smile[i] = Resources.Load(strPath) as Texture2D;
			}
			for(i = 0; i < 4; i++)	{
				strPath = "Jelly/Boring/Boring_" + i.ToString();
				boring[i] = Resources.Load(strPath) as Texture2D;
			}
			for(i = 0; i < 6; i++)	{
				strPath = "Jelly/Sukso/Sukso_" + i.ToString();
				sukso[i] = Resources.Load(strPath) as Texture2D;
			}
		}
		
		skinnedMeshRenderer = GetComponent<SkinnedMeshRenderer>();
		skinnedMeshRenderer.material.mainTexture = blink[0];	//초기 젤리 얼굴 설정.
		// Starts the endless blink loop before savePosition and gapTime are set; this is fine
		// because the loop's first step is a wait.
		BlinkControl();	//깜빡임 실행.
		gapTime = Random.Range(15, 25);	//가끔씩 실행되는 radnom 값 미리 넣기.
		myTransform = transform;	//젤리 몸체의 트랜스 폼 가져오기.
		savePosition = myTransform.position;	//젤리 몸체의 초기 포지션 가져오기.
		faceState = FaceStates.blink;	//처음 얼굴 상태 초기화.
		
		// Requires an object named "_GameEngine" with an AudioControl, or Awake throws.
		_audio = GameObject.Find("_GameEngine").GetComponent<AudioControl>();
	}
	

	void Update () {
	
		if(GameInfo.gameState == GameInfo.GameStates.play)	{	//게임이 플레이 중일 때만...
		
			// Distance moved since the previous play frame; under 0.05 counts as still.
			float _distance = Vector3.Distance(myTransform.position, savePosition);	//젤리 몸체의 매 프레임마다 이전 포지션값과 차이를 알아냄.
		
			if(faceState == FaceStates.blink)	{	//깜빡임 상태를 유지하고 있다면,
			
				if(_distance < 0.05f)	{	//젤리 몸체의 이동이 극히 미미하다면,
					_time += Time.deltaTime;	//시간을 재고,
				}
				else	{
					_time = 0;	//젤리 몸체가 많이 움직이면 시간을 초기화 시킴.
				}
				// Random.Range with ints excludes the upper bound, so gapTime is 15 to 24 seconds
				// of stillness.
				if(_time > gapTime)	{	//15 ~ 24초가 지났다면,
					_time = 0;
					gapTime = Random.Range(15, 25);
					BoringControl();	//임시적으로 지겨움 상태로...
				}
				
			}
			
			// Set by ResetAnimation; once the jelly has stayed still for over 1 second afterwards,
			// a reaction plays.
			if(checkMoving)	{	//젤리 몸체가 움직이는 상태이면서,
			
				if(_distance < 0.05f)	{	//이동이 극히 미미하다면.
					movingTime += Time.deltaTime;	//시간 잰다..
				}
				else	{
					movingTime = 0;	//많이 움직이고 있다면 초기화 시킴.
				}
				if(movingTime > 1) {	//1초가 지났다면,
					checkMoving = false;	//움직임 중지 상태로...
					movingTime = 0;
					SuksoControl();	//젤리를 숙숙 실행 상태로..
				}
			}

			if(faceState == FaceStates.boring || faceState == FaceStates.Sukso)	{	
			//현재 지겨움 또는 숙숙 상태였다면,
				if(myTransform.parent.rigidbody.velocity.sqrMagnitude > 20)	{	
				//젤리 몸체가 빠른 이동량이 감지되면, 눈 깜빡임 상태로..
					faceState = FaceStates.blink;
					// Clearing playAni stops any bored or Sukso frame loop still running so it
					// cannot overwrite the blink face.
					playAni = false;
					canBlink = true;
					skinnedMeshRenderer.material.mainTexture = blink[0];
					BlinkControl();
				}
			}
		
			savePosition = myTransform.position;	//한번 계산후 그 다음 포지션값을 참조용으로..
		}
	}
	
	//눈 깜빡임 실행...
	public void BlinkControl()	{
		faceState = FaceStates.blink;
		playAni = false;
		StopCoroutine("DoBlink");
		StartCoroutine("DoBlink");
	}
	
	IEnumerator DoBlink()	{
		// Loops until canBlink is cleared; waits 1 to 3 whole seconds between blinks (int Range
		// excludes 4).
		while(canBlink)	{	//canBlink가 true 로 계속 진행..
			int rndDelay = Random.Range(1, 4);
			yield return new WaitForSeconds(rndDelay);	//랜덤하게 시간 설정.

			// canBlinkSub keeps a second PlayBlink from starting while one is still running.
			if(canBlinkSub)	{	//중복 실행 방지.
				canBlinkSub = false;
				StartCoroutine(PlayBlink());	//눈 깜빡임 실행..
			}
		}
	}
	
	IEnumerator PlayBlink()	{
		int idx = 0;
		int cnt = 0;
		// Frame indexes run 0,1,2,3,2,1,0 over 7 steps, 0.04 seconds each.
		while(canBlink && cnt < 7)	{	//빠르게 깜빡이기.
			skinnedMeshRenderer.material.mainTexture = blink[idx];
			
			if(cnt < 3)	{
				idx++;
			}
			else	{
				idx--;
			}
			cnt++;
			yield return new WaitForSeconds(0.04f);	//0.04초 후 진행..
		}
		canBlinkSub = true;	//중복 실행 방지 변수..
	}

	//지겨운 표정 실행...
	void BoringControl()	{
		canBlink = false;
		playAni = true;
		faceState = FaceStates.boring;
		_time = 0;
		// Only 0 is ever passed here; the other branch reads boring[4] to boring[7], which the
		// 4-slot array does not hold.
		StartCoroutine(DoBoring(0));	//Param = gubun.
	}
	
	IEnumerator DoBoring(int gubun)	{	//gubun에 따라 2개로 나누어 구성.

		yield return new WaitForSeconds(0.2f);	//0.2초 후 진행..
		
		int idx = 0;
		if(gubun == 0)	{
			while(idx < 4 && playAni)	{
				skinnedMeshRenderer.material.mainTexture = boring[idx];
				idx++;
				yield return new WaitForSeconds(0.02f);
			}
		}
		else	{
			idx = 4;
			while (idx < 8 && playAni)	{	//다른 방향으로 지겨운 표정짓기.
				skinnedMeshRenderer.material.mainTexture = boring[idx];
				idx++;
				yield return new WaitForSeconds(0.02f);
			}
		}
	}
	
	//미소 실행...
	public void SmileControl()	{
		canBlink = false;
		playAni = false;
		faceState = FaceStates.Smile;
		_time = 0;
		StartCoroutine(DoSmile());
	}
	
	IEnumerator DoSmile()	{
		int cnt = 0;
		float gapTime = 0.02f;
		
		while(cnt < 2)	{
			skinnedMeshRenderer.material.mainTexture = blink[0];
			yield return new WaitForSeconds(gapTime);
			skinnedMeshRenderer.material.mainTexture = blink[1];
			yield return new WaitForSeconds(gapTime);
			skinnedMeshRenderer.material.mainTexture = blink[2];
			yield return new WaitForSeconds(gapTime);
			skinnedMeshRenderer.material.mainTexture = blink[3];
			yield return new WaitForSeconds(gapTime);
			skinnedMeshRenderer.material.mainTexture = blink[2];
			yield return new WaitForSeconds(gapTime);
			skinnedMeshRenderer.material.mainTexture = blink[1];
			yield return new WaitForSeconds(gapTime);
			skinnedMeshRenderer.material.mainTexture = blink[0];
			yield return new WaitForSeconds(gapTime);
			
			cnt++;
		}
		yield return new WaitForSeconds(0.3f);
		
		// The smile sound plays after two quick blinks and a 0.3 second pause; smile frames then
		// advance one per frame.
		_audio.PlayJelly(2);
		
		int idx = 0;
		while(idx < 9)	{	//미소 표정 보여주기.
			skinnedMeshRenderer.material.mainTexture = smile[idx];
			idx++;
			yield return true;
		}
	}
	
	//숙숙 실행...
	public void SuksoControl()	{
		canBlink = false;
		playAni = true;
		_time = 0;
		
		// Int range 0 to 4: 0 or 1 gives a fast blink (2 in 5), 4 gives Sukso (1 in 5), and 2 or 3
		// go back to blinking.
		int rnd = Random.Range(0, 5);	//숙숙 표정 또는 빠른 눈 깜빡임..
		if(rnd == 0 || rnd == 1)	{
			faceState = FaceStates.fastblink;	//빠른 눈 깜빡임 실행..
			StartCoroutine(FastBlink());
		}
		else if(rnd == 4)	{
			faceState = FaceStates.Sukso;
			StartCoroutine(DoSukso());
		}
		else	{
			canBlink = true;
			BlinkControl();
		}
	}
	
	IEnumerator FastBlink()	{	//빠른 눈 깜빡임 실행..
		int cnt = 0;
		float gapTime = 0.04f;
		
		while(cnt < 2)	{	//두번 실행 후 다시 눈 깜빡임 상태로..
			skinnedMeshRenderer.material.mainTexture = blink[0];
			yield return new WaitForSeconds(gapTime);
			skinnedMeshRenderer.material.mainTexture = blink[1];
			yield return new WaitForSeconds(gapTime);
			skinnedMeshRenderer.material.mainTexture = blink[2];
			yield return new WaitForSeconds(gapTime);
			skinnedMeshRenderer.material.mainTexture = blink[3];
			yield return new WaitForSeconds(gapTime);
			skinnedMeshRenderer.material.mainTexture = blink[2];
			yield return new WaitForSeconds(gapTime);
			skinnedMeshRenderer.material.mainTexture = blink[1];
			yield return new WaitForSeconds(gapTime);
			skinnedMeshRenderer.material.mainTexture = blink[0];
			yield return new WaitForSeconds(gapTime);
			
			cnt++;
		}
		// Returns to normal blinking only if nothing else cleared playAni during the animation.
		if(!canBlink && playAni)	{	//playAni를 체크 하여 중지 되었는지 체크..
			canBlink = true;	//눈 깜빡임 실행 상태로 해주기..
			skinnedMeshRenderer.material.mainTexture = blink[0];
			BlinkControl();
		}
	}
	
	IEnumerator DoSukso()	{	//숙숙 실행..
		playAni = true;
		
		_audio.PlayJelly(1);
		
		int idx = 0;
		while(idx < 6 && playAni)	{	//playAni를 체크 하여 중지 되었는지 체크..
			skinnedMeshRenderer.material.mainTexture = sukso[idx];
			idx++;
			// Two yields per image, so each Sukso frame shows for two rendered frames.
			yield return true;
			yield return true;
		}
		
		// Holds the last Sukso frame for 3 seconds, then plays the frames back in reverse.
		yield return new WaitForSeconds(3);
		
		idx = 5;
		while(idx >= 0 && playAni)	{	//playAni를 체크 하여 중지 되었는지 체크..
			skinnedMeshRenderer.material.mainTexture = sukso[idx];
			idx--;
			yield return true;
			yield return true;
		}
		
		if(!canBlink && playAni)	{	//playAni를 체크 하여 중지 되었는지 체크..
			canBlink = true;
			skinnedMeshRenderer.material.mainTexture = blink[0];
			BlinkControl();
		}
	}
	
	public void ResetAnimation(string str)	{	//애니 초기화.
		
		if(GameInfo.gameState == GameInfo.GameStates.play)	{
		
			// A new object name always restarts movement watching; the same name restarts it only
			// once the 3 second Timing window has passed.
			if(str != saveName) {	//이전에 애니메이션 되었던 Object 이름과 같은지 확인..
				playAni = false;	//Ani 중지..
				skinnedMeshRenderer.material.mainTexture = blink[0];	//초기화 및 움직임 체크.
				movingTime = 0;
				checkMoving = true;
				checkOne = false;
				StartCoroutine(Timing());	//Ani를 체크 순서 간격 시간 설정.
			}
			else	{
				if(checkOne) {
					checkOne = false;
					playAni = false;
					skinnedMeshRenderer.material.mainTexture = blink[0];	//초기화 및 움직임 체크.
					movingTime = 0;
					checkMoving = true;
					StartCoroutine(Timing());	//Ani를 체크 순서 간격 시간 설정.
				}
			}
			saveName = str;	//이전 Object 명을 체크 하기 위하여 저장..
		}
	}
	
	/// <summary>
	/// Reopens the same-name path of ResetAnimation 3 seconds after the last restart.
	/// </summary>
	IEnumerator Timing()	{
		yield return new WaitForSeconds(3);
		checkOne = true;
	}
	
	
	//젤리가 창피할 때.
	public void EmbrassingFace()	{
		canBlink = false;
		playAni = false;	//작동 중지..
		StartCoroutine(EmbrassingTiming());
	}
	
	IEnumerator EmbrassingTiming()	{
		yield return new WaitForSeconds(0.2f);
		skinnedMeshRenderer.material.mainTexture = blink[0];	//초기 얼굴상태로 되돌리기..
	}
	
	public void FlySound()	{
		_audio.PlayJelly(4);	//젤리 부딪칠 때 소리 실행..
	}
}
