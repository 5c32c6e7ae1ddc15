// Stand-in for the Unity engine (not Unity's code): scene loading, resources, logs, saved prefs,
// the ad plug-in's Java bridge and the leaderboard service. The services are not rebuilt: their
// calls are printed.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public static class Application
	{
		public static void LoadLevel(int index)
		{
			EngineHost.RequestLoad(index);
		}

		public static AsyncOperation LoadLevelAsync(int index)
		{
			return EngineHost.RequestLoadAsync(index);
		}

		public static void OpenURL(string url)
		{
			EngineHost.Print("open url " + url);
		}

		public static void Quit()
		{
			EngineHost.Print("quit");
			EngineHost.QuitRequested = true;
		}
	}

	public static class Resources
	{
		public static Object Load(string path)
		{
			return EngineHost.LoadResource(path);
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			EngineHost.Print("log: " + message);
		}

		public static void LogWarning(object message, Object context)
		{
			LogWarning(message);
		}

		public static void LogWarning(object message)
		{
			EngineHost.Print("warning: " + message);
		}
	}

	/// <summary>Saved values, kept in a JSON file (EngineHost.PrefsPath) so they outlast the program.</summary>
	public static class PlayerPrefs
	{
		internal static string path = "playerprefs.json";
		static Dictionary<string, string> values;

		internal static void Open(string file)
		{
			path = file;
			values = null;
		}

		static Dictionary<string, string> Values
		{
			get
			{
				if (values == null)
					values = File.Exists(path) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(path)) : new Dictionary<string, string>();
				return values;
			}
		}

		static void Save()
		{
			File.WriteAllText(path, JsonSerializer.Serialize(values));
		}

		static void Set(string key, string value)
		{
			Values[key] = value;
			Save();
		}

		public static void SetInt(string key, int value) { Set(key, "i:" + value); }
		public static void SetString(string key, string value) { Set(key, "s:" + value); }

		public static int GetInt(string key)
		{
			string v;
			return Values.TryGetValue(key, out v) && v.StartsWith("i:") ? int.Parse(v.Substring(2)) : 0;
		}

		public static string GetString(string key)
		{
			string v;
			return Values.TryGetValue(key, out v) && v.StartsWith("s:") ? v.Substring(2) : "";
		}

		public static bool HasKey(string key)
		{
			return Values.ContainsKey(key);
		}

		public static void DeleteKey(string key)
		{
			Values.Remove(key);
			Save();
		}

		public static void DeleteAll()
		{
			Values.Clear();
			Save();
		}
	}

	/// <summary>The Java bridge to the ad plug-in, which is not rebuilt: each call is printed.</summary>
	public class AndroidJavaClass
	{
		readonly string className;

		public AndroidJavaClass(string className)
		{
			this.className = className;
		}

		public void CallStatic(string methodName, params object[] args)
		{
			EngineHost.Print("ad " + className + "." + methodName + "(" + string.Join(", ", args) + ")");
		}
	}

	/// <summary>The leaderboard service, which is not rebuilt: each call is printed.</summary>
	public static class Social
	{
		public static void ShowLeaderboardUI()
		{
			EngineHost.Print("social ShowLeaderboardUI");
		}

		public static void ShowAchievementsUI()
		{
			EngineHost.Print("social ShowAchievementsUI");
		}
	}
}
