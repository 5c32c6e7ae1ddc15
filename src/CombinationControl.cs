/*
 * Runs a four-digit lock puzzle. The panel slides in to a screen-specific x, then draws a random
 * order of the digits 1–4 and reveals each digit after a slot-machine flicker. CombinationNum
 * buttons report hits through SetNum, which compares them against uniNum in order. It uses cnt as
 * the position and check as the per-position results. A wrong hit fails the level. Four correct
 * hits destroy block and let _lock fall under physics.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CombinationControl : MonoBehaviour
{
	/// <summary>
	/// Count of correctly matched digits, 0 to 4. It indexes uniNum, check and small.
	/// </summary>
	private int cnt = 0;
	/// <summary>
	/// Target sequence. After UniqueRandomNumber it holds 1–4 in a random order, each value once.
	/// </summary>
	private int[] uniNum = new int[4];
	public GameObject block;
	public GameObject[] big;
	public GameObject[] small;
	public Texture2D[] bigNum;
	public Texture2D[] smallNum;
	public GameObject[] rightWrong;
	public Texture2D rightTex;
	public Texture2D wrongTex;
	public GameObject _lock;
	private Transform myTransform;
	private bool[] check = {false, false, false, false};
	private GameEngine _game;
	private AudioControl _audio;
	/// <summary>
	/// Local x at which ShowUp stops sliding. Set from GameInfo.screenType in Start; unknown types
	/// use -32.
	/// </summary>
	private float limitValue = -32;
	
	void Start () 
	{
		GameObject engine = GameObject.Find("_GameEngine");
		_game = engine.GetComponent<GameEngine>();	
		_audio = engine.GetComponent<AudioControl>();
		myTransform = transform;
		big[0].active = false;
		big[1].active = false;
		big[2].active = false;
		big[3].active = false;
		
		if(GameInfo.screenType==GameInfo.ScreenType.size_480x320 || GameInfo.screenType==GameInfo.ScreenType.size_960x640)
		{
			limitValue = -32f;
		}
		else if(GameInfo.screenType==GameInfo.ScreenType.size_800x480)
		{
			limitValue = -34f;
		}
		else if(GameInfo.screenType==GameInfo.ScreenType.size_854x480)
		{
			limitValue = -37f;
		}
		else if(GameInfo.screenType==GameInfo.ScreenType.size_1280x720)
		{
			limitValue = -35f;
		}
		else
		{
			limitValue = -32f;
		}
		StartCoroutine(ShowUp());
	}	
	
	/// <summary>
	/// Moves right at 30 units/s and tests after moving, so it can pass limitValue by up to one
	/// frame's step. Digits are generated only once the slide ends.
	/// </summary>
	IEnumerator ShowUp()
	{
		bool temp = true;
		while(temp)
		{
			myTransform.Translate(Vector3.right*Time.deltaTime*30f);
			if(myTransform.localPosition.x > limitValue)  
			{
				temp = false;				
			}
			yield return true;
		}
		GenerateNum();
	}		
	
	void Update () 
	{
		
	}
	
	private void GenerateNum()
	{
		UniqueRandomNumber(4);
	}
	
	/// <summary>
	/// idx is 1 to 4 from CombinationNum, and cnt counts the digits matched so far. A wrong digit
	/// fails the level and marks that button, but cnt does not advance. Once all four are matched,
	/// further hits do nothing.
	/// </summary>
	public void SetNum(int idx)
	{
		if(cnt == 4)
			return;
		if(uniNum[cnt] == idx)
		{
			check[cnt] = true;			
			_audio.PlayAudio(10);
			// In this branch uniNum[cnt] equals idx, so the mark lit is the pressed button's own.
			rightWrong[uniNum[cnt]-1].renderer.enabled = true;
			rightWrong[idx-1].renderer.material.mainTexture = rightTex;
			// smallNum is indexed by the digit 1–4, and small by position.
			small[cnt].renderer.material.mainTexture = smallNum[idx];
			cnt++;
		}
		else
		{
			check[cnt] = false;
			_audio.PlayAudio(11);
			_game.LevelFailed(0);
			rightWrong[idx-1].renderer.enabled = true;
			rightWrong[idx-1].renderer.material.mainTexture = wrongTex;
		}
		
		// A wrong hit leaves cnt unchanged, so earlier true entries stay true. The cnt == 4 guard
		// above makes this run once, on the fourth match.
		if(check[0] && check[1] && check[2] && check[3])
		{
			Destroy(block);	
			_audio.PlayAudio(13);
			_lock.rigidbody.isKinematic = false;
			_lock.rigidbody.AddForce(new Vector3(-1f, -1f, 0));
		}
	}
	
	IEnumerator GetNewNum()
	{
		yield return new WaitForSeconds(1f);
		rightWrong[0].renderer.enabled = false;
		rightWrong[1].renderer.enabled = false;
		rightWrong[2].renderer.enabled = false;
		rightWrong[3].renderer.enabled = false;
		GenerateNum();
	}
	
	/// <summary>
	/// Rejection sampling. Each slot draws 0..num-1. If the value repeats an earlier slot, --cnt
	/// then ++cnt redraws the same slot. Example: slot 0 = 2; slot 1 draws 2 and is retried, then
	/// draws 0 and keeps it. With num = 4 this yields a permutation of 0–3, shifted to 1–4.
	/// </summary>
	private void UniqueRandomNumber(int num)
	{		
		uniNum[0] = Random.Range(0,num);
		// This local cnt hides the field cnt, so the match counter is not touched here.
		int cnt = 0,idx = 0;
		cnt = 1;
	    while (cnt < num)
	    {
	        uniNum[cnt] = Random.Range(0,num);
	        for (idx = cnt - 1; idx >= 0; --idx)
	            if (uniNum[idx] == uniNum[cnt])
	            {
	                --cnt; 
	                break;
	            }
	        ++cnt;
	    }
		
		// The shift loop always covers four slots, matching the array length.
		for(cnt=0; cnt<4; cnt++)
		{
			uniNum[cnt]+=1;
		}
		StartCoroutine(ShowNum());
	}
	
	/// <summary>
	/// Plays sprite animation 0, shows the four big displays, then settles them one at a time. Each
	/// display gets 16 steps 0.03 s apart (about 0.48 s). Sound 12 plays after each display
	/// settles.
	/// </summary>
	IEnumerator ShowNum()
	{
		yield return new WaitForSeconds(.2f);
		GetComponent<PackedSprite>().PlayAnim(0);
		yield return new WaitForSeconds(.2f);
		big[0].active = true;
		big[1].active = true;
		big[2].active = true;
		big[3].active = true;
		yield return new WaitForSeconds(.5f);
		
		int i = 0;
		int cnt = 0;
		int maxCnt = 15;
		bool temp = true;
		while(temp)
		{
			// The flicker picks from bigNum 0–4, while the final texture uses the digit 1–4.
			i = Random.Range(0, 5);
			big[0].renderer.material.mainTexture = bigNum[i];
			cnt++;
			// cnt reaches 16 on the sixteenth pass. That pass's random texture is replaced at once
			// by the target digit, so 15 random frames are seen.
			if(cnt>maxCnt)
			{
				temp = false;
				big[0].renderer.material.mainTexture = bigNum[uniNum[0]];	
			}
			yield return new WaitForSeconds(0.03f);
		}
		_audio.PlayAudio(12);
		cnt = 0;		
		temp = true;
		while(temp)
		{
			i = Random.Range(0, 5);
			big[1].renderer.material.mainTexture = bigNum[i];
			cnt++;
			if(cnt>maxCnt)
			{
				temp = false;
				big[1].renderer.material.mainTexture = bigNum[uniNum[1]];	
			}
			yield return new WaitForSeconds(0.03f);
		}
		_audio.PlayAudio(12);
		cnt = 0;
		temp = true;
		while(temp)
		{
			i = Random.Range(0, 5);
			big[2].renderer.material.mainTexture = bigNum[i];
			cnt++;
			if(cnt>maxCnt)
			{
				temp = false;
				big[2].renderer.material.mainTexture = bigNum[uniNum[2]];	
			}
			yield return new WaitForSeconds(0.03f);
		}
		_audio.PlayAudio(12);
		cnt = 0;
		temp = true;		
		while(temp)
		{
			i = Random.Range(0, 5);
			big[3].renderer.material.mainTexture = bigNum[i];
			cnt++;
			if(cnt>maxCnt)
			{
				temp = false;
				big[3].renderer.material.mainTexture = bigNum[uniNum[3]];	
			}
			yield return new WaitForSeconds(0.03f);
		}
		_audio.PlayAudio(12);
	}
}
