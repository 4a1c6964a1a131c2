// The start: the host's part of the Unity player (stand-in). It sets the build list, builds the
// first scene's object (the real Splash with blank placeholder textures), runs the stand-in loop
// on its simulated clock for a bounded time and prints each Debug.Log line and each scene asked for.
using System;
using UnityEngine;

static class Program
{
	static void Main(string[] args)
	{
		Host.BuildScenes.AddRange(new[] { "Splash", "Language", "0_Loading", "1_Menu", "Level1", "Level2", "Level3" });
		Host.SceneRequested += scene => Console.WriteLine("Scene asked for: " + scene);

		Splash splash = new GameObject("Splash").AddComponent<Splash>();
		splash.splashScreens = new Texture[] { new Texture2D(1, 1), new Texture2D(1, 1) };
		splash.loadTexture = splash.splashScreens[0];

		Host.RunSeconds(args.Length > 0 ? float.Parse(args[0]) : 10);
		Console.WriteLine("Scene now: " + Application.loadedLevelName);
	}
}
