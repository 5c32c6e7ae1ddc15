/*
 * Tests the moving parts: lifts, conveyors, belts, carts, pulleys, ropes, wheels and tweens. Each
 * test builds the part in the live engine scene, steps frames with Go, and then checks positions,
 * angles, velocities, line points or textures. Go fails a test as soon as any script has thrown.
 * Range samples one position axis each frame to find how far a part travelled. Spans checks that
 * range against the expected bounds, allowing a frame's step of overshoot. At 60 frames a second,
 * the frame counts turn into seconds; for example, 60 frames of a 90 degree a second wheel is a
 * quarter turn.
 */
using UnityEngine;
using Xunit;

public class MoversTests : GadgetTest
{
	class Hit : MonoBehaviour
	{
		/// <summary>
		/// Counts OnCollisionEnter calls; RotationControl's test expects zero when the collision is
		/// ignored.
		/// </summary>
		public int count;

		void OnCollisionEnter()
		{
			count++;
		}
	}

	static GameObject Obj(string name, float x = 0f, float y = 0f)
	{
		return Scenes.Obj(name, null, x, y);
	}

	static Transform[] Points(params float[] xy)
	{
		// Coordinates are read in x, y pairs; an odd last value would be dropped by the integer
		// division.
		Transform[] points = new Transform[xy.Length / 2];
		for (int i = 0; i < points.Length; i++)
			points[i] = Obj("Point" + i, xy[2 * i], xy[2 * i + 1]).transform;
		return points;
	}

	/// <summary>Runs frames; a script's exception fails the test.</summary>
	static void Go(int frames)
	{
		Frames(frames);
		Assert.Empty(EngineHost.Errors);
	}

	/// <summary>Runs frames and gives the lowest and highest value of one axis of the position.</summary>
	static float[] Range(GameObject g, int axis, int frames)
	{
		// The range starts at the current position, so a part that never moves still yields its
		// start as both low and high.
		float[] range = { g.transform.position[axis], g.transform.position[axis] };
		for (int i = 0; i < frames; i++)
		{
			Go(1);
			range[0] = System.Math.Min(range[0], g.transform.position[axis]);
			range[1] = System.Math.Max(range[1], g.transform.position[axis]);
		}
		return range;
	}

	/// <summary>A range reaching low and high, passing each by at most a frame's step.</summary>
	static void Spans(float low, float high, float[] range)
	{
		// A value may go past a bound by up to 0.11, just over one frame's travel. For example,
		// speed 6 at 60 frames a second moves 0.1 per frame.
		Assert.InRange(range[0], low - 0.11f, low);
		Assert.InRange(range[1], high, high + 0.11f);
	}

	static GameObject Ball(string name, int layer)
	{
		GameObject b = Scenes.Body(name, null);
		b.tag = "potan";
		b.layer = layer;
		return b;
	}

	[Fact]
	public void LiftRisesFallsAndWaitsOnRedSignsBeforeTheNextTrip()
	{
		Texture2D blue = new Texture2D(1, 1), red = new Texture2D(1, 1);
		GameObject lift = null, sign = null;
		Build(() =>
		{
			lift = Scenes.Sprite("Lift", null);
			lift.AddComponent<AudioSource>();
			sign = Scenes.Sprite("Sign", null);
			Scenes.Add<LiftControl>(lift, l => { l._from = 0f; l._to = 1f; l.signObj1 = l.signObj2 = sign; l._blue = blue; l._red = red; l._blueLight = Obj("Light"); });
		});
		// In 135 frames the lift is expected to reach both 0 and 1, and then to show the red sign.
		Spans(0f, 1f, Range(lift, 1, 135));
		Assert.Same(red, sign.renderer.material.mainTexture);
		// For the next 120 frames the lift must not rise above 0, meaning it waits. After 40 more
		// frames the sign turns blue again.
		Assert.True(Range(lift, 1, 120)[1] <= 0f);
		Go(40);
		Assert.Same(blue, sign.renderer.material.mainTexture);
	}

	[Fact]
	public void HitPointPopsTheBalloonAndSendsTheParkLiftUpAndBackDown()
	{
		Texture2D[] lamps = { new Texture2D(1, 1), new Texture2D(1, 1), new Texture2D(1, 1) };
		GameObject lift = null, hit = null, lamp = null;
		Build(() =>
		{
			lift = Obj("ParkLift", 0f, -21f);
			lamp = Scenes.Sprite("Lamp", null);
			Scenes.Add<ParkLiftControl>(lift, p => { p.lamp = lamp; p.lamps = lamps; });
			hit = Scenes.Button("HitPoint", null, 0f, 0f, 0f);
			// hitPoint 2 is passed as it stands; the test asserts only on what a single balloon
			// touch does.
			Scenes.Add<HitPointControl>(hit, h => { h.hitPoint = 2; h.targetObject = lift; });
		});
		Get<GameEngine>("_GameEngine").cannon.SetActiveRecursively(true);
		Go(1);
		EngineHost.Touch(Find("Balloon_0"), hit);
		Assert.Equal("ball0", Audio.ballAudio.clip.name);
		// The park lift starts at y -21 and is expected to peak between -7 and -6.6 within 115
		// frames.
		Assert.InRange(Range(lift, 1, 115)[1], -7f, -6.6f);
		Assert.Same(lamps[0], lamp.renderer.material.mainTexture);
	}

	[Fact]
	public void ConveyorCarriesRightUntilXMinusFiveAndThenLetsGo()
	{
		GameObject c = Obj("Conveyor", -5.5f);
		c.AddComponent<ConveyorControl>();
		Go(30);
		// Starting at x -5.5, the conveyor should stop near -5 within 30 frames. Its component is
		// expected gone once it lets go.
		Assert.InRange(c.transform.position.x, -5f, -4.9f);
		Assert.Null(c.GetComponent<ConveyorControl>());
	}

	[Fact]
	public void BeltMovesABalloonTowardItsSecondPointAndStopsThere()
	{
		GameObject belt = null, ball = null;
		Build(() =>
		{
			belt = Scenes.Button("Belt", null, 0f, -2f, 0f);
			Scenes.Add<BeltControl>(belt, b => b.points = Points(-10f, 0f, 10f, 0f));
			ball = Ball("Ball", 8);
			ball.AddComponent<MovingControl>();
		});
		Go(1);
		EngineHost.Touch(ball, belt);
		Go(90);
		// Ninety frames carry the balloon to the second point at x 10, with up to 0.2 of
		// overshoot.
		Assert.InRange(ball.transform.position.x, 10f, 10.2f);
	}

	[Fact]
	public void MovingObjectTurnsBackAtItsBounds()
	{
		GameObject m = null;
		Build(() => Scenes.Add<MovingObject>(m = Obj("Mover"), o => { o._from = -1f; o._to = 1f; o.speed = 6f; }));
		// With speed 6, 40 frames cover 4 units, enough to reach both bounds of the 2 unit track
		// and turn at each.
		Spans(-1f, 1f, Range(m, 0, 40));
	}

	[Fact]
	public void MovingUpDownFallsFourUnitsASecond()
	{
		GameObject m = Obj("Mover");
		m.AddComponent<MovingUpDown>();
		Go(60);
		// Sixty frames are one second, so the mover is expected 4 units lower.
		Near(new Vector3(0f, -4f, 0f), m.transform.position, 0.05f);
	}

	[Fact]
	public void MovingWallRisesUntilLimit2()
	{
		GameObject w = Obj("Wall", 0f, -9f);
		w.AddComponent<MovingWallControl>();
		Go(30);
		// Starting at -9, the wall is expected to rise to between -8 and -7.8 in 30 frames.
		Assert.InRange(w.transform.position.y, -8f, -7.8f);
	}

	[Fact]
	public void DynamicBarSwingsBetweenItsLimits()
	{
		GameObject bar = Obj("Bar");
		// The bar is turned 180 degrees about y before the component is added.
		bar.transform.localEulerAngles = new Vector3(0f, 180f, 0f);
		Scenes.Add<DynamicBar>(bar, d => { d.leftLimit = -1f; d.rightLimit = 1f; d.speed = 0.5f; });
		// The range must equal the limits exactly, so the bar is expected to clamp to each limit
		// rather than overshoot it.
		Assert.Equal(new[] { -1f, 1f }, Range(bar, 0, 20));
	}

	[Fact]
	public void MineCartLoopsBackCarryingTheJellyOnIt()
	{
		GameObject cart = null, jelly = null, dummy = null;
		Build(() =>
		{
			cart = Scenes.Button("Cart", null, 50.9f, 0f, 0f);
			cart.transform.localEulerAngles = new Vector3(0f, 180f, 0f);
			cart.collider.isTrigger = true;
			Scenes.Add<MineCartControl>(cart, m => m.autoMove = true);
			cart.AddComponent<LiftJellyChecker>();
			jelly = Obj("Jelly", 52f, 2f);
			dummy = Scenes.Body("Dummy", jelly.transform);
			// The dummy under the jelly is put on layer 18, the layer the cart is expected to pick
			// up as the jelly.
			dummy.layer = 18;
		});
		Go(1);
		EngineHost.Touch(dummy, cart);
		Go(2);
		// Starting at x 50.9, the cart should be past x -48 within two frames, meaning it jumped
		// back to the start of its loop.
		Assert.True(cart.transform.position.x < -48f);
		// The jelly is expected to ride with the cart at a fixed offset from it.
		Near(cart.transform.position + new Vector3(1f, 0.1f, -0.06002051f), jelly.transform.position, 0.05f);
	}

	[Fact]
	public void RollerCoasterWaitsAtTheEndForTheOtherRideThenRestarts()
	{
		GameObject ride = null, other = null, jelly = null;
		Build(() =>
		{
			ride = Obj("Coaster", 49.9f, 4f);
			other = Obj("Other");
			jelly = Obj("Jelly", 50f, 5f);
			Scenes.Add<RollerCoaster>(ride, r => { r.autoMove = true; r.another = other; r.jello = jelly; });
		});
		Go(10);
		// Ten frames bring the ride to about x 50, where it is expected to wait.
		Assert.InRange(ride.transform.position.x, 50f, 50.2f);
		// Moving the other ride is what lets this one restart. One frame later both the ride and
		// its jelly are expected back near x -48.8 and -50.4.
		other.transform.localPosition = new Vector3(3f, 0f, 0f);
		Go(1);
		Near(new Vector3(-48.81604f, 4f, 0f), ride.transform.position, 0.05f);
		Near(new Vector3(-50.43768f, 10.6f, 0f), jelly.transform.position, 0.05f);
	}

	[Fact]
	public void CarrierOpensTheGateASecondAfterPassingX23()
	{
		GameObject gate = null;
		Build(() =>
		{
			gate = Scenes.Body("Gate", null);
			Scenes.Add<CarrierControl>(Obj("Carrier", 23.05f), c => c._right = gate);
		});
		Go(55);
		// From x 23.05 the gate stays kinematic for 55 frames. It must be released within the next
		// 10 frames, about one second in.
		Assert.True(gate.rigidbody.isKinematic);
		Go(10);
		Assert.False(gate.rigidbody.isKinematic);
	}

	[Fact]
	public void CartWheelsTurnWithTheDistanceMoved()
	{
		GameObject cart = null;
		Transform left = null, right = null;
		Build(() =>
		{
			cart = Obj("Cart");
			left = Scenes.Obj("LeftWheel", cart.transform, -1f).transform;
			right = Scenes.Obj("RightWheel", cart.transform, 1f).transform;
			Scenes.Add<CartControl>(cart, c => { c.leftWheel = left; c.rightWheel = right; });
		});
		Go(1);
		// The cart is moved 0.6 units left between two frames; both wheels are expected to turn by
		// 10 degrees for that distance.
		cart.transform.position = new Vector3(-0.6f, 0f, 0f);
		Go(1);
		Assert.Equal(10f, left.localEulerAngles.z, 2);
		Assert.Equal(10f, right.localEulerAngles.z, 2);
	}

	[Fact]
	public void AirCartDropsFourUnitsWhenAskedToMove()
	{
		GameObject cart = Obj("AirCart", 2f, 3f);
		cart.AddComponent<AirCartControl>();
		Go(1);
		cart.GetComponent<AirCartControl>().MovePosition();
		Go(45);
		// From (2, 3) the cart is expected 4 units lower, at y -1, within 45 frames of
		// MovePosition.
		Near(new Vector3(2f, -1f, 0f), cart.transform.position, 0.05f);
	}

	[Fact]
	public void PulleyRaisesTargetBByWhatRopeAGains()
	{
		GameObject a = null, b = null, pulley = null;
		Build(() =>
		{
			a = Obj("A");
			b = Obj("B", 10f);
			pulley = Obj("Pulley");
			pulley.AddComponent<LineRenderer>();
			// The points are the rope's top corners: p[0] above A, p[1] the middle, p[2] above B.
			Transform[] p = Points(0f, 10f, 5f, 12f, 10f, 10f);
			Scenes.Add<PulleyControl>(pulley, c => { c._points = new[] { p[0], a.transform, p[1], p[2], b.transform }; c._targetA = a; c._targetB = b; });
		});
		Go(1);
		a.transform.position = new Vector3(0f, -2f, 0f);
		Go(1);
		// A drops 2 units, so its side of the rope is 2 longer. B's side must shorten by 2, so B
		// rises from y 0 to 2.
		Near(new Vector3(10f, 2f, 0f), b.transform.position, 0.05f);
		// Index 4 of the line is B's transform in _points, so the line end is expected to follow
		// B.
		Near(new Vector3(10f, 2f, 0f), pulley.GetComponent<LineRenderer>().positions[4], 0.05f);
	}

	[Fact]
	public void ABalloonInThePulleyTriggerMovesBothTargetsOneStage()
	{
		GameObject pulley = null, trigger = null, ball = null, t1 = null, t2 = null;
		Transform[] m1 = null, m2 = null;
		Build(() =>
		{
			pulley = Obj("Pulley");
			pulley.AddComponent<LineRenderer>();
			m1 = Points(0f, 0f, 0f, -2f, 0f, -4f, 0f, -6f, 0f, -8f);
			m2 = Points(9f, 0f, 9f, 2f, 9f, 4f, 9f, 6f, 9f, 8f);
			t1 = Obj("T1");
			t2 = Obj("T2", 9f);
			// movePosition1 and movePosition2 are five stages each, 2 units apart, going down for
			// target 1 and up for target 2.
			Scenes.Add<PulleyAnotherControl>(pulley, c => { c._points = Points(0f, 9f, 0f, 0f, 9f, 9f, 9f, 0f); c.movePosition1 = m1; c.movePosition2 = m2; c._target1 = t1; c._target2 = t2; });
			trigger = Scenes.Button("Water", null, 0f, 0f, 0f);
			trigger.collider.isTrigger = true;
			Scenes.Add<MovePosControl>(trigger, m => m.targetScript = pulley);
			ball = Ball("Ball", 8);
		});
		Go(1);
		EngineHost.Touch(ball, trigger);
		Go(60);
		// One balloon in the trigger is expected to move each target to stage 1 and no further.
		Near(m1[1].position, t1.transform.position, 0.05f);
		Near(m2[1].position, t2.transform.position, 0.05f);
	}

	[Fact]
	public void PulleyBehaviourTakesUpSlackMostlyOnTheLighterBody()
	{
		Rigidbody a = null, b = null;
		Build(() =>
		{
			a = Scenes.Body("A", null).rigidbody;
			b = Scenes.Body("B", null, 10f).rigidbody;
			b.mass = 3f;
			Scenes.Add<PulleyBehaviour>(Obj("Pulley"), p => { p.bodyA = a; p.bodyB = b; p.pivotA = Obj("PivotA", 0f, 10f); p.pivotB = Obj("PivotB", 10f, 10f); });
		});
		Go(1);
		a.position = new Vector3(0f, -2f, 0f);
		Go(1);
		// The rope total of 20 (10 + 10) is kept as 10.5 + 9.5. Of A's 2 unit pull, A takes back
		// 1.5 and B gives 0.5, the 3 to 1 split that matches B's mass of 3.
		Near(new Vector3(0f, -0.5f, 0f), a.position, 0.05f);
		Near(new Vector3(10f, 0.5f, 0f), b.position, 0.05f);
	}

	[Fact]
	public void PulleyRopeRaisesTargetBByWhatTheFirstRopeGains()
	{
		GameObject a = null, b = null;
		Build(() =>
		{
			a = Obj("A");
			b = Obj("B", 10f);
			GameObject rope = Obj("Rope");
			rope.AddComponent<LineRenderer>();
			Transform[] p = Points(0f, 10f, 10f, 10f);
			Scenes.Add<PulleyRopeControl>(rope, c => { c._points = Points(0f, 0f, 0f, 10f, 5f, 12f, 10f, 10f, 10f, 0f); c.length1 = new[] { p[0], a.transform }; c.length2 = new[] { p[1], b.transform }; c._targetA = a.transform; c._targetB = b.transform; });
		});
		Go(1);
		a.transform.position = new Vector3(0f, -2f, 0f);
		Go(1);
		// First rope: p[0] at (0, 10) down to A. Second rope: p[1] at (10, 10) down to B. A's 2
		// unit gain on the first rope lifts B by 2.
		Near(new Vector3(10f, 2f, 0f), b.transform.position, 0.05f);
	}

	[Fact]
	public void PulleyMoveRisesFiveUnitsOnEachReleaseOfA()
	{
		GameObject g = Obj("Pulley", 1f, 2f);
		g.AddComponent<PulleyMoveControl>();
		Go(1);
		// The press of A is expected to count once as a release and raise the object by 5, from y
		// 2 to 7.
		EngineHost.Press(KeyCode.A);
		Go(1);
		Near(new Vector3(1f, 7f, 0f), g.transform.position, 0.05f);
	}

	[Fact]
	public void RopeLineFollowsItsPoints()
	{
		GameObject rope = null;
		Transform[] p = null;
		Build(() =>
		{
			rope = Obj("Rope");
			rope.AddComponent<LineRenderer>();
			p = Points(0f, 0f, 1f, 1f, 2f, 0f);
			Scenes.Add<RopeControl>(rope, r => r._points = p);
		});
		Go(1);
		p[1].position = new Vector3(1f, -3f, 0f);
		Go(1);
		// After p[1] moves, the line's points are expected to equal the three transforms in order
		// on the next frame.
		Assert.Equal(new[] { p[0].position, p[1].position, p[2].position }, rope.GetComponent<LineRenderer>().positions);
	}

	[Fact]
	public void RotationControlSpinsClockwiseAndItsPartsIgnoreTheFirst()
	{
		GameObject wheel = null, part = null;
		Build(() =>
		{
			wheel = Scenes.Body("Wheel", null);
			part = Scenes.Body("Part", null);
			part.AddComponent<Hit>();
			Scenes.Add<RotationControl>(wheel, r => { r.doRotate = true; r.ignoreObj = new[] { wheel, part }; });
		});
		Go(1);
		EngineHost.Touch(wheel, part);
		// Zero collisions mean the part, listed in ignoreObj, has stopped colliding with the
		// wheel.
		Assert.Equal(0, part.GetComponent<Hit>().count);
		// doRotate on its own is expected to give a clockwise spin of -2 radians a second about z.
		Assert.Equal(new Vector3(0f, 0f, -2f), wheel.rigidbody.angularVelocity);
	}

	[Fact]
	public void WindmillSpinsCounterClockwiseWhenNotRotatingRight()
	{
		GameObject mill = null;
		Build(() =>
		{
			mill = Scenes.Body("Windmill", null);
			Scenes.Add<WindmilControl>(mill, w => { w.doRotate = true; w.rotateRight = false; w.rotateValue = 3f; w.ignoreObj = new[] { mill }; });
		});
		Go(1);
		Assert.Equal(new Vector3(0f, 0f, 3f), mill.rigidbody.angularVelocity);
	}

	[Fact]
	public void WaterWheelTurnsClockwiseThirtyDegreesASecond()
	{
		GameObject w = Obj("WaterWheel");
		w.AddComponent<WaterWheelControl>();
		Go(60);
		// Sixty frames of clockwise turning at 30 degrees a second give -30, which eulerAngles
		// reads as 330.
		Assert.Equal(330f, w.transform.eulerAngles.z, 1);
	}

	[Fact]
	public void FerrisWheelTurnsWhileItsCabinsStayUpright()
	{
		GameObject wheel = null, cabin = null;
		Build(() =>
		{
			wheel = Obj("Ferris");
			Scenes.Add<FerrisControl>(wheel, f => f._speed = 90f);
			cabin = Scenes.Obj("Cabin", wheel.transform, 0f, 5f);
			cabin.AddComponent<FerrisSubControl>();
		});
		Go(60);
		// A quarter turn at 90 degrees a second takes the cabin from (0, 5) to (5, 0), so the
		// wheel is expected to turn clockwise.
		Near(new Vector3(5f, 0f, 0f), cabin.transform.position, 0.05f);
		// While the wheel turns, the cabin's own rotation is expected to read (0, 180, 0), which
		// keeps it upright.
		Near(new Vector3(0f, 180f, 0f), cabin.transform.eulerAngles, 0.1f);
	}

	[Fact]
	public void ITweenMoveToSlidesFromBeginToEndAfterItsDelay()
	{
		GameObject g = null;
		Build(() => Scenes.Add<ITweenMoveTo>(g = Obj("Tween", 3f, 7f), t => { t.begin_y = 0f; t.end_y = 10f; t.delay = 0.5f; }));
		// Right after the build the object is expected moved to begin_y with x kept; its own y of
		// 7 is replaced and z is 0.
		Assert.Equal(new Vector3(3f, 0f, 0f), g.transform.position);
		// Ninety-five frames cover the 0.5 s delay and the slide to end_y 10.
		Go(95);
		Near(new Vector3(3f, 10f, 0f), g.transform.position, 0.05f);
	}
}
