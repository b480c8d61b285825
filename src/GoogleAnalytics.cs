using UnityEngine;

public class GoogleAnalytics : MonoBehaviour {

	public static GoogleAnalytics instance;

	void Awake()
	{
		instance = this;
	}

	void OnDestroy()
	{
		if(instance == this)
			instance = null;
	}

	public void LogEvent(string category, string action, string label)
	{
		System.Console.WriteLine("GoogleAnalytics event: " + category + " / " + action + " / " + label);
	}
}
