/*
 * Checks start-up from scene 0: the screen size sets the screen type and which scene loads next,
 * the intro and splash run on fixed timing, a first run seeds PlayerPrefs while a later run reads
 * saved packs, mute, stars and records back, and ad calls are printed only while "BuyStar" is 0.
 */
using UnityEngine;
using Xunit;

/// <summary>Start-up, saved progress and ads (jobs 1, 2 and 15).</summary>
public class StartUpTests : GameTest
{
	[Fact]
	public void TheIntroMovieEndsThenLoadingAnimatesAndTheSceneForTheScreenTypeLoads()
	{
		EngineHost.SetScreen(800, 480);
		EngineHost.LoadScene(0);
		Assert.Equal(GameInfo.ScreenType.size_800x480, GameInfo.screenType);
		Assert.Null(GameObject.Find("Loading"));
		// After 3.1 s the loading text is "loading", and 0.15 s later a dot is added.
		EngineHost.Run(3.1f);
		Assert.Equal("loading", Text("Loading"));
		EngineHost.Run(0.15f);
		Assert.Equal("loading.", Text("Loading"));
		EngineHost.Run(0.5f);
		// At 800x480 the loader ends in scene 2.
		Assert.Equal(2, EngineHost.LoadedLevel);
		Assert.NotNull(GameObject.Find("_GameEngine"));
	}

	[Fact]
	public void BackLevelLoadLoadsTheGameSceneAtOnce()
	{
		EngineHost.SetScreen(1280, 720);
		EngineHost.LoadScene(0);
		// BackLevelLoad skips the intro wait; at 1280x720 one step is enough to reach scene 4.
		Get<IntroControl>("IntroControl").BackLevelLoad();
		EngineHost.Step();
		Assert.Equal(4, EngineHost.LoadedLevel);
	}

	[Fact]
	public void TheSplashShowsItsThreeImagesThenHides()
	{
		EngineHost.LoadScene(0);
		SplashControl splash = Get<SplashControl>("Splash");
		splash.PlaySplash();
		// Each of the three images is shown for 2/60 s before the next.
		for (int i = 0; i < 3; i++)
		{
			Assert.Same(splash.splash[i], splash.renderer.material.mainTexture);
			EngineHost.Run(2f / 60f);
		}
		Assert.False(splash.gameObject.activeSelf);
	}

	[Fact]
	public void CameraControlSetsTheScreenTypeAndViewInTheGameScene()
	{
		EngineHost.SetScreen(480, 320);
		StartGame();
		// At 480x320 the screen type is 0 and the camera's orthographic size is 25.
		Assert.Equal(0, GameInfo.screenType);
		Assert.Equal(25f, Camera.main.orthographicSize);
	}

	[Fact]
	public void AFirstRunSeedsTheSavesAndPreloadsLevel1()
	{
		StartGame();
		Assert.Equal("1|0|0|0|", PlayerPrefs.GetString("PlayMaxLevel"));
		Assert.Equal("1|0|0|0|", PlayerPrefs.GetString("PackageOpen"));
		// A first run stores Mute as 1 and GameInfo.mute is false; the later run stores 0 and
		// reads mute as true, so the saved int is the inverse of the flag.
		Assert.Equal(new[] { 0, 0, 1 }, new[] { PlayerPrefs.GetInt("BuyStar"), PlayerPrefs.GetInt("DidBuy"), PlayerPrefs.GetInt("Mute") });
		Assert.NotNull(Get<GameEngine>("_GameEngine").level[0]);
		Assert.False(GameInfo.mute);
	}

	[Fact]
	public void ALaterRunReadsPackFlagsMuteAndStarsBack()
	{
		PlayerPrefs.SetString("PlayMaxLevel", "5|21|0|61|");
		PlayerPrefs.SetString("PackageOpen", "1|1|0|1|");
		PlayerPrefs.SetString("PackInfo1", "1/39900/3|2/0/0|");
		PlayerPrefs.SetInt("Mute", 0);
		PlayerPrefs.SetInt("BuyStar", 7);
		PlayerPrefs.SetInt("DidBuy", 1);
		StartGame();
		// Fields 2 to 4 of "PackageOpen" map to openPack2..4: "1|1|0|1|" gives true, false, true.
		Assert.Equal(new[] { true, false, true }, new[] { GameInfo.openPack2, GameInfo.openPack3, GameInfo.openPack4 });
		Assert.True(GameInfo.mute);
		Assert.Equal(7, GameInfo.buyStar);
		Assert.True(GameInfo.didBuy);
		// packInfo1 holds only the first "level/score/stars" record of the saved string.
		Assert.Equal("1/39900/3", GameInfo.packInfo1);
	}

	[Fact]
	public void AdsGoToThePlugInOnlyWhileNoStarsWereBought()
	{
		StartLevel1();
		// Level 1 prints the setup, show and hide ad calls.
		Assert.Contains("ad com.lanbeto.jellyballand.AdmobPluginActivity.SetupAds()", EngineHost.Printed);
		Assert.Contains("ad com.lanbeto.jellyballand.AdmobPluginActivity.ShowAds()", EngineHost.Printed);
		Assert.Contains("ad com.lanbeto.jellyballand.AdmobPluginActivity.HideAds()", EngineHost.Printed);
		PlayerPrefs.SetInt("BuyStar", 1);
		// With BuyStar set to 1 the game is restarted and level 1 started again, and this time no
		// printed line starts with "ad ".
		Restart();
		Scenes.Register();
		StartLevel1();
		Assert.DoesNotContain(EngineHost.Printed, line => line.StartsWith("ad "));
	}
}
