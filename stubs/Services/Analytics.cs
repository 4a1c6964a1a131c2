// Stand-in for the analytics services (Google Analytics, Flurry, Kochava): nothing is sent here.
// Each hit is printed with Debug.Log and kept in AnalyticsLog (stand-in only) for tests to read.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>Stand-in only: what the game logged, in order.</summary>
public static class AnalyticsLog
{
	/// <summary>Google Analytics screens.</summary>
	public static readonly List<string> Screens = new List<string>();
	/// <summary>Google Analytics events, as "category/action/label".</summary>
	public static readonly List<string> Events = new List<string>();
	/// <summary>Flurry events: the name and its parameters (null when none).</summary>
	public static readonly List<KeyValuePair<string, Dictionary<string, string>>> FlurryEvents = new List<KeyValuePair<string, Dictionary<string, string>>>();
	/// <summary>Kochava events: the name and its data.</summary>
	public static readonly List<KeyValuePair<string, string>> KochavaEvents = new List<KeyValuePair<string, string>>();
	/// <summary>Google Analytics sessions started and stopped.</summary>
	public static int SessionsStarted, SessionsStopped;

	public static void Clear()
	{
		Screens.Clear(); Events.Clear(); FlurryEvents.Clear(); KochavaEvents.Clear();
		SessionsStarted = SessionsStopped = 0;
	}
}

public class GoogleAnalyticsV3 : MonoBehaviour
{
	public void DispatchHits() { }

	public void StartSession()
	{
		AnalyticsLog.SessionsStarted++;
		Debug.Log("Analytics: session started");
	}

	public void StopSession()
	{
		AnalyticsLog.SessionsStopped++;
		Debug.Log("Analytics: session stopped");
	}

	public void LogScreen(string title)
	{
		AnalyticsLog.Screens.Add(title);
		Debug.Log("Analytics: screen " + title);
	}

	public void LogEvent(EventHitBuilder builder)
	{
		string hit = builder.category + "/" + builder.action + "/" + builder.label;
		AnalyticsLog.Events.Add(hit);
		Debug.Log("Analytics: event " + hit);
	}
}

public class EventHitBuilder
{
	internal string category = "", action = "", label = "";

	public EventHitBuilder SetEventCategory(string eventCategory) { category = eventCategory; return this; }
	public EventHitBuilder SetEventAction(string eventAction) { action = eventAction; return this; }
	public EventHitBuilder SetEventLabel(string eventLabel) { label = eventLabel; return this; }
}

public class FlurryAnalytics
{
	static readonly FlurryAnalytics instance = new FlurryAnalytics();

	public static FlurryAnalytics Instance() { return instance; }

	public void LogEvent(string eventName) { LogEvent(eventName, null); }

	public void LogEvent(string eventName, Dictionary<string, string> parameters)
	{
		AnalyticsLog.FlurryEvents.Add(new KeyValuePair<string, Dictionary<string, string>>(eventName,
			parameters == null ? null : new Dictionary<string, string>(parameters)));
		Debug.Log("Flurry: " + eventName + (parameters == null ? "" : " " + string.Join(", ", parameters.Select(p => p.Key + "=" + p.Value))));
	}
}

public static class Kochava
{
	public static void FireEvent(string eventName, string eventData)
	{
		AnalyticsLog.KochavaEvents.Add(new KeyValuePair<string, string>(eventName, eventData));
		Debug.Log("Kochava: " + eventName + " " + eventData);
	}
}
