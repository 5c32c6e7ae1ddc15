using UnityEngine;

/// <summary>
/// Level gadgets, each set up as a level would hold it inside the game scene of the example host,
/// so "_GameEngine", its AudioControl and the camera are the real ones. The level is in play.
/// </summary>
public abstract class GadgetTest : GameTest
{
	protected GadgetTest()
	{
		StartGame();
		GameInfo.gameState = GameInfo.GameStates.play;
	}

	/// <summary>Builds objects as a level prefab holds them: Awake runs after the whole build.</summary>
	protected static void Build(System.Action build)
	{
		EngineHost.Build(build);
	}

	protected static void Frames(int count)
	{
		for (int i = 0; i < count; i++)
			EngineHost.Step();
	}

	protected static void Near(Vector3 expected, Vector3 actual, float tolerance)
	{
		Xunit.Assert.True((expected - actual).magnitude < tolerance, "expected " + expected + ", got " + actual);
	}

	protected static AudioControl Audio
	{
		get { return GameObject.Find("_GameEngine").GetComponent<AudioControl>(); }
	}
}
