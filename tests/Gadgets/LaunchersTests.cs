/*
 * Tests the launcher and force gadgets, which push, fling or reshape a balloon or another body.
 * Zone builds each gadget on a trigger box at (0, 10). Ball places Balloon_0 at the same point,
 * kinematic off, so the balloon already sits inside the zone when Touch is called. The assertions
 * then read the rigidbody's velocity, mass or material, the gadget's own angle, position or
 * texture, and the clip names and play counts on AudioControl. EngineHost.Run advances by seconds
 * where the gadget has a timed swing, spark or flow, and Frames advances by single frames.
 */
using System;
using UnityEngine;
using Xunit;

public class LaunchersTests : GadgetTest
{
	/// <summary>A fired balloon of the cannon (tag "potan", layer 8, with its CannonBallFace), out in the field.</summary>
	static GameObject Ball()
	{
		// The balloons exist only under the active cannon, so the cannon is activated each time
		// before Balloon_0 is looked up.
		Get<GameEngine>("_GameEngine").cannon.SetActiveRecursively(true);
		GameObject ball = Find("Balloon_0");
		// Turning kinematic off lets the asserted velocities come from the gadget rather than the
		// cannon holding the balloon still.
		ball.rigidbody.isKinematic = false;
		ball.transform.position = new Vector3(0f, 10f, 0f);
		return ball;
	}

	/// <summary>A gadget on a trigger box, built as a level holds it.</summary>
	static T Zone<T>(string name, Action<T> set) where T : Component, new()
	{
		// The gadget is caught from inside the build lambda, because the component only exists
		// once Build runs the lambda.
		T gadget = null;
		Build(() =>
		{
			GameObject g = Scenes.Sprite(name, null, 0f, 10f);
			g.AddComponent<BoxCollider>().isTrigger = true;
			gadget = Scenes.Add<T>(g, set);
		});
		return gadget;
	}

	static float AngleZ(GameObject g)
	{
		// DeltaAngle maps Unity's 0 to 360 Euler angle into -180 to 180; for example, 320 becomes
		// -40, so swings either way compare against small signed numbers.
		return Mathf.DeltaAngle(0f, g.transform.localEulerAngles.z);
	}

	[Fact]
	public void SpringPushesABalloonAlongItsDirection()
	{
		Texture2D shortTex = new Texture2D(1, 1), longTex = new Texture2D(1, 1);
		SpringControl spring = Zone<SpringControl>("Spring", s => { s._direction = SpringControl.SpringDirection.Left; s._short = shortTex; s._long = longTex; });
		GameObject ball = Ball();
		// One frame lets the spring's Start run before the balloon is touched.
		Frames(1);
		EngineHost.Touch(spring.gameObject, ball);
		// With the direction Left, the balloon is expected to leave at exactly 100 units a second
		// to the left.
		Near(Vector3.left * 100f, ball.rigidbody.velocity, 0.01f);
		Assert.Same(shortTex, spring.renderer.material.mainTexture);
		Assert.Equal("effect3", Audio.audio.clip.name);
		// Five frames later the spring is expected to show its long texture again.
		Frames(5);
		Assert.Same(longTex, spring.renderer.material.mainTexture);
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void TrampolineBouncesTheBalloonHarderNearItsMiddleAndSpringsBack()
	{
		GameObject[] segs = new GameObject[15];
		GameObject trampoline = null, dummy = null;
		// The balloon is fetched before the build, so the dummy can be made a child of it inside
		// the same build.
		GameObject ball = Ball();
		Build(() =>
		{
			trampoline = Scenes.Obj("Trampoline", null, -14f, 0f);
			trampoline.AddComponent<LineRenderer>();
			for (int i = 0; i < segs.Length; i++)
			{
				// Segments sit 2 apart from x -14, so segs[3] is at x -8. That is why both the
				// line point and the segment are checked at x -8.
				segs[i] = Scenes.Obj("Seg_" + i, trampoline.transform, 2f * i, 0f);
				segs[i].AddComponent<BoxCollider>();
				segs[i].AddComponent<TrampolineSubControl>();
			}
			Scenes.Add<TrampolineControl>(trampoline, t => t.trampo = segs);
			dummy = Scenes.Obj("BallDummy", ball.transform);
			dummy.tag = "potandummy";
			dummy.AddComponent<SphereCollider>();
		});
		Frames(1);
		// The test lets 0.2 s pass after the first touch, on seg 0, before touching segs[3], whose
		// bounce is the one asserted.
		EngineHost.Touch(segs[0], dummy);
		EngineHost.Run(0.2f);
		EngineHost.Touch(segs[3], dummy);
		Near(new Vector3(300f, 750f, 0f), ball.rigidbody.velocity, 0.01f);
		Frames(1);
		// One frame after the bounce, point 3 of the line is expected dipped to y -0.3. After five
		// more frames the segment is back at y 0.
		Near(new Vector3(-8f, -0.3f, 0f), trampoline.GetComponent<LineRenderer>().positions[3], 0.01f);
		Frames(5);
		Near(new Vector3(-8f, 0f, 0f), segs[3].transform.position, 0.01f);
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void CatapultFlingsABalloonAndSwingsItsArmAndBack()
	{
		// The pivot is created outside Build because it is only a Transform reference for the
		// catapult.
		GameObject pivot = Scenes.Obj("Pivot", null, -5f, 10f);
		CatapultControl catapult = Zone<CatapultControl>("Catapult", c => { c._direction = new Vector3(1f, 1f, 0f); c.point = pivot.transform; });
		GameObject ball = Ball();
		EngineHost.Touch(catapult.gameObject, ball);
		Frames(3);
		// After three frames the fling is expected as equal x and y speed of 1.8, along the (1, 1)
		// direction.
		Near(new Vector3(1.8f, 1.8f, 0f), ball.rigidbody.velocity, 0.01f);
		Assert.Equal(40f, AngleZ(catapult.gameObject), 1);
		// While the arm swings, layers 8 and 25 are expected to ignore each other; after 0.6 s
		// that is expected cleared again.
		Assert.True(Physics.GetIgnoreLayerCollision(8, 25));
		EngineHost.Run(0.6f);
		Assert.Equal(0f, AngleZ(catapult.gameObject), 1);
		Near(new Vector3(0f, 10f, 0f), catapult.transform.position, 0.01f);
		Assert.False(Physics.GetIgnoreLayerCollision(8, 25));
	}

	[Fact]
	public void PinBallFlipperKicksABalloonAndSwingsBack()
	{
		PinBallControl flipper = Zone<PinBallControl>("PinBall", p => { p._direction = Vector3.up; p.wantAngle = 45f; });
		GameObject ball = Ball();
		// A second passes before the kick; the play count is read only then, so the kick's own
		// sound is counted as exactly one more play.
		EngineHost.Run(1f);
		int played = Audio.audio.playCount;
		EngineHost.Touch(flipper.gameObject, ball);
		Near(Vector3.up * 80f, ball.rigidbody.velocity, 0.01f);
		Assert.Equal(played + 1, Audio.audio.playCount);
		Assert.Equal("effect20", Audio.audio.clip.name);
		Frames(18);
		// Eighteen frames after the kick, the flipper is expected between -45 and -20 degrees. A
		// second later it is back at 0.
		Assert.InRange(AngleZ(flipper.gameObject), -45f, -20f);
		EngineHost.Run(1f);
		Assert.Equal(0f, AngleZ(flipper.gameObject), 1);
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void TubePushesABalloonOnceOnEntry()
	{
		TubeControl tube = Zone<TubeControl>("Tube", t => { t._direction = Vector3.right; t.power = 500f; });
		GameObject ball = Ball();
		EngineHost.Touch(tube.gameObject, ball);
		// Only one Touch is made, so a velocity still at 10 after three frames means the push was
		// applied once, on entry.
		Frames(3);
		Near(Vector3.right * 10f, ball.rigidbody.velocity, 0.01f);
	}

	[Fact]
	public void WindPushesABalloonEachPhysicsStepItStaysInsideAndNotWhilePaused()
	{
		WindControl wind = Zone<WindControl>("Wind", w => w._direction = Vector3.up);
		GameObject ball = Ball();
		EngineHost.Touch(wind.gameObject, ball);
		EngineHost.Run(1f);
		Near(Vector3.up * 250f, ball.rigidbody.velocity, 0.01f);
		// Time.timeScale 0 pauses the physics steps; the velocity must stay at 250, unchanged from
		// before the pause.
		Time.timeScale = 0f;
		EngineHost.Run(1f);
		Near(Vector3.up * 250f, ball.rigidbody.velocity, 0.01f);
	}

	[Fact]
	public void BarPushesABodyAwayAsATriggerUntilItLeaves()
	{
		BarControl bar = Zone<BarControl>("Bar", null);
		// The body is on layer 10 at x 3, to the right of the bar at x 0. The expected push of 6
		// is along +x, away from the bar.
		GameObject body = Scenes.Body("Heavy", null, 3f, 10f);
		body.layer = 10;
		EngineHost.Touch(bar.gameObject, body);
		Frames(1);
		Near(new Vector3(6f, 0f, 0f), body.rigidbody.velocity, 0.01f);
		// The body's collider is expected to become a trigger while inside and to turn solid again
		// on Part.
		Assert.True(body.collider.isTrigger);
		EngineHost.Part(bar.gameObject, body);
		Assert.False(body.collider.isTrigger);
	}

	[Fact]
	public void BombBlowsNearbyBodiesAwayAfterItsSpark()
	{
		// The smoke prefab is made outside the build; the bomb is expected to instantiate a clone
		// at its own position.
		GameObject smoke = Scenes.Prefab(Scenes.Sprite("Smoke", null));
		GameObject bomb = null, near = null;
		Build(() =>
		{
			bomb = Scenes.Body("Bomb", null, 5f, 10f);
			Scenes.Sprite("Spark", bomb.transform).AddComponent<PackedSprite>();
			Scenes.Add<BombControl>(bomb, b => { b.smoke = smoke; b.spark = bomb.transform.GetChild(0).gameObject; });
			near = Scenes.Body("Block", null, 8f, 10f);
		});
		GameObject ball = Ball();
		Frames(1);
		EngineHost.Touch(bomb, ball);
		Assert.Equal("effect22", Audio.audio.clip.name);
		Assert.Equal(1, bomb.transform.GetChild(0).GetComponent<PackedSprite>().playCount);
		// Right after the touch the balloon is expected to be at rest; the blast comes only after
		// the spark.
		Near(Vector3.zero, ball.rigidbody.velocity, 0.01f);
		EngineHost.Run(0.6f);
		// The balloon is 5 units from the bomb and the block is 3. The expected factors 2/3 and
		// 0.8 both equal 1 minus distance/15 for those distances.
		Near(Vector3.left * 2000f * (2f / 3f), ball.rigidbody.velocity, 0.01f);
		Near(Vector3.right * 200f * 0.8f, near.rigidbody.velocity, 0.01f);
		Assert.Equal("effect23", Audio.audio.clip.name);
		Near(new Vector3(5f, 10f, 0f), Find("Smoke(Clone)").transform.position, 0.01f);
		// A destroyed Unity object converts to false, so this checks that the bomb was removed.
		Assert.False(bomb);
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void FountainSwitchLiftsTheBallOnTheJetAndLowersTheLift()
	{
		GameObject fountain = null, hit = null, jelly = null, lift = null;
		Build(() =>
		{
			GameObject group = Scenes.Obj("FountainGroup", null, 0f, 5f);
			fountain = Scenes.Obj("Fountain", group.transform);
			fountain.AddComponent<AudioSource>();
			GameObject water = Scenes.Obj("Water", fountain.transform);
			water.AddComponent<ParticleEmitter>();
			water.AddComponent<ParticleAnimator>().damping = 0.3f;
			jelly = Scenes.Body("FountainJelly", null, 0f, -10f);
			lift = Scenes.Body("Lift", group.transform, 0f, -20f);
			Scenes.Add<FountainControl>(fountain, f =>
			{
				f._water = water;
				f.targetJelly = jelly.transform;
				f.targetLift = lift.transform;
				f.low = new AudioClip { name = "low" };
				f.high = new AudioClip { name = "high" };
			});
			// The switch is a child of the group at y 5, 10 units to its right.
			hit = Scenes.Button("FountainSwitch", group.transform, 10f, 0f, 0f);
			Scenes.Add<FountainHitControl>(hit, h => h.targetObject = fountain);
		});
		GameObject ball = Ball();
		Frames(1);
		EngineHost.Touch(hit, ball);
		Assert.Equal("effect14", Audio.audio.clip.name);
		Assert.Equal("ball0", Audio.ballAudio.clip.name);
		EngineHost.Run(1f);
		Assert.InRange(jelly.transform.position.y, 5f, 19.5f);
		Assert.Equal("high", fountain.audio.clip.name);
		// The switch is expected to be tilted to -40 degrees one second after the hit.
		Assert.Equal(-40f, AngleZ(hit), 1);
		// About 3.2 s after the hit, the fountain is expected back on its low clip with a weaker
		// jet, and the lift is expected to have moved into -15 to -14.
		EngineHost.Run(2.2f);
		Assert.Equal("low", fountain.audio.clip.name);
		Assert.InRange(fountain.transform.GetChild(0).particleEmitter.localVelocity.y, 9f, 10f);
		Assert.InRange(lift.transform.position.y, -15f, -14f);
		// The jelly target is destroyed and two more frames run, so the check that follows shows
		// the fountain can run without its target.
		UnityEngine.Object.Destroy(jelly);
		Frames(2);
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void MassAreaSetsTheBalloonsMassWhileInside()
	{
		// tagetMass is the mass applied on entry and originalMass the one restored on Part.
		MassControl area = Zone<MassControl>("MassArea", m => { m.tagetMass = 5f; m.originalMass = 1f; });
		GameObject ball = Ball();
		EngineHost.Touch(area.gameObject, ball);
		Assert.Equal(5f, ball.rigidbody.mass);
		EngineHost.Part(area.gameObject, ball);
		Assert.Equal(1f, ball.rigidbody.mass);
	}

	[Fact]
	public void PMAreaTakesTheBalloonsPhysicMaterialOff()
	{
		PMAreaControl area = Zone<PMAreaControl>("PMArea", null);
		GameObject ball = Ball();
		// A material is set first so that Assert.Null can show the area removed it.
		ball.collider.material = new PhysicMaterial();
		EngineHost.Touch(area.gameObject, ball);
		Assert.Null(ball.collider.material);
	}
}
