/*
 * Checks the rules that level play rests on: star rating and score for a finished level, the
 * per-pack unlock marks in "PlayMaxLevel", the per-pack score records in "PackInfoN", and the big
 * jelly chosen when two jellies merge. The constructor starts the game scene. Each test then sets
 * static GameInfo fields or PlayerPrefs by hand and either steps the engine or calls
 * GameEngine.SetGameScore, reading the outcome back from the same statics and prefs. Because this
 * state is shared, each test writes every value it later asserts on before acting.
 */
using UnityEngine;
using Xunit;

/// <summary>The rules that the level jobs rest on: rating, unlock marks, pack records and merge sizes.</summary>
public class RulesTests : GameTest
{
	public RulesTests()
	{
		StartGame();
	}

	/// <summary>
	/// "PlayMaxLevel" holds four '|'-separated marks, one per pack. Finishing the level equal to
	/// its pack's mark raises it by one (5→6, 61→62). A replay below the mark (3 under 5), or
	/// finishing level 20 with mark 20, leaves the string unchanged.
	/// </summary>
	[Theory]
	[InlineData(5, 2, "5|0|0|0|", 3, "6|0|0|0|")]
	[InlineData(3, 3, "5|0|0|0|", 2, "5|0|0|0|")]
	[InlineData(20, 4, "20|0|0|0|", 2, "20|0|0|0|")]
	[InlineData(40, 5, "20|40|0|0|", 1, "20|40|0|0|")]
	[InlineData(61, 5, "20|21|41|61|", 1, "20|21|41|62|")]
	public void AFinishedLevelIsRatedAndRaisesItsPacksMark(int level, int shots, string before, int stars, string after)
	{
		PlayerPrefs.SetString("PlayMaxLevel", before);
		GameInfo.playLevel = level;
		// Pack number from the level, 20 levels per pack: level 45 gives 44/20+1 = 3, level 20
		// gives 1, level 61 gives 4.
		GameInfo.currentPackage = (level - 1) / 20 + 1;
		// The same level prefab serves every row; only playLevel, currentPackage and shootCount
		// differ.
		Object.Instantiate(Resources.Load("_Levels/Level2"));
		GameInfo.shootCount = shots;
		GameInfo.gameState = GameInfo.GameStates.complete;
		EngineHost.Step();
		Assert.Equal(stars, GameInfo.currentStar);
		// Score is stars*10000 plus (100-shots)*100; for 3 stars and 2 shots that is 30000 + 9800
		// = 39800.
		Assert.Equal(stars * 10000 + (100 - shots) * 100, GameInfo.currentTotalScore);
		Assert.Equal(after, PlayerPrefs.GetString("PlayMaxLevel"));
	}

	/// <summary>
	/// Fills in a finished level's result and runs SetGameScore directly. showCongraturation is
	/// cleared first so callers can tell whether this call set it.
	/// </summary>
	static void Score(int level, int score, int stars)
	{
		GameInfo.playLevel = level;
		GameInfo.currentPackage = (level - 1) / 20 + 1;
		GameInfo.currentTotalScore = score;
		GameInfo.currentStar = stars;
		GameInfo.showCongraturation = false;
		GameObject.Find("_GameEngine").GetComponent<GameEngine>().SetGameScore();
	}

	[Fact]
	public void TheFirstRecordOfAPackStartsItsStringFromScratch()
	{
		Score(45, 29000, 2);
		// Pack 3 covers levels 41 to 60, so the first record writes all twenty
		// "level/score/stars|" entries, zero except for the scored level.
		Assert.StartsWith("41/0/0|42/0/0|43/0/0|44/0/0|45/29000/2|46/0/0|", PlayerPrefs.GetString("PackInfo3"));
		Assert.EndsWith("|60/0/0|", PlayerPrefs.GetString("PackInfo3"));
		Assert.True(GameInfo.showCongraturation);
		Assert.Equal(29000, GameInfo.bestScore);
	}

	[Fact]
	public void ABetterOrEqualScoreReplacesTheRecordAndAWorseOneKeepsIt()
	{
		Score(1, 19000, 1);
		// A zero result for level 2 in between means level 1's entry must survive another write to
		// the same pack string.
		Score(2, 0, 0);
		Score(1, 29000, 2);
		Assert.StartsWith("1/29000/2|2/0/0|", PlayerPrefs.GetString("PackInfo1"));
		// The old best fields keep the replaced record (19000, 1) and the best fields take the new
		// one (29000, 2).
		Assert.Equal(new[] { 19000, 1, 29000, 2 }, new[] { GameInfo.oldBestScore, GameInfo.oldBestStarCnt, GameInfo.bestScore, GameInfo.bestStarCnt });
		Assert.True(GameInfo.showCongraturation);
		// A lower score keeps the stored 29000 record and leaves showCongraturation false.
		Score(1, 9000, 1);
		Assert.StartsWith("1/29000/2|", PlayerPrefs.GetString("PackInfo1"));
		Assert.Equal(29000, GameInfo.bestScore);
		Assert.False(GameInfo.showCongraturation);
	}

	/// <summary>
	/// Only the first two jellies are touched; the extra sizes in the longer rows must not change
	/// which big jelly is chosen.
	/// </summary>
	[Theory]
	[InlineData(new[] { 1.8f, 1.8f }, 10f)]
	[InlineData(new[] { 1.8f, 2.2f }, 20f)]
	[InlineData(new[] { 2.2f, 2.2f }, 30f)]
	[InlineData(new[] { 1.5f, 1.9f, 1.5f, 1.5f }, 20f)]
	[InlineData(new[] { 2.45f, 1.65f, 1.65f }, 30f)]
	public void AMergeSwapsInTheBigJellyForTheSumOfBothSizeSteps(float[] sizes, float bigScale)
	{
		JellyControl control = null;
		EngineHost.Build(() =>
		{
			GameObject root = Scenes.Obj("JellyControl", null);
			control = root.AddComponent<JellyControl>();
			control.jelly = new GameObject[sizes.Length];
			control.jellyFace = new GameObject[sizes.Length];
			for (int i = 0; i < sizes.Length; i++)
			{
				// Jellies sit 6 units apart on x, so they only meet through the touch below.
				control.jelly[i] = Scenes.Jelly("Jelly_" + i, root.transform, 6f * i, 0f, i, true);
				control.jelly[i].transform.localScale = Vector3.one * sizes[i];
				control.jellyFace[i] = control.jelly[i].GetComponent<JellySubControl>().face;
			}
			// The three big prefabs are scaled 10, 20 and 30, so the expected scale shows which of
			// them replaced jelly 1.
			control.jellyBig = new GameObject[3];
			for (int i = 0; i < 3; i++)
			{
				control.jellyBig[i] = Scenes.Prefab(Scenes.Jelly("Big", null, 0f, 0f, 0, false));
				control.jellyBig[i].transform.localScale = Vector3.one * 10f * (i + 1);
			}
		});
		EngineHost.Step();
		EngineHost.Touch(Find("Jelly_0/Merge"), Find("Jelly_1/Merge"));
		EngineHost.Run(0.3f);
		// Unity's == null also holds for a destroyed object, which is how the removed jelly 0 is
		// detected.
		Assert.True(control.jelly[0] == null);
		Assert.Equal(bigScale, control.jelly[1].transform.localScale.x);
		// The swapped-in big jelly takes over jelly 1's name and sets its layer to 19.
		Assert.Equal("Jelly_1", control.jelly[1].name);
		Assert.Equal(19, control.jelly[1].layer);
	}
}
