/*
 * Handles taps on the settings panel and reaches the menu through the parent's MainMenuControl.
 * Exit unpauses audio unless muted, restores time and lets SettingHandler close the panel. Sound
 * toggles GameInfo.mute together with the mute icon, audio pause, time scale and the stored "Mute"
 * preference. Leaderboard and achievement call GoGameCenter with 0 and 1.
 */
using UnityEngine;

public class MainOption : MonoBehaviour {
	public GameObject mute;
	
	private MainMenuControl mmc;
	private GameEngine _game;
	
	RaycastHit myhit = new RaycastHit();
	Ray myray = new Ray();
	bool  checkOne = true;
	
	void  Start (){
		if(!GameInfo.mute){
			mute.active = false;
		}
		// Exit, sound-on, achievement and leaderboard all call mmc, so the parent must carry
		// MainMenuControl.
		mmc = transform.parent.GetComponent<MainMenuControl>();
	}

	void  Update (){
		myray = Camera.main.ScreenPointToRay(Input.mousePosition);
		// Sound, achievement and leaderboard set checkOne back right away, and exit sets it inside
		// TouchedButton, so the panel accepts the next tap.
		if (Physics.Raycast(myray, out myhit, 5) && Input.GetMouseButtonDown(0) && checkOne){
			checkOne = false;
			if(myhit.collider.name == "BtnExit"){
				TouchedButton("exit");
			}else if(myhit.collider.name == "BtnSound"){
				TouchedButton("sound");
				checkOne = true;
			}else if(myhit.collider.name == "BtnAchievement"){
				TouchedButton("achievement");
				mmc.PlayClickSound();
				checkOne = true;
			}else if(myhit.collider.name == "BtnLeaderBoard"){
				TouchedButton("leaderboard");
				mmc.PlayClickSound();
				checkOne = true;
			}else{
				checkOne = true;
			}
		}
	}
	
	// Touched Function
	void  TouchedButton ( string act   ){
		switch(act){
			case "exit":
				checkOne = true;
				mmc.PlayClickSound();
				if(!GameInfo.mute){
					AudioListener.pause = false;
				}
				Time.timeScale = 1.0f;
				mmc.SettingHandler(false);
			break;
			
			case "sound":
				checkOne = true;
				if(GameInfo.mute){	// SOUND ON
					GameInfo.mute = false;
					mmc.PlayClickSound();
					GameObject.Find("BG").GetComponent<BGControl>().ControlMainSound(true);
					mute.active = false;
					AudioListener.pause = false;
					Time.timeScale = 1.0f;
					// The stored value runs opposite to GameInfo.mute: turning sound on writes 1,
					// turning it off writes 0.
					PlayerPrefs.SetInt("Mute", 1);
				}else{						// SOUND OFF
					GameInfo.mute = true;
					mute.active = true;
					AudioListener.pause = true;
					// Muting also sets the time scale to 0, and turning sound on sets it back to
					// 1.
					Time.timeScale = 0.0f;
					PlayerPrefs.SetInt("Mute", 0);
				}
			break;
			
			case "leaderboard":
				checkOne = true;
				_game = GameObject.Find("_GameEngine").GetComponent<GameEngine>();
				_game.GoGameCenter(0);
			break;
			
			case "achievement":
				checkOne = true;
				_game = GameObject.Find("_GameEngine").GetComponent<GameEngine>();
				_game.GoGameCenter(1);
			break;
		}
	}
	
	/// <summary>
	/// Syncs the mute icon with GameInfo.mute; MainMenuControl calls this each time it shows the
	/// panel, because Start runs only once.
	/// </summary>
	public void  SetOption (){
		if(GameInfo.mute){
			mute.active = true;
		}else{
			mute.active = false;
		}
	}
}
