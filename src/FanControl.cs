/*
 * Plays this object's looping audio unless muted, optionally after a 0.3 s delay. It stops and
 * restarts the audio when GameInfo.mute changes.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class FanControl : MonoBehaviour
{
	public bool isDelay = false;
	private bool check1 = true;
	private bool check2 = true;
	
	void Start () 
	{
		if(!GameInfo.mute)
		{
			if(isDelay)
			{
				StartCoroutine(FanTiming());
			}
			else
			{
				audio.Play();
			}
		}
	}
	
	IEnumerator FanTiming()
	{
		yield return new WaitForSeconds(0.3f);
		if(!GameInfo.mute)
			audio.Play();
	}
	
	void Update () 
	{
		// check1 and check2 make each mute change act once. Both start true, so the first unmuted
		// Update calls Play (or FanTiming) again right after Start.
		if(GameInfo.mute && check1)
		{
			check1 = false;
			check2 = true;
			audio.Stop();
		}
		else if(!GameInfo.mute && check2)
		{
			check1 = true;
			check2 = false;
			if(isDelay)
			{
				StartCoroutine(FanTiming());
			}
			else
			{
				audio.Play();
			}
		}
	}
}
