using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts as a new run of the program: a clean engine, the game's static state as at
/// start-up, and its own prefs file.
/// </summary>
public abstract class EngineTest : IDisposable
{
	protected readonly string prefsPath = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".json");

	protected EngineTest()
	{
		Restart();
	}

	/// <summary>A restart of the program: the prefs file stays.</summary>
	protected void Restart()
	{
		EngineHost.Reset();
		EngineHost.Output = null;
		EngineHost.PrefsPath = prefsPath;
		foreach (FieldInfo f in typeof(GameInfo).GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
		{
			if (!f.IsLiteral)
				f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
		}
		typeof(GameInfo).TypeInitializer.Invoke(null, null);
		GameEngine.test = false;
	}

	/// <summary>A script's exception, which the engine logs and goes past, fails the test.</summary>
	public void Dispose()
	{
		File.Delete(prefsPath);
		Assert.Empty(EngineHost.Errors);
	}
}
