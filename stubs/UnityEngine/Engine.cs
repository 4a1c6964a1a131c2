// Stand-in for the engine's static services (Time, Debug, Application, Screen, PlayerPrefs, GUI,
// Resources) and its base asset types: the engine is not rebuilt here. The clock is simulated
// and advances only with Host's loop; PlayerPrefs are kept in a JSON file.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace UnityEngine
{
	public static class Time
	{
		static float scale = 1, unscaledDelta, scaledDelta, fixedAccumulator;
		static bool inFixedStep;
		public static float fixedDeltaTime = 0.02f;
		public static float time { get; private set; }
		public static float unscaledTime { get; private set; }
		/// <summary>
		/// Follows the simulated clock here, so it stays fixed within a frame and moves only when
		/// Host runs a frame; in Unity it is real elapsed time since startup.
		/// </summary>
		public static float realtimeSinceStartup { get { return unscaledTime; } }
		public static int frameCount { get; private set; }
		public static float deltaTime { get { return inFixedStep ? fixedDeltaTime : scaledDelta; } }
		public static float unscaledDeltaTime { get { return unscaledDelta; } }
		public static float timeScale
		{
			get { return scale; }
			set { scale = value < 0 ? 0 : value; }
		}

		internal static void Reset()
		{
			scale = 1; unscaledDelta = scaledDelta = fixedAccumulator = 0;
			time = unscaledTime = 0; frameCount = 0; fixedDeltaTime = 0.02f;
		}
		internal static void BeginFrame(float dt)
		{
			frameCount++;
			unscaledDelta = dt;
			unscaledTime += dt;
			scaledDelta = dt * scale;
			time += scaledDelta;
			fixedAccumulator += scaledDelta;
		}
		internal static bool TakeFixedStep()
		{
			if (fixedDeltaTime <= 0 || fixedAccumulator < fixedDeltaTime - 1e-6f) return false;
			fixedAccumulator -= fixedDeltaTime;
			inFixedStep = true;
			return true;
		}
		internal static void EndFixedSteps() { inFixedStep = false; }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		/// <summary>
		/// The context is ignored here; in Unity it links the console entry to that object.
		/// </summary>
		public static void Log(object message, Object context) { Log(message); }
		public static void LogError(object message) { Console.WriteLine("Error: " + message); }
		public static void LogError(object message, Object context) { LogError(message); }
		public static void LogException(Exception e) { Console.WriteLine("Exception: " + e); }
	}

	public static partial class Application
	{
		public static int loadedLevel { get; internal set; }
		public static string loadedLevelName
		{
			get { return loadedLevel < Host.BuildScenes.Count ? Host.BuildScenes[loadedLevel] : ""; }
		}

		public static void LoadLevel(string name) { Host.RequestLevel(Host.BuildScenes.IndexOf(name), name); }
		public static void LoadLevel(int index) { Host.RequestLevel(index, index.ToString()); }
		public static AsyncOperation LoadLevelAsync(string name) { return Host.RequestLevel(Host.BuildScenes.IndexOf(name), name); }
		public static AsyncOperation LoadLevelAsync(int index) { return Host.RequestLevel(index, index.ToString()); }

		static partial void ResetServices();
		internal static void Reset()
		{
			loadedLevel = 0;
			ResetServices();
		}
	}

	public static class Screen
	{
		/// <summary>
		/// Plain settable fields with fixed defaults here; Unity's Screen.width and Screen.height
		/// are read-only properties that report the real window size.
		/// </summary>
		public static int width = 1136;
		public static int height = 640;
	}

	/// <summary>Prefs kept in a JSON file, written on each change so they survive a restart.</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, JsonElement> values;
		static string path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData,
			Environment.SpecialFolderOption.Create), "unity-standin", "playerprefs.json");

		/// <summary>Stand-in only: where the prefs file lives. Setting it reads that file, as a restart would.</summary>
		public static string FilePath
		{
			get { return path; }
			set { path = value; values = null; }
		}

		static Dictionary<string, JsonElement> Values
		{
			get
			{
				if (values == null)
					values = File.Exists(path)
						? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(path))
						: new Dictionary<string, JsonElement>();
				return values;
			}
		}
		static void Set(string key, object value)
		{
			Values[key] = JsonSerializer.SerializeToElement(value);
			Save();
		}
		public static void Save()
		{
			Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(path)));
			File.WriteAllText(path, JsonSerializer.Serialize(Values));
		}

		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		public static void DeleteKey(string key) { if (Values.Remove(key)) Save(); }
		public static void DeleteAll() { Values.Clear(); Save(); }
		public static void SetInt(string key, int value) { Set(key, value); }
		public static void SetFloat(string key, float value) { Set(key, value); }
		public static void SetString(string key, string value) { Set(key, value); }
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue)
		{
			JsonElement v;
			int i;
			// A float stored with a whole value, such as SetFloat(key, 2f), is written as the JSON
			// number 2 and comes back from GetInt as 2 here, and GetFloat reads any stored number;
			// Unity gives the default when the stored type differs from the one asked for.
			return Values.TryGetValue(key, out v) && v.ValueKind == JsonValueKind.Number && v.TryGetInt32(out i) ? i : defaultValue;
		}
		public static float GetFloat(string key) { return GetFloat(key, 0); }
		public static float GetFloat(string key, float defaultValue)
		{
			JsonElement v;
			return Values.TryGetValue(key, out v) && v.ValueKind == JsonValueKind.Number ? v.GetSingle() : defaultValue;
		}
		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue)
		{
			JsonElement v;
			return Values.TryGetValue(key, out v) && v.ValueKind == JsonValueKind.String ? v.GetString() : defaultValue;
		}
	}

	public static class GUI
	{
		/// <summary>
		/// Draws nothing here; Unity draws the texture in the given screen rectangle during OnGUI.
		/// </summary>
		public static void DrawTexture(Rect position, Texture image) { }
	}

	public class Texture : Object
	{
		public int width, height;
	}

	public partial class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

	public class ScriptableObject : Object
	{
	}

	/// <summary>Assets by path: objects the host or a test registered, as the asset database holds
	/// them, or JSON data files under a Resources folder beside the game, read into the
	/// ScriptableObject type their "$type" names.</summary>
	public static class Resources
	{
		static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();
		static readonly JsonSerializerOptions options = new JsonSerializerOptions
		{
			IncludeFields = true,
			Converters = { new JsonStringEnumConverter() },
		};

		/// <summary>Stand-in only: holds an object under a path as a project asset; a GameObject leaves
		/// the scene and, like a prefab, gets no messages until it is instantiated.</summary>
		public static void Register(string path, Object asset)
		{
			GameObject go = asset as GameObject;
			if (go != null) go.isAsset = true;
			if (asset != null && asset.name == "") asset.name = Path.GetFileName(path);
			assets[path] = asset;
		}
		internal static void Clear() { assets.Clear(); }

		public static Object Load(string path)
		{
			Object asset;
			if (assets.TryGetValue(path, out asset)) return asset;
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".json");
			if (!File.Exists(file)) return null;
			using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(file)))
			{
				string typeName = doc.RootElement.GetProperty("$type").GetString();
				Type type = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(typeName)).FirstOrDefault(t => t != null);
				Object data = (Object)doc.RootElement.Deserialize(type, options);
				data.name = Path.GetFileName(path);
				return assets[path] = data;
			}
		}
		/// <summary>
		/// Unloads nothing and is done at once here; Unity frees assets that nothing references any
		/// more, and the operation can take frames to finish.
		/// </summary>
		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { isDone = true }; }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute { }
	[AttributeUsage(AttributeTargets.Class)]
	public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }
}
