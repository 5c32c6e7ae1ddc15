/*
 * A flipper swings open on Start and then kicks whatever enters its trigger. Targets are a
 * "potan"-tagged object, an object named "balloon", or the parent of an object on layers 18 to 21
 * that is not tagged "merge". A kick rotates to wantAngle, mirrored when centerLeft is false,
 * applies an impulse along _direction, then eases back to originalAngle. canFire blocks new kicks
 * until about 0.6 seconds after the kick starts.
 */
using UnityEngine;
using System.Collections;

public class PinBallControl : MonoBehaviour
{
	public bool centerLeft=false;//중층일때 체크
	public float wantAngle=45.0f;//어보용시간
	public Vector3 _direction;//어느방향으로 주자
	public float _power=80.0f;//파워
	private bool canFire=true;//떨어졌는지 체크
	public float originalAngle;//원본각도값
	
	private float savePower;//보관
	private AudioControl _audio;
	
	void Start()
	{
		savePower=_power;
		_audio=GameObject.Find("_GameEngine").GetComponent<AudioControl>();
		
		StartCoroutine(StartMoving());
	}
	
	/// <summary>
	/// After 0.3 seconds, the flipper rotates on local Z to 20 and then -15 degrees when centerLeft
	/// is set. Otherwise it rotates to -20 and then 15.
	/// </summary>
	IEnumerator StartMoving()
	{
		yield return new WaitForSeconds(0.3f);
		_audio.PlayAudio(20);//슁치펄
		if(centerLeft)
		{
			iTween.RotateTo(gameObject,iTween.Hash("rotation",new Vector3(0.0f,0.0f,20.0f),"time",0.3f,"islocal",true)); 
			yield return new WaitForSeconds(0.3f);
			iTween.RotateTo(gameObject,iTween.Hash("rotation",new Vector3(0.0f,0.0f,-15.0f),"time",0.3f,"islocal",true)); 		
		}
		else
		{
			iTween.RotateTo(gameObject,iTween.Hash("rotation",new Vector3(0.0f,0.0f,-20.0f),"time",0.3f,"islocal",true)); 
			yield return new WaitForSeconds(0.3f);
			iTween.RotateTo(gameObject,iTween.Hash("rotation",new Vector3(0.0f,0.0f,15.0f),"time",0.3f,"islocal",true)); 		
		}
	}
	
	void OnTriggerEnter(Collider _collider)
	{
		if(_collider.gameObject.tag=="potan"&&canFire)//포탄랑 충돌했다면
		{
			canFire=false;
			StartCoroutine(PinBallTiming(_collider.gameObject,false));
		}
		else if(_collider.gameObject.name=="balloon"&&canFire)
		{
			canFire=false;
			StartCoroutine(PinBallTiming(_collider.gameObject,false));
		}
		else if(canFire&&_collider.gameObject.layer>=18&&_collider.gameObject.layer<=21&&_collider.gameObject.tag!="merge")//bubble,merge안됨
		{//한번밟윌 bubble,merge가 아닐경우만 휴지로 작동
			canFire=false;
			// Here the parent object is the one pushed, so that parent needs a Rigidbody.
			StartCoroutine(PinBallTiming(_collider.gameObject.transform.parent.gameObject,true));
		}
	}
	
	IEnumerator PinBallTiming(GameObject obj, bool boo)
	{
		// Power is reset from the saved base on every kick, so the tenfold boost for the layer
		// case never compounds. A base of 80 gives an impulse of 800 in that case and 80
		// otherwise.
		_power=savePower;
		if(boo)//bubble
		{
			_power*=10.0f;	
		}
		
		_audio.PlayAudio(20);
		
		if(centerLeft)//대핑노들
		{
			iTween.RotateTo(gameObject,iTween.Hash("rotation",new Vector3(0.0f,0.0f,wantAngle),"time",0.5f,"islocal",true));
			obj.rigidbody.AddForce(_direction*_power,ForceMode.Impulse);
			
			
		}
		else//가늘꿈
		{
			iTween.RotateTo(gameObject,iTween.Hash("rotation",new Vector3(0.0f,0.0f,-wantAngle),"time",0.5f,"islocal",true));
			obj.rigidbody.AddForce(_direction*_power,ForceMode.Impulse);
			
		}
		
		yield return new WaitForSeconds(0.3f); 
		iTween.RotateTo(gameObject,iTween.Hash("rotation",new Vector3(0.0f,0.0f,originalAngle),"time",0.5f,"islocal",true));
	
		// canFire re-arms only after both 0.3-second waits, that is after the swing back has
		// started.
		yield return new WaitForSeconds(0.3f);
		//복구
		canFire=true;
	}
}
