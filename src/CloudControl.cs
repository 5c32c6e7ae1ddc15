/*
 * Drifts a cloud along x. When local x passes _from or _to, it jumps back to its world start
 * position and picks either speed or double speed. After _from it heads positive, after _to
 * negative.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CloudControl : MonoBehaviour
{
	private Transform myTransform;
	public float speed = 1f;
	public float _from;
	public float _to;
	private Vector3 fromPosition;
	private int rndY;
	private bool takeTurns = true;
	private float rndSpeed;
	
	void Start () 
	{
		myTransform = transform;
		fromPosition = myTransform.position;
		rndSpeed = speed;
	}
	
	void Update () 
	{
		if(takeTurns)
		{
			// Movement is in self space and scaled by deltaTime, so rndSpeed is in units per
			// second.
			myTransform.Translate(rndSpeed*Time.deltaTime, 0f, 0f);
		}
		else
		{
			myTransform.Translate(-rndSpeed*Time.deltaTime, 0f, 0f);
		}
		
		if(myTransform.localPosition.x<=_from)
		{
			myTransform.position = fromPosition;
			// Range(0,2) yields 0 or 1, so there is an even chance of base or double speed.
			int rndSpd = Random.Range(0,2);	
			if(rndSpd==0) rndSpeed = speed; 
			else if(rndSpd==1) rndSpeed = speed*2f; 			
			takeTurns = true;	
		
		}
		else if(myTransform.localPosition.x>=_to)
		{
			myTransform.position = fromPosition;
			int rndSpd = Random.Range(0,2);
			if(rndSpd==0) rndSpeed = speed; 
			else if(rndSpd==1) rndSpeed = speed*2f; 
			
			takeTurns = false;			
		}
	}	
	
	/// <summary>
	/// Waits 1 to 3 whole seconds, moves one unit right of the start at a whole-number height from
	/// 4 to 13, then sets the direction to boo.
	/// </summary>
	IEnumerator MoveTiming(bool boo)
	{
		yield return new WaitForSeconds(Random.Range(1,4));
		rndY = Random.Range(4, 14);
		myTransform.position = new Vector3(fromPosition.x+1f, rndY, fromPosition.z);
		takeTurns = boo;		
	}
}
