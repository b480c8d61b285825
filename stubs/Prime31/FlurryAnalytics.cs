// Stand-in for Prime31's Flurry Analytics plug-in: prints the calls.
using UnityEngine;

namespace Prime31
{
	public class FlurryAnalytics
	{
		public static void startSession(string apiKey) { Debug.Log("[Flurry] startSession"); }
		public static void logEvent(string eventName) { Debug.Log("[Flurry] " + eventName); }
		public static void onPageView() { Debug.Log("[Flurry] pageView"); }
	}
}
