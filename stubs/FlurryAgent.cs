// Stand-in for the Flurry analytics service (outside code): events are printed.
using UnityEngine;

public class FlurryAgent {
	static FlurryAgent instance = new FlurryAgent();
	public static FlurryAgent Instance { get { return instance; } }

	public void logEvent (string eventName) { Debug.Log("Analytics: " + eventName); }
}
