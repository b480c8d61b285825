// Stand-in for Prime31's Flurry Analytics plug-in: prints the calls.
using UnityEngine;

namespace Prime31
{
	public class FlurryAnalytics
	{
		public static void startSession(string apiKey) { System.Console.WriteLine("[Flurry] startSession"); }
		public static void logEvent(string eventName) { System.Console.WriteLine("[Flurry] " + eventName); }
		public static void onPageView() { System.Console.WriteLine("[Flurry] pageView"); }
	}
}
