/*
 * Sets up saved progress and runs each level from start to result. Awake seeds PlayerPrefs on
 * first run, or reads them into GameInfo. It also sets collision layers and gravity, and calls the
 * Android ad plugin when GameInfo.buyStar is 0. Start either jumps straight to a test level
 * through Ready or opens the main menu. Ready loads the level prefab for the current screen type,
 * resets the per-level GameInfo fields and instantiates the level UI and the level. It switches to
 * play after 0.2 s, or waits for EndHelp on level 1. SetGameScore merges results into the saved
 * pack records. Completed and LevelFailed show their panels after delays, kept in step through
 * GameInfo.missionComplete.
 */
using UnityEngine;
using System.Collections;
/// <summary>
/// This is a Game Engine Script.
/// </summary>
public class GameEngine : MonoBehaviour
{
    /// <summary>
    /// Check Test
    /// </summary>
    ///
    public bool jump = false;
    /// <summary>
    /// Set to true in Start when jump is enabled.
    /// </summary>
    public static bool test = false;

    public GameObject help;

    /// <summary>
    /// bg
    /// </summary>
    public GameObject bg;
    /// <summary>
    /// Taken from bg in Awake. Ready uses it to change the background texture for each pack, and
    /// OnApplicationPause uses it for the main sound.
    /// </summary>
    BGControl bgControl;
    
    /// <summary>
    /// score TextMesh Object
    /// </summary>
    public GameObject score;

    /// <summary>
    /// cannon GameObject
    /// </summary>
    public GameObject cannon;

    /// <summary>
    /// levelInfo TextMesh Object
    /// </summary>
    public GameObject  levelInfo;

    /// <summary>
    /// bestShoot Textmesh Object
    /// </summary>
    public GameObject bestShoot;

    /// <summary>
    /// levelUI
    /// </summary>
    public GameObject levelUI;

    /// <summary>
    /// instantiated levelUI Object
    /// </summary>
    GameObject instantiatedLevelUI;
    
    /// <summary>
    /// boundary levelUI
    /// </summary>
    public GameObject boundary;
    
    /// <summary>
    /// completed levelUI
    /// </summary>
    public GameObject completed;
    
    /// <summary>
    /// failed levelUI
    /// </summary>
    public GameObject failed;
    
    /// <summary>
    /// level array
    /// </summary>
    public GameObject[] level;

    /// <summary>
    /// Goto string
    /// </summary>
    private string levelName = string.Empty;
    
    /// <summary>
    /// levelObj instantiated obj
    /// </summary>
    GameObject levelObj;

    /// <summary>
    /// main camera screen width
    /// </summary>
    private float _width;
    
    /// <summary>
    /// camera screen height
    /// </summary>
    private float _height;

    /// <summary>
    /// test level
    /// </summary>
    public int wantLevel = 1;
    /// <summary>
    /// Copied to GameInfo.lastLevel only when jump is enabled.
    /// </summary>
    public int lastLevel = 24;

    /// <summary>
    /// Android plugin class whose static methods SetupAds, HideAds and ShowAds are called only
    /// while GameInfo.buyStar is 0.
    /// </summary>
    AndroidJavaClass _admob;
    /// <summary>
    /// Awake Call Screen & Game Engine Settings Value & Level Array
    /// </summary>
    void Awake ()
    {
	    GameInfo.gameState = GameInfo.GameStates.menu;
	
	    // -1 is Unity's SleepTimeout.NeverSleep, so the screen does not dim during play.
	    Screen.sleepTimeout = -1;

        // A missing PlayMaxLevel key marks a first run and writes default values. Mute is stored
        // inverted: 1 means sound on, and the else branch reads 0 as muted.
        if(!PlayerPrefs.HasKey("PlayMaxLevel"))
        {
            PlayerPrefs.SetString("PlayMaxLevel", "1|0|0|0|");
            PlayerPrefs.SetString("PackageOpen", "1|0|0|0|");
            PlayerPrefs.SetInt("BuyStar", 0);
            PlayerPrefs.SetInt("DidBuy", 0);

            PlayerPrefs.SetInt("Mute", 1);

            GameInfo.mute = false;
            GameInfo.buyStar = 0;
            GameInfo.didBuy = false;
            

            // Only the first level prefab is loaded here, named by screen type. For example,
            // 800x480 loads "_Levels/Level2_1" and both 480x320 and 960x640 load
            // "_Levels/Level1_1".
            if(level[0] == null)
            {
                switch(GameInfo.screenType)
                {
                    case GameInfo.ScreenType.size_480x320:
                        levelName = "_Levels/Level1_" + 1;
                        break;
                    case GameInfo.ScreenType.size_960x640:
                        levelName = "_Levels/Level1_" + 1;
                        break;
                    case GameInfo.ScreenType.size_800x480:
                        levelName = "_Levels/Level2_" + 1;
                        break;
                    case GameInfo.ScreenType.size_854x480:
                        levelName = "_Levels/Level3_" + 1;
                        break;
                    case GameInfo.ScreenType.size_1280x720:
                        levelName = "_Levels/Level4_" + 1;
                        break;
                    case GameInfo.ScreenType.size_960x540:
                        levelName = "_Levels/Level4_" + 1;
                        break;
                    case GameInfo.ScreenType.size_1024x600:
                        levelName = "_Levels/Level3_" + 1;
                        break;
                    case GameInfo.ScreenType.size_1280x768:
                        levelName = "_Levels/Level3_" + 1;
                        break;
                }

                level[0] = Resources.Load(levelName) as GameObject;
            }
        }
        else
        {
            // Fields 1 to 3 of PackageOpen set the open flags for packs 2 to 4. A value other than
            // "1" or "0" leaves the flag as it was, and field 0 is not read.
            string[] str = PlayerPrefsX.GetStringArray("PackageOpen",'|');

            if(str[1] == "1")
                GameInfo.openPack2 = true;
            else if(str[1] == "0")
                GameInfo.openPack2 = false;

            if(str[2] == "1")
                GameInfo.openPack3 = true;
            else if(str[2] == "0")
                GameInfo.openPack3 = false;

            if(str[3] == "1")
                GameInfo.openPack4 = true;
            else if(str[3] == "0")
                GameInfo.openPack4 = false;

            if(PlayerPrefs.GetInt("Mute") == 0)
                GameInfo.mute = true;
            else
                GameInfo.mute = false;

            GameInfo.buyStar = PlayerPrefs.GetInt("BuyStar");

            int didBuy = PlayerPrefs.GetInt("DidBuy");
            if(didBuy == 1)
                GameInfo.didBuy = true;
            else
                GameInfo.didBuy = false;
        }

        // Only the first '|'-separated element of each PackInfo key goes into GameInfo.
        string[] pack1 = PlayerPrefsX.GetStringArray("PackInfo1",'|');
        if(pack1.Length > 0)
            GameInfo.packInfo1 = pack1[0];

        string[] pack2 = PlayerPrefsX.GetStringArray("PackInfo2",'|');
        if(pack2.Length > 0)
            GameInfo.packInfo2 = pack2[0];

        string[] pack3 = PlayerPrefsX.GetStringArray("PackInfo3",'|');
        if(pack3.Length > 0)
            GameInfo.packInfo3 = pack3[0];

       string[] pack4 = PlayerPrefsX.GetStringArray("PackInfo4",'|');
       if(pack4.Length > 0)
           GameInfo.packInfo4 = pack4[0];

	   // Objects on each layer from 8 to 23 pass through others on the same layer, and layer 25
	   // does the same.
	   for(int i=8;i<=23;i++)
		{
			Physics.IgnoreLayerCollision(i,i,true);
		}

        Physics.IgnoreLayerCollision(25,25,true);
        bgControl = bg.GetComponent<BGControl>();

        // Gravity is set to -60, about six times Unity's default of -9.81, which makes falls much
        // faster.
        Physics.gravity = new Vector3(0.0f,-60.0f,0.0f);

        _admob = new AndroidJavaClass("com.lanbeto.jellyballand.AdmobPluginActivity");
        if(GameInfo.buyStar == 0)
        {
            _admob.CallStatic("SetupAds");
            GameInfo.showAd = true;
        }
    }

    /// <summary>
    /// Used for initialization
    /// </summary>
	void Start ()
	{
        // Jump mode skips the menu: it sets the test level, marks GameInfo.isTest and calls Ready
        // directly from Start.
        if(jump)
        {
            test = true;
            GameInfo.lastLevel = lastLevel;
            GameInfo.playLevel = wantLevel;
        }
        // The score, level label, best shot and cannon stay hidden until Ready shows them.
        score.active = false;
        levelInfo.SetActiveRecursively(false);
        bestShoot.active = false;
        cannon.SetActiveRecursively(false);

        if(jump)
        {
            GameInfo.playLevel = wantLevel;
            GameInfo.isTest = true;
            GameInfo.playMaxLevel = wantLevel;
            Ready();
        }
        else
        {
            GameInfo.gameState = GameInfo.GameStates.menu;
            GetComponent<MenuControl>().GenerateMenu("main");
        }
	}

    /// <summary>
    /// Ready Test 
    /// </summary>
    public void Ready()
    {
        GameInfo.gameState = GameInfo.GameStates.ready;
        if(GameInfo.buyStar == 0)
        {
            // Ads are hidden while a level is played and shown again by the result coroutines.
            _admob.CallStatic("HideAds");
            GameInfo.showAd = false;
        }
        


        // Level prefabs load on demand and are cached at index playLevel-1. For example, level 22
        // on 1280x720 loads "_Levels/Level4_22" into level[21]. Any matching screen case
        // overwrites the name set on the line above.
        if(level[GameInfo.playLevel - 1] == null)
        {
            levelName = "_Levels/Level" + GameInfo.playLevel;


            switch(GameInfo.screenType)
            {
                case GameInfo.ScreenType.size_480x320:
                    levelName = "_Levels/Level1_" + GameInfo.playLevel;
                    break;
                case GameInfo.ScreenType.size_960x640:
                    levelName = "_Levels/Level1_" + GameInfo.playLevel;
                    break;
                case GameInfo.ScreenType.size_800x480:
                    levelName = "_Levels/Level2_" + GameInfo.playLevel;
                    break;
                case GameInfo.ScreenType.size_854x480:
                    levelName = "_Levels/Level3_" + GameInfo.playLevel;
                    break;
                case GameInfo.ScreenType.size_1280x720:
                    levelName = "_Levels/Level4_" + GameInfo.playLevel;
                    break;
                case GameInfo.ScreenType.size_960x540:
                    levelName = "_Levels/Level4_" + GameInfo.playLevel;
                    break;
                case GameInfo.ScreenType.size_1024x600:
                    levelName = "_Levels/Level3_" + GameInfo.playLevel;
                    break;
                case GameInfo.ScreenType.size_1280x768:
                    levelName = "_Levels/Level3_" + GameInfo.playLevel;
                    break;
            }


            level[GameInfo.playLevel - 1] = Resources.Load(levelName) as GameObject;
        }

        GameInfo.isMenu = false;

        // Each pack holds 20 levels. Levels 1–20 use pack 1 and texture 0, 21–40 use pack 2 and
        // texture 1, and so on. Level 45 gives pack 3 and texture 2. Above 80, nothing is changed
        // here.
        if(GameInfo.playLevel <= 20)
        {
            GameInfo.currentPackage = 1;
            bgControl.ChangeTexure(0);
        }
        else if(GameInfo.playLevel > 20 && GameInfo.playLevel <= 40)
        {
            GameInfo.currentPackage = 2;
            bgControl.ChangeTexure(1);
        }
        else if(GameInfo.playLevel > 40 && GameInfo.playLevel <= 60)
        {
            GameInfo.currentPackage = 3;
            bgControl.ChangeTexure(2);
        }
        else if(GameInfo.playLevel > 60 && GameInfo.playLevel <= 80)
        {
            GameInfo.currentPackage = 4;
            bgControl.ChangeTexure(3);
        }


        // These per-run result fields are cleared before the level is instantiated. SetGameScore
        // and the result coroutines read them later.
        GameInfo.missionComplete = false;
        GameInfo.waitTime = 3.0f;
        GameInfo.bestScore = 0;
        GameInfo.bestStarCnt = 0;
        GameInfo.oldBestScore = 0;
        GameInfo.oldBestStarCnt = 0;
        GameInfo.shootCount = 0;
        GameInfo.showCongraturation = false;
        GameInfo.canCombine = true;
        // Layer 8 is made to collide again with layers 9–17.
        ResetCollision();

		// Kept so that Completed and LevelFailed can destroy the level UI, and PauseOnOff can
		// reach its pause object.
		instantiatedLevelUI = Instantiate(levelUI) as GameObject;

        levelObj = Instantiate(level[GameInfo.playLevel - 1]) as GameObject;
        GameInfo.gameState = GameInfo.GameStates.ready;

        // The play score starts from GameInfo.canShootCount as it stands when Ready runs.
        GameInfo.playScore = GameInfo.canShootCount;

        score.active = true;
        score.GetComponent<TextMesh>().text = GameInfo.shootCount.ToString();
        levelInfo.SetActiveRecursively(true);
		levelInfo.GetComponent<TextMesh>().text = "lv " + GameInfo.playLevel.ToString();
        bestShoot.active = true;
        // The best-shot label reads bestTry from the LevelControl on the level just instantiated,
        // so the level prefab must carry that component.
        bestShoot.GetComponent<TextMesh>().text = "best shot - " + levelObj.GetComponent<LevelControl>().bestTry;
        cannon.SetActiveRecursively(true);
        // The cannon's CannonControl sits on its first child.
        cannon.transform.GetChild(0).GetComponent<CannonControl>().ResetData();

        GameInfo.deadCheck = true;


        // Repeats the pack mapping above and adds pack 5 for levels 81–100.
        CheckCurrentPackage();

        // Level 1 stays in the ready state until EndHelp starts the same delay.
        if(GameInfo.playLevel != 1)
            StartCoroutine(BeforeStart());
    }

    public void EndHelp()
    {
        StartCoroutine(BeforeStart());
    }

    IEnumerator BeforeStart()
    {
        // The state becomes play after a 0.2 s delay.
        yield return new WaitForSeconds(0.2f);

        GameInfo.gameState = GameInfo.GameStates.play;
    }


    void CheckCurrentPackage()
    {
        if(GameInfo.playLevel <= 20)
        {
            GameInfo.currentPackage = 1;
        }
        else if(GameInfo.playLevel > 20 && GameInfo.playLevel <= 40)
        {
            GameInfo.currentPackage = 2;
        }
        else if(GameInfo.playLevel > 40 && GameInfo.playLevel <= 60)
        {
            GameInfo.currentPackage = 3;
        }
        else if(GameInfo.playLevel > 60 && GameInfo.playLevel <= 80)
        {
            GameInfo.currentPackage = 4;
        }
		else if(GameInfo.playLevel > 80 && GameInfo.playLevel <= 100)
		{
			GameInfo.currentPackage = 5;
		}

    }



    public void GoGameCenter(int idx)
    {
        // 0 opens the leaderboard UI and 1 the achievements UI. Other values do nothing.
        if(idx == 0)
            Social.ShowLeaderboardUI();
        else if(idx == 1)
            Social.ShowAchievementsUI();
    }


    


	void ResetCollision()
	{
		// Only layer 8's pairs with layers 9–17 are restored. The same-layer ignores set in Awake
		// stay in place.
		for(int i=9;i<=17;i++)
		{
			Physics.IgnoreLayerCollision(8,i,false);
		}
	}



    /// <summary>
    /// Merges this run into the pack's saved string of "level/score/stars|" records. A score equal
    /// to or above the stored one replaces it and sets showCongraturation. If nothing is saved yet,
    /// the pack string is built from scratch: a record for each of the pack's 20 levels in order,
    /// this level's with its score and the others zero.
    /// </summary>
    public void SetGameScore()
    {
        switch(GameInfo.currentPackage)
        {
            case 1:
                // Both loops below stop at Length-1, so the last element of the split array is
                // neither matched nor written back.
                string[] item1 = PlayerPrefsX.GetStringArray("PackInfo1",'|');
                if(item1.Length == 0)
                {
                    GameInfo.packInfo1 = string.Empty;
                    // Building a new string for level 3 with score 500 and 2 stars gives
                    // "1/0/0|2/0/0|3/500/2|4/0/0|…|20/0/0|".
                    for(int i=1;i<=20;i++)
                    {
                        if(i == GameInfo.playLevel)
                            GameInfo.packInfo1 += GameInfo.playLevel.ToString() + "/" + GameInfo.currentTotalScore.ToString() + "/" + GameInfo.currentStar.ToString() + "|";
                        else
                            GameInfo.packInfo1 += i.ToString() + "/0/0|";
                    }

                    GameInfo.oldBestScore = 0;
                    GameInfo.oldBestStarCnt = 0;
                    GameInfo.bestScore = GameInfo.currentTotalScore;
                    GameInfo.bestStarCnt = GameInfo.currentStar;
                    GameInfo.showCongraturation = true;
                }
                else
                {
                    for(int i=0;i<item1.Length-1;i++)
                    {
                        string[] item = item1[i].Split("/"[0]);
                        if(int.Parse(item[0]) == GameInfo.playLevel)
                        {
                            // The stored score and stars go into oldBest fields before the
                            // comparison, so a result screen can show both old and new values.
                            GameInfo.oldBestScore = int.Parse(item[1]);
                            GameInfo.oldBestStarCnt = int.Parse(item[2]);

                            // A tie counts as a new best. With "5/300/2" stored, a run of 300 with
                            // 3 stars writes "5/300/3" and sets showCongraturation.
                            if(GameInfo.currentTotalScore >= int.Parse(item[1]))
                            {
                                GameInfo.showCongraturation = true;
                                item1[i] = GameInfo.playLevel.ToString() + "/" + GameInfo.currentTotalScore.ToString() + "/" + GameInfo.currentStar.ToString();
                                GameInfo.bestScore = GameInfo.currentTotalScore;
                                GameInfo.bestStarCnt = GameInfo.currentStar;
                            }
                            else
                            {
                                // A lower score leaves the record as it is and reports the stored
                                // values as the best.
                                GameInfo.bestScore = int.Parse(item[1]);
                                GameInfo.bestStarCnt = int.Parse(item[2]);
                            }
                        }
                    }

                    GameInfo.packInfo1 = string.Empty;
                    for(int i=0;i<item1.Length-1;i++)
                    {
                        // The records are joined again, each followed by '|', and the joined
                        // string is saved through SetPackData1.
                        GameInfo.packInfo1 += item1[i] + "|";
                    }
                }

                PlayerPrefsX.SetPackData1();
                break;
            case 2:
                string[] item2 = PlayerPrefsX.GetStringArray("PackInfo2",'|');
                if(item2.Length == 0)
                {
                    GameInfo.packInfo2 = string.Empty;
                    // Same as pack 1, but for levels 21–40 in PackInfo2.
                    for(int i=21;i<=40;i++)
                    {
                        if(i == GameInfo.playLevel)
                            GameInfo.packInfo2 += GameInfo.playLevel.ToString() + "/" + GameInfo.currentTotalScore.ToString() + "/" + GameInfo.currentStar.ToString() + "|";
                        else
                            GameInfo.packInfo2 += i.ToString() + "/0/0|";
                    }

                    GameInfo.oldBestScore = 0;
                    GameInfo.oldBestStarCnt = 0;
                    GameInfo.bestScore = GameInfo.currentTotalScore;
                    GameInfo.bestStarCnt = GameInfo.currentStar;
                    GameInfo.showCongraturation = true;
                }
                else
                {
                    for(int i=0;i<item2.Length-1;i++)
                    {
                        string[] item = item2[i].Split("/"[0]);
                        if(int.Parse(item[0]) == GameInfo.playLevel)
                        {
                            GameInfo.oldBestScore = int.Parse(item[1]);
                            GameInfo.oldBestStarCnt = int.Parse(item[2]);

                            if(GameInfo.currentTotalScore >= int.Parse(item[1]))
                            {
                                GameInfo.showCongraturation = true;
                                item2[i] = GameInfo.playLevel.ToString() + "/" + GameInfo.currentTotalScore.ToString() + "/" + GameInfo.currentStar.ToString();
                                GameInfo.bestScore = GameInfo.currentTotalScore;
                                GameInfo.bestStarCnt = GameInfo.currentStar;
                            }
                            else
                            {
                                GameInfo.bestScore = int.Parse(item[1]);
                                GameInfo.bestStarCnt = int.Parse(item[2]);
                            }
                        }
                    }

                    GameInfo.packInfo2 = string.Empty;
                    for(int i=0;i<item2.Length-1;i++)
                    {
                        GameInfo.packInfo2 += item2[i] + "|";
                    }
                }

                PlayerPrefsX.SetPackData2();
                break;
            case 3:
                string[] item3 = PlayerPrefsX.GetStringArray("PackInfo3",'|');
                if(item3.Length == 0)
                {
                    GameInfo.packInfo3 = string.Empty;
                    // Same as pack 1, but for levels 41–60 in PackInfo3.
                    for(int i=41;i<=60;i++)
                    {
                        if(i == GameInfo.playLevel)
                            GameInfo.packInfo3 += GameInfo.playLevel.ToString() + "/" + GameInfo.currentTotalScore.ToString() + "/" + GameInfo.currentStar.ToString() + "|";
                        else
                            GameInfo.packInfo3 += i.ToString() + "/0/0|";
                    }

                    GameInfo.oldBestScore = 0;
                    GameInfo.oldBestStarCnt = 0;
                    GameInfo.bestScore = GameInfo.currentTotalScore;
                    GameInfo.bestStarCnt = GameInfo.currentStar;
                    GameInfo.showCongraturation = true;
                }
                else
                {
                    for(int i=0;i<item3.Length-1;i++)
                    {
                        string[] item = item3[i].Split("/"[0]);
                        if(int.Parse(item[0]) == GameInfo.playLevel)
                        {
                            GameInfo.oldBestScore = int.Parse(item[1]);
                            GameInfo.oldBestStarCnt = int.Parse(item[2]);

                            if(GameInfo.currentTotalScore >= int.Parse(item[1]))
                            {
                                GameInfo.showCongraturation = true;
                                item3[i] = GameInfo.playLevel.ToString() + "/" + GameInfo.currentTotalScore.ToString() + "/" + GameInfo.currentStar.ToString();
                                GameInfo.bestScore = GameInfo.currentTotalScore;
                                GameInfo.bestStarCnt = GameInfo.currentStar;
                            }
                            else
                            {
                                GameInfo.bestScore = int.Parse(item[1]);
                                GameInfo.bestStarCnt = int.Parse(item[2]);
                            }
                        }
                    }

                    GameInfo.packInfo3 = string.Empty;
                    for(int i=0;i<item3.Length-1;i++)
                    {
                        GameInfo.packInfo3 += item3[i] + "|";
                    }
                }

                PlayerPrefsX.SetPackData3();
                break;
            case 4:
                string[] item4 = PlayerPrefsX.GetStringArray("PackInfo4",'|');
                if(item4.Length == 0)
                {
                    GameInfo.packInfo4 = string.Empty;
                    // Same as pack 1, but for levels 61–80 in PackInfo4. Pack 5 has no case, so
                    // scores for levels 81–100 are not saved here.
                    for(int i=61;i<=80;i++)
                    {
                        if(i == GameInfo.playLevel)
                            GameInfo.packInfo4 += GameInfo.playLevel.ToString() + "/" + GameInfo.currentTotalScore.ToString() + "/" + GameInfo.currentStar.ToString() + "|";
                        else
                            GameInfo.packInfo4 += i.ToString() + "/0/0|";
                    }

                    GameInfo.oldBestScore = 0;
                    GameInfo.oldBestStarCnt = 0;
                    GameInfo.bestScore = GameInfo.currentTotalScore;
                    GameInfo.bestStarCnt = GameInfo.currentStar;
                    GameInfo.showCongraturation = true;
                }
                else
                {
                    for(int i=0;i<item4.Length-1;i++)
                    {
                        string[] item = item4[i].Split("/"[0]);
                        if(int.Parse(item[0]) == GameInfo.playLevel)
                        {
                            GameInfo.oldBestScore = int.Parse(item[1]);
                            GameInfo.oldBestStarCnt = int.Parse(item[2]);

                            if(GameInfo.currentTotalScore >= int.Parse(item[1]))
                            {
                                GameInfo.showCongraturation = true;
                                item4[i] = GameInfo.playLevel.ToString() + "/" + GameInfo.currentTotalScore.ToString() + "/" + GameInfo.currentStar.ToString();
                                GameInfo.bestScore = GameInfo.currentTotalScore;
                                GameInfo.bestStarCnt = GameInfo.currentStar;
                            }
                            else
                            {
                                GameInfo.bestScore = int.Parse(item[1]);
                                GameInfo.bestStarCnt = int.Parse(item[2]);
                            }
                        }
                    }

                    GameInfo.packInfo4 = string.Empty;
                    for(int i=0;i<item4.Length-1;i++)
                    {
                        GameInfo.packInfo4 += item4[i] + "|";
                    }
                }

                PlayerPrefsX.SetPackData4();
                break;

        }
    }

    public void Completed()
    {
        GameInfo.gameState = GameInfo.GameStates.complete;
        // missionComplete stays true unless LevelFailed with idx 0 clears it before CompleteTiming
        // checks it.
        GameInfo.missionComplete = true;

        if(instantiatedLevelUI != null)
        {
           Destroy(instantiatedLevelUI);
        }
        
        // The completion panel appears 3 s later, after ads are shown.
        StartCoroutine(CompleteTiming());
    }

    IEnumerator CompleteTiming()
    {
        yield return new WaitForSeconds(3.0f);

        if(GameInfo.buyStar == 0)
        {
            _admob.CallStatic("ShowAds");
            GameInfo.showAd = true;
        }

        // If an immediate fail (idx 0) has cleared missionComplete during the delay, the completion
        // panel is not shown.
        if(GameInfo.missionComplete)
        {
            Instantiate(completed);
        }

    }

    /// <summary>
    /// Any idx other than 0 takes the delayed path in FailedTiming.
    /// </summary>
    public void LevelFailed(int idx)
    {
        GameInfo.gameState = GameInfo.GameStates.finish;

        if(instantiatedLevelUI != null)
        {
            Destroy(instantiatedLevelUI);
        }

        StartCoroutine(FailedTiming(idx));
    }

    IEnumerator FailedTiming(int idx)
    {
        if(idx == 0)
        {
            // idx 0 is an immediate fail. Clearing missionComplete right away stops a pending
            // CompleteTiming from showing the completion panel.
            GameInfo.missionComplete = false;

            yield return new WaitForSeconds(1.0f);

            if(GameInfo.buyStar == 0)
            {
                _admob.CallStatic("ShowAds");
                GameInfo.showAd = true;
            }

            // A time scale of 0 freezes physics and time-based waits while the failed panel is
            // shown.
            Time.timeScale = 0.0f;
            Instantiate(failed);
        }
        else
        {
            // Waits for GameInfo.waitTime, which Ready sets to 3 s. The failed panel appears only
            // if the level was not completed during that wait.
            yield return new WaitForSeconds(GameInfo.waitTime);

            if(GameInfo.buyStar == 0)
            {
                _admob.CallStatic("ShowAds");
                GameInfo.showAd = true;
            }

            if(!GameInfo.missionComplete)
            {
                Time.timeScale = 0.0f;
                Instantiate(failed);
            }
        }

    }

    public void CleanGame()
    {
        // All objects tagged "level" are destroyed.
        GameObject[] go = GameObject.FindGameObjectsWithTag("level");
        foreach(GameObject list in go)
        {
            Destroy(list);
        }
    }

    public void StateTiming()
    {
        // The level UI's pause object is activated before play resumes.
        PauseOnOff(true);

        StartCoroutine(MakePlayState());
    }

    IEnumerator MakePlayState()
    {
        // After 0.3 s the state returns to play and shooting is allowed again.
        yield return new WaitForSeconds(0.3f);

        GameInfo.gameState = GameInfo.GameStates.play;
        GameInfo.canShoot = true;
    }

    public void PauseOnOff(bool boo)
    {
        // Needs instantiatedLevelUI from Ready, still alive and carrying a LevelUIControl.
        instantiatedLevelUI.GetComponent<LevelUIControl>().pause.active = boo;
    }

    void OnApplicationPause(bool paused)
    {
        // Only on resume: if the game is muted, the main sound is switched off through BGControl.
        if(!paused)
        {
            if(GameInfo.mute)
                bgControl.ControlMainSound(false);
        }
    }
}
