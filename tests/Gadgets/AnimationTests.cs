/*
 * Builds one gadget at a time in the game scene with Make or Build and the Scenes helpers, moves
 * it on with Frames or feeds it input through EngineHost, then checks the position, scale,
 * texture, colour, active flag or printed line it leaves. Textures that a gadget fetches by path
 * are registered first with Resource. SeenWithin lets an event on a timer fall anywhere in a
 * window of frames rather than on one exact frame.
 */
using System;
using UnityEngine;
using Xunit;

/// <summary>Decoration, eye, UI and screen-fit gadgets, each in the game scene as a level holds it.</summary>
public class AnimationTests : GadgetTest
{
	/// <summary>A sprite holding T, built as a level prefab holds it.</summary>
	static T Make<T>(string name, Action<T> set = null, float x = 0f, float y = 0f, float z = 0f) where T : Component, new()
	{
		// made is filled only by the callback passed to Build, so what is returned is whatever
		// that callback has set by the time Build returns.
		T made = null;
		Build(() => made = Scenes.Add<T>(Scenes.Sprite(name, null, x, y, z), set));
		return made;
	}

	/// <summary>Textures registered in Resources under the given paths.</summary>
	static Texture2D[] Resource(params string[] paths)
	{
		Texture2D[] textures = new Texture2D[paths.Length];
		for (int i = 0; i < paths.Length; i++)
		{
			// Each texture is named by its path and registered under it, so a test can tell by
			// reference which path a gadget loaded.
			textures[i] = new Texture2D(1, 1);
			textures[i].name = paths[i];
			EngineHost.RegisterResource(paths[i], textures[i]);
		}
		return textures;
	}

	/// <summary>Runs frames until the test holds, at most the given count; tells whether it held.</summary>
	static bool SeenWithin(int frames, Func<bool> test)
	{
		// The test is checked after every frame and never before the first, so a count of zero or
		// less runs nothing and gives false.
		for (int i = 0; i < frames; i++)
		{
			Frames(1);
			if (test())
				return true;
		}
		return false;
	}

	/// <summary>Takes the main menu away, as a level in play has it gone, so a tap reaches only the gadget.</summary>
	static void CloseMenu()
	{
		Find("MainMenu(Clone)").SetActive(false);
	}

	[Fact]
	public void BackgroundCloudWaitsAtTheLimitThenReappearsAtTheOtherEdge()
	{
		// The cloud starts at x 4 with a limit of 5. After 60 frames it is held at 5, and 63
		// frames later it is at -5. The last 7 frames carry it 3.5 to -1.5, which is 0.5 a frame.
		Transform cloud = Make<BGCloudControl>("Cloud", c => { c.limit = 5f; c.speed = 30f; }, 4f, 3f, 2f).transform;
		Frames(60);
		Near(new Vector3(5f, 3f, 2f), cloud.position, 0.001f);
		Frames(63);
		Near(new Vector3(-5f, 3f, 2f), cloud.position, 0.001f);
		Frames(7);
		Near(new Vector3(-1.5f, 3f, 2f), cloud.position, 0.001f);
	}

	[Fact]
	public void CloudRunsToItsBoundThenRestartsFromItsStartTheOtherWay()
	{
		// From x 0 the cloud is at 2 after two frames, a step of 1 a frame. The second check takes
		// -1 or -2, one step apart, so it does not fix which frame the restart falls on.
		Transform cloud = Make<CloudControl>("Cloud", c => { c.speed = 60f; c._from = -3f; c._to = 3f; }, 0f, 8f).transform;
		Frames(2);
		Near(new Vector3(2f, 8f, 0f), cloud.position, 0.001f);
		Frames(2);
		Assert.True(cloud.position.x == -1f || cloud.position.x == -2f, "x " + cloud.position.x);
	}

	[Fact]
	public void BackgroundCranePlaysEveryFewSecondsAndStopsOnPause()
	{
		PackedSprite crane = Make<PackedSprite>("Crane");
		Build(() => crane.gameObject.AddComponent<BGCraneControl>());
		// The first play must come within 600 frames; pausing stops the animation by the next
		// frame.
		Assert.True(SeenWithin(600, () => crane.playCount == 1 && crane.IsAnimating()));
		GameInfo.gameState = GameInfo.GameStates.pause;
		Frames(1);
		Assert.False(crane.IsAnimating());
	}

	[Fact]
	public void SpriteAnimationPlaysInPlayPausesOnPauseAndRestarts()
	{
		PackedSprite sprite = Make<PackedSprite>("Sprite");
		Build(() => sprite.gameObject.AddComponent<SpriteAniControl>());
		Frames(1);
		GameInfo.gameState = GameInfo.GameStates.pause;
		Frames(1);
		Assert.False(sprite.IsAnimating());
		GameInfo.gameState = GameInfo.GameStates.play;
		Frames(1);
		// After pause and play the sprite has played twice and is back on frame index 0.
		Assert.Equal(new[] { 2, 0 }, new[] { sprite.playCount, sprite.playingIndex });
	}

	[Fact]
	public void FakeBalloonBlinksWhileInPlay()
	{
		Texture2D[] blink = Resource("Balloon/Balloon0", "Balloon/Balloon1", "Balloon/Balloon2", "Balloon/Balloon3");
		// The gadget's blink array holds four nulls, so passing the Assert.Same checks means the
		// textures come from the paths registered above.
		Material face = Make<BallFakeEye>("Fake", b => b.blink = new Texture2D[4]).renderer.material;
		Assert.Same(blink[0], face.mainTexture);
		// The last blink texture must show within 450 frames, and 20 frames later the face is back
		// on the first.
		Assert.True(SeenWithin(450, () => face.mainTexture == blink[3]));
		Frames(20);
		Assert.Same(blink[0], face.mainTexture);
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void JellyEyeLooksAroundEachSecondAndBlinksAfterFive()
	{
		Texture2D[] eye = Resource("Oil_eye_open1", "Oil_eye_open2", "Oil_eye_open3", "Oil_eye_open4", "Oil_eye_close1", "Oil_eye_close2", "Oil_eye_close3");
		Material face = Make<JellyEyeControl>("Eye", j => { j.eyeTex = new Texture2D[4]; j.eyeClose = new Texture2D[3]; }).renderer.material;
		// 61 frames bring the first look, to the second open texture; within 320 more the last
		// closing texture, eye[6], shows.
		Frames(61);
		Assert.Same(eye[1], face.mainTexture);
		Assert.True(SeenWithin(320, () => face.mainTexture == eye[6]));
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void DropletEyesRollUntilStoppedThenLookFromTheirOwnPlace()
	{
		DropletEyeControl drop = null;
		Build(() =>
		{
			GameObject g = Scenes.Sprite("Droplet", null);
			drop = Scenes.Add<DropletEyeControl>(g, d =>
			{
				d.leftEye = Scenes.Sprite("LeftEye", g.transform, 0.3f, 0.2f, -0.1f);
				d.rightEye = Scenes.Sprite("RightEye", g.transform, -0.3f, 0.2f, -0.1f);
				d._eye = new Texture2D[4];
			});
		});
		Frames(1);
		// The left eye is made at local (0.3, 0.2, -0.1). After a frame of rolling it is at (0.7,
		// 0.1, 0.02), and 20 frames after StopRotation it is back on that start.
		Near(new Vector3(0.7f, 0.1f, 0.02f), drop.leftEye.transform.localPosition, 0.001f);
		drop.StopRotation();
		Frames(20);
		Near(new Vector3(0.3f, 0.2f, -0.1f), drop.leftEye.transform.localPosition, 0.001f);
	}

	[Fact]
	public void MineLightFlickersOffBriefly()
	{
		Renderer light = Make<MineLightControl>("Light").renderer;
		// The light goes off within 200 frames and is on again three frames later.
		Assert.True(SeenWithin(200, () => !light.enabled));
		Frames(3);
		Assert.True(light.enabled);
	}

	[Fact]
	public void MenuJellySmilesThenKicksItsFeetInTurn()
	{
		Texture2D[] smile = Resource("Jelly/Smile/Smile_0", "Jelly/Smile/Smile_1", "Jelly/Smile/Smile_2", "Jelly/Smile/Smile_3", "Jelly/Smile/Smile_4", "Jelly/Smile/Smile_5", "Jelly/Smile/Smile_6", "Jelly/Smile/Smile_7", "Jelly/Smile/Smile_8");
		UIJellyControl jelly = null;
		Build(() =>
		{
			GameObject g = Scenes.Obj("UIJelly", null);
			g.AddComponent<SkinnedMeshRenderer>();
			jelly = Scenes.Add<UIJellyControl>(g, j => { j.left = Scenes.Body("Left", null, -8f); j.right = Scenes.Body("Right", null, 8f); });
		});
		// After 150 frames the ninth and last smile texture shows, and only the left foot has been
		// kicked, at 200 up. Thirty frames later the right foot has the same.
		Frames(150);
		Assert.Same(smile[8], jelly.renderer.material.mainTexture);
		Assert.Equal(new[] { 200f, 0f }, new[] { jelly.left.rigidbody.velocity.y, jelly.right.rigidbody.velocity.y });
		Frames(30);
		Assert.Equal(200f, jelly.right.rigidbody.velocity.y);
	}

	[Fact]
	public void SnowFlakeIsRemovedAfterTenSeconds()
	{
		GameObject snow = Make<SnowControl>("Snow").gameObject;
		// The removal must fall between frame 590 and frame 605.
		Frames(590);
		Assert.True(snow);
		Frames(15);
		Assert.False(snow);
	}

	[Fact]
	public void SnowballFallenBelowTheLevelIsRemoved()
	{
		GameObject ball = Make<SnowBallControl>("SnowBall", null, 0f, -29f).gameObject;
		Frames(1);
		Assert.True(ball);
		// Moving the ball from y -29 to -31 crosses the depth below which it is removed.
		ball.transform.position = new Vector3(0f, -31f, 0f);
		Frames(1);
		Assert.False(ball);
	}

	[Fact]
	public void BestMarkFadesOutAndIsRemoved()
	{
		GameObject best = Make<BestControl>("Best").gameObject;
		// At frame 106 the alpha is partway faded; by frame 126 the object is gone.
		Frames(106);
		Assert.InRange(best.renderer.material.color.a, 0.1f, 0.9f);
		Frames(20);
		Assert.False(best);
	}

	[Fact]
	public void StarMinusHidesOnlyThatStar()
	{
		StarControl stars = Make<StarControl>("Stars", s => s.star = new[] { Scenes.Sprite("S0", null), Scenes.Sprite("S1", null), Scenes.Sprite("S2", null) });
		// Only index 1 goes inactive; the other two stars keep their active flag.
		stars.StarMinus(1);
		Assert.Equal(new[] { true, false, true }, Array.ConvertAll(stars.star, s => s.activeSelf));
	}

	[Fact]
	public void ScoreTextShowsTheShotCount()
	{
		GameInfo.shootCount = 7;
		TextMesh text = null;
		Build(() => text = Scenes.Text("Shots", null, 0f, 0f).AddComponent<ScoreControl>().GetComponent<TextMesh>());
		Frames(1);
		Assert.Equal("7", text.text);
	}

	[Fact]
	public void TextColorTakesItsChannelsInByteUnits()
	{
		Color c = Make<TextColor>("Label", t => { t._red = 255f; t._green = 51f; t._alpha = 255f; }).renderer.material.color;
		// Channels are divided by 255: 255 gives 1, 51 gives 0.2, and the unset blue gives 0.
		Assert.Equal(new[] { 1f, 0.2f, 0f, 1f }, new[] { c.r, c.g, c.b, c.a });
	}

	[Fact]
	public void UiSpriteSticksInsideTheTopRightCornerOfTheScreen()
	{
		UiReplace ui = Make<UiReplace>("Corner", u => { u.anchor = UiReplace.UI_POSITION.RIGHT_TOP; u.uiCamera = Camera.main; });
		ui.transform.localScale = new Vector3(2f, 1f, 1f);
		Frames(1);
		Near(new Vector3(36.5f, 24.5f, 0.3f), ui.transform.position, 0.001f);
	}

	[Fact]
	public void On1024WideScreensSRManagerStretchesTheObjectButNotItsChildren()
	{
		EngineHost.SetScreen(1024, 768);
		// The loop builds one object for each value of _scale and expects the same result from
		// both.
		foreach (bool scale in new[] { false, true })
		{
			SRManager sr = Make<SRManager>("Sign", s => { s._scale = scale; s.notApplyChild = true; }, 10f, 5f);
			Transform child = null;
			Build(() => child = Scenes.Sprite("Child", sr.transform, 1f).transform);
			Frames(1);
			// At 1024 by 768 the object is moved and stretched by 1.067 in x and 1.2 in y, so 10
			// becomes 10.67 and 5 becomes 6. The child's lossy scale stays an even 1.1.
			Near(new Vector3(10.67f, 6f, 0f), sr.transform.position, 0.001f);
			Near(new Vector3(1.067f, 1.2f, 1f), sr.transform.localScale, 0.001f);
			Near(new Vector3(1.1f, 1.1f, 1.1f), child.lossyScale, 0.001f);
		}
	}

	[Fact]
	public void SRDetectorScalesTheGuiInsetOrTheObjectToTheScreen()
	{
		EngineHost.SetScreen(1440, 1280);
		GUITexture gui = null;
		Transform plain = null;
		Build(() =>
		{
			gui = Scenes.Obj("Gui", null).AddComponent<GUITexture>();
			gui.pixelInset = new Rect(10f, 20f, 30f, 40f);
			gui.gameObject.AddComponent<SRDetector>();
			plain = Scenes.Obj("Plain", null).AddComponent<SRDetector>().transform;
		});
		// At 1440 by 1280 the inset is scaled 1.5 in x and 2 in y: 10 to 15, 30 to 45, 20 to 40
		// and 40 to 80. The object with no GUITexture gets the same factors as its scale. No frame
		// is run before these checks.
		Assert.Equal(new Rect(15f, 40f, 45f, 80f), gui.pixelInset);
		Assert.Equal(new Vector3(1.5f, 2f, 1f), plain.localScale);
	}

	[Fact]
	public void KeepPositionPutsTheObjectBackOnItsStartEachFrame()
	{
		Transform t = Make<KeepPosition>("Kept", null, 1f, 2f).transform;
		Frames(1);
		t.localPosition = new Vector3(9f, 9f, 9f);
		Frames(1);
		Near(new Vector3(1f, 2f, 0f), t.localPosition, 0.001f);
	}

	[Fact]
	public void KeepRotationPinsTheObjectToItsParentsOrigin()
	{
		Transform t = null;
		Build(() => t = Scenes.Add<KeepRotation>(Scenes.Sprite("Pinned", Scenes.Obj("Holder", null, 5f, 5f).transform, 3f)).transform);
		Frames(1);
		// The child is made 3 along from its holder at (5, 5), yet after a frame it sits on the
		// holder's origin, at local zero, and a later move is undone the same way.
		Near(new Vector3(5f, 5f, 0f), t.position, 0.001f);
		t.localPosition = new Vector3(1f, 1f, 0f);
		Frames(1);
		Near(Vector3.zero, t.localPosition, 0.001f);
	}

	[Fact]
	public void ParticleTestSpawnsItsCountLeftCentreRightUnderItself()
	{
		ParticleTest spawner = Make<ParticleTest>("Spawner", p => { p._water = Scenes.Prefab(Scenes.Sprite("Water", null)); p.createCnt = 4; }, 2f, 3f);
		Frames(60);
		float[] x = new float[spawner.transform.childCount];
		for (int i = 0; i < x.Length; i++)
			x[i] = spawner.transform.GetChild(i).localPosition.x;
		// Four children come out at x -0.1, 0, 0.1 and then -0.1 again, the three places taken in
		// turn.
		Assert.Equal(new[] { -0.1f, 0f, 0.1f, -0.1f }, x);
	}

	[Fact]
	public void AimTargetFollowsATapAndResetsToItsStart()
	{
		AimTargetControl aim = Make<AimTargetControl>("Aim", null, 0f, 0f, -1f);
		CloseMenu();
		EngineHost.Click(480f + 128f, 320f + 64f);
		// The tap is 128 pixels right of and 64 up from (480, 320), and the target moves 10 and 5,
		// which is 12.8 pixels a unit on both axes; its z stays at -1.
		Near(new Vector3(10f, 5f, -1f), aim.transform.position, 0.001f);
		aim.ResetPosition();
		Near(new Vector3(0f, 0f, -1f), aim.transform.position, 0.001f);
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void NozzleLowersWhenReadiedAndThenAimsAtATap()
	{
		CannonRotation nozzle = Make<CannonRotation>("Nozzle");
		CloseMenu();
		Frames(1);
		nozzle.BeforeReady();
		Frames(15);
		// Once readied, the nozzle turns to 308 degrees about z within 15 frames.
		Assert.Equal(308f, nozzle.transform.localEulerAngles.z, 3);
		EngineHost.Click(81f + 100f, 82f + 100f);
		// The tap then aims it so that its right vector matches Euler (0, 180, 20).
		Near(Quaternion.Euler(new Vector3(0f, 180f, 20f)) * Vector3.right, nozzle.transform.right, 0.001f);
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void DraggingOverTheSwipeAreaLogsTheMoveInPixels()
	{
		Build(() =>
		{
			Scenes.Button("SwipeCheckArea", null, 0f, 0f, -8f, 20f, 20f);
			Scenes.Obj("Scroll", null).AddComponent<ScrollControl>();
		});
		EngineHost.SetMouse(480f, 320f);
		EngineHost.MouseButton(0, true);
		Frames(1);
		EngineHost.SetMouse(500f, 320f);
		Frames(1);
		// A drag of 20 pixels to the right, from x 480 to 500 between two frames with the button
		// held, is printed as the move.
		Assert.Equal("log: 20", EngineHost.Printed[EngineHost.Printed.Count - 1]);
	}
}
