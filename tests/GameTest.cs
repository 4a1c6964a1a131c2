using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts the stand-in engine afresh: empty scene, clock at zero, empty prefs,
/// the build list the player sets.</summary>
public abstract class GameTest
{
	protected static readonly string PrefsFile = Path.Combine(Path.GetTempPath(), "game-tests-playerprefs.json");

	protected GameTest()
	{
		Host.Reset();
		File.Delete(PrefsFile);
		PlayerPrefs.FilePath = PrefsFile;
		Host.BuildScenes.Clear();
		Host.BuildScenes.AddRange(new[] { "Splash", "Language", "0_Loading", "1_Menu", "Level1", "Level2", "Level3" });
	}
}
