/*
 * Checks the sound rules: AudioControl plays nothing while GameInfo.mute is set, the background
 * music follows the menu and level states, and level objects play their hit sounds under their own
 * repeat limits. Thing builds a named, tagged, layered collider and Loop a looping source with a
 * clip. Hit touches then parts two objects, and Plays sums playCount over several sources. Most
 * tests build objects inside Build, advance with Frames and then count plays or read clip names.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// Sound (job 14): clips play only when not muted, the music follows the game state, and level
/// objects play their hit sounds once per rule.
/// </summary>
public class SoundTests : GadgetTest
{
	/// <summary>A level object with a collider, named, tagged and layered.</summary>
	static GameObject Thing(string name, string tag = "Untagged", int layer = 0, bool trigger = false)
	{
		GameObject g = Scenes.Obj(name, null);
		g.tag = tag;
		g.layer = layer;
		g.AddComponent<BoxCollider>().isTrigger = trigger;
		return g;
	}

	/// <summary>A looping AudioSource with a clip, as a fan or the wind holds it.</summary>
	static AudioSource Loop(GameObject g)
	{
		AudioSource s = g.AddComponent<AudioSource>();
		s.loop = true;
		s.clip = new AudioClip();
		return s;
	}

	/// <summary>
	/// Parting right after touching makes each call one whole contact, so two calls in a row are
	/// two separate hits.
	/// </summary>
	static void Hit(GameObject a, GameObject b)
	{
		EngineHost.Touch(a, b);
		EngineHost.Part(a, b);
	}

	static int Plays(params AudioSource[] sources)
	{
		int n = 0;
		foreach (AudioSource s in sources)
			n += s.playCount;
		return n;
	}

	[Fact]
	public void AudioControlPlaysNothingWhileMuted()
	{
		AudioControl a = Audio;
		AudioSource[] sources = { a.audio, a.jellyAudio, a.ballAudio, a.glassAudio };
		// A baseline is taken because the scene may already have played sounds on these sources.
		int before = Plays(sources);
		GameInfo.mute = true;
		a.PlayJelly(1);
		a.PlayBall(2);
		a.CommonAudio(4);
		a.PlayGlass();
		Assert.Equal(before, Plays(sources));
		GameInfo.mute = false;
		a.PlayJelly(1);
		a.PlayBall(2);
		a.CommonAudio(4);
		a.PlayGlass();
		// Four calls made while unmuted, each playing once on one of the four sources, raise the
		// sum by exactly 4.
		Assert.Equal(before + 4, Plays(sources));
		// The clip name follows the index passed in: PlayJelly(1) gives "jelly1" and
		// CommonAudio(4) gives "common4".
		Assert.Equal("jelly1 ball2 common4", a.jellyAudio.clip.name + " " + a.ballAudio.clip.name + " " + a.audio.clip.name);
	}

	[Fact]
	public void TheMusicSwitchesFromTheMenuToALevelAndBack()
	{
		AudioSource music = Get<BGControl>("BG").audio;
		Assert.True(music.isPlaying && music.clip.name == "Main Sound");
		StartLevel1();
		music = Get<BGControl>("BG").audio;
		Assert.True(music.isPlaying && music.clip.name == "BG1");
		Tap("Pause");
		Tap("GoToLevel");
		// The source fetched in the level is checked again, so the same BG source switches back to
		// the menu clip.
		Assert.True(music.isPlaying && music.clip.name == "Main Sound");
	}

	[Fact]
	public void AudioCheckerPlaysAWoodHitOnceUntilRearmed()
	{
		GameObject box = null;
		Build(() =>
		{
			box = Thing("Box");
			// _index 3 selects the clip, shown by the name "effect3".
			Scenes.Add<AudioChecker>(box, c => c._index = 3);
		});
		GameObject wood = Thing("Plank", "wood");
		Frames(1);
		int before = Audio.audio.playCount;
		Hit(box, wood);
		// An immediate second hit adds no play; only after the 7 frames below does a hit sound
		// again.
		Hit(box, wood);
		Assert.Equal("effect3", Audio.audio.clip.name);
		Assert.Equal(before + 1, Audio.audio.playCount);
		Frames(7);
		Hit(box, wood);
		Assert.Equal(before + 2, Audio.audio.playCount);
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void AudioEachControlPlaysItsSoundOnEachGroundHit()
	{
		GameObject rock = null;
		Build(() =>
		{
			rock = Thing("Rock");
			Scenes.Add<AudioEachControl>(rock, c => c._index = 11);
		});
		GameObject ground = Thing("Ground", "ground");
		Frames(1);
		int before = Audio.audio.playCount;
		Hit(rock, ground);
		// Unlike AudioChecker, each ground hit plays, so two hits add two plays.
		Hit(rock, ground);
		Assert.Equal("effect11", Audio.audio.clip.name);
		Assert.Equal(before + 2, Audio.audio.playCount);
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void ChainAudioPlaysAChainClipOnItsParentWhenABalloonHits()
	{
		GameObject chain = null, link = null;
		Build(() =>
		{
			chain = Scenes.Obj("Chain", null);
			chain.AddComponent<AudioSource>();
			link = Thing("Link");
			link.transform.parent = chain.transform;
			link.AddComponent<ChainAudio>();
		});
		Frames(1);
		// The clip comes from a pair, so the assert accepts either of the two names.
		Hit(link, Thing("Balloon", "potan", 8));
		Assert.Equal(1, chain.audio.playCount);
		Assert.Contains(chain.audio.clip.name, new[] { "effect8", "effect9" });
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void HeavyBallPlaysItsHeavyHitOnceASecond()
	{
		GameObject ball = null;
		Build(() =>
		{
			ball = Thing("Ball");
			ball.AddComponent<AudioSource>();
			ball.AddComponent<HeavyBallControl>();
		});
		GameObject other = Thing("HeavyBall");
		Frames(1);
		Hit(ball, other);
		Hit(ball, other);
		Assert.Equal("effect6", ball.audio.clip.name);
		// The second hit within the same moment plays nothing.
		Assert.Equal(1, ball.audio.playCount);
		// 61 frames carry the ball past the one-second wait, so the next hit plays again.
		Frames(61);
		Hit(ball, other);
		Assert.Equal(2, ball.audio.playCount);
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void FanSoundStartsAfterItsDelayAndStopsWhenMuted()
	{
		AudioSource fan = null;
		Build(() =>
		{
			GameObject g = Scenes.Obj("Fan", null);
			fan = Loop(g);
			Scenes.Add<FanControl>(g, f => f.isDelay = true);
		});
		// With isDelay set the fan is still silent after 2 frames and playing after 20 in all.
		Frames(2);
		Assert.False(fan.isPlaying);
		Frames(18);
		Assert.True(fan.isPlaying);
		GameInfo.mute = true;
		// One frame after muting, the fan has stopped.
		Frames(1);
		Assert.False(fan.isPlaying);
	}

	[Fact]
	public void WindSoundFollowsTheMuteSetting()
	{
		// Mute is set before Build so the wind starts muted; a playCount of 0 shows it never
		// began.
		GameInfo.mute = true;
		AudioSource wind = null;
		Build(() =>
		{
			GameObject g = Scenes.Obj("Wind", null);
			wind = Loop(g);
			g.AddComponent<WindSound>();
		});
		Frames(2);
		Assert.Equal(0, wind.playCount);
		GameInfo.mute = false;
		Frames(1);
		Assert.True(wind.isPlaying);
	}

	[Fact]
	public void WaterWheelsMeetingPlayEachOneAShortLivedSound()
	{
		AudioClip clip = new AudioClip();
		// The 0.5 s length sets how long each one-shot object lasts; after 31 more frames none are
		// left.
		clip.length = 0.5f;
		GameObject a = null, b = null;
		Build(() =>
		{
			a = Thing("WheelA", trigger: true);
			b = Thing("WheelB", trigger: true);
			Scenes.Add<FluvioWaterWheel>(a, w => w.receiverClip = clip);
			Scenes.Add<FluvioWaterWheel>(b, w => w.receiverClip = clip);
		});
		Frames(1);
		EngineHost.Touch(a, b);
		// Both wheels react to the one touch, so one "One shot audio" object exists per wheel.
		GameObject[] shots = System.Array.FindAll(EngineHost.AllSceneObjects(), g => g.name == "One shot audio");
		Assert.True(shots.Length == 2 && shots[0].audio.isPlaying && shots[1].audio.clip == clip);
		Frames(31);
		Assert.DoesNotContain(EngineHost.AllSceneObjects(), g => g.name == "One shot audio");
	}
}
