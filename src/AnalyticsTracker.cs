/*
 * Wraps a NerdFlurry instance so game code can log analytics events without touching it directly.
 * Constructing the tracker opens the session, the TrackerLogEvent overloads and
 * TrackerEndTimedEvent forward events, and EndSession closes it. The public static strings are the
 * event names callers pass as eventId.
 */
using UnityEngine;
using System.Collections.Generic;

public class AnalyticsTracker {
	private NerdFlurry _nerdFlurry;
	private string FLURRY_API_KEY = "YOUR_FLURRY_API_KEY";

	public static string GAME_STARTED_EVENT = "Game Started";
	public static string BUTTON_TOUCH_EVENT = "Button Touch";
	public static string END_LEVEL_EVENT = "Finished Level";
	public static string REPLAY_LEVEL_EVENT = "Replay Level";
	public static string START_LEVEL = "Start Level";
	public static string BOOST_AREA_OPEN = "Boost Area Open";
	public static string BUY_BOOST_EVENT = "Bought Boost";
	public static string GAME_COMPLETE_IN_ONE_PLAY = "Game Complete In One Play";
	public static string ERROR_EVENT = "Error";
				

	/// <summary>
	/// The session starts here, so each tracker that is created opens its own session, and the
	/// other methods rely on the constructor having run.
	/// </summary>
	public AnalyticsTracker() {
		_nerdFlurry = new NerdFlurry();
		_nerdFlurry.StartSession(FLURRY_API_KEY, true);
		Debug.Log("Init flurry");
	}
	
	public void TrackerLogEvent(string eventId, bool timed) {
		_nerdFlurry.LogEvent(eventId, timed);
	}
	
	public void TrackerLogEvent(string eventId, Dictionary<string, string> parameters, bool timed = false) {
		_nerdFlurry.LogEvent(eventId, parameters, timed);
	}
	
	public void TrackerEndTimedEvent(string eventId) {
		_nerdFlurry.EndTimedEvent(eventId);
	}
	
	public void EndSession() {
		_nerdFlurry.EndSession();
		Debug.Log("end session");
	}
}
