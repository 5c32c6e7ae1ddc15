/*
 * Builds menu screens from prefabs and shows ads through a static Android Java class. Ads are
 * shown in Start when GameInfo.buyStar is 0. GenerateMenu shows them again only if they have not
 * been shown yet, and GameInfo.showAd records that they were.
 */
using UnityEngine;

public class MenuControl : MonoBehaviour {
	public GameObject mainMenu;
	public GameObject package;
	public GameObject[] levelLists;
	
	private BGControl bgControl;
	private AndroidJavaClass _admob;
	
	
	void  Start (){
		GameObject g = GameObject.Find("BG");
		bgControl = g.GetComponent<BGControl>();
		
		_admob = new AndroidJavaClass("com.lanbeto.jellyballand.AdmobPluginActivity");
		if(GameInfo.buyStar == 0){
			_admob.CallStatic("ShowAds");
			GameInfo.showAd = true;
		}
	}
	
	// Menu Generater
	public void GenerateMenu (string str){
		if(GameInfo.buyStar == 0 && !GameInfo.showAd){
			_admob.CallStatic("ShowAds");
			GameInfo.showAd = true;
		}
		
		// The main sound is turned on only when arriving from outside the menus; isMenu is then
		// set so later menu switches skip it.
		if(!GameInfo.isMenu){
			bgControl.ControlMainSound(true);
		}
		GameInfo.isMenu = true;
		GameInfo.savePackInfo = -1;
		
		// All three cases set the menu state and hide score, levelInfo, bestShoot and the cannon
		// before creating a screen. An unknown str still applies the ad, sound and flag changes
		// above but creates nothing.
		switch(str){
			case "main":
				GameInfo.gameState = GameInfo.GameStates.menu;
				GetComponent<GameEngine>().score.active = false;
				GetComponent<GameEngine>().levelInfo.active = false;
				GetComponent<GameEngine>().bestShoot.active = false;
				GetComponent<GameEngine>().cannon.SetActiveRecursively(false);
				Instantiate(mainMenu);
			break;
			
			case "package":
				GameInfo.gameState = GameInfo.GameStates.menu;
				GetComponent<GameEngine>().score.active = false;
				GetComponent<GameEngine>().levelInfo.active = false;
				GetComponent<GameEngine>().bestShoot.active = false;
				GetComponent<GameEngine>().cannon.SetActiveRecursively(false);
				Instantiate(package);
			break;
			
			case "level":
				GameInfo.gameState = GameInfo.GameStates.menu;
				GetComponent<GameEngine>().score.active = false;
				GetComponent<GameEngine>().levelInfo.active = false;
				GetComponent<GameEngine>().bestShoot.active = false;
				GetComponent<GameEngine>().cannon.SetActiveRecursively(false);
				// currentPackage counts from 1: package 1 uses levelLists[0], so the value must
				// lie between 1 and levelLists.Length.
				Instantiate(levelLists[GameInfo.currentPackage-1]);
			break;
		}
	}
}
