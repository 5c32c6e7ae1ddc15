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
