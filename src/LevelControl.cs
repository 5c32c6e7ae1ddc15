/*
 * Sets up a level when it loads and grades the run once it ends. Awake turns the boundary dead
 * zones on or off from the three flags and seeds the shot budget, score and best-shot values in
 * GameInfo. Update waits for the complete state, then LevelFinished turns the shot count into
 * stars and a score, saves progress unless GameEngine.test is set, and calls the engine's
 * SetGameScore.
 */
using UnityEngine;

public class LevelControl : MonoBehaviour {
	public int canShootNum = 10;
	public int bestTry;
	public int notBadTry;
	
	public bool bottomDead = true;
	public bool rightDead = true;
	public bool leftDead = true;
	
	private GameEngine _game;
	private LevelBoundary boundary;
	/// <summary>
	/// Keeps LevelFinished to a single call while the state stays complete.
	/// </summary>
	private bool callTwo = true;
	
	// Use this for initialization
	private void Awake () {
		GameObject engine = GameObject.Find("_GameEngine");
		_game = engine.GetComponent<GameEngine>();
		
		boundary = _game.boundary.GetComponent<LevelBoundary>();
		boundary.TurnOnOffDeadZone(bottomDead, rightDead, leftDead);
		GameInfo.canShootCount = canShootNum;
		
		canShootNum = 100;
		GameInfo.playScore = canShootNum;
		GameInfo.bestShoot = bestTry;
	}
	
	// Update is called once per frame
	private void Update () {
		if(GameInfo.gameState == GameInfo.GameStates.complete && callTwo) {
			callTwo = false;
			LevelFinished();
		}
	}
	
	private void LevelFinished() {
		int shots = GameInfo.shootCount;
		// Example: with bestTry 3 and notBadTry 5, 3 or fewer shots give 3 stars, 4 or 5 give 2,
		// and 6 or more give 1.
		if(shots <= bestTry) {
			GameInfo.currentStar = 3;
		}
		else if(shots > bestTry && shots <= notBadTry) {
			GameInfo.currentStar = 2;
		}
		else {
			GameInfo.currentStar = 1;
		}
		
		// Stars outweigh shots, and each shot under 100 adds 100: 2 stars with 4 shots gives 20000
		// + 96 * 100 = 29600.
		GameInfo.currentTotalScore = GameInfo.currentStar * 10000 + (100 - shots) * 100;
		
		if(GameEngine.test) {
		}
		else {
			// PlayMaxLevel holds four numbers, one for each block of 20 levels, each the highest
			// unlocked level in that block. Only the block holding playLevel is rewritten, and
			// only when the level just beaten is at or past that value: beating 25 with a stored
			// 25 saves 26, while a block's last level (20, 40, 60, 80) stays at its own number.
			string[] maxLevels = PlayerPrefsX.GetStringArray("PlayMaxLevel", '|');
			string _st = string.Empty;
			
			if(GameInfo.playLevel <= 20) {
				if(int.Parse(maxLevels[0]) <= GameInfo.playLevel) {
					if(GameInfo.playLevel < 20) {
						_st = (GameInfo.playLevel + 1).ToString() + "|" + maxLevels[1] + "|" + maxLevels[2] + "|" + maxLevels[3] + "|";
						PlayerPrefs.SetString("PlayMaxLevel", _st);
					}
					else {
						_st = "20|"+maxLevels[1]+"|"+maxLevels[2]+"|"+maxLevels[3]+"|";
						PlayerPrefs.SetString("PlayMaxLevel", _st);
					}
				}
			}
			else if(GameInfo.playLevel > 20 && GameInfo.playLevel <= 40) {
				if(int.Parse(maxLevels[1]) <= GameInfo.playLevel) {
					if(GameInfo.playLevel < 40) {
						_st = maxLevels[0] + "|" + (GameInfo.playLevel + 1).ToString() + "|" + maxLevels[2] + "|" + maxLevels[3] + "|";
						PlayerPrefs.SetString("PlayMaxLevel", _st);
					}
					else {
						_st = maxLevels[0] + "|40|" + maxLevels[2] + "|" + maxLevels[3] + "|";
						PlayerPrefs.SetString("PlayMaxLevel", _st);
					}
				}
			}
			else if(GameInfo.playLevel > 40 && GameInfo.playLevel <= 60) {
				if(int.Parse(maxLevels[2]) <= GameInfo.playLevel) {
					if(GameInfo.playLevel < 60) {
						_st = maxLevels[0] + "|" + maxLevels[1] + "|" + (GameInfo.playLevel + 1).ToString() + "|" + maxLevels[3] + "|";
						PlayerPrefs.SetString("PlayMaxLevel", _st);
					}
					else {
						_st = maxLevels[0] + "|" + maxLevels[1] + "|60|" + maxLevels[3] + "|";
						PlayerPrefs.SetString("PlayMaxLevel", _st);
					}
				}
			}
			else if(GameInfo.playLevel > 60 && GameInfo.playLevel <= 80) {
				if(int.Parse(maxLevels[3]) <= GameInfo.playLevel) {
					if(GameInfo.playLevel < 80) {
						_st = maxLevels[0] + "|" + maxLevels[1] + "|" + maxLevels[2] + "|" + (GameInfo.playLevel + 1).ToString() + "|";
						PlayerPrefs.SetString("PlayMaxLevel", _st);
					}
					else {
						_st = maxLevels[0] + "|" + maxLevels[1] + "|" + maxLevels[2] + "|80|";
						PlayerPrefs.SetString("PlayMaxLevel", _st);
					}
				}
			}
		}
		
		_game.SetGameScore();
	}
}
