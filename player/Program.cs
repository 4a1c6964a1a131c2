// The start: the host's part of the Unity player (stand-in). It sets the build list, builds the
// first scene's object (the real Splash with blank placeholder textures) and what the "Language"
// and "0_Loading" scenes hold, runs the stand-in loop on its simulated clock for a bounded time and
// prints each Debug.Log line and each scene asked for.
using System;
using UnityEngine;

static class Program
{
	static void Main(string[] args)
	{
		Host.BuildScenes.AddRange(new[] { "Splash", "Language", "0_Loading", "1_Menu", "Level1", "Level2", "Level3" });
		Host.SceneRequested += scene => Console.WriteLine("Scene asked for: " + scene);
		Host.SceneContent["Language"] = () =>
		{
			GameObject chooser = new GameObject("LanguageMenu");
			chooser.AddComponent<LanguageMenu>();
			foreach (string language in new[] { "Arabic", "English" })
			{
				tk2dButton button = new GameObject(language).AddComponent<tk2dButton>();
				button.targetObject = chooser;
				button.messageName = language;
			}
		};
		Host.SceneContent["0_Loading"] = () => new GameObject("Loading").AddComponent<Loading>().mainLevel = "1_Menu";

		Splash splash = new GameObject("Splash").AddComponent<Splash>();
		splash.splashScreens = new Texture[] { new Texture2D(1, 1), new Texture2D(1, 1) };
		splash.loadTexture = splash.splashScreens[0];

		Host.RunSeconds(args.Length > 0 ? float.Parse(args[0]) : 10);
		Console.WriteLine("Scene now: " + Application.loadedLevelName);
	}
}
