// Stand-in for LeanTween, the tweening library: moves, fades, scales and plain values over time
// on the engine stand-in's clock, driven each frame by a hidden object that LeanTween makes
// itself. A descriptor (LTDescr) shows its target, kind and from/to values so that the game's
// own extensions can make a tween drive something else through setOnUpdate.
using System;
using System.Collections.Generic;
using UnityEngine;

public enum LeanTweenType { linear, easeInOutQuad }

/// <summary>What a tween drives.</summary>
public enum TweenAction { MOVE_LOCAL, MOVE_LOCAL_X, MOVE_LOCAL_Y, SCALE, ALPHA, VALUE }

public static class LeanTween
{
	static readonly List<LTDescr> tweens = new List<LTDescr>();
	static GameObject driver;

	public static void init(int maxSimultaneousTweens) { Driver(); }

	public static LTDescr moveLocal(GameObject gameObject, Vector3 to, float time)
	{
		return Add(gameObject, TweenAction.MOVE_LOCAL, gameObject.transform.localPosition, to, time);
	}
	public static LTDescr moveLocalX(GameObject gameObject, float to, float time)
	{
		return Add(gameObject, TweenAction.MOVE_LOCAL_X, new Vector3(gameObject.transform.localPosition.x, 0, 0), new Vector3(to, 0, 0), time);
	}
	public static LTDescr moveLocalY(GameObject gameObject, float to, float time)
	{
		return Add(gameObject, TweenAction.MOVE_LOCAL_Y, new Vector3(gameObject.transform.localPosition.y, 0, 0), new Vector3(to, 0, 0), time);
	}
	public static LTDescr scale(GameObject gameObject, Vector3 to, float time)
	{
		return Add(gameObject, TweenAction.SCALE, gameObject.transform.localScale, to, time);
	}
	/// <summary>Fades the renderer's material colour ("_Color"); with no renderer only the value moves, from 1.</summary>
	public static LTDescr alpha(GameObject gameObject, float to, float time)
	{
		Renderer r = gameObject.renderer;
		float from = r != null ? r.material.GetColor("_Color").a : 1;
		return Add(gameObject, TweenAction.ALPHA, new Vector3(from, 0, 0), new Vector3(to, 0, 0), time);
	}
	public static LTDescr value(GameObject gameObject, float from, float to, float time)
	{
		return Add(gameObject, TweenAction.VALUE, new Vector3(from, 0, 0), new Vector3(to, 0, 0), time);
	}

	static LTDescr Add(GameObject gameObject, TweenAction type, Vector3 from, Vector3 to, float time)
	{
		Driver();
		LTDescr d = new LTDescr(gameObject.transform, type, from, to, time);
		tweens.Add(d);
		return d;
	}

	/// <summary>The hidden object that steps the tweens; made again after the host resets the scene.</summary>
	static void Driver()
	{
		if (driver != null) return;
		tweens.Clear();
		driver = new GameObject("~LeanTween");
		driver.AddComponent<LeanTweenDriver>();
		UnityEngine.Object.DontDestroyOnLoad(driver);
	}

	internal static void Step()
	{
		foreach (LTDescr d in tweens.ToArray())
		{
			bool done;
			try { done = d.Step(); }
			catch (Exception e) { Host.Report(e); done = true; }
			if (done) tweens.Remove(d);
		}
	}
}

class LeanTweenDriver : MonoBehaviour
{
	void Update() { LeanTween.Step(); }
}

public class LTDescr
{
	/// <summary>The tweened object's transform (for value tweens, the object the tween belongs to).</summary>
	public Transform trans;
	/// <summary>What the tween drives; VALUE drives nothing but its setOnUpdate callbacks.</summary>
	public TweenAction type;
	/// <summary>Start and end values; single-value tweens (alpha, moveLocalX/Y, value) use x.</summary>
	public Vector3 from, to;

	readonly float time;
	float passed, delay;
	LeanTweenType ease = LeanTweenType.linear;
	bool useEstimatedTime, pingPong, backwards;
	int loopCount; // passes in all: 0 one, -1 without end
	Action onComplete;
	Action<float> onUpdateFloat;
	Action<Vector3> onUpdateVector3;

	internal LTDescr(Transform trans, TweenAction type, Vector3 from, Vector3 to, float time)
	{
		this.trans = trans;
		this.type = type;
		this.from = from;
		this.to = to;
		this.time = time;
	}

	public LTDescr setEase(LeanTweenType easeType) { ease = easeType; return this; }
	/// <summary>Runs on unscaled time, so a paused game (timeScale 0) does not stop it.</summary>
	public LTDescr setUseEstimatedTime(bool useEstimatedTime) { this.useEstimatedTime = useEstimatedTime; return this; }
	public LTDescr setDelay(float delay) { this.delay = delay; return this; }
	/// <summary>Goes to and fro; without a loop count, for ever. Each way counts as one pass.</summary>
	public LTDescr setLoopPingPong()
	{
		pingPong = true;
		if (loopCount == 0) loopCount = -1;
		return this;
	}
	public LTDescr setLoopCount(int loopCount) { this.loopCount = loopCount; return this; }
	public LTDescr setRepeat(int repeat) { loopCount = repeat; return this; }
	public LTDescr setOnComplete(Action onComplete) { this.onComplete = onComplete; return this; }
	/// <summary>Gets the current value (x of a vector tween) each step.</summary>
	public LTDescr setOnUpdate(Action<float> onUpdate) { onUpdateFloat = onUpdate; return this; }
	/// <summary>Gets the current value each step.</summary>
	public LTDescr setOnUpdate(Action<Vector3> onUpdate) { onUpdateVector3 = onUpdate; return this; }

	/// <summary>One frame of the tween; true once it is over or its object is gone.</summary>
	internal bool Step()
	{
		if (trans == null) return true;
		float dt = useEstimatedTime ? Time.unscaledDeltaTime : Time.deltaTime;
		if (delay > 0)
		{
			delay -= dt;
			if (delay > 0) return false;
			dt = -delay;
		}
		passed += dt;
		float ratio = time > 0 ? Mathf.Clamp01(passed / time) : 1;
		Vector3 v = from + (to - from) * Ease(backwards ? 1 - ratio : ratio);
		Apply(v);
		if (onUpdateFloat != null) onUpdateFloat(v.x);
		if (onUpdateVector3 != null) onUpdateVector3(v);
		if (ratio < 1) return false;
		if (loopCount > 0) loopCount--;
		if (loopCount == 0)
		{
			if (onComplete != null) onComplete();
			return true;
		}
		passed = Mathf.Max(0, passed - time);
		if (pingPong) backwards = !backwards;
		return false;
	}

	float Ease(float t)
	{
		if (ease == LeanTweenType.easeInOutQuad) return t < 0.5f ? 2 * t * t : 1 - 2 * (1 - t) * (1 - t);
		return t;
	}

	void Apply(Vector3 v)
	{
		Vector3 p = trans.localPosition;
		switch (type)
		{
			case TweenAction.MOVE_LOCAL: trans.localPosition = v; break;
			case TweenAction.MOVE_LOCAL_X: trans.localPosition = new Vector3(v.x, p.y, p.z); break;
			case TweenAction.MOVE_LOCAL_Y: trans.localPosition = new Vector3(p.x, v.x, p.z); break;
			case TweenAction.SCALE: trans.localScale = v; break;
			case TweenAction.ALPHA:
				Renderer r = trans.renderer;
				if (r == null) break;
				Color c = r.material.GetColor("_Color");
				c.a = v.x;
				r.material.SetColor("_Color", c);
				break;
		}
	}
}
