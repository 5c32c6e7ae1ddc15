/*
 * Saved-progress tests write values through GameInfo, PlayerPrefsX or PlayerPrefs and read them
 * back, with Restart between the write and the read in the first test. ScreenResolutionTests then
 * feeds screen sizes to ScreenResolution and reads the screen type it leaves in GameInfo.
 */
using UnityEngine;
using Xunit;

public class SavedProgressTests : EngineTest
{
	[Fact]
	public void GameDataSurvivesARestart()
	{
		GameInfo.playerName = "P";
		GameInfo.totalScore = 12;
		GameInfo.totalStar = 3;
		GameInfo.maxPackage = 2;
		GameInfo.maxLevel = 25;
		PlayerPrefsX.SetGameData();
		Restart();
		PlayerPrefsX.GetGameData();
		Assert.Equal(new object[] { "P", 12, 3, 2, 25 }, new object[] { GameInfo.playerName, GameInfo.totalScore, GameInfo.totalStar, GameInfo.maxPackage, GameInfo.maxLevel });
	}

	[Fact]
	public void AnOlderFourFieldSaveTakesMaxLevelFromMaxPackage()
	{
		// This older save has four '|' fields and no maxLevel field, so the read must take
		// maxLevel from the fourth field, maxPackage, which here is 3.
		PlayerPrefs.SetString("GameData", "Q|5|1|3");
		PlayerPrefsX.GetGameData();
		Assert.Equal(3, GameInfo.maxLevel);
	}

	[Fact]
	public void NoSavedGameDataLeavesGameInfoAlone()
	{
		GameInfo.totalScore = 7;
		PlayerPrefsX.GetGameData();
		Assert.Equal(7, GameInfo.totalScore);
	}

	[Fact]
	public void PackInfoIsSavedAndOnlyItsFirstRecordIsReadBack()
	{
		// The string holds two '|'-ended records. The write keeps it whole, but the read keeps
		// only "41/100/3".
		GameInfo.packInfo3 = "41/100/3|42/0/0|";
		PlayerPrefsX.SetPackData3();
		Assert.Equal("41/100/3|42/0/0|", PlayerPrefs.GetString("PackInfo3"));
		GameInfo.packInfo3 = null;
		PlayerPrefsX.GetPackData3();
		Assert.Equal("41/100/3", GameInfo.packInfo3);
	}

	[Fact]
	public void StringArraysRoundTripWithEitherSeparator()
	{
		PlayerPrefsX.SetStringArray("A", new[] { "x", "y" });
		PlayerPrefsX.SetStringArray("B", new[] { "1", "0" }, '|');
		Assert.Equal(new[] { "x", "y" }, PlayerPrefsX.GetStringArray("A"));
		Assert.Equal(new[] { "1", "0" }, PlayerPrefsX.GetStringArray("B", '|'));
		// A key that was never written reads back as an empty array.
		Assert.Empty(PlayerPrefsX.GetStringArray("missing", '|'));
	}
}

public class ScreenResolutionTests : EngineTest
{
	[Theory]
	[InlineData(480, 320, 0)]
	[InlineData(960, 640, 1)]
	[InlineData(800, 480, 2)]
	[InlineData(854, 480, 3)]
	[InlineData(1280, 720, 4)]
	[InlineData(960, 540, 5)]
	[InlineData(1024, 600, 6)]
	[InlineData(1280, 768, 7)]
	[InlineData(1000, 500, 6)]
	public void ScreenSizeGivesScreenType(int width, int height, int type)
	{
		// GameInfo fields are static, so screenType is reset before each row and no row starts
		// from the value a previous row left.
		GameInfo.screenType = 6;
		EngineHost.SetScreen(width, height);
		// Adding the component is what must set screenType; no frame is stepped.
		new GameObject("ScreenResolution").AddComponent<ScreenResolution>();
		Assert.Equal(type, GameInfo.screenType);
	}
}
