using UnityEngine;

public class GoogleNWAnalytics {

	public string trackingCode;

	public void logPageView(string page)
	{
		System.Console.WriteLine("GoogleAnalytics [" + trackingCode + "] page view: " + page);
	}

	public void logEvent(string category, string action, string label)
	{
		System.Console.WriteLine("GoogleAnalytics [" + trackingCode + "] event: " + category + " / " + action + " / " + label);
	}
}
