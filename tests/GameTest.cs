using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts as a fresh start of the player: empty scene, clock at zero, empty
/// prefs, the game's static fields back at their first values, the services' stand-ins empty, the
/// build list the player sets.</summary>
public abstract class GameTest
{
	protected static readonly string PrefsFile = Path.Combine(Path.GetTempPath(), "game-tests-playerprefs-" + Environment.ProcessId + ".json");
	static readonly Dictionary<FieldInfo, object> firstValues = SnapshotStatics();

	protected GameTest()
	{
		Host.Reset();
		File.Delete(PrefsFile);
		PlayerPrefs.FilePath = PrefsFile;
		foreach (KeyValuePair<FieldInfo, object> field in firstValues) field.Key.SetValue(null, field.Value);
		Parse.ParseBackend.Clear();
		PlayFab.PlayFabClientAPI.ResetForTest();
		FB.ResetForTest();
		GoogleIAB.ResetForTest();
		AnalyticsLog.Clear();
		Host.BuildScenes.Clear();
		Host.BuildScenes.AddRange(new[] { "Splash", "Language", "0_Loading", "1_Menu", "Level1", "Level2", "Level3" });
	}

	static Dictionary<FieldInfo, object> SnapshotStatics()
	{
		Dictionary<FieldInfo, object> values = new Dictionary<FieldInfo, object>();
		foreach (Type type in typeof(Splash).Assembly.GetTypes().Where(t => !t.IsGenericTypeDefinition))
		{
			RuntimeHelpers.RunClassConstructor(type.TypeHandle);
			foreach (FieldInfo f in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				if (!f.IsLiteral && !f.IsInitOnly) values[f] = f.GetValue(null);
		}
		return values;
	}
}
