/*
 * Lazily created singleton that wraps the GoogleAnalyticsV3 component on the Main object. The
 * first GetInstance call builds it and starts a session. Every later screen or event goes through
 * that same component, with ApplicationName prefixed to the screen name or event category. The
 * SendEvent overloads differ only in whether a label and a value are attached.
 */
using UnityEngine;

public class Analytics 
{
	protected static Analytics instance = null;
	private readonly GoogleAnalyticsV3 googleAnalytics;
	private string ApplicationName = "Pirate Life";
	
	private Analytics()
	{
		googleAnalytics = GameObject.Find ("Main").GetComponent<GoogleAnalyticsV3> ();
		Begin ();
	}
	
	public static Analytics GetInstance()
	{
		if(instance == null)
		{
			instance = new Analytics();
		}
		return instance;
	}
	
	public void Begin()
	{
		googleAnalytics.StartSession();
	}
	
	public void Stop()
	{
		googleAnalytics.StopSession();
	}
	
	public void SendScreen(string screen)
	{
		googleAnalytics.LogScreen(ApplicationName + ": " + screen);
	}
	
	public void SendEvent(string category, string action, string label, int value)
	{
		// Example: category "Scene" is sent as ApplicationName followed by ": Scene"; only the
		// local parameter is reassigned, so the caller's string is unchanged.
		category = ApplicationName + ": " + category;
		googleAnalytics.LogEvent(new EventHitBuilder()
		                         .SetEventCategory(category)
		                         .SetEventAction(action)
		                         .SetEventLabel(label)
		                         .SetEventValue(value));
	}
	
	public void SendEvent(string category, string action, int value)
	{
		category = ApplicationName + ": " + category;
		googleAnalytics.LogEvent(new EventHitBuilder()
		                         .SetEventCategory(category)
		                         .SetEventAction(action)
		                         .SetEventValue(value));
	}
	
	public void SendEvent(string category, string action, string label)
	{
		category = ApplicationName + ": " + category;
		googleAnalytics.LogEvent(new EventHitBuilder()
		                         .SetEventCategory(category)
		                         .SetEventAction(action)
		                         .SetEventLabel(label));
	}
	
	public void SendEvent(string category, string action)
	{
		category = ApplicationName + ": " + category;
		googleAnalytics.LogEvent(new EventHitBuilder()
		                         .SetEventCategory(category)
		                         .SetEventAction(action));
	}
}
