/*
 * Tests puzzle gadgets one at a time. Each test builds a small scene inside Build, using the
 * statically imported Scenes helpers and the balloon, trigger and sprite helpers here, then drives
 * it through EngineHost with touches, frames, timed runs or key presses. It then checks positions,
 * physics flags, sound clip names and the objects left in the scene. Ball looks the balloon up by
 * name on every read, so it only works once Balloon has run in the same Build. Hit wraps a contact
 * in a touch, a frame and a parting, so repeated hits on one pair each begin a fresh contact.
 */
using System;
using UnityEngine;
using Xunit;
using static Scenes;

public class PuzzlesTests : GadgetTest
{
	/// <summary>
	/// Looked up by name on each read, so it follows whatever object is called "Balloon" at that
	/// moment and depends on Balloon having been built first.
	/// </summary>
	static GameObject Ball
	{
		get { return Find("Balloon"); }
	}

	/// <summary>A balloon as the cannon fires it; made inside a Build.</summary>
	static void Balloon()
	{
		// The "potan" tag, layer 8 and a non-kinematic body give this balloon the state of a fired
		// one, matching the layer 8 that PlayTests sees on the first fired balloon.
		GameObject b = Body("Balloon", null, -10f, 0f);
		b.tag = "potan";
		b.layer = 8;
		b.rigidbody.isKinematic = false;
		// The pop sprite is a child of the balloon with its own PackedSprite, and CannonBallFace
		// is handed it together with a four-slot blink array in the same Add call.
		GameObject pop = Sprite("Pop", b.transform);
		pop.AddComponent<PackedSprite>();
		Add<CannonBallFace>(b, f => { f.blink = new Texture2D[4]; f._pop = pop; });
	}

	/// <summary>
	/// A sprite at (x, y) whose BoxCollider is a trigger. Tests reach it through EngineHost.Touch
	/// rather than through physics contacts.
	/// </summary>
	static GameObject Trigger(string name, float x, float y)
	{
		GameObject g = Sprite(name, null, x, y);
		g.AddComponent<BoxCollider>().isTrigger = true;
		return g;
	}

	/// <summary>
	/// The children are named name0 to name(count-1) and spaced 4 units apart on x. For a count of
	/// 4 they sit at x 0, 4, 8 and 12, and a count of 0 gives an empty array.
	/// </summary>
	static GameObject[] Sprites(string name, Transform parent, int count)
	{
		GameObject[] g = new GameObject[count];
		for (int i = 0; i < count; i++)
			g[i] = Sprite(name + i, parent, 4f * i);
		return g;
	}

	/// <summary>
	/// The single frame between Touch and Part lets the scripts on both objects react to the
	/// contact. Parting afterwards lets the next Hit on the same pair start a new contact.
	/// </summary>
	static void Hit(GameObject a, GameObject b)
	{
		EngineHost.Touch(a, b);
		Frames(1);
		EngineHost.Part(a, b);
	}

	[Fact]
	public void TappingTheShownCodeInOrderDropsTheLock()
	{
		CombinationControl cc = null;
		GameObject[] nums = new GameObject[4];
		Build(() =>
		{
			Balloon();
			GameObject panel = Obj("Combination", null, -40f, 10f);
			panel.AddComponent<PackedSprite>();
			cc = Add<CombinationControl>(panel, c =>
			{
				c.block = Sprite("Block", null);
				c.big = Sprites("Big", panel.transform, 4);
				c.small = Sprites("Small", panel.transform, 4);
				c.rightWrong = Sprites("RightWrong", panel.transform, 4);
				c.bigNum = Textures(5);
				c.smallNum = Textures(5);
				c.rightTex = new Texture2D(1, 1);
				c.wrongTex = new Texture2D(1, 1);
				c._lock = Body("Lock", null, 0f, 5f);
			});
			// Num1 to Num4 are triggers 5 units apart on x. k is copied inside the loop because a
			// for-loop variable is shared by every lambda that captures it, so without the copy
			// every button would get the same number.
			for (int i = 0; i < 4; i++)
			{
				int k = i + 1;
				nums[i] = Add<CombinationNum>(Trigger("Num" + k, 5f * i, -5f), n => { n.num = k; n.target = panel; }).gameObject;
			}
		});
		// Four seconds run before tapping, so the big sprites already carry the code textures that
		// the loop below reads.
		EngineHost.Run(4f);
		// The index of each big sprite's texture in bigNum is taken as its digit, and digit d is
		// the trigger at nums[d-1]. For example, bigNum[3] leads to a hit on Num3, so the shown
		// code must use only bigNum[1] to bigNum[4].
		foreach (GameObject big in cc.big)
			Hit(Ball, nums[Array.IndexOf(cc.bigNum, big.renderer.material.mainTexture) - 1]);
		Frames(1);
		Assert.Empty(EngineHost.Errors);
		// Success is read from three effects: the lock's body is no longer kinematic, the last
		// clip set is effect13, and Block is gone.
		Assert.False(Find("Lock").rigidbody.isKinematic);
		Assert.Equal("effect13", Audio.audio.clip.name);
		Assert.Null(GameObject.Find("Block"));
	}

	[Fact]
	public void MachineButtonBlowsABubbleThatCarriesABalloonUntilItPops()
	{
		Build(() =>
		{
			Balloon();
			// Pop and bubble are prefabs, so only their "(Clone)" copies appear in the scene. The
			// bubble is a non-kinematic trigger body carrying BubbleControl.
			GameObject pop = Prefab(Sprite("BubblePop", null));
			pop.AddComponent<PackedSprite>();
			GameObject bubble = Prefab(Body("Bubble", null));
			bubble.collider.isTrigger = true;
			bubble.rigidbody.isKinematic = false;
			Add<BubbleControl>(bubble, b => b.pop = pop);
			GameObject button = Sprite("MachineButton", null, 20f, -10f);
			button.AddComponent<BoxCollider>();
			Add<MachineControl>(button, m =>
			{
				m.machine = Sprite("Machine", null, 20f, -5f);
				m.bubble = bubble;
				m.bubblePosition = Obj("BubblePosition", null, 20f, 0f);
				m.redObj = Sprite("Red", null);
				m.blueObj = Sprite("Blue", null);
				m.lightColor = Textures(4);
			});
		});
		Frames(1);
		// The balloon hitting the button is what starts the machine. After 1.5 s a bubble clone
		// must stand at BubblePosition, (20, 0, 0).
		Hit(Ball, Find("MachineButton"));
		EngineHost.Run(1.5f);
		GameObject made = Find("Bubble(Clone)");
		Assert.Equal(new Vector3(20f, 0f, 0f), made.transform.position);
		// Hitting the bubble catches the balloon. Three seconds later the balloon's local x and y
		// equal the bubble's, with z fixed at 0.001.
		Hit(Ball, made);
		EngineHost.Run(3f);
		Assert.Equal(new Vector3(made.transform.localPosition.x, made.transform.localPosition.y, 0.001f), Ball.transform.localPosition);
		// Lifting the bubble to y 40 must pop it within two frames: the balloon returns to physics
		// and the pop clone plays once.
		made.transform.position = new Vector3(20f, 40f, 0f);
		Frames(2);
		Assert.Empty(EngineHost.Errors);
		Assert.False(Ball.rigidbody.isKinematic);
		Assert.Equal(1, Find("BubblePop(Clone)").GetComponent<PackedSprite>().playCount);
		// After the run, Red must show lightColor[1].
		Assert.Same(Get<MachineControl>("MachineButton").lightColor[1], Find("Red").renderer.material.mainTexture);
	}

	[Fact]
	public void AJellyTouchingAChainIsHungFromIt()
	{
		Build(() =>
		{
			GameObject chain = Body("Chain", null, 5f, 10f, 2f);
			chain.collider.isTrigger = true;
			chain.AddComponent<ChainTransfer>();
			GameObject jelly = Body("Jelly", null, 0f, 0f);
			jelly.tag = "jelly";
			jelly.AddComponent<HingeJoint>();
		});
		Frames(1);
		// One Touch with no Part is enough here. The jelly's hinge must connect to the chain's
		// body, the jelly jumps to the chain's position (5, 10, 0), and jellyAudio plays jelly5.
		EngineHost.Touch(Find("Jelly"), Find("Chain"));
		Assert.Empty(EngineHost.Errors);
		Assert.Same(Find("Chain").rigidbody, Find("Jelly").hingeJoint.connectedBody);
		Assert.Equal(new Vector3(5f, 10f, 0f), Find("Jelly").transform.position);
		Assert.Equal("jelly5", Audio.jellyAudio.clip.name);
	}

	[Fact]
	public void IgnoreCollisionStopsItsJellyLayerOrBalloonsMeetingTheObstacle()
	{
		Build(() =>
		{
			Add<IgnoreCollision>(Obj("JellyChain", null), c => { c._jelly = IgnoreCollision.Jelly.Jelly2; c._obstacle = IgnoreCollision.Obstacle.chain; });
			Add<IgnoreCollision>(Obj("BallWater", null), c => { c._jelly = IgnoreCollision.Jelly.Ballon; c._obstacle = IgnoreCollision.Obstacle.water; });
		});
		Frames(1);
		// Layer pairs are checked by number only. The chain setting must ignore 20 with 23, and
		// the water setting must ignore 4 with 8 and 4 with 17, while 19 with 23 and 4 with 18
		// still collide. Each setting therefore changes just its own pairs.
		Assert.True(Physics.GetIgnoreLayerCollision(20, 23) && Physics.GetIgnoreLayerCollision(4, 8) && Physics.GetIgnoreLayerCollision(4, 17));
		Assert.False(Physics.GetIgnoreLayerCollision(19, 23) || Physics.GetIgnoreLayerCollision(4, 18));
	}

	[Fact]
	public void SwitchActiveTurnsTheListedCollidersIntoTriggersAndBack()
	{
		ActiveOrNotControl c = null;
		Build(() => c = Add<ActiveOrNotControl>(Obj("Switch", null), s => s._object = new[] { Body("A", null), Body("B", null) }));
		// SwitchActive is called straight after Build with no frame stepped, so it must act on
		// colliders as they were built.
		c.SwitchActive(true);
		Assert.True(Find("A").collider.isTrigger && Find("B").collider.isTrigger);
		c.SwitchActive(false);
		Assert.False(Find("A").collider.isTrigger || Find("B").collider.isTrigger);
	}

	[Fact]
	public void JellyBlockOutOfTestModeZeroesSpringsAndZAndXHideAndShowOddParts()
	{
		PhysicMaterial mat = new PhysicMaterial();
		Transform[] parts = new Transform[4];
		Build(() =>
		{
			GameObject block = Obj("Block", null);
			for (int i = 0; i < 4; i++)
			{
				// Four parts at x 0 to 3, each with a box collider and a spring of 5, which the
				// block must replace with 0 once test is false.
				GameObject p = Obj("Part" + i, block.transform, i, 0f);
				p.AddComponent<BoxCollider>();
				p.AddComponent<SpringJoint>().spring = 5f;
				parts[i] = p.transform;
			}
			Add<JellyBlock>(block, b => { b.test = false; b.mat = mat; b.childTransform = parts; });
		});
		Frames(1);
		// One frame is enough for Part3 to get mat and a spring of 0. Z must then hide part 1 and
		// X show it again, and the block ends at scale 2.
		Assert.Same(mat, Get<BoxCollider>("Block/Part3").material);
		Assert.Equal(0f, Get<SpringJoint>("Block/Part3").spring);
		EngineHost.Press(KeyCode.Z);
		Assert.False(parts[1].gameObject.activeSelf);
		EngineHost.Press(KeyCode.X);
		Assert.True(parts[1].gameObject.activeSelf);
		Assert.Equal(Vector3.one * 2f, Find("Block").transform.localScale);
	}

	[Fact]
	public void SwitchPhysicsFreezesTheJellyAndItsParts()
	{
		JellyPhysics j = null;
		Build(() =>
		{
			GameObject jelly = Body("Jelly", null);
			jelly.rigidbody.isKinematic = false;
			GameObject part = Body("Part", jelly.transform);
			part.rigidbody.isKinematic = false;
			j = Add<JellyPhysics>(jelly, p => p.parts = new[] { part });
		});
		// Called with no frame stepped. Both the jelly and the child listed in parts must end
		// kinematic.
		j.SwitchPhysics();
		Assert.True(Find("Jelly").rigidbody.isKinematic && Find("Jelly/Part").rigidbody.isKinematic);
	}

	[Fact]
	public void APartLandingOnTheFloorWobblesTheWaterOnce()
	{
		Build(() =>
		{
			GameObject water = Obj("Water", null);
			Add<JellyEffect>(water, e => e.parts = Sprites("WaterPart", water.transform, 4));
			Body("JellyPart", null).AddComponent<JellyPartsControl>();
			Trigger("Floor", 0f, -5f);
		});
		Frames(1);
		// Ten frames after the landing, WaterPart3 stands at y 1.1 (to three decimals). Fifty
		// frames after the second landing it rests at -0.1.
		EngineHost.Touch(Find("JellyPart"), Find("Floor"));
		Frames(10);
		Assert.Equal(1.1f, Find("Water/WaterPart3").transform.position.y, 3);
		Frames(40);
		// Parting and touching again after 40 more frames makes a second landing. The final -0.1
		// shows the wobble is not stacked a second time.
		EngineHost.Part(Find("JellyPart"), Find("Floor"));
		EngineHost.Touch(Find("JellyPart"), Find("Floor"));
		Frames(50);
		Assert.Empty(EngineHost.Errors);
		Assert.Equal(-0.1f, Find("Water/WaterPart3").transform.position.y, 3);
	}

	[Fact]
	public void ABalloonFallingInTheWaterSplashesAndRaisesIt()
	{
		Build(() =>
		{
			Balloon();
			GameObject water = Obj("Water", null, 0f, -15f);
			water.AddComponent<BoxCollider>().isTrigger = true;
			Add<WaterControl>(water, w =>
			{
				w.splash = Prefab(Sprite("Splash", null));
				w.waterTex1 = Sprite("WaterTex1", water.transform);
				w.waterTex1.AddComponent<PackedSprite>();
				w.waterTex2 = Sprite("WaterTex2", water.transform);
				w.waterTex2.AddComponent<PackedSprite>();
			});
		});
		Frames(1);
		// A single touch must at once place the splash clone one unit above the balloon and play
		// WaterTex2 once. After half a second, effect1 has been set and the water has risen from
		// -15 into the range -14.3 to -14.1.
		EngineHost.Touch(Ball, Find("Water"));
		Assert.Equal(Ball.transform.position + Vector3.up, Find("Splash(Clone)").transform.position);
		Assert.Equal(1, Find("WaterTex2").GetComponent<PackedSprite>().playCount);
		EngineHost.Run(0.5f);
		Assert.Empty(EngineHost.Errors);
		Assert.Equal("effect1", Audio.audio.clip.name);
		Assert.InRange(Find("Water").transform.position.y, -14.3f, -14.1f);
	}

	[Fact]
	public void ObstaclesArePlacedAtBothSpotsAtTheirKindsHeight()
	{
		Build(() =>
		{
			// Slots 0 and 2 are null, so only Cement and Box clones can appear.
			GameObject[] obstacles = { null, Prefab(Obj("Cement", null)), null, Prefab(Obj("Box", null)) };
			// All four controls share the same obstacles array.
			for (int i = 0; i < 4; i++)
				Add<ObstacleControl>(Obj("Obstacles", null), o => o.obstacles = obstacles);
		});
		Frames(1);
		int[] placed = new int[2];
		foreach (GameObject g in EngineHost.AllSceneObjects())
		{
			if (g.name == "Cement(Clone)" || g.name == "Box(Clone)")
			{
				Assert.Equal(new Vector3(g.transform.position.x, g.name == "Box(Clone)" ? 18.92904f : 16.15823f, 0f), g.transform.position);
				// x must be -54 or -98: any other x makes IndexOf return -1, and indexing placed
				// with it throws and fails the test. Four controls give four clones at each spot,
				// so each control places one obstacle per spot, at y 18.92904 for Box and 16.15823
				// for Cement.
				placed[Array.IndexOf(new[] { -54f, -98f }, g.transform.position.x)]++;
			}
		}
		Assert.Equal(new[] { 4, 4 }, placed);
	}
}
