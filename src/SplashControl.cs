/*
 * PlaySplash shows the first three splash textures in turn, two frames each, and then deactivates
 * this object, so splash needs at least three entries.
 */
using UnityEngine;
using System.Collections;

public class SplashControl : MonoBehaviour {

	public Texture2D[] splash;
	
	public void PlaySplash(){
		StartCoroutine(PlaySplashSub());
	}
	
	IEnumerator PlaySplashSub(){
		Renderer tempRenderer = gameObject.GetComponent<Renderer>();
		tempRenderer.material.mainTexture = splash[0];
		yield return true;
		yield return true;
		tempRenderer.material.mainTexture = splash[1];
		yield return true;
		yield return true;
		tempRenderer.material.mainTexture = splash[2];
		yield return true;
		yield return true;
		gameObject.active = false;
	}
}
