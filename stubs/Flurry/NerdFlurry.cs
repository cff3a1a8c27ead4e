// Stand-in for the NerdFlurry (Flurry analytics) plug-in: plain, written from its callers. Not the plug-in.
using System;
using System.Collections.Generic;

// Keeps the session and writes each event as one line to standard output; nothing is sent anywhere.
public class NerdFlurry
{
	private string apiKey;
	private bool inSession;
	private readonly HashSet<string> timedEvents = new HashSet<string>();

	public void StartSession(string apiKey, bool b)
	{
		this.apiKey = apiKey;
		inSession = true;
		Console.WriteLine("[flurry] session start");
	}

	public void EndSession()
	{
		if (!inSession) return;
		inSession = false;
		timedEvents.Clear();
		Console.WriteLine("[flurry] session end");
	}

	public void LogEvent(string eventId, bool timed)
	{
		LogEvent(eventId, null, timed);
	}

	public void LogEvent(string eventId, Dictionary<string, string> parameters, bool timed)
	{
		string line = "[flurry] " + eventId;
		if (parameters != null && parameters.Count > 0)
		{
			List<string> pairs = new List<string>();
			foreach (KeyValuePair<string, string> p in parameters) pairs.Add(p.Key + "=" + p.Value);
			line += " {" + string.Join(", ", pairs) + "}";
		}
		if (timed)
		{
			timedEvents.Add(eventId);
			line += " (timed)";
		}
		Console.WriteLine(line);
	}

	public void EndTimedEvent(string eventId)
	{
		if (timedEvents.Remove(eventId)) Console.WriteLine("[flurry] " + eventId + " (ended)");
	}
}
