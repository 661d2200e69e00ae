// Stand-in for the Google Analytics V3 plugin: prints each hit with its fields; nothing is sent anywhere.
using UnityEngine;

public class GoogleAnalyticsV3 : MonoBehaviour {
	public void StartSession() { Engine.print("analytics session start"); }
	public void StopSession() { Engine.print("analytics session stop"); }
	public void LogScreen(string title) { Engine.print("analytics screen " + title); }
	public void LogEvent(EventHitBuilder builder) { Engine.print("analytics event " + builder); }
}

public class EventHitBuilder {
	string category, action, label, value;

	public EventHitBuilder SetEventCategory(string category) { this.category = category; return this; }
	public EventHitBuilder SetEventAction(string action) { this.action = action; return this; }
	public EventHitBuilder SetEventLabel(string label) { this.label = label; return this; }
	public EventHitBuilder SetEventValue(long value) { this.value = value.ToString(); return this; }

	public override string ToString() {
		return "category " + category + ", action " + action + (label == null ? "" : ", label " + label) + (value == null ? "" : ", value " + value);
	}
}
