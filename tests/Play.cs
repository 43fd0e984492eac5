using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game as the player does, with saves in a file of the test's own, and plays commands.
/// </summary>
static class Play
{
	public static string PrefsFile;

	/// <summary>A new run of the game: fresh saves unless keepSaves, static events of the last run dropped.</summary>
	public static void Start(string scene = "Game", bool keepSaves = false)
	{
		if (!keepSaves || PrefsFile == null)
		{
			PrefsFile = Path.Combine(Path.GetTempPath(), "coinpusher-" + Guid.NewGuid() + ".prefs");
			Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", PrefsFile);
		}
		PlayerPrefs.Reload();
		foreach (Type t in typeof(CSGUIManager).Assembly.GetTypes())
			foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
				if (typeof(Delegate).IsAssignableFrom(f.FieldType))
					f.SetValue(null, null);
		Engine.Exceptions = 0;
		Engine.HasQuit = false;
		Engine.SceneBuilder = Scenes.Build;
		Engine.LoadScene(scene);
		Do("wait 0.2");
	}

	/// <summary>Runs the commands; returns what the last one answered.</summary>
	public static string Do(params string[] commands)
	{
		string reply = "";
		foreach (string c in commands)
			reply = Program.Run(c);
		return reply;
	}

	public static GameObject Obj(string name) { return Program.Named(name); }

	public static T Find<T>() where T : UnityEngine.Object { return UnityEngine.Object.FindObjectOfType<T>(); }

	public static int Count(string tag) { return GameObject.FindGameObjectsWithTag(tag).Length; }
}
