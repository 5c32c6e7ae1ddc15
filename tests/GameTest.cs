using UnityEngine;

/// <summary>
/// Tests that play the game scene of the example host, through the same engine calls that the
/// host's commands make.
/// </summary>
public abstract class GameTest : EngineTest
{
	protected GameTest()
	{
		Scenes.Register();
	}

	/// <summary>The game scene as the intro loads it, after its first frame: the main menu is up.</summary>
	protected void StartGame()
	{
		EngineHost.LoadScene(1);
		EngineHost.Step();
	}

	protected static GameObject Find(string path)
	{
		return Program.Find(path);
	}

	protected void OpenPackScreen()
	{
		StartGame();
		Tap("MainBG");
		EngineHost.Run(0.5f);
	}

	/// <summary>A tap in the middle of the page in view, where the pack screen opens a pack.</summary>
	protected static void TapPage()
	{
		EngineHost.Click(500f, 350f);
	}

	protected static void Swipe(bool left)
	{
		EngineHost.Drag(left ? 600f : 300f, 400f, left ? 300f : 600f, 400f);
		EngineHost.Run(0.8f);
	}

	/// <summary>Level 1 from the level list, its help panel tapped away, the cannon ready.</summary>
	protected void StartLevel1()
	{
		OpenPackScreen();
		TapPage();
		Tap("Level1");
		Tap("Description");
		EngineHost.Run(0.6f);
	}

	/// <summary>The two jellies' merge triggers meet, and the completion runs its course.</summary>
	protected static void MergeJellies()
	{
		EngineHost.Touch(Find("Jelly_0/Merge"), Find("Jelly_1/Merge"));
		EngineHost.Run(5f);
	}

	/// <summary>Whether an object is active in the scene, by name or by a path of names.</summary>
	protected static bool Shown(string path)
	{
		try
		{
			return Find(path) != null;
		}
		catch (System.ArgumentException)
		{
			return false;
		}
	}

	protected static T Get<T>(string path) where T : Component
	{
		return Find(path).GetComponent<T>();
	}

	/// <summary>A click on the screen point where an active object is seen.</summary>
	protected static void Tap(string path)
	{
		Vector3 p = Camera.main.WorldToScreenPoint(Find(path).transform.position);
		EngineHost.Click(p.x, p.y);
	}

	protected static void Run(string command)
	{
		Program.Run(command.Split(' '));
	}

	protected static string Text(string path)
	{
		return Get<TextMesh>(path).text;
	}
}
