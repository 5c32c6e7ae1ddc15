// The example host's part of Unity: it builds in code what the scene files held (the intro scene,
// the game scene with its prefabs, and the levels in Resources), with inspector values set as the
// scripts need them. Art and sound are blank placeholders. With the camera at z = -10 and an
// orthographic size of 25, one world unit is 12.8 pixels on a 960x640 screen, and the screen's
// centre is (480, 320): buttons stand at z = -6 to -7.5, within every script's ray length.
using System;
using UnityEngine;

public static class Scenes
{
	/// <summary>
	/// Index 0 builds the intro, and indices 1 to 4 all build the same game scene, so loading any
	/// of them gives one layout. LoadScene looks the builder up by index, so an index outside 0 to
	/// 4 finds none.
	/// </summary>
	public static void Register()
	{
		EngineHost.RegisterScene(0, Intro);
		for (int i = 1; i <= 4; i++)
			EngineHost.RegisterScene(i, Game);
	}

	// ---- helpers: one line an object ----

	public static GameObject Obj(string name, Transform parent, float x = 0f, float y = 0f, float z = 0f)
	{
		// The parent is set before the local position, so x, y and z are offsets from the parent.
		// With a null parent they are world coordinates.
		GameObject g = new GameObject(name);
		g.transform.parent = parent;
		g.transform.localPosition = new Vector3(x, y, z);
		return g;
	}

	public static GameObject Sprite(string name, Transform parent, float x = 0f, float y = 0f, float z = 0f)
	{
		GameObject g = Obj(name, parent, x, y, z);
		// The MeshRenderer is what the host's show command looks for, so sprites, buttons and
		// texts are listed there while plain Obj objects are not.
		g.AddComponent<MeshRenderer>();
		return g;
	}

	public static GameObject Button(string name, Transform parent, float x, float y, float z, float w = 6f, float h = 4f)
	{
		GameObject g = Sprite(name, parent, x, y, z);
		// The collider is w by h world units and 0.2 deep. At 12.8 pixels a unit, the default 6 by
		// 4 button covers about 77 by 51 pixels of screen.
		g.AddComponent<BoxCollider>().size = new Vector3(w, h, 0.2f);
		return g;
	}

	public static GameObject Text(string name, Transform parent, float x, float y, float z = -6f)
	{
		// Texts default to z = -6, the depth of most buttons, so they stand well in front of the
		// background at z = 5.
		GameObject g = Sprite(name, parent, x, y, z);
		g.AddComponent<TextMesh>();
		return g;
	}

	public static T Add<T>(GameObject g, Action<T> set = null) where T : Component, new()
	{
		// While EngineHost.Build runs, ComponentAdded leaves Awake until the whole builder has
		// returned, so the fields that set fills in are in place before any script's Awake runs.
		T c = g.AddComponent<T>();
		if (set != null)
			set(c);
		return c;
	}

	public static GameObject Body(string name, Transform parent, float x = 0f, float y = 0f, float z = 0f)
	{
		GameObject g = Sprite(name, parent, x, y, z);
		// The collider gives EngineHost.Touch something to find on each side of a contact, and the
		// kinematic body carries both into the object as one line.
		g.AddComponent<Rigidbody>().isKinematic = true;
		g.AddComponent<SphereCollider>();
		return g;
	}

	public static GameObject Prefab(GameObject g)
	{
		// EngineHost.Prefab flags the whole tree as an asset and takes it out of the scene list,
		// so its scripts neither wake nor update. Live copies come from EngineHost.Clone, which
		// points references inside the copied tree at the copies.
		return EngineHost.Prefab(g);
	}

	static AudioClip Clip(string name)
	{
		AudioClip c = new AudioClip();
		// The name is what the show command prints for a playing source. The clip keeps the stub's
		// default length of one second.
		c.name = name;
		return c;
	}

	static AudioClip[] Clips(string name, int count)
	{
		// Names count from 0: Clips("jelly", 6) gives jelly0 to jelly5.
		AudioClip[] clips = new AudioClip[count];
		for (int i = 0; i < count; i++)
			clips[i] = Clip(name + i);
		return clips;
	}

	public static Texture2D[] Textures(int count)
	{
		Texture2D[] textures = new Texture2D[count];
		for (int i = 0; i < count; i++)
			textures[i] = new Texture2D(1, 1);
		return textures;
	}

	static AudioSource Source(GameObject g, bool loop = false)
	{
		AudioSource s = g.AddComponent<AudioSource>();
		s.loop = loop;
		return s;
	}

	static GameObject Camera()
	{
		GameObject cam = Obj("Main Camera", null, 0f, 0f, -10f);
		cam.tag = "MainCamera";
		// An orthographic size of 25 makes the view 50 units tall, so 640 pixels give 12.8 pixels
		// a unit. The 960 pixels then span 75 units, with x running from -37.5 to 37.5.
		cam.AddComponent<Camera>().orthographicSize = 25f;
		return cam;
	}

	// ---- scene 0: the intro ----

	static void Intro()
	{
		Camera();
		GameObject intro = Obj("IntroControl", null);
		GameObject loading = Text("Loading", intro.transform, 0f, -20f);
		// The movie sits at z = 1 and the splash at z = 0.5, in front of it as seen from the
		// camera at z = -10. The loading text is a child of IntroControl at the Text default of z
		// = -6.
		GameObject movie = Sprite("Movie", null, 0f, 0f, 1f);
		movie.AddComponent<MobileMovieTexture>();
		Add<TestMobileTexture>(movie, t => t.introControl = intro);
		// IntroControl gets both the movie and the loading text, and TestMobileTexture on the
		// movie points back at IntroControl, so the two are wired to each other before either
		// wakes.
		Add<IntroControl>(intro, c => { c.intro = movie; c.loading = loading; });
		Add<ScreenResolution>(Obj("ScreenResolution", null), s => s.moviePan = movie);
		Add<SplashControl>(Sprite("Splash", null, 0f, 0f, 0.5f), s => s.splash = Textures(3));
	}

	// ---- scenes 1 to 4: the game ----

	static void Game()
	{
		Camera().AddComponent<CameraControl>();

		GameObject bg = Sprite("BG", null, 0f, 0f, 5f);
		// This looping source on BG is the one AudioControl later takes as bgAudio.
		Source(bg, true);
		BGControl bgc = Add<BGControl>(bg, b =>
		{
			b._tex = Textures(4);
			b._bgAudio = new[] { Clip("BG1"), Clip("Main Sound") };
			b.bgSub = new GameObject[4];
			for (int i = 0; i < 4; i++)
				b.bgSub[i] = Sprite("BGSub" + (i + 1), bg.transform, 0f, 0f, -0.1f);
			b.ferris = Prefab(Sprite("Ferris", null, 20f, 0f, 4f));
			b.crane1 = Prefab(Sprite("Crane1", null, -20f, 0f, 4f));
			b.crane2 = Prefab(Sprite("Crane2", null, 20f, 0f, 4f));
			// The tags go on the prefab roots. CloneTree copies tag and layer, so every copy is
			// tagged level too.
			b.ferris.tag = b.crane1.tag = b.crane2.tag = "level";
		});

		// The three score texts stand at y = 22, just under the top edge of the view at y = 25.
		GameObject score = Text("Score", null, -30f, 22f);
		GameObject levelInfo = Text("LevelInfo", null, 0f, 22f);
		GameObject bestShoot = Text("BestShoot", null, 22f, 22f);

		GameObject boundary = Obj("Boundary", null);
		Add<LevelBoundary>(boundary, b =>
		{
			// Each dead zone lies just outside the view: the bottom one at y = -27, below the edge
			// at -25, and the side ones at x = ±40, beyond ±37.5.
			b.bottomDead = DeadZone("BottomDead", boundary.transform, 0f, -27f, 80f, 4f);
			b.rightDead = DeadZone("RightDead", boundary.transform, 40f, 0f, 4f, 60f);
			b.leftDead = DeadZone("LeftDead", boundary.transform, -40f, 0f, 4f, 60f);
		});

		GameObject cannon = Cannon(score);

		GameObject engine = Obj("_GameEngine", null);
		Add<MenuControl>(engine, m =>
		{
			m.mainMenu = MainMenu();
			m.package = Package();
			m.levelLists = new GameObject[4];
			for (int p = 1; p <= 4; p++)
				m.levelLists[p - 1] = LevelList(p);
		});
		// The tap-to-start prefab is made once and handed to both level layouts, and only level
		// 1's description panel keeps it.
		GameObject tap = Prefab(Button("TapToStart", null, 0f, -15f, -6f, 20f, 6f));
		tap.AddComponent<TapToStart>();
		// Only two level layouts are built: level1 with its help panel, and one layout from
		// Level(2, tap) shared by every other level.
		GameObject level1 = Level(1, tap), level = Level(2, tap);
		for (int n = 1; n <= 80; n++)
		{
			for (int set = 1; set <= 4; set++)
				EngineHost.RegisterResource("_Levels/Level" + set + "_" + n, n == 1 ? level1 : level);
			EngineHost.RegisterResource("_Levels/Level" + n, n == 1 ? level1 : level);
		}
		Add<GameEngine>(engine, g =>
		{
			g.bg = bg;
			g.score = score;
			g.cannon = cannon;
			g.levelInfo = levelInfo;
			g.bestShoot = bestShoot;
			g.levelUI = LevelUI();
			g.boundary = boundary;
			g.completed = Complete();
			g.failed = Failed();
			g.level = new GameObject[80];
		});
		Source(engine);
		Add<AudioControl>(engine, a =>
		{
			a.bgAudio = bg.audio;
			a.jellyAudio = Source(Obj("JellyAudio", engine.transform));
			a.ballAudio = Source(Obj("BallAudio", engine.transform));
			a.glassAudio = Source(Obj("GlassAudio", engine.transform));
			a.glassAudio.clip = Clip("glass");
			a.cannonAudio = Source(Obj("CannonAudio", engine.transform));
			// These are placeholder sets of 6 jelly, 7 ball, 6 common and 24 effect clips, named
			// as in Clips.
			a._jelly = Clips("jelly", 6);
			a._ball = Clips("ball", 7);
			a._common = Clips("common", 6);
			a._effect = Clips("effect", 24);
		});
	}

	static GameObject DeadZone(string name, Transform parent, float x, float y, float w, float h)
	{
		GameObject g = Obj(name, parent, x, y);
		BoxCollider c = g.AddComponent<BoxCollider>();
		// The box is 10 units deep. Because of isTrigger, EngineHost.Touch sends OnTrigger
		// messages rather than OnCollision ones for any contact with it.
		c.size = new Vector3(w, h, 10f);
		c.isTrigger = true;
		g.AddComponent<DeadZoneControl>();
		return g;
	}

	static GameObject Cannon(GameObject score)
	{
		GameObject cannon = Obj("Cannon", null, -30f, -15f);
		GameObject center = Obj("CannonCenter", cannon.transform);
		Source(center).clip = Clip("fire");
		GameObject[] trail = new GameObject[3];
		for (int i = 0; i < 3; i++)
			trail[i] = Prefab(Sprite("Trail" + i, null));
		CannonControl cc = Add<CannonControl>(center, c =>
		{
			c.score = score;
			c.cannon = Sprite("Barrel", center.transform);
			c.cannon.AddComponent<PackedSprite>();
			// The fire position lies 4 units along the centre's local x, ahead of the barrel at
			// the centre.
			c.firePosition = Obj("FirePosition", center.transform, 4f, 0f).transform;
			c.zeroObj = Obj("Zero", center.transform).transform;
			c.effect1 = Sprite("Effect", center.transform, 5f, 0f);
			c.effect1.AddComponent<PackedSprite>();
			c.trails = new GameObject[2];
			c.saveBall = new GameObject[10];
			c.ballonFake = new GameObject[4];
			c.movePosition = new Transform[4];
			for (int i = 0; i < 4; i++)
			{
				// The four fakes and their move positions step leftward, at x = -2, -3, -4 and -5
				// and y = -3 under the cannon root.
				c.ballonFake[i] = Sprite("Fake" + i, cannon.transform, -2f - i, -3f);
				c.movePosition[i] = Obj("Move" + i, cannon.transform, -2f - i, -3f).transform;
			}
			c.balloon = new GameObject[10];
		});
		for (int i = 0; i < 10; i++)
		{
			GameObject b = Body("Balloon_" + i, cannon.transform, -3f, -6f);
			b.tag = "potan";
			// Balloons take layers 8 to 17, one each, below the jelly layers from 18 up. A layer
			// rule that EngineHost.Touch checks can therefore single out one balloon.
			b.layer = 8 + i;
			GameObject pop = Sprite("Pop", b.transform);
			pop.AddComponent<PackedSprite>();
			int index = i;
			Add<CannonBallFace>(b, f =>
			{
				f._index = index;
				f.blink = new Texture2D[4];
				f.cannonCenter = center;
				f._pop = pop;
				f.trail = trail;
			});
			// The balloon array was made empty in the lambda above and is filled here, after each
			// balloon and its face script are built.
			cc.balloon[i] = b;
		}
		return cannon;
	}

	// ---- menus ----

	static GameObject MainMenu()
	{
		GameObject mm = Obj("MainMenu", null);
		Transform t = mm.transform;
		// The 75 by 50 backdrop covers the whole view at z = -5, behind the buttons at -6 and -7.
		Button("MainBG", t, 0f, 0f, -5f, 75f, 50f);
		Button("BtnSetting", t, -32f, -20f, -6f, 6f, 6f);
		GameObject setting = Obj("Setting", t);
		Add<MainOption>(setting, o => o.mute = Sprite("Mute", setting.transform, -12f, 6f, -7f));
		Button("BtnSound", setting.transform, -12f, 0f, -7f);
		Button("BtnLeaderBoard", setting.transform, 0f, 0f, -7f);
		Button("BtnAchievement", setting.transform, 12f, 0f, -7f);
		Button("BtnExit", setting.transform, 22f, 14f, -7f);
		GameObject quit = Obj("Quit", t);
		Add<QuitControl>(quit, q =>
		{
			q.check1 = Button("QuitCheck1", quit.transform, -8f, 0f, -7f);
			q.check2 = Button("QuitCheck2", quit.transform, 8f, 0f, -7f);
		});
		GameObject jelly = Sprite("UIJelly", t, 0f, -10f);
		jelly.AddComponent<SkinnedMeshRenderer>();
		// The left and right bodies hang off the menu root, not off the jelly, at x = ±8 beside
		// it.
		Add<UIJellyControl>(jelly, j => { j.left = Body("Left", t, -8f, -10f); j.right = Body("Right", t, 8f, -10f); });
		Add<MainMenuControl>(mm, m =>
		{
			m.setting = setting;
			m.quit = quit;
			m.jelly = jelly;
			m.firePosition = Obj("FirePosition", t, -30f, -15f).transform;
			m.ball = new GameObject[3];
			m.balls = new GameObject[3];
			for (int i = 0; i < 3; i++)
			{
				m.ball[i] = Prefab(MenuBall("Ball" + i, null, 10f * i - 10f, 15f, false));
				m.balls[i] = MenuBall("Ball" + i, t, 10f * i - 10f, 15f, false);
			}
			m.ballExtra = Prefab(MenuBall("BallExtra", null, 0f, 0f, true));
		});
		return Prefab(mm);
	}

	static GameObject MenuBall(string name, Transform parent, float x, float y, bool extra)
	{
		GameObject g = Sprite(name, parent, x, y);
		g.AddComponent<Rigidbody>();
		Add<UIObjectControl>(g, u => u.isExtra = extra);
		return g;
	}

	/// <summary>
	/// These are offsets of the swipe pages; the page positions below use them negated.
	/// </summary>
	static readonly float[] pageX = { 56.5f, 36.5f, 1.5f, -33.5f, -68.5f, -103.5f, -138.5f };

	static GameObject Package()
	{
		GameObject pk = Obj("Package", null);
		// SwipeMain starts at x = 1.5, and pack p sits at local x = -pageX[p + 1]. Pack 1
		// therefore lands at world x 0, the centre, pack 2 at 35, pack 3 at 70, pack 4 at 105 and
		// the last page at 140, while MorePage at local -36.5 lands at -35.
		GameObject sw = Obj("SwipeMain", pk.transform, pageX[2]);
		GameObject more = Obj("MorePage", sw.transform, -pageX[1]);
		Add<UIMoreControl>(more, u =>
		{
			u.poly = Sprite("Poly", more.transform, -8f, 0f);
			u.frog = Sprite("Frog", more.transform, 0f, 0f);
			u.egg = Body("Egg", more.transform, 8f, 0f);
			u.polyTex = Textures(2);
			u.frogTex = Textures(4);
		});
		GameObject[] pages = new GameObject[4];
		GameObject[] rides = new GameObject[4];
		for (int p = 1; p <= 4; p++)
		{
			GameObject page = pages[p - 1] = Obj("Pack" + p, sw.transform, -pageX[p + 1]);
			GameObject ride = rides[p - 1] = Sprite(new[] { "Ferris", "Crane", "Cart", "SnowHolder" }[p - 1], page.transform);
			if (p == 1)
			{
				GameObject[] cabins = new GameObject[4];
				for (int i = 0; i < 4; i++)
					cabins[i] = Sprite("Cabin" + i, ride.transform, 5f * i - 7.5f, 5f);
				Add<UIFerrisControl>(ride, f => f.sub = cabins);
			}
			else if (p == 2)
				ride.AddComponent<PackedSprite>().gameObject.AddComponent<UICraneControl>();
			else if (p == 3)
				ride.AddComponent<PackedSprite>().gameObject.AddComponent<UIMainCartControl>();
			else
			{
				Add<MovingObject>(ride, m => { m._from = -3f; m._to = 3f; });
				GameObject snow = Sprite("Snow", ride.transform);
				snow.AddComponent<PackedSprite>();
				snow.AddComponent<UISnowControl>();
			}
			int pack = p;
			Add<SwipeSubControl>(page, s =>
			{
				s.packInfo = pack;
				s.sub = new[] { ride };
				// Pack 1 gets no lock sprites. Packs 2 to 4 get a lock, its texture 5 units below,
				// and the chain furthest forward at z = -1.5.
				if (pack == 1)
					return;
				s._lock = Sprite("Lock", page.transform, 0f, 0f, -1f);
				s._lockTex = Sprite("LockTex", page.transform, 0f, -5f, -1f);
				s._lockChain = Sprite("LockChain", page.transform, 0f, 0f, -1.5f);
				s._lockChain.AddComponent<PackedSprite>();
			});
		}
		Obj("LastPage", sw.transform, -pageX[6]);
		GameObject unlock = Sprite("Unlock", pk.transform, 0f, 0f, -7f);
		Add<UnlockPackage>(unlock, u => { u.swipe = sw; u.unlock = Textures(3); u.unlockBuy = Textures(3); });
		Button("BtnMain", unlock.transform, -8f, -8f, -0.5f);
		Button("BtnExit", unlock.transform, 12f, 10f, -0.5f);
		Add<SwipeHandler>(sw, s =>
		{
			s._open = pages;
			// There are five entries: the four rides in pack order, then the more page.
			s._sub = new[] { rides[0], rides[1], rides[2], rides[3], more };
			s.unlock = unlock;
			s.totalStar = Text("TotalStar", pk.transform, 30f, 22f);
			s.uiBall1 = Prefab(Body("UIBall1", null, -5f, -5f));
			s.uiBall1.AddComponent<UIBallControl>();
			s.uiBall2 = Prefab(Body("UIBall2", null, 5f, -5f));
			s.uiBall2.AddComponent<UIBallControl>();
			s.moreGames = MoreGamesPage();
			s.store = Store();
		});
		return Prefab(pk);
	}

	static GameObject MoreGamesPage()
	{
		GameObject g = Obj("MoreGames", null, 0f, 0f, -7f);
		g.AddComponent<MoreGames>();
		Button("GoBack", g.transform, -30f, 20f, 0f);
		string[] links = { "GoValdator", "GoPoly", "GoHop", "GoEgg", "GoTap", "GoSeal" };
		for (int i = 0; i < links.Length; i++)
			Button(links[i], g.transform, 10f * i - 25f, 0f, 0f);
		return Prefab(g);
	}

	static GameObject Store()
	{
		GameObject g = Obj("Store", null, 0f, 0f, -7f);
		Add<StoreControl>(g, s => { s.wait = Text("Wait", g.transform, 0f, -10f, 0f); s.loadingAni = Prefab(Sprite("Loading", null)); });
		Button("BtnExit", g.transform, 22f, 14f, 0f);
		Button("BtnUnlock", g.transform, -10f, 0f, 0f);
		Button("BtnRestore", g.transform, 10f, 0f, 0f);
		return Prefab(g);
	}

	/// <summary>Pack p's level list: Back and 20 tiles in 4 rows of 5, tile i at (12 i - 24, 12 - 9 row).</summary>
	static GameObject LevelList(int p)
	{
		GameObject list = Obj("LevelList" + p, null);
		Add<LevelListsControl>(list, l => l.starTotal = Text("StarTotal", list.transform, 28f, 20f));
		Button("Back", list.transform, -32f, -21f, -6f);
		for (int i = 0; i < 20; i++)
		{
			// Level numbers count on across packs. In pack 2, tile i = 7 is Level28, in column 2
			// and row 1, so it stands at (0, 3).
			GameObject tile = Button("Level" + ((p - 1) * 20 + i + 1), list.transform, 12f * (i % 5) - 24f, 12f - 9f * (i / 5), -6f, 8f, 6f);
			tile.tag = "levellist";
			int level = (p - 1) * 20 + i + 1;
			Add<LevelListsSubControl>(tile, s =>
			{
				s.level = level;
				s.starts = new GameObject[3];
				for (int k = 0; k < 3; k++)
					s.starts[k] = Sprite("Star" + (k + 1), tile.transform, 2f * k - 2f, -2f, -0.1f);
				s._lock = Sprite("Lock", tile.transform, 0f, 0f, -0.2f);
			});
		}
		return Prefab(list);
	}

	// ---- the level and its panels ----

	static GameObject LevelUI()
	{
		GameObject ui = Obj("LevelUI", null);
		ui.tag = "level";
		// The pause menu is built as its own root and made a prefab, so it is not part of the
		// LevelUI tree.
		GameObject pm = Obj("PauseMenu", null);
		Add<PauseMenuControl>(pm, c =>
		{
			c._pauseBack = Sprite("PauseBack", pm.transform, 0f, 0f, -6.5f);
			c.mute = Sprite("Mute", pm.transform, 12f, 5f, -7.2f);
		});
		Button("XBtn", pm.transform, 20f, 12f, -7f);
		Button("Restart", pm.transform, -12f, 0f, -7f);
		Button("GoToLevel", pm.transform, 0f, 0f, -7f);
		Button("Sound", pm.transform, 12f, 0f, -7f);
		// The pause button is 5 by 5 at (33, 21), the upper right corner of the view.
		Add<LevelUIControl>(ui, c => { c.pause = Button("Pause", ui.transform, 33f, 21f, -6f, 5f, 5f); c.pauseMenu = Prefab(pm); });
		return Prefab(ui);
	}

	static GameObject Complete()
	{
		GameObject g = Obj("Complete", null);
		Add<LevelComplete>(g, c =>
		{
			c.star = new GameObject[3];
			for (int i = 0; i < 3; i++)
			{
				c.star[i] = Sprite("Star" + (i + 1), g.transform, 8f * i - 8f, 8f, -6.5f);
				c.star[i].transform.localScale = new Vector3(3.432f, 3.3f, 2f);
			}
			c.starTex = new Texture2D(1, 1);
			c.score = Text("CompleteScore", g.transform, 0f, 0f);
			c.best = Text("Best", g.transform, 0f, -5f);
			c.bestMark = Sprite("BestMark", g.transform, 10f, -5f, -6.5f);
		});
		string[] buttons = { "GoToLevel", "Restart", "Next", "GoHome" };
		for (int i = 0; i < 4; i++)
			Button(buttons[i], g.transform, 12f * i - 18f, -12f, -7f);
		return Prefab(g);
	}

	static GameObject Failed()
	{
		GameObject g = Obj("Failed", null);
		g.AddComponent<LevelFailed>();
		string[] buttons = { "GoHome", "GoToLevel", "Restart" };
		for (int i = 0; i < 3; i++)
			Button(buttons[i], g.transform, 12f * i - 12f, -12f, -7f);
		return Prefab(g);
	}

	/// <summary>A level of the plain layout: two jellies on the ground; level 1 holds its help panel.</summary>
	static GameObject Level(int n, GameObject tap)
	{
		GameObject root = Obj("Level" + n, null);
		root.tag = "level";
		// Both layouts give LevelControl the same numbers: 10 shots, a bestTry of 2 and a
		// notBadTry of 4.
		Add<LevelControl>(root, l => { l.canShootNum = 10; l.bestTry = 2; l.notBadTry = 4; });
		// The ground is 75 units wide, the full width of the view, at y = -22.
		Button("Ground", root.transform, 0f, -22f, 0f, 75f, 4f).tag = "ground";
		GameObject jc = Obj("JellyControl", root.transform);
		GameObject j0 = Jelly("Jelly_0", jc.transform, -5f, -12f, 0, true);
		// The two jellies take indices 0 and 1, so they sit on layers 18 and 19.
		GameObject j1 = Jelly("Jelly_1", jc.transform, 10f, -12f, 1, true);
		Add<JellyControl>(jc, c =>
		{
			c.jelly = new[] { j0, j1 };
			// Each face comes from the JellySubControl that Jelly adds last, so it is already set
			// here.
			c.jellyFace = new[] { j0.GetComponent<JellySubControl>().face, j1.GetComponent<JellySubControl>().face };
			c.jellyBig = new GameObject[3];
			for (int i = 0; i < 3; i++)
				c.jellyBig[i] = Prefab(Jelly("JellyBig" + i, null, 0f, 0f, 0, false));
			c.chain = new GameObject[0];
			c.etc = new GameObject[0];
		});
		if (n == 1)
			Add<DescriptionControl>(Button("Description", root.transform, 0f, 0f, -6f, 40f, 30f), d => d.tap = tap);
		return Prefab(root);
	}

	/// <summary>A jelly: face (child 0), merge trigger (child 1), then 16 dummies, on layer 18 + index.</summary>
	public static GameObject Jelly(string name, Transform parent, float x, float y, int index, bool trigger)
	{
		GameObject g = Body(name, parent, x, y);
		g.layer = 18 + index;
		g.transform.localScale = Vector3.one * (trigger ? 1.8f : 2.2f);
		GameObject face = Obj("Face", g.transform, 0f, 0f, -0.5f);
		face.AddComponent<SkinnedMeshRenderer>();
		face.AddComponent<JellyFace>();
		if (trigger)
		{
			GameObject merge = Obj("Merge", g.transform);
			merge.tag = "merge";
			// The merge trigger shares the jelly's layer, so layer rules treat it as part of that
			// jelly.
			merge.layer = g.layer;
			merge.AddComponent<SphereCollider>().isTrigger = true;
			merge.AddComponent<MergeTriggerControl>();
		}
		GameObject[] dummy = new GameObject[16];
		for (int i = 0; i < 16; i++)
		{
			// The 16 dummies ring the centre at steps of π/8 with a local radius of 0.5. Dummy i =
			// 4 sits at (0, 0.5), which a scale of 1.8 puts 0.9 world units from the centre.
			float a = i * Mathf.PI / 8f;
			// Names run from Dummy_index_1 to Dummy_index_16. The show command leaves these and
			// the Part objects out of its listing.
			dummy[i] = Body("Dummy_" + index + "_" + (i + 1), g.transform, 0.5f * (float)Math.Cos(a), 0.5f * (float)Math.Sin(a));
			dummy[i].layer = g.layer;
			dummy[i].AddComponent<SpringJoint>();
			dummy[i].AddComponent<JellyCollision>();
			if (i % 2 == 0)
				Obj("Part", dummy[i].transform).layer = g.layer;
		}
		// JellySubControl is added last, so that face and dummy are built before set fills them
		// in.
		Add<JellySubControl>(g, s => { s.face = face; s.dummy = dummy; });
		return g;
	}
}
