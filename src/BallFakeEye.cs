/*
 * Animates a blinking eye texture during play. Awake loads four textures into blink, taking the
 * low-resolution set on a 480-pixel-wide screen. Update starts one Blink coroutine when play
 * begins and clears canBlink so no second loop starts. The finish, complete and ready states set
 * canBlink again, while pause leaves it alone. A blink steps the textures 0, 1, 2, 3, 2, 1, 0,
 * holding each for two frames and blink[3] for six.
 */
using UnityEngine;
using System.Collections;

public class BallFakeEye : MonoBehaviour {
	public Texture2D[] blink;
	
	
	private bool canBlink = true;
	
	void Awake() {
		int i;
		string temp = string.Empty;
		
		// blink must already have at least four slots from the inspector, since indices 0 to 3 are
		// written without resizing.
		if(Screen.width == 480) {		// low
			for(i=0; i<4; i++) {
				temp = "Balloon/Balloon" + i.ToString() + "_low";
				blink[i] = Resources.Load(temp) as Texture2D;	
			}
		} else {
			for(i=0; i<4; i++) {
				temp = "Balloon/Balloon" + i.ToString();
				blink[i] = Resources.Load(temp) as Texture2D;	
			}
		}
		
		this.renderer.material.mainTexture = blink[0];
	}
	
	IEnumerator Blink() {
		float	rndNum = 0;
		// The loop runs while canBlink stays false; re-arming it ends the loop at the next check so
		// Update can start a fresh one.
		while(!canBlink) {
			rndNum = Random.Range(3f, 7f);
			yield return new WaitForSeconds(rndNum);
			
			// During pause the wait still elapses but the frames are skipped, so the loop goes
			// straight to another random wait.
			if(GameInfo.gameState != GameInfo.GameStates.pause) {
				this.renderer.material.mainTexture = blink[0];
			yield return true;
			yield return true;	
	
			this.renderer.material.mainTexture = blink[1];
			yield return true;
			yield return true;	
	
			this.renderer.material.mainTexture = blink[2];
			yield return true;
			yield return true;	
	
			this.renderer.material.mainTexture = blink[3];
			yield return true;
			yield return true;	
			yield return true;
			yield return true;	
			yield return true;
			yield return true;	
			
			this.renderer.material.mainTexture = blink[2];
			yield return true;
			yield return true;	
			
			this.renderer.material.mainTexture = blink[1];
			yield return true;
			yield return true;	
			
			this.renderer.material.mainTexture = blink[0];
				
			}			
		}
	}
	
	void Update () {
		if(GameInfo.gameState == GameInfo.GameStates.play) {
			if(canBlink) {
				canBlink = false;
				StartCoroutine(Blink());
			}
		} else if(GameInfo.gameState == GameInfo.GameStates.finish) {
			if(!canBlink) {
				canBlink = true;
			}
		} else if(GameInfo.gameState == GameInfo.GameStates.complete) {
			if(!canBlink) {
				canBlink = true;
			}
		} else if(GameInfo.gameState == GameInfo.GameStates.ready) {
			if(!canBlink) {
				canBlink = true;
			}
		}
	}
}
