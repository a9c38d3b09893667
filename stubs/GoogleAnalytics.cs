// Stand-in for the Google Analytics plugin: prints what would be sent.
using UnityEngine;

public class GoogleAnalytics
{
	public static GoogleAnalytics Instance = new GoogleAnalytics();

	public void LogEvent(string category, string action, string label, long value)
	{
		Debug.Log("Analytics: event " + category + " " + action + " '" + label + "' " + value);
	}

	public void LogScreen(string name)
	{
		Debug.Log("Analytics: screen " + name);
	}
}
