using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the program afresh for a test, as the host does: engine, the game's singletons
/// and a new empty preferences file.</summary>
public static class GameRun
{
	public static string PrefsFile { get; private set; }

	public static void Reset()
	{
		PrefsFile = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid().ToString("N") + ".json");
		Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", PrefsFile);
		Engine.Reset();
		UnityEngine.Random.InitState(0);
		foreach (Assembly a in new[] { typeof(PlayerPrefsManager).Assembly, typeof(Engine).Assembly })
		{
			foreach (Type t in a.GetTypes())
			{
				if (t.IsGenericTypeDefinition) continue;
				foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
				{
					if (f.IsLiteral || f.IsInitOnly) continue;
					if (typeof(UnityEngine.Object).IsAssignableFrom(f.FieldType) || f.Name == "hasInstance") f.SetValue(null, f.FieldType == typeof(bool) ? (object)false : null);
				}
			}
		}
		Host.Register();
	}

	/// <summary>A fresh program in the given scene.</summary>
	public static void Start(string scene = "Loader")
	{
		Reset();
		Engine.LoadScene(scene);
	}

	/// <summary>Runs frames until the condition holds, failing after max frames.</summary>
	public static void Until(Func<bool> condition, int max = 1200)
	{
		for (int i = 0; i < max && !condition(); i++) Engine.Frame();
		Assert.True(condition(), "condition not reached in " + max + " frames");
	}

	public static void Near(Vector3 expected, Vector3 actual)
	{
		Assert.True((expected - actual).magnitude < 0.001f, "expected " + expected + ", got " + actual);
	}

	public static T Find<T>() where T : UnityEngine.Object { return UnityEngine.Object.FindObjectOfType<T>(); }
}
