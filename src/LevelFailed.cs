/*
 * Runs the failed-level screen. Start stops the background sound and plays a common audio cue, and
 * then each frame turns a click on one of three named colliders into a trip to the main menu, the
 * level list, or a restart of the level.
 */
using UnityEngine;

public class LevelFailed : MonoBehaviour {
	private GameEngine _game;
	private MenuControl _menu;
	private AudioControl _audio;
	private RaycastHit myhit = new RaycastHit();
	private Ray myray;
	
	private bool checkOne = true;
	
	// Use this for initialization
	private void Start () {
		GameObject engine = GameObject.Find("_GameEngine");
		_game = engine.GetComponent<GameEngine>();
		_menu = engine.GetComponent<MenuControl>();
		_audio = engine.GetComponent<AudioControl>();
		
		GameObject bg = GameObject.Find("BG");
		bg.GetComponent<BGControl>().StopBGSound();
		
		_audio.CommonAudio(4);
	}
	
	// Update is called once per frame
	private void Update () {
		myray = Camera.main.ScreenPointToRay(Input.mousePosition);
		
		// checkOne lets only one button act, and a click on any other collider within 5 units
		// re-arms it.
		if(Physics.Raycast(myray, out myhit, 5f) && Input.GetMouseButtonDown(0) && checkOne) {
			checkOne = false;
			if(myhit.collider.name == "GoHome") {
				TouchedButton("menu");
			}
			else if(myhit.collider.name == "GoToLevel") {
				TouchedButton("level");
			}
			else if(myhit.collider.name == "Restart") {
				TouchedButton("retry");
			}
			else {
				checkOne = true;
			}
		}
	}
	
	/// <summary>
	/// Every choice stops the common audio and sets Time.timeScale back to 1 before cleaning the
	/// game, then destroys this screen.
	/// </summary>
	private void TouchedButton(string act) {
		switch(act) {
			case "menu":
				_audio.CommonStop();
				GameInfo.gameState = GameInfo.GameStates.menu;
				Time.timeScale = 1;
				_game.CleanGame();
				_menu.GenerateMenu("main");
				Destroy(gameObject);
				break;
			case "retry":
				_audio.CommonStop();
				Time.timeScale = 1;
				_game.CleanGame();
				_game.Ready();
				Destroy(gameObject);
				break;
			case "level":
				_audio.CommonStop();
				GameInfo.gameState = GameInfo.GameStates.menu;
				Time.timeScale = 1;
				_game.CleanGame();
				_menu.GenerateMenu("level");
				Destroy(gameObject);
				break;
		}
	}
}
