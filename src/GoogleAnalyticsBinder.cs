/*
 * Starts analytics sessions and reports page views and events to Google Analytics and Flurry,
 * labelled by platform, store, free or paid build, and current scene. One persistent instance is
 * exposed through instance. In the editor, Start destroys the object before any tracking is set
 * up.
 */
using UnityEngine;
using Prime31;

public class GoogleAnalyticsBinder : MonoBehaviour {
	/// <summary>
	/// Set by each Awake, so it points at the most recently awakened binder.
	/// </summary>
	public static GoogleAnalyticsBinder instance;
	protected void Awake()
	{
		instance = this;
		GameObject.DontDestroyOnLoad (gameObject);
 	}
	
	protected void Start () {
		if(Application.isEditor)
		{
			GameObject.Destroy (gameObject);
			return;
		}
		
		// The facebook store sets only the GA tracking code. A Flurry session starts only for
		// android, kindle or samsung, and the free or paid build picks the key.
		if(CONTROLLER.STORE == "facebook")
		{
			GoogleNW.analytics.trackingCode = "YOUR_GA_TRACKING_ID";
		}
        if (CONTROLLER.isFreeVersion && CONTROLLER.STORE == "android")
		{
			FlurryAnalytics.startSession ("YOUR_FLURRY_KEY_ANDROID_FREE");
 		}
		else if(!CONTROLLER.isFreeVersion && CONTROLLER.STORE == "android" )
		{
			FlurryAnalytics.startSession ("YOUR_FLURRY_KEY_ANDROID_PAID");
		}
		else if(CONTROLLER.isFreeVersion && CONTROLLER.STORE == "kindle")
		{
			FlurryAnalytics.startSession ("YOUR_FLURRY_KEY_KINDLE_FREE");
		}
		else if(!CONTROLLER.isFreeVersion && CONTROLLER.STORE == "kindle")
		{
			FlurryAnalytics.startSession ("YOUR_FLURRY_KEY_KINDLE_PAID");
		}
		else if(!CONTROLLER.isFreeVersion && CONTROLLER.STORE == "samsung")
		{
			FlurryAnalytics.startSession ("YOUR_FLURRY_KEY_SAMSUNG_PAID");
		}
		else if(CONTROLLER.isFreeVersion && CONTROLLER.STORE == "samsung")
		{
			FlurryAnalytics.startSession ("YOUR_FLURRY_KEY_SAMSUNG_FREE");
		}
	}
	
	public void PostPage()
	{
		string OS = CONTROLLER.STORE;
		if(OS == "android")
		{
			OS = "googlePlay";
 		}
		// With TargetPlatform "android", STORE "android" and a free build in MainMenu, the path is
		// "/android/googlePlay/Free/Menu/". A scene other than the three below adds no scene part
		// and leaves the Flurry name empty.
		string page = "/"+CONTROLLER.TargetPlatform+"/"+OS+"/";
		if(CONTROLLER.isFreeVersion)
		{
			page +="Free/";
		}
		else
		{
			page +="Paid/";
		}
		string flurryPage = string.Empty;
 		if(ManageScene.activeSceneName() == "Preloader")
		{
			page +="GameLaunch/";
			flurryPage = "GameLaunch/";
		}
		else if(ManageScene.activeSceneName() == "MainMenu")
 		{
			page +="Menu/";
			flurryPage = "Menu/";
		}
		else if(ManageScene.activeSceneName() == "Ground")
 		{
			page +="Game/";
			flurryPage = "Game/";
		}
		
		GoogleNW.analytics.logPageView (page);
 		
		FlurryAnalytics.logEvent (flurryPage);
		FlurryAnalytics.onPageView ();
	}
	
	public void PostEvent (string events)
	{
		string OS = CONTROLLER.STORE;
		if(OS == "android")
		{
			OS = "googlePlay";
 		}
		string page = "/"+CONTROLLER.TargetPlatform+"/"+OS+"/";
		if(CONTROLLER.isFreeVersion)
		{
			page +="Free/";
		}
		else
		{
			page +="Paid/";
		}
		string flurryPage = string.Empty;
 		if(ManageScene.activeSceneName() == "Preloader")
		{
			page +="GameLaunch/";
			// In Preloader, Flurry events use "Preloader/" while the GA path and PostPage use
			// "GameLaunch/".
			flurryPage = "Preloader/";
		}
		else if(ManageScene.activeSceneName() == "MainMenu")
 		{
			page +="Menu/";
			flurryPage = "Menu/";
		}
		else if(ManageScene.activeSceneName() == "Ground")
 		{
			page +="Game/";
			flurryPage = "Game/";
		}
		
		// GA receives the built page path, the unmapped store prefixed with a slash (android, not
		// googlePlay), and the event text.
		GoogleNW.analytics.logEvent (page,"/"+CONTROLLER.STORE,events);
		
		FlurryAnalytics.logEvent (flurryPage+events);
	}
}
