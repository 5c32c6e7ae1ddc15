using UnityEngine;
using System.Collections;

/// <summary>
/// Flipper: when a ball, balloon or layer 18–21 object enters, it swings to wantAngle, kicks the
/// object along _direction, then returns to originalAngle.
/// </summary>
public class PinBallControl : MonoBehaviour
{
	public bool centerLeft=false;//ÁßÃþÀÏ¶§ Ã¼Å©
	public float wantAngle=45.0f;//¾îº¸¿ë½Ã°£
	public Vector3 _direction;//¾î´À¹æÇâÀ¸·Î ÁÖÀÚ
	public float _power=80.0f;//ÆÄ¿ö
	private bool canFire=true;//¶³¾îÁ³´ÂÁö Ã¼Å©
	public float originalAngle;//¿øº»°¢µµ°ª
	
	private float savePower;//º¸°ü
	private AudioControl _audio;
	
	void Start()
	{
		savePower=_power;
		_audio=GameObject.Find("_GameEngine").GetComponent<AudioControl>();
		
		StartCoroutine(StartMoving());
	}
	
	IEnumerator StartMoving()
	{
		yield return new WaitForSeconds(0.3f);
		_audio.PlayAudio(20);//½³Ä¡ÆÞ
		// Intro wiggle. centerLeft only mirrors the rotation signs.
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
		// canFire stays false for about 0.6 s after a kick, so one flipper swing pushes only one
		// object.
		if(_collider.gameObject.tag=="potan"&&canFire)//Æ÷Åº¶û Ãæµ¹Çß´Ù¸é
		{
			canFire=false;
			StartCoroutine(PinBallTiming(_collider.gameObject,false));
		}
		else if(_collider.gameObject.name=="balloon"&&canFire)
		{
			canFire=false;
			StartCoroutine(PinBallTiming(_collider.gameObject,false));
		}
		else if(canFire&&_collider.gameObject.layer>=18&&_collider.gameObject.layer<=21&&_collider.gameObject.tag!="merge")//bubble,merge¾ÈµÊ
		{//ÇÑ¹ø¹âÀª bubble,merge°¡ ¾Æ´Ò°æ¿ì¸¸ ÈÞÁö·Î ÀÛµ¿
			canFire=false;
			// The impulse goes to the hit collider's parent, which must have a rigidbody.
			StartCoroutine(PinBallTiming(_collider.gameObject.transform.parent.gameObject,true));
		}
	}
	
	IEnumerator PinBallTiming(GameObject obj, bool boo)
	{
		// _power is reset from savePower each time, so the tenfold boost never builds up between
		// kicks.
		_power=savePower;
		if(boo)//bubble
		{
			_power*=10.0f;	
		}
		
		_audio.PlayAudio(20);
		
		if(centerLeft)//´ëÇÎ³ëµé
		{
			iTween.RotateTo(gameObject,iTween.Hash("rotation",new Vector3(0.0f,0.0f,wantAngle),"time",0.5f,"islocal",true));
			obj.rigidbody.AddForce(_direction*_power,ForceMode.Impulse);
			
			
		}
		else//°¡´Ã²Þ
		{
			iTween.RotateTo(gameObject,iTween.Hash("rotation",new Vector3(0.0f,0.0f,-wantAngle),"time",0.5f,"islocal",true));
			obj.rigidbody.AddForce(_direction*_power,ForceMode.Impulse);
			
		}
		
		yield return new WaitForSeconds(0.3f); 
		iTween.RotateTo(gameObject,iTween.Hash("rotation",new Vector3(0.0f,0.0f,originalAngle),"time",0.5f,"islocal",true));
	
		yield return new WaitForSeconds(0.3f);
		//º¹±¸
		canFire=true;
	}
}
