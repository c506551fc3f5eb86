// Runs the game as the host does: the host's scene builders, frames and typed commands.
using System;
using System.IO;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

public static class Play
{
	static StringWriter s_log;

	// A fresh engine with prefs in memory, the host's scenes registered and this scene loaded.
	public static void Start(string scene)
	{
		s_log = new StringWriter();
		Console.SetOut(s_log);
		EngineHost.Reset();
		EngineHost.SetPrefsFile(null);
		EngineHost.SetScreen(960, 640);
		SceneKit.RegisterAll();
		EngineHost.LoadScene(scene);
	}

	// Runs typed commands; returns what they and the game printed.
	public static string Do(params string[] lines)
	{
		int from = s_log.GetStringBuilder().Length;
		foreach (string line in lines)
		{
			Commands.Execute(line, s_log);
		}
		return s_log.ToString().Substring(from);
	}

	// Everything printed since Start.
	public static string Log
	{
		get { return s_log.ToString(); }
	}

	public static GameObject Find(string name)
	{
		foreach (GameObject go in EngineHost.SceneObjects)
		{
			if (go.active && go.name == name)
			{
				return go;
			}
		}
		return null;
	}
}
