/*
 * Moves the carrier left at 5 units/s until its local x first drops below 23. One second later it
 * releases _right to physics. From then on both translations run each frame, so it moves at 10
 * units/s.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CarrierControl : MonoBehaviour
{
	public GameObject _right;
	public Transform jumpPosition;
	public Transform targetPosition;
	private Transform myTransform;
	private bool keepGo = false;
	private bool checkOne = true;
	
	void Start () 
	{
		myTransform = transform;
	}
	
	void Update () 
	{	
		if(myTransform.localPosition.x<23f && checkOne)
		{
			checkOne = false;
			StartCoroutine(OpenGate());
		}
		else
		{
			myTransform.Translate(Vector3.left*Time.deltaTime*5f);
		}
		
		if(keepGo)
		{
			myTransform.Translate(Vector3.left*Time.deltaTime*5f);
		}
	}	
	
	IEnumerator OpenGate()
	{
		yield return new WaitForSeconds(1f);
		_right.rigidbody.isKinematic = false;
		keepGo = true;
	}
}
