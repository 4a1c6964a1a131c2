// Stand-in for the Unity player loop (stand-in only, no such class in Unity): it keeps the scene's
// objects, sends the engine's messages by name, runs coroutines, invokes, deferred destroys and
// scene loads, on a simulated clock. The host program and the tests drive it with RunFrames or
// RunSeconds.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
		static readonly List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();
		static readonly List<Action> nextFrame = new List<Action>();
		static readonly Dictionary<Type, Dictionary<string, MethodInfo>> methods = new Dictionary<Type, Dictionary<string, MethodInfo>>();
		static int pendingLevel = -1;
		static AsyncOperation pendingOperation;
		static bool inEndOfFrame;

		/// <summary>Simulated seconds one frame lasts, before Time.timeScale.</summary>
		public static float FrameTime = 0.02f;
		/// <summary>The scenes in the build, in build order, as the host sets them.</summary>
		public static readonly List<string> BuildScenes = new List<string>();
		/// <summary>What a loaded scene holds: scenes are not written here, so one with no entry loads empty.</summary>
		public static readonly Dictionary<string, Action> SceneContent = new Dictionary<string, Action>();
		/// <summary>Raised with the scene's name each time the game asks for a scene.</summary>
		public static event Action<string> SceneRequested;
		/// <summary>Exceptions thrown by the game's messages and coroutines, logged as the engine logs them.</summary>
		public static readonly List<Exception> Errors = new List<Exception>();
		/// <summary>Called after each fixed step's FixedUpdate: the stand-in's physics.</summary>
		internal static event Action PhysicsStep;

		public static void RunFrames(int frames) { for (int i = 0; i < frames; i++) Frame(); }
		/// <summary>Runs the loop for this many simulated seconds of unscaled time.</summary>
		public static void RunSeconds(float seconds) { RunFrames(Mathf.CeilToInt(seconds / FrameTime - 1e-4f)); }
		public static bool RunUntil(Func<bool> done, float maxSeconds)
		{
			for (float t = 0; t < maxSeconds; t += FrameTime)
			{
				if (done()) return true;
				Frame();
			}
			return done();
		}

		/// <summary>Empties the scene and the clock, as a fresh start of the player.</summary>
		public static void Reset()
		{
			foreach (GameObject g in objects.ToArray()) MarkDestroyed(g);
			objects.Clear(); behaviours.Clear(); coroutines.Clear(); invokes.Clear(); destroys.Clear(); nextFrame.Clear();
			Errors.Clear(); SceneContent.Clear(); Resources.Clear();
			pendingLevel = -1; pendingOperation = null;
			Time.Reset();
			Application.Reset();
		}

		/// <summary>An answer from outside (a server's reply) that the stand-ins hand back on the next frame.</summary>
		internal static void NextFrame(Action answer) { nextFrame.Add(answer); }

		internal static IEnumerable<GameObject> LiveObjects() { return objects.Where(g => !g.destroyed && !g.isAsset).ToArray(); }
		internal static void Register(GameObject go) { objects.Add(go); }

		static void Frame()
		{
			// What the host or a test destroyed between frames goes before this frame starts.
			RunDestroys();
			Time.BeginFrame(FrameTime);
			Action[] answers = nextFrame.ToArray();
			nextFrame.Clear();
			foreach (Action answer in answers) answer();
			RunStarts();
			// Catch-up has no cap here, so every fixed step the accumulator holds runs in this
			// frame; Unity limits the time one frame can add with Time.maximumDeltaTime.
			while (Time.TakeFixedStep())
			{
				ForEachActive("FixedUpdate");
				if (PhysicsStep != null) PhysicsStep();
			}
			Time.EndFixedSteps();
			RunStarts();
			ForEachActive("Update");
			RunInvokes();
			RunCoroutines(false);
			ForEachActive("LateUpdate");
			ForEachActive("OnGUI");
			inEndOfFrame = true;
			RunCoroutines(true);
			inEndOfFrame = false;
			RunDestroys();
			if (pendingLevel >= 0) LoadPendingLevel();
		}

		static void RunStarts()
		{
			foreach (MonoBehaviour b in behaviours.ToArray())
				if (!b.started && !b.destroyed && b.isActiveAndEnabled)
				{
					b.started = true;
					Call(b, "Start", null, false);
				}
		}

		static void ForEachActive(string message)
		{
			foreach (MonoBehaviour b in behaviours.ToArray())
				if (b.started && !b.destroyed && b.isActiveAndEnabled) Call(b, message, null, false);
		}

		// ---- messages ----

		internal static MethodInfo FindMethod(Type type, string name)
		{
			Dictionary<string, MethodInfo> byName;
			if (!methods.TryGetValue(type, out byName)) methods[type] = byName = new Dictionary<string, MethodInfo>();
			MethodInfo m;
			if (byName.TryGetValue(name, out m)) return m;
			for (Type t = type; t != null && m == null; t = t.BaseType)
				m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.Where(x => x.Name == name && x.GetParameters().Length <= 1 && !x.IsGenericMethodDefinition)
					.OrderBy(x => x.GetParameters().Length).FirstOrDefault();
			return byName[name] = m;
		}

		/// <summary>Sends a message by name, as the engine does: private methods too; an IEnumerator
		/// result runs as a coroutine. False when the behaviour has no such method.</summary>
		internal static bool Call(MonoBehaviour b, string name, object arg, bool hasArg)
		{
			MethodInfo m = FindMethod(b.GetType(), name);
			if (m == null) return false;
			ParameterInfo[] ps = m.GetParameters();
			object[] args = ps.Length == 0 ? new object[0] : new[] { hasArg ? arg : DefaultOf(ps[0].ParameterType) };
			try
			{
				object result = m.Invoke(b, args);
				IEnumerator routine = result as IEnumerator;
				if (routine != null) StartCoroutine(b, routine, null);
			}
			catch (TargetInvocationException e)
			{
				Report(e.InnerException);
			}
			return true;
		}
		static object DefaultOf(Type t) { return t.IsValueType ? Activator.CreateInstance(t) : null; }

		internal static void Report(Exception e)
		{
			Errors.Add(e);
			Debug.LogException(e);
		}

		// ---- lifecycle ----

		internal static void ComponentAdded(Component c, bool sendMessages = true)
		{
			MonoBehaviour b = c as MonoBehaviour;
			if (b == null) return;
			behaviours.Add(b);
			if (!sendMessages || !c.gameObject.activeInHierarchy) return;
			b.awoken = true;
			Call(b, "Awake", null, false);
			if (b.enabled && !b.destroyed && c.gameObject.activeInHierarchy) Call(b, "OnEnable", null, false);
		}

		internal static void EnabledChanged(Behaviour c)
		{
			MonoBehaviour b = c as MonoBehaviour;
			if (b == null || !b.awoken || b.destroyed || !b.gameObject.activeInHierarchy) return;
			Call(b, b.enabled ? "OnEnable" : "OnDisable", null, false);
		}

		internal static void ActivationChanged(GameObject go, bool wasActive)
		{
			bool now = go.activeInHierarchy;
			if (now != wasActive) Propagate(go, now, true);
		}
		static void Propagate(GameObject go, bool now, bool top)
		{
			if (!top && !go.activeSelfFlag) return;
			foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToArray())
			{
				if (b.destroyed) continue;
				if (now)
				{
					if (!b.awoken) { b.awoken = true; Call(b, "Awake", null, false); }
					if (b.enabled && go.activeInHierarchy) Call(b, "OnEnable", null, false);
				}
				else
				{
					if (b.awoken && b.enabled) Call(b, "OnDisable", null, false);
					StopCoroutines(b, c => true);
				}
			}
			foreach (Transform child in go.transform.children.ToArray()) Propagate(child.gameObject, now, false);
		}

		// ---- destroy ----

		internal static void ScheduleDestroy(Object obj, float delay)
		{
			destroys.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
		}
		static void RunDestroys()
		{
			foreach (KeyValuePair<Object, float> d in destroys.ToArray())
				if (d.Value <= Time.time)
				{
					destroys.Remove(d);
					DestroyNow(d.Key);
				}
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj == null) return;
			GameObject go = obj as GameObject;
			Component c = obj as Component;
			if (go != null)
			{
				DestroyTree(go);
				if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
			}
			else if (c is Transform)
				Debug.LogError("Destroying the transform component is not permitted.");
			else if (c != null)
			{
				Retire(c, c.gameObject.activeInHierarchy);
				c.destroyed = true;
				c.gameObject.components.Remove(c);
			}
			else obj.destroyed = true;
		}
		/// <summary>Every component hears OnDisable and OnDestroy before any of them is gone.</summary>
		static void DestroyTree(GameObject go)
		{
			GameObject[] tree = go.GetComponentsInChildren<Transform>(true).Select(t => t.gameObject).ToArray();
			foreach (GameObject g in tree)
				foreach (Component c in g.components.ToArray()) Retire(c, g.activeInHierarchy);
			foreach (GameObject g in tree)
			{
				MarkDestroyed(g);
				objects.Remove(g);
			}
		}
		static void Retire(Component c, bool active)
		{
			MonoBehaviour b = c as MonoBehaviour;
			if (b == null || b.destroyed) return;
			if (active && b.awoken && b.enabled) Call(b, "OnDisable", null, false);
			if (b.awoken) Call(b, "OnDestroy", null, false);
			StopCoroutines(b, x => true);
			CancelInvokes(b, null);
			behaviours.Remove(b);
		}
		static void MarkDestroyed(GameObject go)
		{
			go.destroyed = true;
			foreach (Component c in go.components) c.destroyed = true;
		}

		// ---- scenes ----

		internal static AsyncOperation RequestLevel(int index, string name)
		{
			if (index < 0 || index >= BuildScenes.Count)
			{
				Debug.LogError("Level '" + name + "' (-1) couldn't be loaded because it has not been added to the build settings.");
				return null;
			}
			if (SceneRequested != null) SceneRequested(BuildScenes[index]);
			pendingLevel = index;
			return pendingOperation = new AsyncOperation();
		}
		static void LoadPendingLevel()
		{
			int index = pendingLevel;
			AsyncOperation op = pendingOperation;
			pendingLevel = -1;
			pendingOperation = null;
			foreach (GameObject go in objects.Where(g => g.transform.parent == null && !g.keepOnLoad && !g.isAsset && !g.destroyed).ToArray())
				DestroyNow(go);
			Application.loadedLevel = index;
			Action content;
			if (SceneContent.TryGetValue(BuildScenes[index], out content)) content();
			// The kept objects and the new scene's own hear that the level loaded.
			foreach (MonoBehaviour b in behaviours.ToArray())
				if (!b.destroyed && b.gameObject.activeInHierarchy) Call(b, "OnLevelWasLoaded", index, true);
			op.isDone = true;
		}

		// ---- coroutines ----

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			Coroutine c = new Coroutine { owner = owner, routine = routine, methodName = methodName };
			if (routine == null) return c;
			c.stack.Push(routine);
			if (!owner.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				c.done = true;
				return c;
			}
			Step(c);
			if (!c.done) coroutines.Add(c);
			return c;
		}

		internal static void StopCoroutines(MonoBehaviour owner, Func<Coroutine, bool> which)
		{
			foreach (Coroutine c in coroutines.Where(x => x.owner == owner && which(x)).ToArray())
			{
				c.done = true;
				coroutines.Remove(c);
			}
		}

		static void Step(Coroutine c)
		{
			while (true)
			{
				IEnumerator top = c.stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception e) { Report(e); c.done = true; return; }
				if (c.done) return;
				if (!more)
				{
					c.stack.Pop();
					if (c.stack.Count == 0) { c.done = true; return; }
					continue;
				}
				object y = top.Current;
				IEnumerator nested = y as IEnumerator;
				if (nested != null) { c.stack.Push(nested); continue; }
				c.waitingFor = y;
				c.readyFrame = Time.frameCount + 1;
				c.endFrame = inEndOfFrame ? Time.frameCount + 1 : Time.frameCount;
				WaitForSeconds w = y as WaitForSeconds;
				if (w != null) c.resumeTime = Time.time + w.seconds;
				return;
			}
		}

		static bool Ready(Coroutine c, bool endOfFrame)
		{
			object y = c.waitingFor;
			if (y is WaitForEndOfFrame) return endOfFrame && c.endFrame <= Time.frameCount;
			if (endOfFrame || c.readyFrame > Time.frameCount) return false;
			if (y is WaitForSeconds) return Time.time >= c.resumeTime;
			Coroutine other = y as Coroutine;
			if (other != null) return other.done;
			AsyncOperation op = y as AsyncOperation;
			if (op != null) return op.isDone;
			return true;
		}

		static void RunCoroutines(bool endOfFrame)
		{
			foreach (Coroutine c in coroutines.ToArray())
			{
				if (c.done || c.owner.destroyed) { coroutines.Remove(c); continue; }
				if (!Ready(c, endOfFrame)) continue;
				Step(c);
				if (c.done) coroutines.Remove(c);
			}
		}

		// ---- invokes ----

		class InvokeEntry
		{
			public MonoBehaviour owner;
			public string method;
			public float time, repeat;
		}

		internal static void AddInvoke(MonoBehaviour owner, string method, float delay, float repeat)
		{
			invokes.Add(new InvokeEntry { owner = owner, method = method, time = Time.time + delay, repeat = repeat });
		}
		internal static void CancelInvokes(MonoBehaviour owner, string method)
		{
			invokes.RemoveAll(i => i.owner == owner && (method == null || i.method == method));
		}
		static void RunInvokes()
		{
			foreach (InvokeEntry i in invokes.OrderBy(x => x.time).ToArray())
			{
				if (!invokes.Contains(i)) continue;
				if (i.owner.destroyed) { invokes.Remove(i); continue; }
				if (i.time > Time.time || !i.owner.gameObject.activeInHierarchy) continue;
				if (i.repeat > 0) i.time += i.repeat; else invokes.Remove(i);
				if (!Call(i.owner, i.method, null, false))
					Debug.LogError("Trying to Invoke method: " + i.owner.GetType().Name + "." + i.method + " couldn't be called.");
			}
		}
	}

	public class YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal string methodName;
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal object waitingFor;
		internal int readyFrame, endFrame;
		internal float resumeTime;
		internal bool done;
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }
	/// <summary>
	/// Nothing here waits for it: Ready treats it like a null yield, so the coroutine resumes after
	/// the next frame's Update, while Unity resumes it after the next FixedUpdate.
	/// </summary>
	public sealed class WaitForFixedUpdate : YieldInstruction { }

	public abstract class CustomYieldInstruction : IEnumerator
	{
		public abstract bool keepWaiting { get; }
		public object Current { get { return null; } }
		public bool MoveNext() { return keepWaiting; }
		public void Reset() { }
	}

	public class AsyncOperation : YieldInstruction
	{
		public bool isDone { get; internal set; }
		/// <summary>
		/// Only 0 or 1 here, since a requested scene loads whole at the end of the frame; in Unity
		/// progress rises step by step while an async load runs.
		/// </summary>
		public float progress { get { return isDone ? 1 : 0; } }
	}

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
}
