/*
 * Drives the level-list screen for GameInfo.currentPackage. Awake marks the game as in the menu
 * and shows the pack's total stars, and Start fetches the menu and audio components from
 * _GameEngine. Update sends clicks to Back or to single level entries, and Escape acts like Back.
 */
using UnityEngine;

public class LevelListsControl : MonoBehaviour {
	public GameObject starTotal;
	
	private MenuControl _menu;
	private AudioControl _audio;
	private RaycastHit myhit = new RaycastHit();
	private Ray myray;
	
	private bool checkOne = true;
	
	// Use this for initialization
	private void Awake () {
		GameInfo.gameState = GameInfo.GameStates.menu;
		int stars = 0;
		
		// A pack's saved array is read only when its GameInfo.packInfo field is set. Each of its
		// first 20 entries is a slash-separated record whose third field is that level's stars, so
		// a pack of all 3-star levels shows 60. Package 5 leaves the total at 0.
		switch(GameInfo.currentPackage) {
			case 1:
				if(GameInfo.packInfo1 != null) {
					string[] packEntries = PlayerPrefsX.GetStringArray("PackInfo1", '|');
					
					for(int i = 0; i < 20; i++) {
						string[] fields = packEntries[i].Split("/"[0]);
						stars += int.Parse(fields[2]);
					}
				}
				break;
			case 2:
				if(GameInfo.packInfo2 != null) {
					string[] packEntries = PlayerPrefsX.GetStringArray("PackInfo2", '|');
					
					for(int i = 0; i < 20; i++) {
						string[] fields = packEntries[i].Split("/"[0]);
						stars += int.Parse(fields[2]);
					}
				}
				break;
			case 3:
				if(GameInfo.packInfo3 != null) {
					string[] packEntries = PlayerPrefsX.GetStringArray("PackInfo3", '|');
					
					for(int i = 0; i < 20; i++) {
						string[] fields = packEntries[i].Split("/"[0]);
						stars += int.Parse(fields[2]);
					}
				}
				break;
			case 4:
				if(GameInfo.packInfo4 != null) {
					string[] packEntries = PlayerPrefsX.GetStringArray("PackInfo4", '|');
					
					for(int i = 0; i < 20; i++) {
						string[] fields = packEntries[i].Split("/"[0]);
						stars += int.Parse(fields[2]);
					}
				}
				break;
			case 5:
				break;
		}
		
		starTotal.GetComponent<TextMesh>().text = stars.ToString();
	}
	
	// Use this for initialization
	private void Start () {
		GameObject engine = GameObject.Find("_GameEngine");
		_menu = engine.GetComponent<MenuControl>();
		_audio = engine.GetComponent<AudioControl>();
	}
	
	// Update is called once per frame
	private void Update () {
		myray = Camera.main.ScreenPointToRay(Input.mousePosition);
		
		// Clicks are ray-cast up to 10 units, and checkOne blocks repeat actions until a click is
		// handled.
		if(Physics.Raycast(myray, out myhit, 10) && Input.GetMouseButtonDown(0) && checkOne) {
			checkOne = false;
			if(myhit.collider.name == "Back") {
				_audio.CommonAudio(GameInfo.CommonAudios.menu);
				_menu.GenerateMenu("package");
				GameInfo.fromLevelList = true;
				Destroy(gameObject);
			}
			else if(myhit.collider.tag == "levellist") {
				// The entry checks whether its level is unlocked before starting it. checkOne is
				// re-armed because a locked entry leaves this list on screen.
				myhit.collider.GetComponent<LevelListsSubControl>().SetLevel();
				_audio.CommonAudio(GameInfo.CommonAudios.menu);
				checkOne = true;
			}
			else {
				checkOne = true;
			}
		}
		else if(Input.GetKeyDown(KeyCode.Escape)) {
			_audio.CommonAudio(GameInfo.CommonAudios.menu);
			_menu.GenerateMenu("package");
			GameInfo.fromLevelList = true;
			Destroy(gameObject);
		}
	}
}
