// The example host: it does Unity's part for the game. It loads scene 0, runs frames of 1/60 s and
// plays the game from commands typed one a line:
//   click X Y | drag X1 Y1 X2 Y2 | key NAME | wait SECONDS | touch A B | part A B
//   background | foreground | show | quit
// Options: --screen WIDTHxHEIGHT (960x640 by default), --prefs FILE (playerprefs.json).
using System;
using System.Globalization;
using UnityEngine;

public static class Program
{
	public static int Main(string[] args)
	{
		int width = 960, height = 640;
		EngineHost.PrefsPath = "playerprefs.json";
		for (int i = 0; i + 1 < args.Length; i += 2)
		{
			if (args[i] == "--screen")
			{
				string[] size = args[i + 1].Split('x');
				width = int.Parse(size[0]);
				height = int.Parse(size[1]);
			}
			else if (args[i] == "--prefs")
				EngineHost.PrefsPath = args[i + 1];
		}
		EngineHost.SetScreen(width, height);
		Scenes.Register();
		EngineHost.LoadScene(0);
		string line;
		while (!EngineHost.QuitRequested && (line = Console.ReadLine()) != null)
		{
			string[] w = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (w.Length == 0 || w[0].StartsWith("#"))
				continue;
			try
			{
				Run(w);
			}
			catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException)
			{
				Console.WriteLine("? " + line + " (" + e.Message + ")");
			}
		}
		return 0;
	}

	static float F(string s)
	{
		return float.Parse(s, CultureInfo.InvariantCulture);
	}

	public static void Run(string[] w)
	{
		switch (w[0])
		{
			case "click":
				EngineHost.Click(F(w[1]), F(w[2]));
				break;
			case "drag":
				EngineHost.Drag(F(w[1]), F(w[2]), F(w[3]), F(w[4]));
				break;
			case "key":
				EngineHost.Press((KeyCode)Enum.Parse(typeof(KeyCode), w[1], true));
				break;
			case "wait":
				EngineHost.Run(F(w[1]));
				break;
			case "touch":
				EngineHost.Touch(Find(w[1]), Find(w[2]));
				EngineHost.Step();
				break;
			case "part":
				EngineHost.Part(Find(w[1]), Find(w[2]));
				EngineHost.Step();
				break;
			case "background":
			case "foreground":
				EngineHost.ApplicationPause(w[0] == "background");
				EngineHost.Step();
				break;
			case "show":
				Show();
				break;
			case "quit":
				EngineHost.QuitRequested = true;
				break;
			default:
				throw new ArgumentException("unknown command");
		}
	}

	/// <summary>An active object by name, or by a path of names such as Jelly_0/Merge.</summary>
	public static GameObject Find(string path)
	{
		string[] names = path.Split('/');
		GameObject g = GameObject.Find(names[0]);
		for (int i = 1; i < names.Length && g != null; i++)
		{
			GameObject child = null;
			foreach (Transform t in g.transform)
			{
				if (t.name == names[i] && t.gameObject.activeInHierarchy)
					child = t.gameObject;
			}
			g = child;
		}
		if (g == null)
			throw new ArgumentException("no active object " + path);
		return g;
	}

	/// <summary>What the screen shows: visible objects with their positions and texts, and the sound playing.</summary>
	static void Show()
	{
		foreach (GameObject g in EngineHost.AllSceneObjects())
		{
			Renderer r = g.renderer;
			TextMesh text = g.GetComponent<TextMesh>();
			if (!g.activeInHierarchy || r == null || !r.enabled || g.name.StartsWith("Dummy_") || g.name == "Part")
				continue;
			Vector3 p = g.transform.position;
			Console.WriteLine("  " + g.name + " " + p + (text != null ? " \"" + text.text + "\"" : ""));
		}
		foreach (GameObject g in EngineHost.AllSceneObjects())
		{
			AudioSource s = g.audio;
			if (g.activeInHierarchy && s != null && s.isPlaying)
				Console.WriteLine("  playing " + s.clip.name + (AudioListener.pause ? " (paused)" : ""));
		}
		Console.WriteLine("  state " + GameInfo.gameState + ", time scale " + Time.timeScale);
	}
}
