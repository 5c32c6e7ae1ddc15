/*
 * Tests the hazard gadgets against balloons taken from the cannon in the live engine scene. Each
 * test builds one gadget with Build, steps frames, and then makes contact through
 * EngineHost.Touch. It then checks the result in the scene: that the balloon popped, what clones
 * now exist, their positions, and what AudioControl played. Balloons come back to their cannon
 * slot when they pop, so one test can reuse Balloon_0 and Balloon_1 one after the other. Every
 * test ends by checking that EngineHost recorded no script exceptions, either directly or through
 * AssertPopped.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The hazards: nails, nail guns, lightning, moles, oil drops, destroy areas, breakable bars, cages
/// and collision check areas, each set up as a level holds it, with the cannon's real balloons.
/// </summary>
public class HazardsTests : GadgetTest
{
	/// <summary>Where Balloon_i waits in the cannon: the cannon at (-30, -15), its slot at (-3, -6).</summary>
	static readonly Vector3 slot = new Vector3(-33f, -21f, 0f);

	/// <summary>The cannon is out as a level start puts it, so its balloons are there.</summary>
	public HazardsTests()
	{
		// The cannon object hangs off the engine; activating it with all children brings the
		// Balloon_i objects into the scene so Find can reach them.
		GameObject cannon = Get<GameEngine>("_GameEngine").cannon;
		cannon.SetActiveRecursively(true);
		// ResetData on the first child's CannonControl is expected to put every balloon back in
		// its slot before a test starts.
		cannon.transform.GetChild(0).GetComponent<CannonControl>().ResetData();
	}

	/// <summary>A balloon of the cannon in flight at (x, y).</summary>
	static GameObject Ball(int i, float x = 0f, float y = 0f)
	{
		// Moves the balloon out of its slot and calls ReadyFire, so the gadgets see it as fired
		// rather than waiting in the cannon.
		GameObject ball = Find("Balloon_" + i);
		ball.transform.position = new Vector3(x, y, 0f);
		ball.GetComponent<CannonBallFace>().ReadyFire();
		return ball;
	}

	/// <summary>The balloon popped: the pop sound, and it is back in its slot, kinematic.</summary>
	static void AssertPopped(GameObject ball, int pops = 1)
	{
		// Compares all four facts as one array so a failure prints them together: clip name,
		// number of plays, whether the balloon is within 0.001 of the slot, and whether its
		// rigidbody is kinematic.
		Assert.Equal(new object[] { "ball0", pops, true, true }, new object[] { Audio.ballAudio.clip.name, Audio.ballAudio.playCount, (ball.transform.position - slot).magnitude < 0.001f, ball.rigidbody.isKinematic });
		Assert.Empty(EngineHost.Errors);
	}

	/// <summary>
	/// A sprite with a box collider. trigger decides whether contacts arrive as trigger or
	/// collision events, and the tag lets a gadget tell "ground" from anything else.
	/// </summary>
	static GameObject Box(string name, float x, float y, bool trigger, string tag = "Untagged")
	{
		GameObject g = Scenes.Sprite(name, null, x, y);
		g.AddComponent<BoxCollider>().isTrigger = trigger;
		g.tag = tag;
		return g;
	}

	/// <summary>
	/// Instantiated prefabs carry the "(Clone)" suffix, so this finds only spawned copies and never
	/// the prefab itself.
	/// </summary>
	static GameObject[] Clones(string name)
	{
		return EngineHost.AllSceneObjects().Where(g => g.name == name + "(Clone)").ToArray();
	}

	/// <summary>
	/// Uses a 0.001 distance tolerance and includes z, because spawned pieces such as Broken and
	/// Splash are expected at a nonzero depth.
	/// </summary>
	static void AssertAt(float x, float y, float z, GameObject g)
	{
		Assert.True((g.transform.position - new Vector3(x, y, z)).magnitude < 0.001f, g.name + " at " + g.transform.position);
	}

	[Fact]
	public void NailPopsABalloonThatHitsIt()
	{
		GameObject nail = null;
		// The nail is a solid box, not a trigger, so the balloon reaches it as a collision.
		Build(() => Scenes.Add<NailControl>(nail = Box("Nail", 5f, 0f, false)));
		// One frame lets Start run on the freshly built gadget before any contact is made.
		Frames(1);
		GameObject ball = Ball(0, 5f, 1f);
		EngineHost.Touch(ball, nail);
		Frames(1);
		AssertPopped(ball);
	}

	[Fact]
	public void NailGunFiresABulletEachIntervalThatFliesPopsBalloonsAndBreaksOnAWall()
	{
		Build(() =>
		{
			// The bullet is a prefab that is never placed in play; the gun fires Clones of it.
			GameObject bullet = Scenes.Prefab(Box("Bullet", 0f, 0f, true));
			Scenes.Add<NailBulletControl>(bullet, b => b._speed = 30f);
			Scenes.Add<NailFireControl>(Scenes.Obj("NailGun", null), f => { f.bullet = bullet; f.firePosition = Scenes.Obj("Muzzle", null, -10f, 5f).transform; f._interval = 0.5f; });
		});
		// 31 frames at 60 a second is just over 0.5 s, so the test expects exactly two bullets at
		// a 0.5 s interval.
		Frames(31);
		GameObject[] bullets = Clones("Bullet");
		Assert.Equal(2, bullets.Length);
		// The muzzle is at x -10; at speed 30 the first bullet covers 15 units in 0.5 s, so it is
		// expected at x 5 on the muzzle's line y 5.
		AssertAt(5f, 5f, 0f, bullets[0]);
		GameObject ball = Ball(0, 5f, 5f);
		EngineHost.Touch(bullets[0], ball);
		// The bullet first hits the balloon and then a solid wall. It should survive the balloon
		// and be destroyed by the wall, while the second bullet flies on untouched.
		EngineHost.Touch(bullets[0], Box("Wall", 6f, 5f, false));
		Frames(1);
		AssertPopped(ball);
		Assert.True(bullets[0] == null);
		Assert.True(bullets[1] != null);
	}

	[Fact]
	public void LightningFlashesAlongItsDirectionPopsABalloonAndEndsOnTheGround()
	{
		GameObject bolt = null;
		Build(() => Scenes.Add<LightningControl>(bolt = Box("Lightning", 0f, 20f, true), l => l._direction = new Vector3(0f, -0.2f, 0f)));
		Frames(30);
		AssertAt(0f, 5f, 0f, bolt);
		GameObject ball = Ball(0, 0f, 5f);
		EngineHost.Touch(bolt, ball);
		// Only an object tagged "ground" is expected to end the bolt; the balloon contact before
		// it must not.
		EngineHost.Touch(bolt, Box("Ground", 0f, 4f, false, "ground"));
		Frames(1);
		AssertPopped(ball);
		Assert.True(bolt == null);
	}

	[Fact]
	public void MoleWalksToItsPlaceThenShootsNeedlesThatPopBalloons()
	{
		GameObject mole = null, fake = null;
		Build(() =>
		{
			mole = Scenes.Sprite("Mole", null, 2f, 0f);
			fake = Scenes.Sprite("FakeNeedle", mole.transform, 0f, 1f);
			GameObject needle = Scenes.Prefab(Box("Needle", 0f, 0f, true));
			Scenes.Add<MoleNeedleControl>(needle, n => n._direction = Vector3.up * 0.3f);
			Scenes.Add<MoleControl>(mole, m => { m.fakeNeedles = new[] { fake }; m.realNeedles = new[] { needle }; m.wantPosition = Scenes.Obj("MolePlace", null, 0.1f).transform; });
		});
		// The fake needle, a child of the mole, is expected hidden as soon as Awake has run after
		// the build.
		Assert.False(fake.activeSelf);
		// 7 frames to walk 2 units at 20 a second, 0.2 s and 0.5 s of aim, 10 frames of flight at 30 a second.
		Frames(7 + 12 + 30 + 10);
		// Only one clone is expected. realNeedles holds the single needle prefab, so one shot is
		// fired in the time stepped.
		GameObject[] needles = Clones("Needle");
		Assert.Single(needles);
		AssertAt(0f, 6f, 0f, needles[0]);
		// The fake needle is expected hidden again once the real one has been shot.
		Assert.False(fake.activeSelf);
		GameObject ball = Ball(0, 0f, 6f);
		EngineHost.Touch(needles[0], ball);
		Frames(1);
		AssertPopped(ball);
	}

	[Fact]
	public void OilDropsFromItsTapAndSplashesOnTheGround()
	{
		Build(() =>
		{
			GameObject oil = Scenes.Prefab(Box("Oil", 0f, 0f, true));
			Scenes.Add<OilDropSubControl>(oil, o => o.splash = Scenes.Prefab(Scenes.Sprite("Splash", null)));
			Scenes.Add<OilDropControl>(Scenes.Obj("OilTap", null, 7f, 10f), o => o.oil = oil);
		});
		// The first drop falls 3 to 8 s after Start.
		Frames(60 * 8 + 2);
		GameObject drop = Clones("Oil")[0];
		// The drop is expected still at the tap's position after this many frames; it only falls
		// to the ground box through the Touch below.
		AssertAt(7f, 10f, 0f, drop);
		EngineHost.Touch(drop, Box("Ground", 0f, -20f, false, "ground"));
		Frames(1);
		Assert.True(drop == null);
		// Single fails if the drop splashed more than once.
		AssertAt(7f, -18.9f, -0.49f, Clones("Splash").Single());
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void DestroyAreaPopsABallOnTheBallLayersASecondLater()
	{
		GameObject area = null;
		Build(() => Scenes.Add<DestroyAreaControl>(area = Box("DestroyArea", 0f, 0f, true)));
		Frames(1);
		GameObject ball = Ball(0);
		// Layer 8 is the layer the test name calls the ball layers; the area is expected to act
		// only on balls on those layers.
		ball.layer = 8;
		EngineHost.Touch(ball, area);
		// Half a second (30 frames) must pass without the pop sound, and the pop must happen
		// within the next 30 frames, about one second after the contact.
		Frames(30);
		Assert.Equal(0, Audio.ballAudio.playCount);
		Frames(30);
		AssertPopped(ball);
	}

	[Fact]
	public void BreakBarBreaksOnceIntoItsBrokenPieceWithAGlassSound()
	{
		GameObject bar = null;
		Build(() => Scenes.Add<BreakBarControl>(bar = Box("BreakBar", 3f, 4f, false), b => b.broken = Scenes.Prefab(Scenes.Sprite("Broken", null))));
		Frames(1);
		// Two balloons hit the bar in the same frame. The single Broken clone and the single glass
		// play prove that the bar breaks only once.
		EngineHost.Touch(Ball(0, 3f, 5f), bar);
		EngineHost.Touch(Ball(1, 3f, 3f), bar);
		Frames(1);
		Assert.True(bar == null);
		AssertAt(3f, 4f, -0.5f, Clones("Broken").Single());
		Assert.Equal(new object[] { "glass", 1 }, new object[] { Audio.glassAudio.clip.name, Audio.glassAudio.playCount });
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void CageOpensAfterFiveHitsFromBalloonsAndItsLockFalls()
	{
		GameObject cage = null, lockObj = null;
		GameObject[] bars = new GameObject[3];
		Texture2D[] tex = { new Texture2D(1, 1), new Texture2D(1, 1), new Texture2D(1, 1), new Texture2D(1, 1), new Texture2D(1, 1) };
		Texture2D unlock = new Texture2D(1, 1);
		Build(() =>
		{
			cage = Box("Cage", 0f, 0f, true);
			for (int i = 0; i < 3; i++)
				bars[i] = Box("CageBar" + i, 2f * i - 2f, 0f, false);
			lockObj = Scenes.Sprite("Lock", null, 0f, 3f);
			lockObj.AddComponent<CageLockControl>();
			Scenes.Add<CageControl>(cage, c => { c.colliders = bars; c.cageTex = tex; c._lock = lockObj; c.unlockTex = unlock; });
		});
		Frames(1);
		for (int i = 0; i < 6; i++)
		{
			// The six contacts come from balloons 0, 0, 1, 2, 3, 4. Balloon_0 strikes twice in a
			// row, and each contact is followed by a frame and a Part, so every strike is a fresh
			// entry.
			GameObject ball = Ball(i == 0 ? 0 : i - 1);
			EngineHost.Touch(ball, cage);
			Frames(1);
			EngineHost.Part(ball, cage);
			// After the fifth contact the cage shows tex[3]. The last texture, tex[4], is checked
			// only after the sixth contact.
			if (i == 4)
				Assert.Same(tex[3], cage.renderer.material.mainTexture);
		}
		Frames(9);
		Assert.Same(tex[4], cage.renderer.material.mainTexture);
		Assert.Same(unlock, lockObj.renderer.material.mainTexture);
		Assert.All(bars, b => Assert.False(b.activeSelf));
		// The lock started at y 3 and is expected to have fallen to y -2 within the nine frames.
		AssertAt(0f, -2f, 0f, lockObj);
		Assert.Empty(EngineHost.Errors);
	}

	/// <summary>Counts the trigger contacts that reach its object.</summary>
	class TriggerProbe : MonoBehaviour
	{
		/// <summary>
		/// Counts OnTriggerEnter calls, so the test can tell which contacts the engine delivered to
		/// the area.
		/// </summary>
		public int enters;

		void OnTriggerEnter(Collider other)
		{
			enters++;
		}
	}

	[Fact]
	public void CollisionCheckAreaStopsCollidingWithABalloonThatStaysInIt()
	{
		GameObject area = null;
		TriggerProbe probe = null;
		Build(() =>
		{
			area = Box("CheckArea", 0f, 0f, true);
			area.AddComponent<CollisionCheckArea>();
			probe = area.AddComponent<TriggerProbe>();
		});
		Frames(1);
		GameObject ball = Ball(0);
		// The first contact and the frame after it are meant to be the balloon staying in the
		// area.
		EngineHost.Touch(ball, area);
		Frames(1);
		EngineHost.Part(ball, area);
		// The same balloon parts and enters again and should not reach the probe a second time.
		// Balloon_1's entry still does, so the expected total is two.
		EngineHost.Touch(ball, area);
		EngineHost.Touch(Ball(1), area);
		Assert.Equal(2, probe.enters);
		Assert.Empty(EngineHost.Errors);
	}
}
