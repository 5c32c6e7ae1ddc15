using UnityEngine;
using System.Collections;

public class BGCraneControl : MonoBehaviour {
	
	private PackedSprite ps;
	
	private bool checkOne=true;
	
	bool temp = true;
	
	// Use this for initialization
	void Start () {
		ps = GetComponent<PackedSprite>();
		
		StartCoroutine("PlayCrane");
		
	}
	
	// Update is called once per frame
	void Update () {
		// Pause stops the animation and ends the loop, and returning to play stops any loop still in
		// its wait and starts a fresh one. checkOne makes each switch act only once.
		if(GameInfo.gameState == GameInfo.GameStates.pause && checkOne)
		{
			checkOne=false;
			temp = false;
			ps.StopAnim();
		}else if(GameInfo.gameState == GameInfo.GameStates.play && !checkOne){
			checkOne = true;
			temp = true;
			StopCoroutine("PlayCrane");
			StartCoroutine("PlayCrane");
		}
	}
	
	IEnumerator PlayCrane(){
		int delayTime = 0;
		while(temp){
			// Waits a whole 4 to 9 seconds between plays, since the int overload excludes 10.
			delayTime = Random.Range(4,10);
			
			yield return new WaitForSeconds(delayTime);
			ps.PlayAnim(0);
		}
	}
}
