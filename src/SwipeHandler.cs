/*
 * Drives a horizontally scrolling menu of attractions: a drag across most of the screen moves this
 * object between fixed x positions in posX, and a short tap in the centre opens whatever
 * attraction is lined up. Start picks the first position from GameInfo, scrolls there with
 * SwipeMoveTiming and lets AniTiming switch on only that attraction's animation controller. Locked
 * packs raise the unlock panel, and UnlockControl records a purchase in PlayerPrefs.
 * GameInfo.isMore and checkOne act as shared input locks: while isMore is set, touches are
 * ignored, and checkOne lets only one menu change or panel open happen until WorkTiming resets it.
 */
using UnityEngine;
using System.Collections;

public class SwipeHandler : MonoBehaviour {
	/// <summary>
	/// Press position in screen fractions (0 to 1), divided by the screen size cached in Start; it
	/// is also reused by the back-corner test in Update.
	/// </summary>
	private float touchX, touchY;
	/// <summary>
	/// X fraction where the current drag began; a release is compared against it to tell a swipe
	/// from a tap.
	/// </summary>
	private float saveX = 0.5f;
	private int _width, _height;
	/// <summary>
	/// Minimum horizontal drag, as a fraction of screen width, that counts as a swipe: on a 1000 px
	/// wide screen the finger must move more than 50 px.
	/// </summary>
	private float checkValue = 0.05f;
	private bool checkMove = false;
	
	private Transform myTransform;
	private Vector3 myPosition;
	
	private MenuControl _menu;
	private AudioControl _audio;
	
	/// <summary>
	/// Elements 1 to 3 must carry a SwipeSubControl for packs 2 to 4, which UnlockControl and
	/// GoodJob call.
	/// </summary>
	public GameObject[] _open;
	/// <summary>
	/// Start reads attraction controllers from elements 0 to 4, so the array needs at least five
	/// entries.
	/// </summary>
	public GameObject[] _sub;
	
	/// <summary>
	/// Resting x positions for idx 1 to 6; entries 0 and 7 are only used as brief overshoot targets
	/// when swiping past either end.
	/// </summary>
	private float[] posX = {56.5f, 36.5f, 1.5f, -33.5f, -68.5f, -103.5f, -138.5f, -158.5f};
	/// <summary>
	/// Index into posX of the attraction currently centred, kept between 1 and 6 once a swipe
	/// finishes.
	/// </summary>
	private int idx = 2;
	
	public GameObject unlock;
	
	private UnlockPackage up;
	
	public GameObject totalStar;
	private int starTotalNum;
	
	public GameObject uiBall1, uiBall2;
	
	public GameObject moreGames;
	public GameObject store;
	
	private GameObject instantiatedBall1, instantiatedBall2;
	
	private Vector3 pos;
	
	/// <summary>
	/// One-shot guard: cleared when a menu change or unlock panel is triggered so repeated taps do
	/// nothing, and set again by WorkTiming.
	/// </summary>
	private bool checkOne = true;
	/// <summary>
	/// Gates swipe input; WorkTiming sets it back to true.
	/// </summary>
	private bool canMove = true;
	
	// Use this for initialization
	void Start () {
		// Coming back from a level list, the menu reopens on that list's pack: package 2 gives idx
		// 3 and SwipeMoveTiming(0), which tweens to posX[3]; package 1 keeps the default idx 2
		// with no scroll.
		if(GameInfo.fromLevelList){
			switch(GameInfo.currentPackage){
			case 1:
				break;
			case 2:
				idx = 3;
				StartCoroutine(SwipeMoveTiming(0));
				StartCoroutine(AniTiming(idx));
				break;
			case 3:
				idx = 4;
				StartCoroutine(SwipeMoveTiming(1));
				StartCoroutine(AniTiming(idx));
				break;
			case 4:
				idx = 5;
				StartCoroutine(SwipeMoveTiming(2));
				StartCoroutine(AniTiming(idx));
				break;
			}
		}
		else if(GameInfo.playLevel == 20){
			// After finishing level 20 with a request to go on while pack 2 is still locked, the
			// menu scrolls to pack 2 so the player sees the locked entry.
			if(!GameInfo.openPack2 && GameInfo.isNext){
				idx = 3;
				StartCoroutine(SwipeMoveTiming(0));
				StartCoroutine(AniTiming(idx));
			}
			else idx = 2;
		}	
		else if(GameInfo.playLevel < 20){
			idx = 2;
			StartCoroutine(AniTiming(idx));
		}
		else if(GameInfo.playLevel == 40){
			if(!GameInfo.openPack3 && GameInfo.isNext){
				idx = 4;
				StartCoroutine(SwipeMoveTiming(1));
				StartCoroutine(AniTiming(idx));
			}
			else{
				idx = 3;
				StartCoroutine(SwipeMoveTiming(0));
				StartCoroutine(AniTiming(idx));	
			}
		}
		else if(GameInfo.playLevel > 20 && GameInfo.playLevel < 40){
			// Ranges map levels to packs, for example level 45 gives idx 4 and SwipeMoveTiming(1),
			// which moves to posX[4] = -68.5.
			idx = 3;
			StartCoroutine(SwipeMoveTiming(0));
			StartCoroutine(AniTiming(idx));
		}
		else if(GameInfo.playLevel == 60){
			if(!GameInfo.openPack4 && GameInfo.isNext){
				idx = 5;
				StartCoroutine(SwipeMoveTiming(2));
				StartCoroutine(AniTiming(idx));
			}
			else{
				idx = 4;
				StartCoroutine(SwipeMoveTiming(1));
				StartCoroutine(AniTiming(idx));	
			}
		}
		else if(GameInfo.playLevel > 40 && GameInfo.playLevel < 60){
			idx = 4;
			StartCoroutine(SwipeMoveTiming(1));
			StartCoroutine(AniTiming(idx));
		}
		else if(GameInfo.playLevel == 80){
			// Finishing level 80 and going on moves one past pack 4, to idx 6.
			if(GameInfo.isNext){
				idx = 6;
				StartCoroutine(SwipeMoveTiming(3));
				StartCoroutine(AniTiming(idx));
			}
			else{
				idx = 5;
				StartCoroutine(SwipeMoveTiming(2));
				StartCoroutine(AniTiming(idx));			
			}
		}
		else if(GameInfo.playLevel > 60 && GameInfo.playLevel < 80){
			idx = 5;
			StartCoroutine(SwipeMoveTiming(2));
			StartCoroutine(AniTiming(idx));
		}
		else{
			// Any other level value, such as one above 80 other than 80 itself, falls back to the
			// first pack's position without starting an animation.
			idx = 2;
		}
		//초기화
		GameInfo.fromLevelList = false;
		// fromLevelList and isNext are consumed here, so they only steer the Start that follows
		// right after they were set.
		GameInfo.isNext = false;
		
		// Audio and menu switching come from components on the object named _GameEngine; if that
		// object is missing, this lookup fails.
		GameObject _engine = GameObject.Find("_GameEngine");
		_menu = _engine.GetComponent<MenuControl>();
		_audio = _engine.GetComponent<AudioControl>();
		
		_width = Screen.width;
		_height = Screen.height;
		
		myTransform = transform;
		myPosition = myTransform.position;
		
		// The snow controller sits on the first child of the fourth sub object, while the
		// MovingObject is on that sub object itself.
		uf = _sub[0].GetComponent<UIFerrisControl>();
		uc = _sub[1].GetComponent<UICraneControl>();
		um = _sub[2].GetComponent<UIMainCartControl>();
		mo = _sub[3].GetComponent<MovingObject>();
		us = _sub[3].transform.GetChild(0).GetComponent<UISnowControl>();
		
		up = unlock.GetComponent<UnlockPackage>();
		ug = _sub[4].GetComponent<UIMoreControl>();
		
		// The unlock panel starts hidden and is shown only by CheckCanOpen for a locked pack.
		unlock.SetActiveRecursively(false);
		
		GetTotalStar();
	}
	
	UIFerrisControl uf;
	UICraneControl uc;
	UIMainCartControl um;
	UISnowControl us;
	MovingObject mo;
	
	UIMoreControl ug;
	
	// Update is called once per frame
	void Update () {
		// A press is ignored while a drag is already open, while input is locked, or while a popup
		// has set isMore.
		if(Input.GetKeyDown(KeyCode.Mouse0) && !checkMove && canMove && !GameInfo.isMore){
			touchX = Input.mousePosition.x / _width;
			touchY = Input.mousePosition.y / _height;
		
			// The bottom fifth of the screen is left out of the swipe area, so presses there never
			// start a drag.
			if(touchX > 0 && touchX < 1 && touchY > 0.2f && touchY < 1){
				checkMove = true;
				saveX = touchX;
			}
		}//if touch down
		
		// A press in the bottom-right corner (x above 80%, y below 10%) returns to the main menu,
		// clearing any spawned balls and destroying the whole menu hierarchy through the parent.
		if(touchX > 0.8f && touchX < 1 && touchY > 0f && touchY < 0.1f && checkOne && !GameInfo.isMore){
			_audio.CommonAudio(GameInfo.CommonAudios.menu);
			DestroyBall();
			_menu.GenerateMenu("main");
			Destroy(transform.parent.gameObject);
		}
		else if(Input.GetKeyDown(KeyCode.Escape) && checkOne && !GameInfo.isMore){
			_audio.CommonAudio(GameInfo.CommonAudios.menu);
			DestroyBall();
			_menu.GenerateMenu("main");
			Destroy(transform.parent.gameObject);
		}
		
		
		// The release position decides the action: a drag of more than checkValue to either side
		// swipes, and a short tap inside the central box opens the attraction in front.
		if(Input.GetKeyUp(KeyCode.Mouse0) && checkMove && canMove && !GameInfo.isMore){
			checkMove = false;
			touchX = Input.mousePosition.x / _width;
			touchY = Input.mousePosition.y / _height;
		
			if(touchX > 0 && touchX < 1 && touchY > 0.2f && touchY < 1){
				// Dragging right shows the previous attraction; from idx 1, idx drops to 0, so the
				// object tweens toward posX[0] = 56.5, then idx is clamped to 1 and a delayed
				// tween brings it back to 36.5, giving a bounce.
				if(touchX - saveX > checkValue){//오른쪽으로 밀어냄
					checkMove = false;
					
					idx -= 1;
					if(idx < 1){
						iTween.MoveTo(gameObject, iTween.Hash("position", new Vector3(posX[idx], myPosition.y, myPosition.z), "time", 0.4f));
						idx = 1;
						
						iTween.MoveTo(gameObject, iTween.Hash("position", new Vector3(posX[idx], myPosition.y, myPosition.z), "delay", 0.2f, "time", 0.5f));
					}
					else{
						iTween.MoveTo(gameObject, iTween.Hash("position", new Vector3(posX[idx], myPosition.y, myPosition.z), "time", 0.5f));
					}
					// Leaving position 4 for 3 or 5 removes the balls that AniTiming spawned for
					// position 4.
					if(idx == 3 || idx == 5) DestroyBall();
					
					StartCoroutine(AniTiming(idx));
				}
				else if(touchX - saveX < -checkValue){//왼쪽으로 밀어냄
					checkMove = false;
					
					idx += 1;
					// At the right end, idx 7 briefly targets posX[7] = -158.5 before settling
					// back on posX[6] = -138.5.
					if(idx > 6){
						iTween.MoveTo(gameObject, iTween.Hash("position", new Vector3(posX[idx], myPosition.y, myPosition.z), "time", 0.4f));
						idx = 6;
						
						iTween.MoveTo(gameObject, iTween.Hash("position", new Vector3(posX[idx], myPosition.y, myPosition.z), "delay", 0.2f, "time", 0.5f));
					}
					else{
						iTween.MoveTo(gameObject, iTween.Hash("position", new Vector3(posX[idx], myPosition.y, myPosition.z), "time", 0.5f));
					}
					if(idx == 3 || idx == 5) DestroyBall();
					
					StartCoroutine(AniTiming(idx));
				}
				else if(touchX > 0.35f && touchX < 0.7f && touchY > 0.36f && touchY < 0.77f){//놀이기구를 눌러서 들어감
					//해당하는 놀이기구 제어
					float tempX = myTransform.position.x;
					// The attraction is identified by the live x position, within one unit of a
					// posX entry: 36.5 gives 0, 1.5 gives 1, down to -138.5 giving 10. While a
					// tween is still between positions, nothing matches and the tap does nothing.
					if(tempX > 35.5f && tempX < 37.5f){
						CheckCanOpen(0);
					}
					else if(tempX > 0.5f && tempX < 2.5f){
						CheckCanOpen(1);
					}
					else if(tempX > -34.5f && tempX < -32.5f){
						CheckCanOpen(2);
					}
					else if(tempX > -69.5f && tempX < -67.5f){
						CheckCanOpen(3);
					}
					else if(tempX > -104.5f && tempX < -102.5f){
						CheckCanOpen(4);
					}
					else if(tempX > -139.5f && tempX < -137.5f){
						// Position 6 only plays the menu sound, because CheckCanOpen returns for
						// 10.
						CheckCanOpen(10);
					}
				}
			}
		}//if touch up
		
	}//UPDATE
	
	/// <summary>
	/// Waits 0.4 s so the scroll tween can finish, then enables only the controller for the
	/// attraction at idx and stops the others. Controllers of locked packs are left alone.
	/// </summary>
	IEnumerator AniTiming(int idx){
		yield return new WaitForSeconds(0.4f);//움직이는 시간
		
		// Position 1 runs the UIMoreControl one, positions 2 to 5 the Ferris, crane, main cart and
		// snow ones, and position 6 stops all of them.
		switch(idx){
		case 1:
			ug.RunOrNot(true);
			uf.enabled = false;
			if(GameInfo.openPack2){
				uc.RunOrNot(false);
				uc.enabled = false;
			}
			if(GameInfo.openPack3){
				um.RunOrNot(false);
				um.enabled = false;
			}
			if(GameInfo.openPack4){
				us.RunOrNot(false);
				us.enabled = false;
			}
			mo.enabled = false;
			break;
		case 2:
			ug.RunOrNot(false);
			uf.enabled = true;
			if(GameInfo.openPack2){
				uc.RunOrNot(false);
				uc.enabled = false;
			}
			if(GameInfo.openPack3){
				um.RunOrNot(false);
				um.enabled = false;
			}
			if(GameInfo.openPack4){
				us.RunOrNot(false);
				us.enabled = false;
			}
			mo.enabled = false;
			break;
		case 3:
			uf.enabled = false;
			if(GameInfo.openPack2){
				uc.enabled = true;
				uc.RunOrNot(true);
			}
			if(GameInfo.openPack3){
				um.RunOrNot(false);
				um.enabled = false;
				DestroyBall();
			}
			if(GameInfo.openPack4){
				us.RunOrNot(false);
				us.enabled = false;
			}
			mo.enabled = false;				
			break;
		case 4:
			uf.enabled = false;
			if(GameInfo.openPack2){
				uc.RunOrNot(false);
				uc.enabled = false;
			}
			if(GameInfo.openPack3){
				um.enabled = true;
				um.RunOrNot(true);
				
				// The ball copies stay alive until DestroyBall removes them when the player leaves
				// position 4 or the menu.
				instantiatedBall1 = Instantiate(uiBall1) as GameObject;
				instantiatedBall2 = Instantiate(uiBall2) as GameObject;
			}
			if(GameInfo.openPack4){
				us.RunOrNot(false);
				us.enabled = false;
				// The snow renderer is also hidden here and at position 6, and shown again only at
				// position 5.
				us.renderer.enabled = false;
			}
			mo.enabled = false;
			break;
		case 5:
			uf.enabled = false;
			if(GameInfo.openPack2){
				uc.RunOrNot(false);
				uc.enabled = false;
			}
			if(GameInfo.openPack3){
				um.RunOrNot(false);
				um.enabled = false;
				DestroyBall();
			}
			mo.enabled = true;
			if(GameInfo.openPack4){
				us.RunOrNot(true);
				us.enabled = true;
				us.renderer.enabled = true;
			}
			break;
		case 6:
			uf.enabled = false;
			if(GameInfo.openPack2){
				uc.RunOrNot(false);
				uc.enabled = false;
			}
			if(GameInfo.openPack3){
				um.RunOrNot(false);
				um.enabled = false;
			}
			if(GameInfo.openPack4){
				us.RunOrNot(false);
				us.enabled = false;
				us.renderer.enabled = false;
			}
			mo.enabled = false;
			break;
		}
	}//AniTiming
	
	/// <summary>
	/// Destroys whichever spawned balls still exist; the null checks cover both never-spawned and
	/// already-destroyed balls.
	/// </summary>
	void DestroyBall(){
		if(instantiatedBall1 != null){
			Destroy(instantiatedBall1);
		}
		if(instantiatedBall2 != null){
			Destroy(instantiatedBall2);
		}	
	}
	
	/// <summary>
	/// Handles a tap on an attraction: 0 opens the more-games popup, 10 does nothing beyond the
	/// sound, and 1 to 4 select a pack and either open its level list or, if the pack is locked,
	/// show the unlock panel.
	/// </summary>
	void CheckCanOpen(int idx){
		_audio.CommonAudio(GameInfo.CommonAudios.menu);
		if(idx == 0){
			// Setting isMore stops Update from taking swipes and taps while the popup is shown.
			GameInfo.isMore = true;
			Instantiate(moreGames);
		}
		else if(idx == 10){
			// Position 6 only plays the menu sound.
			return;
		}
		else{
			switch(idx){
			case 1:
				GameInfo.currentPackage = 1;
				break;
			case 2:
				GameInfo.currentPackage = 2;
				break;
			case 3:
				GameInfo.currentPackage = 3;
				break;
			case 4:
				GameInfo.currentPackage = 4;
				break;
			}
			// In test mode, every pack opens straight to its level list, without lock checks.
			if(GameInfo.isTest){
				_menu.GenerateMenu("level");
				Destroy(myTransform.parent.gameObject);
			}
			else{
				if(GameInfo.currentPackage == 1){
					// checkOne makes sure a second tap cannot start a second menu change before
					// this object is destroyed.
					if(checkOne){
						checkOne = false;
						_menu.GenerateMenu("level");
						Destroy(myTransform.parent.gameObject);
					}
				}
				else if(GameInfo.currentPackage == 2){
					if(!GameInfo.openPack2){
						if(checkOne){
							checkOne = false;
							GameInfo.isMore = true;
							
							unlock.SetActiveRecursively(true);
							// The unlock panel texture depends on the star total: 40 or more stars
							// for pack 2 gives texture 1, fewer gives 4; packs 3 and 4 use 80 and
							// 120 with textures 2/5 and 3/6.
							if(starTotalNum >= 40)	up.SetTex(1);
							else up.SetTex(4);
						}
					}
					else{
						if(checkOne){
							checkOne = false;
							_menu.GenerateMenu("level");
							Destroy(myTransform.parent.gameObject);
						}
					}
				}
				else if(GameInfo.currentPackage == 3){
					if(!GameInfo.openPack3){
						if(checkOne){
							checkOne = false;
							GameInfo.isMore = true;
							
							unlock.SetActiveRecursively(true);
							if(starTotalNum >= 80)	up.SetTex(2);
							else up.SetTex(5);
						}
					}
					else{
						if(checkOne){
							checkOne = false;
							DestroyBall();
							_menu.GenerateMenu("level");
							Destroy(myTransform.parent.gameObject);
						}
					}
				}
				else if(GameInfo.currentPackage == 4){
					if(!GameInfo.openPack4){
						if(checkOne){
							checkOne = false;
							GameInfo.isMore = true;
							
							unlock.SetActiveRecursively(true);
							if(starTotalNum >= 120)	up.SetTex(3);
							else up.SetTex(6);					
						}
					}
					else{
						if(checkOne){
							checkOne = false;
							_menu.GenerateMenu("level");
							Destroy(myTransform.parent.gameObject);
						}
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Called back from the unlock panel: it hides or shows the panel, lifts the popup lock, and
	/// for gubun 1 to 3 opens packs 2 to 4 in GameInfo, on screen and in PlayerPrefs. It always
	/// ends by restoring input through WorkTiming.
	/// </summary>
	public void UnlockControl(bool boo, int gubun){//boo : true-활성화, false-비활성화
		unlock.SetActiveRecursively(boo);
		GameInfo.isMore = false;
		_audio.CommonAudio(GameInfo.CommonAudios.menu);
		if(gubun != 0){
			//팩열어줌
			string[] getTemp1 = PlayerPrefsX.GetStringArray("PlayMaxLevel",'|');
			// Both saved values are read as four '|'-separated fields, one per pack, so each must
			// hold at least four entries before they are reassembled.
			string[] getTemp2 = PlayerPrefsX.GetStringArray("PackageOpen",'|');
			string saveTemp = string.Empty;
			
			if(gubun == 1){
				GameInfo.openPack2 = true;
				StartCoroutine(AniTiming(3));
				// Argument 1 makes the pack's lock play its chain animation and sound before it
				// disappears.
				_open[1].GetComponent<SwipeSubControl>().CheckCanOpen(1);
				
				// Only the field for the unlocked pack is replaced: with PackageOpen saved as
				// 1|0|0|0|, gubun 1 writes 1|1|0|0|, and PlayMaxLevel gets 21 in the second field.
				saveTemp = getTemp1[0]+"|"+"21"+"|"+getTemp1[2]+"|"+getTemp1[3]+"|";
				PlayerPrefs.SetString("PlayMaxLevel", saveTemp);
				
				saveTemp = getTemp2[0]+"|"+"1"+"|"+getTemp2[2]+"|"+getTemp2[3]+"|";
				PlayerPrefs.SetString("PackageOpen", saveTemp);
			}
			else if(gubun == 2){
				GameInfo.openPack3 = true;
				StartCoroutine(AniTiming(4));
				_open[2].GetComponent<SwipeSubControl>().CheckCanOpen(1);
				
				saveTemp = getTemp1[0]+"|"+getTemp1[1]+"|"+"41"+"|"+getTemp1[3]+"|";
				PlayerPrefs.SetString("PlayMaxLevel", saveTemp);
				
				saveTemp = getTemp2[0]+"|"+getTemp2[1]+"|"+"1"+"|"+getTemp2[3]+"|";
				PlayerPrefs.SetString("PackageOpen", saveTemp);
			}
			else if(gubun == 3){
				GameInfo.openPack4 = true;
				StartCoroutine(AniTiming(5));
				_open[3].GetComponent<SwipeSubControl>().CheckCanOpen(1);
				
				saveTemp = getTemp1[0]+"|"+getTemp1[1]+"|"+getTemp1[2]+"|"+"61"+"|";
				PlayerPrefs.SetString("PlayMaxLevel", saveTemp);
				
				saveTemp = getTemp2[0]+"|"+getTemp2[1]+"|"+getTemp2[2]+"|"+"1"+"|";
				PlayerPrefs.SetString("PackageOpen", saveTemp);
			}
			else if(gubun >= 4 && gubun <= 6){
				//별 구입한 경우
			}
		}
		// Input comes back only after the short delay in WorkTiming, so the tap that closed the
		// panel is not also taken as a menu tap.
		StartCoroutine(WorkTiming());
	}//UnlockControl
	
	/// <summary>
	/// Resets touchX to the last drag start, then after 0.2 s re-allows one-shot actions and
	/// swiping.
	/// </summary>
	IEnumerator WorkTiming(){
		//interval
		touchX = saveX;
		yield return new WaitForSeconds(0.2f);
		//interval
		checkOne = true;
		canMove = true;
	}
	
	/// <summary>
	/// The argument n tweens to posX[n + 3], with a longer time for farther targets (0.5 s up to
	/// 1.0 s), after a 0.2 s wait; Start pairs it with idx set to n + 3.
	/// </summary>
	IEnumerator SwipeMoveTiming(int idx){
		yield return new WaitForSeconds(0.2f);
		switch(idx){
		case 0:
			iTween.MoveTo(gameObject, iTween.Hash("position", new Vector3(posX[3], myPosition.y, myPosition.z),"time",0.5f, "islocal", false));
			break;
		case 1:
			iTween.MoveTo(gameObject, iTween.Hash("position", new Vector3(posX[4], myPosition.y, myPosition.z),"time",0.6f, "islocal", false));
			break;
		case 2:
			iTween.MoveTo(gameObject, iTween.Hash("position", new Vector3(posX[5], myPosition.y, myPosition.z),"time",0.8f, "islocal", false));
			break;
		case 3:
			iTween.MoveTo(gameObject, iTween.Hash("position", new Vector3(posX[6], myPosition.y, myPosition.z),"time",1.0f, "islocal", false));
			break;
		}
	}//swipeMoveTiming
	
	/// <summary>
	/// Adds the stars of every pack whose info exists in GameInfo, plus purchased stars, and shows
	/// the sum in the totalStar TextMesh.
	/// </summary>
	public void GetTotalStar(){
		starTotalNum = 0;
		if(GameInfo.packInfo1 != null){
			string[] getPackageInfo = PlayerPrefsX.GetStringArray("PackInfo1",'|');
			
			// Each pack's saved value must have 20 '/'-separated entries whose third field is a
			// star count; an entry like a/b/3 adds 3, and a non-numeric field makes int.Parse
			// throw.
			for(int i=0 ; i<20 ; i++){
				string[] array = getPackageInfo[i].Split("/"[0]);
				starTotalNum += int.Parse(array[2]);
			}
		}
		
		if(GameInfo.packInfo2 != null){
			string[] getPackageInfo = PlayerPrefsX.GetStringArray("PackInfo2", '|');
			
			for(int i=0 ; i<20 ; i++){
				string[] array = getPackageInfo[i].Split("/"[0]);
				starTotalNum += int.Parse(array[2]);
			}
		}
		
		if(GameInfo.packInfo3 != null){
			string[] getPackageInfo = PlayerPrefsX.GetStringArray("PackInfo3",'|');
			
			for(int i=0 ; i<20 ; i++){
				string[] array = getPackageInfo[i].Split("/"[0]);
				starTotalNum += int.Parse(array[2]);
			}
		}
		
		if(GameInfo.packInfo4 != null){
			string[] getPackageInfo = PlayerPrefsX.GetStringArray("PackInfo4",'|');
			
			for(int i=0 ; i<20 ; i++){
				string[] array = getPackageInfo[i].Split("/"[0]);
				starTotalNum += int.Parse(array[2]);
			}
		}
		
		// Stars bought separately are added on top of those earned in levels.
		starTotalNum += GameInfo.buyStar;
		
		totalStar.GetComponent<TextMesh>().text = starTotalNum.ToString();
	}//TotalStarCheckAndDraw
	
	/// <summary>
	/// Clears the isMore lock 0.1 s after this call, not at once.
	/// </summary>
	public void CanTouchTiming(){
		StartCoroutine(TouchTiming());
	}
	
	IEnumerator TouchTiming(){
		yield return new WaitForSeconds(0.1f);
		GameInfo.isMore = false;
	}
	
	/// <summary>
	/// Recounts the stars and redraws the total, for callers outside this class.
	/// </summary>
	public void UpdateTotalStar(){
		GetTotalStar();
		totalStar.GetComponent<TextMesh>().text = starTotalNum.ToString();
	}
	
	/// <summary>
	/// Marks packs 2 to 4 open and removes their locks at once (argument 0 gives no chain animation
	/// or sound); it does not write PlayerPrefs.
	/// </summary>
	public void GoodJob(){
		GameInfo.openPack2 = true;
		GameInfo.openPack3 = true;
		GameInfo.openPack4 = true;

		// Argument 0 removes the lock at once, with no chain animation or sound.
		_open[1].GetComponent<SwipeSubControl>().CheckCanOpen(0);
		_open[2].GetComponent<SwipeSubControl>().CheckCanOpen(0);
		_open[3].GetComponent<SwipeSubControl>().CheckCanOpen(0);
		GameInfo.isMore = false;
	}
}//MAIN CLASS
