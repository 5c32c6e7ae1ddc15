/*
 * Sets up one level button from its level number. Awake shows as many star objects as the saved
 * record gives, and shows or hides the lock from the PlayMaxLevel progress. SetLevel, called by
 * LevelListsControl on a click, starts the level when it is unlocked.
 */
using UnityEngine;

public class LevelListsSubControl : MonoBehaviour {
	public int level;
	public GameObject[] starts;
	public GameObject _lock;
	
	private int idx;
	
	// Use this for initialization
	private void Awake () {
		// level counts from 1 across all packages, and idx is its 0-based global index.
		idx = level - 1;
		
		if(GameInfo.currentPackage > 1) {
		}
		
		int stars = 0;
		
		switch(GameInfo.currentPackage) {
			case 1:
				if(GameInfo.packInfo1 != null) {
					string[] packEntries = PlayerPrefsX.GetStringArray("PackInfo1", '|');
					string[] fields = packEntries[idx].Split("/"[0]);
					stars = int.Parse(fields[2]);
				}
				break;
			case 2:
				if(GameInfo.packInfo2 != null) {
					string[] packEntries = PlayerPrefsX.GetStringArray("PackInfo2", '|');
					// Each pack's array holds only its own 20 levels, so the index is shifted back
					// by the pack's start: level 25 gives idx 24 and entry 4 of PackInfo2.
					string[] fields = packEntries[(idx - 20)].Split("/"[0]);
					stars = int.Parse(fields[2]);
				}
				break;
			case 3:
				if(GameInfo.packInfo3 != null) {
					string[] packEntries = PlayerPrefsX.GetStringArray("PackInfo3", '|');
					string[] fields = packEntries[(idx - 40)].Split("/"[0]);
					stars = int.Parse(fields[2]);
				}
				break;
			case 4:
				if(GameInfo.packInfo4 != null) {
					string[] packEntries = PlayerPrefsX.GetStringArray("PackInfo4", '|');
					string[] fields = packEntries[(idx - 60)].Split("/"[0]);
					stars = int.Parse(fields[2]);
				}
				break;
			case 5:
				break;
		}
		
		// starts holds three objects switched on in order for 0 to 3 stars. Any other count leaves
		// them as they were.
		switch(stars) {
			case 0:
				starts[0].active = false;
				starts[1].active = false;
				starts[2].active = false;
				break;
			case 1:
				starts[0].active = true;
				starts[1].active = false;
				starts[2].active = false;
				break;
			case 2:
				starts[0].active = true;
				starts[1].active = true;
				starts[2].active = false;
				break;
			case 3:
				starts[0].active = true;
				starts[1].active = true;
				starts[2].active = true;
				break;
		}
		
		if(GameEngine.test) {
			_lock.active = false;
		}
		else {
			// A level is unlocked when it is no higher than the saved maximum of its 20-level
			// block: with a second field of 26, levels 21 to 26 are open and 27 to 40 show the
			// lock.
			string[] _st = PlayerPrefsX.GetStringArray("PlayMaxLevel", '|');
			
			if(level <= 20) {
				if(level <= int.Parse(_st[0])) {
					_lock.active = false;
				}
				else {
					_lock.active = true;
				}
			}
			else if(level > 20 && level <= 40) {
				if(level <= int.Parse(_st[1])) {
					_lock.active = false;
				}
				else {
					_lock.active = true;
				}
			}
			else if(level > 40 && level <= 60) {
				if(level <= int.Parse(_st[2])) {
					_lock.active = false;
				}
				else {
					_lock.active = true;
				}
			}
			else if(level > 60 && level <= 80) {
				if(level <= int.Parse(_st[3])) {
					_lock.active = false;
				}
				else {
					_lock.active = true;
				}
			}
		}
	}
	
	public void SetLevel() {
		// playLevel is written before the lock check, so it changes even when a locked button is
		// clicked.
		GameInfo.playLevel = level;
		
		// GameInfo.isTest skips the lock, and otherwise the same block rule as in Awake decides.
		// Ready starts the level, and destroying the parent removes the whole list.
		if(GameInfo.isTest) {
			GameObject.Find("_GameEngine").GetComponent<GameEngine>().Ready();
			Destroy(transform.parent.gameObject);
		}
		else {
			string[] _st = PlayerPrefsX.GetStringArray("PlayMaxLevel", '|');
			
			if(level <= 20) {
				if(level <= int.Parse(_st[0])) {
					GameObject.Find("_GameEngine").GetComponent<GameEngine>().Ready();
					Destroy(transform.parent.gameObject);
				}
			}
			else if(level > 20 && level <= 40) {
				if(level <= int.Parse(_st[1])) {
					GameObject.Find("_GameEngine").GetComponent<GameEngine>().Ready();
					Destroy(transform.parent.gameObject);
				}
			}
			else if(level > 40 && level <= 60) {
				if(level <= int.Parse(_st[2])) {
					GameObject.Find("_GameEngine").GetComponent<GameEngine>().Ready();
					Destroy(transform.parent.gameObject);
				}
			}
			else if(level > 60 && level <= 80) {
				if(level <= int.Parse(_st[3])) {
					GameObject.Find("_GameEngine").GetComponent<GameEngine>().Ready();
					Destroy(transform.parent.gameObject);
				}
			}
		}
	}
}
