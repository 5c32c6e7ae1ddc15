/*
 * Flickers the renderer: after a random delay of 0 to 3 s, it hides for 0.02 s and then stays
 * visible for a random 5 to 14 s, repeating for as long as the coroutine runs.
 */
using UnityEngine;
using System.Collections;

public class MineLightControl : MonoBehaviour {
	private Renderer myRenderer;
	
	void  Start (){
		myRenderer = renderer;
		StartCoroutine(LightControl());
	}
	
	IEnumerator LightControl (){
		int rndNum = Random.Range(0, 4);
		yield return new WaitForSeconds(rndNum);
		
		bool temp = true;
		while(temp){
			myRenderer.enabled = false;
			yield return new WaitForSeconds(0.02f);
			myRenderer.enabled = true;
			
			rndNum = Random.Range(5, 15);
			yield return new WaitForSeconds(rndNum);
		}
	}
}
