/*
 * Opens the pause menu during a level in three ways: a click on the Pause collider, the Escape
 * key, or the application being suspended.
 */
using UnityEngine;

public class LevelUIControl : MonoBehaviour {
	public GameObject pause;
	public GameObject pauseMenu;
	
	private AudioControl _audio;
	private RaycastHit myhit = new RaycastHit();
	private Ray myray;
	
	// Use this for initialization
	private void Start () {
		GameObject engine = GameObject.Find("_GameEngine");
		_audio = engine.GetComponent<AudioControl>();
	}
	
	// Update is called once per frame
	private void Update () {
		myray = Camera.main.ScreenPointToRay(Input.mousePosition);
		
		// Each path hides the pause button, stops shooting, sets the pause flags and state,
		// freezes time with timeScale 0 and spawns pauseMenu. The click checks only isPause, while
		// the other two paths also require the play state.
		if(Physics.Raycast(myray, out myhit, 5) && Input.GetMouseButtonDown(0)) {
			if(myhit.collider.name == "Pause" && !GameInfo.isPause) {
				pause.active = false;
				GameInfo.canShoot = false;
				GameInfo.isPause = true;
				_audio.CommonAudio(GameInfo.CommonAudios.menu);
				GameInfo.gameState = GameInfo.GameStates.pause;
				Time.timeScale = 0;
				Instantiate(pauseMenu);
			}
		}
		else if(Input.GetKeyDown(KeyCode.Escape) && !GameInfo.isPause && GameInfo.gameState == GameInfo.GameStates.play) {
			pause.active = false;
			GameInfo.canShoot = false;
			GameInfo.isPause = true;
			_audio.CommonAudio(GameInfo.CommonAudios.menu);
			GameInfo.gameState = GameInfo.GameStates.pause;
			Time.timeScale = 0;
			Instantiate(pauseMenu);
		}
	}
	
	/// <summary>
	/// Unity calls this with true when the application is suspended.
	/// </summary>
	private void OnApplicationPause(bool paused) {
		if(paused && !GameInfo.isPause && GameInfo.gameState == GameInfo.GameStates.play) {
			pause.active = false;
			GameInfo.canShoot = false;
			GameInfo.isPause = true;
			_audio.CommonAudio(GameInfo.CommonAudios.menu);
			GameInfo.gameState = GameInfo.GameStates.pause;
			Time.timeScale = 0;
			Instantiate(pauseMenu);
		}
	}
}
