/*
 * Menu tests start the game scene through GameTest and drive it with taps on named objects,
 * swipes, raw screen clicks and key presses. They check which screens exist, what PlayerPrefs hold
 * and which lines EngineHost printed. Pack progress is fed in before the pack screen opens through
 * PlayMaxLevel and PackageOpen, four '|'-ended fields with one per pack. An open pack's max field
 * holds its first level, (pack-1)*20+1, so 21 for pack 2.
 */
using UnityEngine;
using Xunit;

/// <summary>The main menu, settings, pack screen, unlock popup, more games, level list and store (jobs 3 to 9 and 17).</summary>
public class MenuTests : GameTest
{
	/// <summary>
	/// Looked up on each read, so it is valid only while SwipeMain exists.
	/// </summary>
	static float SwipeX
	{
		get { return GameObject.Find("SwipeMain").transform.position.x; }
	}

	[Fact]
	public void TappingMainBGOpensThePackScreen()
	{
		StartGame();
		Tap("MainBG");
		Assert.NotNull(GameObject.Find("SwipeMain"));
		Assert.Null(GameObject.Find("MainBG"));
	}

	[Fact]
	public void EscapeOpensTheQuitDialogWhichClosesOrQuits()
	{
		StartGame();
		// The quit dialog must freeze time and pause audio. QuitCheck2 closes it and restores
		// both.
		EngineHost.Press(KeyCode.Escape);
		Assert.NotNull(GameObject.Find("QuitCheck1"));
		Assert.Equal(0f, Time.timeScale);
		Assert.True(AudioListener.pause);
		Tap("QuitCheck2");
		Assert.Null(GameObject.Find("QuitCheck1"));
		Assert.Equal(1f, Time.timeScale);
		Assert.False(AudioListener.pause);
		// Two presses open the dialog and close it again. A third press opens it, and QuitCheck1
		// must request a quit.
		EngineHost.Press(KeyCode.Escape);
		EngineHost.Press(KeyCode.Escape);
		Assert.Null(GameObject.Find("QuitCheck1"));
		EngineHost.Press(KeyCode.Escape);
		Tap("QuitCheck1");
		Assert.True(EngineHost.QuitRequested);
	}

	[Fact]
	public void DecorativeBallsAreFiredAndRefilled()
	{
		StartGame();
		MainMenuControl menu = Get<MainMenuControl>("MainMenu(Clone)");
		// At 2.1 s a BallExtra clone must be moving at (300, 100, 0). Destroying balls[0] must
		// then see that slot refilled by a Ball0 clone within 2.2 s.
		EngineHost.Run(2.1f);
		Assert.Equal(new Vector3(300f, 100f, 0f), Get<Rigidbody>("BallExtra(Clone)").velocity);
		Object.Destroy(menu.balls[0]);
		EngineHost.Run(2.2f);
		Assert.Equal("Ball0(Clone)", menu.balls[0].name);
	}

	[Fact]
	public void TheSettingsDialogTogglesSoundOpensTheLeaderboardsAndCloses()
	{
		StartGame();
		Tap("BtnSetting");
		// Mute starts hidden. The Mute pref must read 0 while sound is off and 1 after it is
		// turned back on, with AudioListener.pause following the same toggle.
		Assert.False(GameObject.Find("Setting").GetComponent<MainOption>().mute.activeSelf);
		Tap("BtnSound");
		Assert.NotNull(GameObject.Find("Mute"));
		Assert.Equal(0, PlayerPrefs.GetInt("Mute"));
		Assert.True(AudioListener.pause);
		Tap("BtnSound");
		Assert.Null(GameObject.Find("Mute"));
		Assert.Equal(1, PlayerPrefs.GetInt("Mute"));
		Assert.False(AudioListener.pause);
		Tap("BtnLeaderBoard");
		Tap("BtnAchievement");
		// The social calls are seen only as lines that EngineHost printed.
		Assert.Contains("social ShowLeaderboardUI", EngineHost.Printed);
		Assert.Contains("social ShowAchievementsUI", EngineHost.Printed);
		Tap("BtnExit");
		Assert.Null(GameObject.Find("Setting"));
		Tap("MainBG");
		Assert.NotNull(GameObject.Find("SwipeMain"));
	}

	[Fact]
	public void ADragMovesOnePageAndBouncesAtTheEnd()
	{
		OpenPackScreen();
		// One left swipe must settle the strip at x -33.5. Two right swipes must stop at 36.5, and
		// a further drag overshoots past 40 before settling back at 36.5.
		Swipe(true);
		Assert.Equal(-33.5f, SwipeX, 3);
		Swipe(false);
		Swipe(false);
		Assert.Equal(36.5f, SwipeX, 3);
		EngineHost.Drag(300f, 400f, 600f, 400f);
		EngineHost.Run(0.2f);
		Assert.True(SwipeX > 40f);
		EngineHost.Run(0.6f);
		Assert.Equal(36.5f, SwipeX, 3);
	}

	[Fact]
	public void ThePageInViewAnimates()
	{
		// These fields open packs 1 and 2, so the pack page shows its animated ride.
		PlayerPrefs.SetString("PlayMaxLevel", "1|21|0|0|");
		PlayerPrefs.SetString("PackageOpen", "1|1|0|0|");
		OpenPackScreen();
		Transform ferris = GameObject.Find("Ferris").transform;
		float angle = ferris.eulerAngles.z;
		EngineHost.Run(0.5f);
		Assert.NotEqual(angle, ferris.eulerAngles.z);
		Swipe(true);
		Assert.False(ferris.GetComponent<UIFerrisControl>().enabled);
		Assert.True(Get<PackedSprite>("Crane").IsAnimating());
	}

	[Fact]
	public void TheMorePageRestartedMidWaitRunsOneFrogLoop()
	{
		OpenPackScreen();
		UIMoreControl more = Get<UIMoreControl>("MorePage");
		// Starting, stopping and starting again within 0.05 s must leave a single loop. Over 20
		// steps, the frog's frame index may move by at most one per step.
		more.RunOrNot(true);
		EngineHost.Run(0.05f);
		more.RunOrNot(false);
		more.RunOrNot(true);
		int last = 0;
		for (int i = 0; i < 20; i++)
		{
			EngineHost.Step();
			int frame = System.Array.IndexOf(more.frogTex, Get<Renderer>("Frog").material.mainTexture);
			Assert.InRange(frame - last, -1, 1);
			last = frame;
		}
	}

	[Fact]
	public void ThePack3BallRestartedGetsOneImpulseAtATime()
	{
		PlayerPrefs.SetString("PlayMaxLevel", "1|21|41|0|");
		PlayerPrefs.SetString("PackageOpen", "1|1|1|0|");
		OpenPackScreen();
		Swipe(true);
		Swipe(true);
		// RunOrNot(true) is called again on a ball that is already running. After 3.1 s its
		// vertical velocity must be exactly 100.
		Get<UIBallControl>("UIBall1(Clone)").RunOrNot(true);
		EngineHost.Run(3.1f);
		Assert.Equal(100f, Get<Rigidbody>("UIBall1(Clone)").velocity.y);
	}

	[Fact]
	public void ATapOnAnOpenPackOpensItsLevelListAndBackReturnsToItsPage()
	{
		PlayerPrefs.SetString("PlayMaxLevel", "1|21|0|0|");
		PlayerPrefs.SetString("PackageOpen", "1|1|0|0|");
		OpenPackScreen();
		Swipe(true);
		TapPage();
		Assert.Null(GameObject.Find("SwipeMain"));
		Assert.NotNull(GameObject.Find("LevelList2(Clone)"));
		Tap("Back");
		EngineHost.Run(1.2f);
		Assert.Equal(-33.5f, SwipeX, 3);
	}

	[Fact]
	public void TheBottomRightCornerGoesBackToTheMainMenu()
	{
		OpenPackScreen();
		// (900, 30) is the bottom-right corner in screen pixels. A click there must close the pack
		// screen and bring back MainBG.
		EngineHost.Click(900f, 30f);
		Assert.Null(GameObject.Find("SwipeMain"));
		Assert.NotNull(GameObject.Find("MainBG"));
	}

	[Theory]
	[InlineData(2, 40, true)]
	[InlineData(2, 39, false)]
	[InlineData(3, 80, true)]
	[InlineData(3, 79, false)]
	[InlineData(4, 120, true)]
	[InlineData(4, 119, false)]
	public void ALockedPackOpensWithEnoughStars(int pack, int stars, bool opens)
	{
		// Only pack 1 is open, and BuyStar supplies the star count shown in TotalStar. The rows
		// place the thresholds at 40 stars per pack step: pack 2 needs 40, pack 3 needs 80 and
		// pack 4 needs 120.
		PlayerPrefs.SetString("PlayMaxLevel", "3|0|0|0|");
		PlayerPrefs.SetString("PackageOpen", "1|0|0|0|");
		PlayerPrefs.SetInt("BuyStar", stars);
		OpenPackScreen();
		Assert.Equal(stars.ToString(), Text("TotalStar"));
		// pack-1 left swipes bring the locked pack into view.
		for (int i = 1; i < pack; i++)
			Swipe(true);
		TapPage();
		Assert.NotNull(GameObject.Find("Unlock"));
		Tap("BtnMain");
		Assert.Null(GameObject.Find("Unlock"));
		string[] max = { "3", "0", "0", "0" };
		string[] open = { "1", "0", "0", "0" };
		if (opens)
		{
			// When the pack opens, its max field becomes its first level (pack 3 gives 41) and its
			// open field becomes 1. Otherwise both strings must stay as they were set.
			max[pack - 1] = ((pack - 1) * 20 + 1).ToString();
			open[pack - 1] = "1";
			Assert.Equal(1, Get<PackedSprite>("Pack" + pack + "/LockChain").playCount);
			EngineHost.Run(0.4f);
			Assert.False(Get<SwipeSubControl>("Pack" + pack)._lockTex.activeSelf);
		}
		Assert.Equal(string.Join("|", max) + "|", PlayerPrefs.GetString("PlayMaxLevel"));
		Assert.Equal(string.Join("|", open) + "|", PlayerPrefs.GetString("PackageOpen"));
		// The index pack-2 picks openPack2, openPack3 or openPack4.
		Assert.Equal(opens, new[] { GameInfo.openPack2, GameInfo.openPack3, GameInfo.openPack4 }[pack - 2]);
	}

	[Fact]
	public void BtnExitOrEscapeClosesTheUnlockPopup()
	{
		OpenPackScreen();
		Swipe(true);
		TapPage();
		// After BtnExit, 0.3 s passes before the page is tapped again, and Escape must close the
		// popup that this reopens.
		Tap("BtnExit");
		Assert.Null(GameObject.Find("Unlock"));
		EngineHost.Run(0.3f);
		TapPage();
		Assert.NotNull(GameObject.Find("Unlock"));
		EngineHost.Press(KeyCode.Escape);
		Assert.Null(GameObject.Find("Unlock"));
		Assert.NotNull(GameObject.Find("SwipeMain"));
	}

	[Fact]
	public void TheMoreGamesPageOpensItsLinksAndCloses()
	{
		OpenPackScreen();
		Swipe(false);
		TapPage();
		foreach (string link in new[] { "GoValdator", "GoPoly", "GoHop", "GoEgg", "GoTap", "GoSeal" })
			Tap(link);
		// Each of the six links must print exactly one "open url " line.
		Assert.Equal(6, EngineHost.Printed.FindAll(line => line.StartsWith("open url ")).Count);
		Tap("GoBack");
		Assert.Null(GameObject.Find("MoreGames(Clone)"));
		EngineHost.Run(0.2f);
		TapPage();
		EngineHost.Press(KeyCode.Escape);
		Assert.Null(GameObject.Find("MoreGames(Clone)"));
	}

	[Fact]
	public void TheFlickPackBrowserEasesToAPageOpensItAndGoesBackFromTheCorner()
	{
		PlayerPrefs.SetString("PlayMaxLevel", "1|21|41|0|");
		PlayerPrefs.SetString("PackageOpen", "1|1|1|0|");
		StartGame();
		SwipeControl swipe = null;
		// The control is built with a 400-pixel part width and a max of 3. A 250-pixel drag left
		// must leave currentValue at 1, and one second must ease smoothValue to 1.
		EngineHost.Build(() => swipe = Scenes.Add<SwipeControl>(Scenes.Obj("Swipe", null), s => { s.partWidth = 400f; s.maxValue = 3; }));
		EngineHost.Run(0.3f);
		EngineHost.Drag(300f, 500f, 50f, 500f);
		Assert.Equal(1, swipe.currentValue);
		EngineHost.Run(1f);
		Assert.Equal(1f, swipe.smoothValue, 2);
		// A shorter, 160-pixel drag must still advance currentValue to 2.
		EngineHost.Drag(300f, 500f, 140f, 500f, 5);
		Assert.Equal(2, swipe.currentValue);
		EngineHost.Run(1f);
		// A click at (100, 500) on page 2 must open pack 3's list and remove Swipe.
		EngineHost.Click(100f, 500f);
		Assert.NotNull(GameObject.Find("LevelList3(Clone)"));
		Assert.Null(GameObject.Find("Swipe"));
		// A second SwipeControl keeps its default fields. Its corner click must still return to
		// the main menu.
		EngineHost.Build(() => Scenes.Obj("Swipe", null).AddComponent<SwipeControl>());
		EngineHost.Run(0.3f);
		EngineHost.Click(900f, 30f);
		Assert.Null(GameObject.Find("Swipe"));
		Assert.NotNull(GameObject.Find("MainBG"));
	}

	[Fact]
	public void TheLevelListShowsStarsAndLocksAndStartsOnlyAnOpenLevel()
	{
		PlayerPrefs.SetString("PlayMaxLevel", "2|0|0|0|");
		PlayerPrefs.SetString("PackageOpen", "1|0|0|0|");
		// Records are level/score/stars. Levels 1 and 2 hold 3 and 2 stars, so StarTotal reads 5.
		// PlayMaxLevel 2 opens only levels 1 and 2, so Level3 shows its lock and tapping it leaves
		// the list in place.
		PlayerPrefs.SetString("PackInfo1", "1/39900/3|2/29800/2|3/0/0|4/0/0|5/0/0|6/0/0|7/0/0|8/0/0|9/0/0|10/0/0|11/0/0|12/0/0|13/0/0|14/0/0|15/0/0|16/0/0|17/0/0|18/0/0|19/0/0|20/0/0|");
		OpenPackScreen();
		TapPage();
		Assert.Equal("5", Text("StarTotal"));
		Assert.True(Shown("Level1/Star3"));
		Assert.False(Shown("Level1/Lock"));
		Assert.True(Shown("Level2/Star2"));
		Assert.False(Shown("Level2/Star3"));
		Assert.True(Shown("Level3/Lock"));
		Tap("Level3");
		Assert.NotNull(GameObject.Find("LevelList1(Clone)"));
		Assert.Null(GameObject.Find("JellyControl"));
		Tap("Level2");
		Assert.Null(GameObject.Find("LevelList1(Clone)"));
		Assert.Equal("lv 2", Text("LevelInfo"));
	}

	[Fact]
	public void BtnExitClosesTheStore()
	{
		OpenPackScreen();
		// isMore is set before the store is instantiated. BtnExit must both close the store and
		// clear isMore.
		GameInfo.isMore = true;
		Object.Instantiate(Get<SwipeHandler>("SwipeMain").store);
		EngineHost.Step();
		Tap("BtnExit");
		Assert.Null(GameObject.Find("Store(Clone)"));
		Assert.False(GameInfo.isMore);
	}
}
