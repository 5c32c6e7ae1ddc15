/*
 * Level play tests reach a level through the menus, either with StartLevel1 from GameTest or with
 * StartLevel here through a pack's level list. They fire with a click and fake contacts with
 * EngineHost.Touch and Part against named scene objects. Results are read from GameInfo,
 * PlayerPrefs strings, HUD TextMesh texts and which clones are present. Time.timeScale is checked
 * wherever pausing, failing or resuming must freeze or restore it.
 */
using UnityEngine;
using Xunit;

/// <summary>Playing a level, completing or failing it, and pausing (jobs 10 to 13).</summary>
public class PlayTests : GameTest
{
	static CannonControl Cannon
	{
		get { return GameObject.Find("CannonCenter").GetComponent<CannonControl>(); }
	}

	static void Shoot()
	{
		// (600, 450) is a point the cannon accepts. The cannon theory below lists points it
		// refuses.
		EngineHost.Click(600f, 450f);
	}

	static void SavePacks(string maxLevel, string open)
	{
		PlayerPrefs.SetString("PlayMaxLevel", maxLevel);
		PlayerPrefs.SetString("PackageOpen", open);
	}

	/// <summary>A level reached the way the game reaches it: through its pack's level list.</summary>
	void StartLevel(int level)
	{
		// Packs hold 20 levels, so level 20 gives pack 1 and level 21 gives (21-1)/20+1 = 2. The
		// pack is set before the menu is generated, so the list built holds that level.
		GameInfo.currentPackage = (level - 1) / 20 + 1;
		StartGame();
		Get<MenuControl>("_GameEngine").GenerateMenu("level");
		Tap("Level" + level);
		EngineHost.Run(0.5f);
	}

	[Fact]
	public void Level1LoadsWithItsHudAndWaitsForItsHelpPanel()
	{
		OpenPackScreen();
		TapPage();
		Tap("Level1");
		Assert.Equal(new[] { "0", "lv 1", "best shot - 2" }, new[] { Text("Score"), Text("LevelInfo"), Text("BestShoot") });
		BGControl bg = Get<BGControl>("BG");
		Assert.Same(bg._tex[0], bg.renderer.material.mainTexture);
		Assert.True(bg.bgSub[0].activeSelf && !bg.bgSub[1].activeSelf);
		Assert.Equal("BG1", bg.audio.clip.name);
		// After one second the state is still ready, because the help panel holds the level until
		// it is tapped.
		EngineHost.Run(1f);
		Assert.Equal(GameInfo.GameStates.ready, GameInfo.gameState);
		Tap("Description");
		EngineHost.Run(0.3f);
		Assert.Equal(GameInfo.GameStates.play, GameInfo.gameState);
		Assert.True(Shown("TapToStart(Clone)"));
	}

	[Fact]
	public void AReleaseFiresABalloonThatTrailsPopsOnTheGroundOrLeavesTheAreaAndComesBack()
	{
		StartLevel1();
		// The first balloon's resting position is kept so its return can be checked.
		GameObject balloon = Cannon.balloon[0];
		Vector3 home = balloon.transform.position;
		Shoot();
		EngineHost.Run(0.2f);
		Assert.Equal(1, GameInfo.shootCount);
		Assert.Equal("1", Text("Score"));
		Assert.True(balloon.rigidbody.velocity.x > 0f && !balloon.rigidbody.isKinematic);
		Assert.Same(balloon, Cannon.saveBall[0]);
		Assert.True(Shown("Trail0(Clone)"));
		// Touch, Part and Touch again make two ground contacts. After 1.1 s the balloon must be
		// home and kinematic, out of saveBall, with ball0 set and ballCount back to 0.
		EngineHost.Touch(balloon, Find("Ground"));
		EngineHost.Part(balloon, Find("Ground"));
		EngineHost.Touch(balloon, Find("Ground"));
		EngineHost.Run(1.1f);
		Assert.Equal(home, balloon.transform.position);
		Assert.True(balloon.rigidbody.isKinematic);
		Assert.Null(Cannon.saveBall[0]);
		Assert.Equal("ball0", Get<AudioControl>("_GameEngine").ballAudio.clip.name);
		Assert.Equal(0, GameInfo.ballCount);
		Shoot();
		EngineHost.Run(0.2f);
		// Moving the balloon to x 60 takes it out of the area, and within 0.1 s it must be back
		// home.
		balloon.transform.position = new Vector3(60f, 0f, 0f);
		EngineHost.Run(0.1f);
		Assert.Equal(home, balloon.transform.position);
		// The trail's child count must not grow while the balloon sits at home.
		int segments = GameObject.Find("Trail0(Clone)").transform.childCount;
		EngineHost.Run(0.5f);
		Assert.Equal(segments, GameObject.Find("Trail0(Clone)").transform.childCount);
	}

	[Fact]
	public void EachBalloonFiresOnItsOwnLayerWhereTheGadgetsFindIt()
	{
		StartLevel1();
		Shoot();
		EngineHost.Run(0.3f);
		Shoot();
		EngineHost.Run(0.3f);
		// The first two shots use layers 8 and 9, and layer 22 must ignore itself.
		Assert.Equal(new[] { 8, 9 }, new[] { Cannon.saveBall[0].layer, Cannon.saveBall[1].layer });
		Assert.True(Physics.GetIgnoreLayerCollision(22, 22));
		// A DestroyArea added during play must take the second balloon out of saveBall within 1.1
		// s.
		GameObject area = Scenes.Obj("DestroyArea", null);
		area.AddComponent<BoxCollider>().isTrigger = true;
		area.AddComponent<DestroyAreaControl>();
		EngineHost.Touch(area, Cannon.saveBall[1]);
		EngineHost.Run(1.1f);
		Assert.Null(Cannon.saveBall[1]);
	}

	[Fact]
	public void AJellyHitByAFastBalloonReacts()
	{
		StartLevel1();
		JellyFace face = Get<JellyFace>("Jelly_0/Face");
		// Two reactions in five only restart the blinking, so balloons, each with its own name,
		// hit in turn until one shows.
		for (int i = 0; i < 10 && face.canBlink; i++)
		{
			// The loop stops as soon as canBlink turns false and gives up after ten shots.
			Shoot();
			EngineHost.Run(0.3f);
			EngineHost.Touch(Cannon.balloon[i], Find("Jelly_0/Dummy_0_1"));
			EngineHost.Run(1.2f);
		}
		Assert.False(face.canBlink);
	}

	[Theory]
	[InlineData(50f, 50f, false)]
	[InlineData(300f, 10f, false)]
	[InlineData(1f, 256f, false)]
	[InlineData(600f, 450f, true)]
	public void TheCannonFiresOnlyOutsideTheCornerAndWithinItsAngles(float x, float y, bool fires)
	{
		// The first three points fall in the corner or outside the cannon's angles, so they must
		// fire nothing.
		StartLevel1();
		EngineHost.Click(x, y);
		EngineHost.Run(0.2f);
		Assert.Equal(fires ? 1 : 0, GameInfo.shootCount);
	}

	[Fact]
	public void ShotsAreAQuarterSecondApart()
	{
		StartLevel1();
		// Two clicks in the same frame fire once. A click after a further 0.2 s fires the second
		// shot.
		Shoot();
		Shoot();
		EngineHost.Run(0.2f);
		Assert.Equal(1, GameInfo.shootCount);
		Shoot();
		EngineHost.Run(0.2f);
		Assert.Equal(2, GameInfo.shootCount);
	}

	[Fact]
	public void MergingTheLastTwoJelliesCompletesTheLevelAndSavesIt()
	{
		StartLevel1();
		// Three shots before the merge score 29700 and 2 stars. The save then holds "1/29700/2" as
		// level/score/stars and raises level 1's max field to 2.
		for (int i = 0; i < 3; i++)
		{
			Shoot();
			EngineHost.Run(0.3f);
		}
		MergeJellies();
		Assert.Null(GameObject.Find("Jelly_0"));
		Assert.Equal(2.2f, GameObject.Find("Jelly_1").transform.localScale.x, 3);
		Assert.Equal(2, GameInfo.currentStar);
		Assert.Equal("29700", Text("CompleteScore"));
		Assert.True(Shown("Complete(Clone)/Star2") && !Shown("Complete(Clone)/Star3"));
		Assert.True(Shown("BestMark"));
		Assert.Equal("29700", Text("Best"));
		Assert.Equal("2|0|0|0|", PlayerPrefs.GetString("PlayMaxLevel"));
		Assert.StartsWith("1/29700/2|2/0/0|", PlayerPrefs.GetString("PackInfo1"));
		// Restart must be followed by Scenes.Register, because GameTest registers the scenes only
		// in its constructor.
		Restart();
		Scenes.Register();
		OpenPackScreen();
		TapPage();
		Assert.True(Shown("Level1/Star2") && !Shown("Level2/Lock"));
	}

	[Fact]
	public void TheCompletePanelsButtonsGoOnRestartOrLeave()
	{
		StartLevel1();
		MergeJellies();
		// Next must go to level 2, Restart must reload the same level, GoToLevel must open pack
		// 1's list, and GoHome must return to the main menu with no JellyControl left.
		Tap("Next");
		EngineHost.Run(0.5f);
		Assert.Equal("lv 2", Text("LevelInfo"));
		MergeJellies();
		Tap("Restart");
		Assert.Equal("lv 2", Text("LevelInfo"));
		Assert.True(Shown("Jelly_0"));
		MergeJellies();
		Tap("GoToLevel");
		Assert.True(Shown("LevelList1(Clone)"));
		Tap("Level2");
		EngineHost.Run(0.5f);
		MergeJellies();
		Tap("GoHome");
		Assert.True(Shown("MainBG"));
		Assert.False(Shown("JellyControl"));
	}

	[Theory]
	[InlineData(false, "package")]
	[InlineData(true, "level 21")]
	public void NextAtAPacksEndNeedsTheNextPackOpen(bool open, string goesTo)
	{
		// Level 20 is the last level of pack 1. Next must go to level 21 only when pack 2's open
		// field is 1, and to the pack screen otherwise.
		SavePacks("20|21|0|0|", open ? "1|1|0|0|" : "1|0|0|0|");
		StartLevel(20);
		MergeJellies();
		Tap("Next");
		EngineHost.Run(0.5f);
		Assert.Equal(goesTo, Shown("SwipeMain") ? "package" : "level " + GameInfo.playLevel);
	}

	[Fact]
	public void TheBackgroundRideGoesWithItsLevel()
	{
		StartLevel1();
		// Restarting from pause must leave exactly one Ferris clone, and leaving for the level
		// list must remove it.
		Tap("Pause");
		Tap("Restart");
		EngineHost.Step();
		Assert.Single(System.Array.FindAll(EngineHost.AllSceneObjects(), g => g.name == "Ferris(Clone)"));
		Tap("Description");
		EngineHost.Run(0.3f);
		Tap("Pause");
		Tap("GoToLevel");
		Assert.False(Shown("Ferris(Clone)"));
	}

	[Fact]
	public void AJellyInADeadZoneFailsTheLevelWithTimeFrozen()
	{
		StartLevel1();
		// A dead-zone contact must finish the level within 1.1 s with time frozen. Restart must
		// unfreeze time and reload the jellies.
		EngineHost.Touch(Find("Jelly_0"), Find("BottomDead"));
		EngineHost.Run(1.1f);
		Assert.Equal(GameInfo.GameStates.finish, GameInfo.gameState);
		Assert.Equal(0f, Time.timeScale);
		Assert.True(Shown("Failed(Clone)"));
		Tap("Restart");
		Assert.Equal(1f, Time.timeScale);
		Assert.True(Shown("Jelly_0") && !Shown("Failed(Clone)"));
	}

	[Fact]
	public void TheFailedPanelGoesHomeOrToTheLevelList()
	{
		StartLevel1();
		EngineHost.Touch(Find("Jelly_1"), Find("LeftDead"));
		EngineHost.Run(1.1f);
		Tap("GoToLevel");
		Assert.True(Shown("LevelList1(Clone)") && !Shown("JellyControl"));
		Tap("Level1");
		Tap("Description");
		EngineHost.Run(0.3f);
		EngineHost.Touch(Find("Jelly_1"), Find("RightDead"));
		EngineHost.Run(1.1f);
		Tap("GoHome");
		Assert.True(Shown("MainBG"));
	}

	[Fact]
	public void TheLastMergeAfterAFailShowsNoCompletePanel()
	{
		StartLevel1();
		// A fail contact before the merge, with no time run, must be enough to keep the complete
		// panel from showing.
		EngineHost.Touch(Find("Jelly_0"), Find("BottomDead"));
		MergeJellies();
		Assert.False(Shown("Complete(Clone)"));
	}

	[Fact]
	public void AFailThatWaitsAfterTheLastMergeLeavesTheCompletePanel()
	{
		StartLevel1();
		EngineHost.Touch(Find("Jelly_0/Merge"), Find("Jelly_1/Merge"));
		EngineHost.Run(1f);
		Assert.Equal(GameInfo.GameStates.complete, GameInfo.gameState);
		// After one second the merge has already set complete. A later LevelFailed(1) must neither
		// replace the complete panel nor show a failed panel.
		Get<GameEngine>("_GameEngine").LevelFailed(1);
		EngineHost.Run(4f);
		Assert.True(Shown("Complete(Clone)") && !Shown("Failed(Clone)"));
	}

	[Fact]
	public void PauseFreezesTimeAndXBtnResumesAfterAMoment()
	{
		StartLevel1();
		Tap("Pause");
		Assert.Equal(GameInfo.GameStates.pause, GameInfo.gameState);
		Assert.Equal(0f, Time.timeScale);
		Assert.True(Shown("PauseMenu(Clone)") && !Shown("Pause"));
		// XBtn restores timeScale at once, but canShoot and the Pause button come back only after
		// 0.35 s.
		Tap("XBtn");
		Assert.Equal(1f, Time.timeScale);
		Assert.False(GameInfo.canShoot);
		EngineHost.Run(0.35f);
		Assert.True(GameInfo.canShoot && Shown("Pause"));
		Assert.Equal(GameInfo.GameStates.play, GameInfo.gameState);
	}

	[Fact]
	public void EscapeAndGoingToTheBackgroundPauseAndEscapeResumes()
	{
		StartLevel1();
		EngineHost.Press(KeyCode.Escape);
		Assert.True(Shown("PauseMenu(Clone)"));
		EngineHost.Press(KeyCode.Escape);
		EngineHost.Run(0.35f);
		Assert.False(Shown("PauseMenu(Clone)"));
		Assert.Equal(GameInfo.GameStates.play, GameInfo.gameState);
		// Going to the background must open the pause menu and freeze time within one step.
		EngineHost.ApplicationPause(true);
		EngineHost.Step();
		Assert.True(Shown("PauseMenu(Clone)"));
		Assert.Equal(0f, Time.timeScale);
	}

	[Fact]
	public void ThePauseMenuRestartsGoesToTheLevelListAndTogglesSound()
	{
		StartLevel1();
		Tap("Pause");
		Tap("Sound");
		Assert.True(GameInfo.mute && AudioListener.pause && Shown("PauseMenu(Clone)/Mute"));
		Assert.Equal(0, PlayerPrefs.GetInt("Mute"));
		Tap("Sound");
		Assert.False(GameInfo.mute || AudioListener.pause);
		Tap("Restart");
		Assert.Equal(1f, Time.timeScale);
		Assert.True(Shown("Description") && !Shown("PauseMenu(Clone)"));
		Tap("Description");
		EngineHost.Run(0.3f);
		Tap("Pause");
		Tap("GoToLevel");
		Assert.True(Shown("LevelList1(Clone)") && !Shown("JellyControl"));
	}

	[Fact]
	public void EscapeStepsBackFromTheLevelListToThePackScreenToTheMainMenu()
	{
		OpenPackScreen();
		TapPage();
		// Each Escape steps back one screen. Half a second passes between presses.
		EngineHost.Press(KeyCode.Escape);
		Assert.True(Shown("SwipeMain") && !Shown("LevelList1(Clone)"));
		EngineHost.Run(0.5f);
		EngineHost.Press(KeyCode.Escape);
		Assert.True(Shown("MainBG") && !Shown("SwipeMain"));
	}
}
