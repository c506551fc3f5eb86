// The game's start, in the engine's place: registers the scenes, loads the first one and hands typed commands to Commands.
using System;
using UnityEngine;

class Program
{
	static void Main(string[] args)
	{
		string scene = "Startup";
		string prefs = "playerprefs.txt";
		for (int i = 0; i + 1 < args.Length; i++)
		{
			if (args[i] == "--scene")
			{
				scene = args[++i];
			}
			else if (args[i] == "--prefs")
			{
				prefs = args[++i];
			}
		}
		EngineHost.SetScreen(960, 640);
		EngineHost.SetPrefsFile(prefs);
		SceneKit.RegisterAll();
		EngineHost.LoadScene(scene);
		string line;
		while ((line = Console.ReadLine()) != null && Commands.Execute(line, Console.Out))
		{
		}
	}
}
