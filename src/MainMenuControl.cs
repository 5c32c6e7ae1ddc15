/*
 * Runs the main menu. Taps are read with a raycast of at most 5 units, and a tap on the background
 * or the settings button starts that action. Escape opens the quit panel and pauses audio and
 * time. checkOne blocks further input until SettingHandler or QuitHandler sets it back. The menu
 * also keeps three demo balls going: when a slot in balls is null and no refill is running,
 * FireControl launches ballExtra with an impulse and, a second later, instantiates that slot's
 * prefab. canFire allows only one refill at a time.
 */
using UnityEngine;
using System.Collections;

public class MainMenuControl : MonoBehaviour {
	public GameObject setting;
	public GameObject quit;
	public GameObject jelly;
	public GameObject[] ball;
	public GameObject[] balls;
	public GameObject ballExtra;
	public Transform firePosition;
	
	private GameObject instantiatedBall;
	private MenuControl _menu;
	private AudioControl _audio;
	
	RaycastHit myhit = new RaycastHit();
	Ray myray = new Ray();
	bool  checkOne = true;
	bool canFire = true;
	
	void  Awake (){
		setting.SetActiveRecursively(false);
		quit.SetActiveRecursively(false);
	}
	
	void  Start (){
		GameObject g = GameObject.Find("_GameEngine");
		_menu = g.GetComponent<MenuControl>();
		_audio = g.GetComponent<AudioControl>();
		
		/// Fire Control ///
		StartCoroutine(FireControl(true, -1));
	}
	
	/// <summary>
	/// With boo true it waits 2 s first and then fills no slot, so the -1 passed from Start is
	/// never used as an index.
	/// </summary>
	IEnumerator FireControl (bool boo, int idx){
		if(boo){
			yield return new WaitForSeconds(2.0f);
		}
		instantiatedBall = Instantiate(ballExtra) as GameObject;
		instantiatedBall.transform.parent = transform;
		instantiatedBall.transform.position = firePosition.position;
		// The impulse (300, 100, 0) throws the extra ball to the right and slightly up from
		// firePosition.
		instantiatedBall.rigidbody.AddForce(new Vector3(300, 100, 0), ForceMode.Impulse);
		yield return new WaitForSeconds(1.0f);
		if(!boo){
			// The slot is filled only after the 1 s wait, so balls[idx] stays null meanwhile;
			// canFire stays false, which stops Update from starting a second refill for it.
			balls[idx] = Instantiate(ball[idx]) as GameObject;
			balls[idx].transform.parent = transform;
		}
		canFire = true;
	}
	
	void  Update (){
		myray = Camera.main.ScreenPointToRay(Input.mousePosition);
		// A tap counts only if the ray hits within 5 units, the button went down this frame and
		// checkOne is still true, so one tap triggers at most one action.
		if (Physics.Raycast(myray, out myhit, 5) && Input.GetMouseButtonDown(0) && checkOne){
			checkOne = false;
			if(myhit.collider.name == "MainBG"){
				GameInfo.fromLevelList = true;
				TouchedButton("play");
			}else if(myhit.collider.name == "BtnSetting"){
				TouchedButton("setting");
			}else{
				// A tap on anything but MainBG or BtnSetting lets taps through again.
				checkOne = true;
			}
		}else if(Input.GetKeyDown(KeyCode.Escape) && checkOne){
			checkOne = false;
			_audio.CommonAudio(GameInfo.CommonAudios.menu);
			quit.SetActiveRecursively(true);
			AudioListener.pause = true;
			Time.timeScale = 0.0f;
		}
		
		//////// fire control ////////
		if(balls[0] == null && canFire){
			canFire = false;
			StartCoroutine(FireControl(false, 0));
		}
		if(balls[1] == null && canFire){
			canFire = false;
			StartCoroutine(FireControl(false, 1));
		}
		if(balls[2] == null && canFire){
			canFire = false;
			StartCoroutine(FireControl(false, 2));
		}
	}
	
	// Touched Function
	void  TouchedButton ( string act   ){
		switch(act){
			case "play":
				_audio.CommonAudio(GameInfo.CommonAudios.menu);
				_menu.GenerateMenu("package");
				Destroy(gameObject);
			break;
			
			case "setting":
				_audio.CommonAudio(GameInfo.CommonAudios.menu);
				// When muted, opening settings also freezes time.
				if(GameInfo.mute){
					Time.timeScale = 0.0f;
				}
				setting.SetActiveRecursively(true);
				setting.GetComponent<MainOption>().SetOption();
			break;
		}
	}
	
	//////// Setting ////////
	public void  SettingHandler ( bool boo   ){
		// Opening a panel (boo true) blocks menu taps, and closing it lets them through again.
		checkOne = !boo;
		setting.SetActiveRecursively(boo);
	}
	
	public void  QuitHandler ( bool boo   ){
		checkOne = !boo;
		quit.SetActiveRecursively(boo);
		quit.transform.GetChild(0).renderer.enabled = false;
		quit.transform.GetChild(1).renderer.enabled = false;
	}
	
	public void PlayClickSound (){
		_audio.CommonAudio(GameInfo.CommonAudios.menu);
	}
}
