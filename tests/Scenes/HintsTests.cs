/*
 * Tutorial hint tests build hints as prefabs whose CheckPoint child is on layer 30 and carries
 * TapIgnore. They then count frames and make taps to check when hint clones appear and disappear.
 */
using UnityEngine;
using Xunit;

/// <summary>Tutorial hints: the help panel of level 1, the tap prompts and the pointing hand.</summary>
public class HintsTests : GadgetTest
{
	/// <summary>A hint as a prefab: its "CheckPoint" button (on layer 30, with TapIgnore) dismisses it.</summary>
	static GameObject Hint(string name, float y)
	{
		GameObject hint = Scenes.Obj(name, null);
		GameObject check = Scenes.Button("CheckPoint", hint.transform, 0f, y, -6f);
		check.layer = 30;
		check.AddComponent<TapIgnore>();
		return Scenes.Prefab(hint);
	}

	[Fact]
	public void HelpPanelHoldsLevelOneUntilTappedThenShowsTapToStart()
	{
		// playLevel is set before Ready so that the Level1 clone with its Description panel loads.
		// Thirty frames later the state must still be ready, held by that panel.
		GameInfo.playLevel = 1;
		Get<GameEngine>("_GameEngine").Ready();
		Frames(30);
		Assert.Equal(GameInfo.GameStates.ready, GameInfo.gameState);
		// Fifteen frames after the tap, the state must be play, a TapToStart clone must exist, and
		// Description must be gone.
		Tap("Level1(Clone)/Description");
		Frames(15);
		Assert.Equal(GameInfo.GameStates.play, GameInfo.gameState);
		Assert.NotNull(GameObject.Find("TapToStart(Clone)"));
		Assert.Null(GameObject.Find("Description"));
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void TapToStartGoesWhenTapped()
	{
		GameObject prefab = Scenes.Prefab(Scenes.Button("TapToStart", null, 0f, -15f, -6f, 20f, 6f));
		prefab.AddComponent<TapToStart>();
		Object.Instantiate(prefab);
		Frames(2);
		Tap("TapToStart(Clone)");
		Assert.Null(GameObject.Find("TapToStart(Clone)"));
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void TapControlShowsItsHintWhenItStarts()
	{
		// The hint prefab is made before Build, and TapControl receives it. One frame must be
		// enough for its clone to appear.
		GameObject hint = Hint("Hint", 0f);
		Build(() => Scenes.Add<TapControl>(Scenes.Obj("Tap", null), t => t.tap = hint));
		Frames(1);
		Assert.NotNull(GameObject.Find("Hint(Clone)"));
	}

	[Fact]
	public void TappingTheCheckPointRemovesTheHintAndLayer30StopsColliding()
	{
		Build(() => Object.Instantiate(Hint("Hint", 5f)));
		Frames(2);
		Tap("Hint(Clone)/CheckPoint");
		Assert.Null(GameObject.Find("Hint(Clone)"));
		// Once the hint is tapped away, layers 12 and 30 must ignore each other.
		Assert.True(Physics.GetIgnoreLayerCollision(12, 30));
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void TapSpecialSwapsToTheSecondHintOneSecondAfterJelly1Goes()
	{
		GameObject jelly1 = null;
		Build(() =>
		{
			GameObject jelly0 = Scenes.Body("Jelly_0", null, -5f, -12f);
			jelly1 = Scenes.Body("Jelly_1", null, 10f, -12f);
			GameObject tap1 = Hint("Hint1", 5f), tap2 = Hint("Hint2", 10f);
			Scenes.Add<TapSpecial>(Scenes.Obj("Special", null), t => { t.jelly0 = jelly0; t.jelly1 = jelly1; t.tap1 = tap1; t.tap2 = tap2; });
		});
		Frames(1);
		Assert.NotNull(GameObject.Find("Hint1(Clone)"));
		// Destroying jelly1 starts the swap. Thirty frames later neither hint exists, and by 65
		// frames Hint2 has appeared.
		Object.Destroy(jelly1);
		Frames(30);
		Assert.Null(GameObject.Find("Hint1(Clone)"));
		Assert.Null(GameObject.Find("Hint2(Clone)"));
		Frames(35);
		Assert.NotNull(GameObject.Find("Hint2(Clone)"));
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void HandSwingsBetweenItsLimitsUntilTheLevelIsComplete()
	{
		// The hint is mirrored (x scale -1), so the hand points left: only so does the script's
		// step turn at the limits.
		Transform hand = null;
		Build(() =>
		{
			GameObject root = Scenes.Obj("Pointer", null, 0f, 0f, -6f);
			root.transform.localScale = new Vector3(-1f, 1f, 1f);
			hand = Scenes.Sprite("Hand", root.transform, 29f, 0f).transform;
			GameObject point = Scenes.Sprite("Point", root.transform, 31f, -3f);
			point.AddComponent<PackedSprite>();
			Scenes.Add<PointControl>(root, p => { p.hand = hand.gameObject; p.point = point; });
		});
		// min and max start at the hand's starting x of 29. Over 120 frames the swing must reach
		// close to 28 and close to 30, about one unit each way.
		float min = 29f, max = 29f;
		for (int i = 0; i < 120; i++)
		{
			Frames(1);
			min = System.Math.Min(min, hand.localPosition.x);
			max = System.Math.Max(max, hand.localPosition.x);
		}
		Assert.InRange(min, 27.8f, 28f);
		Assert.InRange(max, 30f, 30.2f);
		// Once the state is complete, the whole Pointer must be gone within one frame.
		GameInfo.gameState = GameInfo.GameStates.complete;
		Frames(1);
		Assert.Null(GameObject.Find("Pointer"));
	}
}
