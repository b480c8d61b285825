// Stand-in for the Firebase Unity SDK's analytics (Firebase.Analytics: FirebaseAnalytics, Parameter): prints each event.
using System.Linq;
using UnityEngine;

namespace Firebase
{
	namespace Analytics
	{
		public class Parameter
		{
			public readonly string Name;
			public readonly object Value;
			public Parameter(string parameterName, string parameterValue) { Name = parameterName; Value = parameterValue; }
			public Parameter(string parameterName, long parameterValue) { Name = parameterName; Value = parameterValue; }
		}

		public static class FirebaseAnalytics
		{
			public static void LogEvent(string name, params Parameter[] parameters)
			{
				System.Console.WriteLine("[Firebase] " + name + " " + string.Join(", ", parameters.Select(p => p.Name + "=" + p.Value)));
			}
		}
	}
}
