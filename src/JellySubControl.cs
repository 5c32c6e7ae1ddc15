/*
 * Saves the spring joint anchors of dummy objects 0 to 15, and plays the face's fly sound when
 * isFly is set and speed goes above limitSpeed. It also times how long tagged colliders stay in
 * this trigger. A "potan" collider kept in for more than a second is told to pop. A
 * "specialcollider" kept in for more than a second becomes a trigger for 0.1 seconds.
 */
using UnityEngine;
using System.Collections;

public class JellySubControl : MonoBehaviour {
	Vector3[] springPos = new Vector3[16];

	public GameObject face;
	public GameObject[] dummy;
	public bool isFly = false;
	public float limitSpeed = 30;	//젤리가 플라이로 사라질 때 수치 설정..(초기에 몇몇 젤리들이 Fly로 움직이는 문제 발생.)
	
	float stayTime;
	float stayTime1;
	bool checkOne = true;
	
	
	// Use this for initialization
	void Start () {
	
		int i = 0;
		//init spring joint.
		for(i = 0; i < 16; i++)	{
			// dummy needs at least 16 entries, and each must have a SpringJoint.
			springPos[i] = dummy[i].GetComponent<SpringJoint>().anchor;
		}
	} 
	
	
	void Update () {
		
		if(isFly)	{
			if(rigidbody.velocity.magnitude > limitSpeed)	{
				// Clearing isFly means the sound plays once each time isFly is set.
				isFly = false;
				face.GetComponent<JellyFace>().FlySound();
			}
		}
	}
	
	void OnTriggerStay(Collider _collider)	{
	
		if(_collider.gameObject.tag == "potan")	{
			// Each timer resets only after passing 1 second, so contact time from different
			// objects with the same tag adds up.
			stayTime += Time.deltaTime;
		}
		else if(_collider.gameObject.tag == "specialcollider")	{
			stayTime1 += Time.deltaTime;
		}
		
		if(stayTime > 1)	{
			stayTime = 0;
			
			if(_collider.gameObject.tag == "potan")	{
				_collider.gameObject.GetComponent<CannonBallFace>().PlayPopForDestroy();
			}
		}
		
		if(stayTime1 > 1 && checkOne)
		{
			// checkOne blocks another switch until CheckTiming turns the collider solid again.
			checkOne = false;
			stayTime1 = 0;
			_collider.gameObject.collider.isTrigger = true;
			StartCoroutine(CheckTiming(_collider.gameObject));
		}
		
	}
	
	IEnumerator CheckTiming(GameObject obj)	{
		yield return new WaitForSeconds(0.1f);
		obj.gameObject.collider.isTrigger = false;
		checkOne = true;
	}
	
	//젤리 진행 완료..
	public void CompleteJelly()	{
	}
	
	IEnumerator CompleteActing()	{
	
	bool temp = true;
	
	while(temp)	{
	dummy[0].rigidbody.AddForce(new Vector3(20,0,0), ForceMode.Impulse);
	dummy[2].rigidbody.AddForce(new Vector3(10,10,0), ForceMode.Impulse);
	dummy[8].rigidbody.AddForce(new Vector3(-20,0,0), ForceMode.Impulse);
	dummy[10].rigidbody.AddForce(new Vector3(-10,-10,0), ForceMode.Impulse);
	dummy[12].rigidbody.AddForce(new Vector3(0,-20,0), ForceMode.Impulse);
	
		yield return true;
	yield return true;
	yield return true;
	}
	}
}
