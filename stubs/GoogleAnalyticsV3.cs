// Stand-in for the Google Analytics plug-in: events go to the log instead of being sent.
using UnityEngine;

public class GoogleAnalyticsV3 : MonoBehaviour
{
	public void LogEvent (string eventCategory, string eventAction, string eventLabel, long value)
	{
		Debug.Log ("Analytics event: " + eventCategory + " / " + eventAction + " / " + eventLabel + " / " + value);
	}
}
