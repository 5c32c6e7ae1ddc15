/*
 * A lift launched by SetValue rises to _to, pauses for delay seconds, descends to _from, and then
 * stops with the lamp reset to lamps[0]. The apply flag lets only one SetValue call through per
 * round trip and is re-armed only on landing. Update moves the lift only while canMove is set. The
 * flags check1 and check2 make each end of the track fire once per trip. Setting 0 also shakes the
 * bell, plays a sound and flashes the lamp.
 */
using UnityEngine;
using System.Collections;

public class ParkLiftControl : MonoBehaviour
{
	public GameObject targetJello;
	public GameObject bell;
	public GameObject lamp;
	
	public Texture2D[] lamps;
	
	private bool goUp=false;
	private bool goDown=false;
	
	public float _from=-21.0f;
	public float _to=14.0f;	
	
	private float upSpeed=10.0f;//상승 속도
	private float downSpeed=10.0f;//하강 속도
	private float delay=0.5f;//정지단계
	private bool canMove=false;
	private bool check1=true;//하단에 카메라가 까지 뭔가 뭔가 뽑아내는 용도
	private bool check2=true;//상단에 카메라가 까지 뭔가 뭔가 뽑아내는 용도
	private bool apply=true;
	
	Transform myTransform;
	
	private AudioControl _audio;
	
	void Start()
	{
		myTransform=transform;
		_audio=GameObject.Find("_GameEngine").GetComponent<AudioControl>();
	}
	
	void Update()
	{
		if(canMove)
		{
			if(goUp)
			{
				myTransform.Translate(0.0f,upSpeed*Time.deltaTime,0.0f,Space.Self);
			}
		
			if(goDown)
			{
				myTransform.Translate(0.0f,-downSpeed*Time.deltaTime,0.0f,Space.Self);
			}
			
			// At the bottom, all motion flags are cleared and apply is re-armed. Setting check2
			// again lets the top test fire on the next trip.
			if(myTransform.localPosition.y<=_from&&check1)
			{
				check1=false;
				check2=true;
				canMove=false;
				goUp=false;
				goDown=false;	
				apply=true;
				
				lamp.renderer.material.mainTexture=lamps[0];
			}
			else if(myTransform.localPosition.y>=_to&&check2)
			{
				// At the top, clearing check2 blocks a repeat trigger. Timing(1) clears goUp, so
				// the lift holds still while canMove stays true, then sets goDown after the delay.
				check2=false;
				check1=true;
				
				StartCoroutine(Timing(1));
			}
		}	
	}
	
	IEnumerator ApplyTiming()
	{
		
		yield return new WaitForSeconds(1.0f);
	}
	
	IEnumerator Timing(int idx)
	{
		goUp=false;
		goDown=false;
		
		yield return new WaitForSeconds(delay);
		
		if(idx==0)
		{
			goUp=true;
			check2=true;
		}
		else if(idx==1)
		{
			goDown=true;
			check1=true;
			canMove=true;			
		}
	}
	
	/// <summary>
	/// Setting 0 is the strongest: up 30, down 60, top 13. Setting 1 gives a top of 3 and setting 2
	/// a top of -7. Any other idx keeps the previous speeds and _to but still starts the lift.
	/// </summary>
	public void SetValue(int idx)//축장코스 시가
	{
		if(apply)
		{
			apply=false;
			lamp.renderer.material.mainTexture=lamps[2];
			
			if(idx==0)
			{
				upSpeed=30.0f;
				downSpeed=60.0f;
				delay=0.5f;
				_to=13.0f;
				StartCoroutine(RingBell());	
			}
			else if(idx==1)
			{
				upSpeed=25.0f;
				downSpeed=40.0f;
				delay=0.5f;
				_to=3.0f;	
			}
			else if(idx==2)
			{				
				upSpeed=20.0f;
				downSpeed=30.0f;
				delay=0.5f;
				_to=-7.0f;
			}	
			
			if(targetJello!=null)
			{
				// Nudges the jello up one world unit before the ascent begins.
				targetJello.transform.position+=Vector3.up;
			}
			
			goUp=true;
			canMove=true;
		}	
	}
	
	IEnumerator RingBell()//용랭 중에 떨어 지하하면
	{
		yield return new WaitForSeconds(1.0f);
		iTween.ShakePosition(bell,iTween.Hash("amount", new Vector3(0.5f,0.5f,0.0f),"time",1.5f));
		_audio.PlayAudio(2);//램때
		bool temp=true;
		// Ten flash cycles of 0.05 + 0.05 seconds give about one second of blinking, after which
		// the lamp shows lamps[0].
		int cnt=0;
		while(temp)
		{
			lamp.renderer.material.mainTexture=lamps[1];
			yield return new WaitForSeconds(0.05f);
			lamp.renderer.material.mainTexture=lamps[2];
			yield return new WaitForSeconds(0.05f);
			cnt++;
			
			if(cnt>=10)
				temp=false;
		}
		lamp.renderer.material.mainTexture=lamps[0];
	}
}
