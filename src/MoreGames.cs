/*
 * Runs a screen of external game links. A tap on a named button, found with a raycast of at most 5
 * units, plays the menu sound. The back button or Escape closes the screen; the other buttons open
 * a web or store page. Closing calls CanTouchTiming on SwipeMain's SwipeHandler before this object
 * is destroyed.
 */
using UnityEngine;

public class MoreGames : MonoBehaviour {
	private AudioControl _audio;
	
	RaycastHit myhit = new RaycastHit();
	Ray myray = new Ray();
	bool  checkOne = true;

	void  Start (){
		_audio = GameObject.Find("_GameEngine").GetComponent<AudioControl>();
	}
	
	void  Update (){
		myray = Camera.main.ScreenPointToRay(Input.mousePosition);
		if (Physics.Raycast(myray, out myhit, 5) && Input.GetMouseButtonDown(0) && checkOne){
			// Index 0 closes the screen, 1 opens a web page and 2 to 6 open store pages; any other
			// collider name does nothing.
			if(myhit.collider.name == "GoBack"){
				TouchedButton(0);
			}else if(myhit.collider.name == "GoValdator"){
				TouchedButton(1);
			}else if(myhit.collider.name == "GoPoly"){
				TouchedButton(2);
			}else if(myhit.collider.name == "GoHop"){
				TouchedButton(3);
			}else if(myhit.collider.name == "GoEgg"){
				TouchedButton(4);
			}else if(myhit.collider.name == "GoTap"){
				TouchedButton(5);
			}else if(myhit.collider.name == "GoSeal"){
				TouchedButton(6);
			}else{
				checkOne = true;
			}
		}else if(Input.GetKeyDown(KeyCode.Escape)){
			TouchedButton(0);
		}
	}
	
	// Touched Function
	void  TouchedButton ( int idx   ){
		_audio.CommonAudio(GameInfo.CommonAudios.menu);
		
		switch(idx){
			case 0:
				// The swipe handler is notified first, because Destroy removes this object and its
				// input handling.
				GameObject.Find("SwipeMain").GetComponent<SwipeHandler>().CanTouchTiming();
				Destroy(gameObject);
			break;
			
			case 1:
				Application.OpenURL("http://www.lanbetoware.example/");
			break;
			
			case 2:
				Application.OpenURL("market://details?id=com.lanbeto.polyhd");
			break;
			
			case 3:
				Application.OpenURL("market://details?id=com.lanbeto.hoprace");
			break;
			
			case 4:
				Application.OpenURL("market://details?id=com.lanbeto.eggfarm");
			break;
			
			case 5:
				Application.OpenURL("market://details?id=com.lanbeto.tapcoon");
			break;
			
			case 6:
				Application.OpenURL("market://details?id=com.lanbeto.hungryseal");
			break;
		}
	}
}
