/*
 * Slides the mole left at 20 units per second until it reaches wantPosition's x, then starts
 * FireNeedle once. FireNeedle shows the fake needles and then loops: it spawns a real needle at
 * each fake's position, hides the fakes for 1 s and shows them for 0.2 s. Update sets temp every
 * frame from whether firing has started and the game is in the play state. The loop ends after the
 * pass in which temp turns false.
 */
using UnityEngine;
using System.Collections;

public class MoleControl : MonoBehaviour {
	public GameObject[] fakeNeedles;
	public GameObject[] realNeedles;
	public Transform wantPosition;
	
	private Transform myTransform;
	
	private bool temp;
	private bool checkOne = true;
	
	void  Awake (){
		TurnOnOffFake(0);
		myTransform = transform;
	}
	
	void  Start (){
	}
	
	void  Update (){
		if(myTransform.position.x > wantPosition.position.x){
			myTransform.Translate(Vector3.left * Time.deltaTime * 20.0f, Space.World);
		}else{
			if(checkOne){
				checkOne = false;
				StartCoroutine(FireNeedle());
			}
		}
		
		if(!checkOne && GameInfo.gameState == GameInfo.GameStates.play){
			temp = true;
		}else{
			temp = false;
		}
	}
	
	// Fake Needle On / Off
	void  TurnOnOffFake ( int idx   ){
		bool bol = true;
		
		// Only 0 hides the fake needles; any other idx shows them.
		if(idx == 0){
			bol = false;
		}
		for(int i=0; i<fakeNeedles.Length;i++){
			fakeNeedles[i].active = bol;
		}
	}
	
	// Fire Needle
	IEnumerator FireNeedle (){
		yield return new WaitForSeconds(0.2f);
		TurnOnOffFake(1);
		
		yield return new WaitForSeconds(0.5f);
		int i = 0;
		temp = true;
		while(temp){
			// realNeedles is indexed by the fake needles' count, so it needs at least as many
			// entries as fakeNeedles.
			for(i=0; i<fakeNeedles.Length; i++){
				(Instantiate(realNeedles[i]) as GameObject).transform.position = fakeNeedles[i].transform.position;
			}
			TurnOnOffFake(0);
			
			yield return new WaitForSeconds(1.0f);
			TurnOnOffFake(1);
			
			yield return new WaitForSeconds(0.2f);
		}
	}
}
