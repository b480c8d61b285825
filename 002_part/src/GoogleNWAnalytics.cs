using UnityEngine;

public class GoogleNWAnalytics {

	public string trackingCode;

	public void logPageView(string page)
	{
		Debug.Log("GoogleAnalytics [" + trackingCode + "] page view: " + page);
	}

	public void logEvent(string category, string action, string label)
	{
		Debug.Log("GoogleAnalytics [" + trackingCode + "] event: " + category + " / " + action + " / " + label);
	}
}
