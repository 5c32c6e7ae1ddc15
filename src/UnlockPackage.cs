/*
 * Shows an unlock panel whose texture SetTex picks. Clicks on its two buttons, or Escape, become
 * one call that closes it through the swipe object's SwipeHandler. The main button passes the code
 * SetTex stored, and exit passes 0.
 */
using UnityEngine;

public class UnlockPackage : MonoBehaviour {
	public GameObject swipe;
	public Texture2D[] unlock;
	public Texture2D[] unlockBuy;
	
	private SwipeHandler sh;
	private int gubun;
	private RaycastHit myhit = new RaycastHit();
	private Ray myray = new Ray();
	private bool checkOne = true;
	void Awake(){
		sh = swipe.GetComponent<SwipeHandler> ();
	}
	
	// Update is called once per frame
	void Update () {
		myray = Camera.main.ScreenPointToRay(Input.mousePosition); 
		if( Physics.Raycast( myray, out myhit, 5f ) && Input.GetMouseButtonDown(0) && checkOne) {
			// Cleared so further clicks are ignored until TouchedButton sets it back; a hit on any
			// other collider restores it at once.
			checkOne = false;
			if(myhit.collider.name == "BtnExit"){
				TouchedButton ("exit");
			}else if(myhit.collider.name == "BtnMain"){
				TouchedButton ("unlock");
			}else{
				checkOne = true;
			}	
		}else if(Input.GetKeyDown(KeyCode.Escape)){
			TouchedButton ("exit");
		}
	}
	private void TouchedButton(string act){
		GameInfo.isMore=false;
		switch (act) {
			case "exit":
				checkOne = true;
				sh.UnlockControl(false,0);
				break;
			case "unlock":
				checkOne=true;
			    sh.UnlockControl(false,gubun);
				break;
		}
	}
	public void SetTex(int idx){
		gubun = 0;
		// Codes 4 to 6 reuse the textures of codes 1 to 3 but keep their own code; any other value
		// keeps the current texture and stores 0.
		switch (idx) {
		case 1:
			this.renderer.material.mainTexture = unlock[0];
			gubun=1;
			break;
		case 2:
			this.renderer.material.mainTexture = unlock[1];
			gubun=2;
			break;
		case 3:
			this.renderer.material.mainTexture = unlock[2];
			gubun=3;
			break;
		case 4 :
			this.renderer.material.mainTexture = unlock[0];
			gubun=4;
			break;
		case 5:
			this.renderer.material.mainTexture = unlock[1];
			gubun=5;
			break;
		case 6:
			this.renderer.material.mainTexture = unlock[2];
			gubun=6;
			break;
		}
	}
}
