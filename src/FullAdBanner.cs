/*
 * Shows a full-screen ad banner whose image is downloaded from a URL. It handles the banner's
 * close, download and buffer-close buttons, and sends ad impression and click events to analytics.
 * Call LoadFullAdBanner first: ShowMe displays the banner only after the image has loaded, and
 * otherwise goes straight to loading the ground scene. While the banner is shown, a
 * self-restarting coroutine keeps hiding the regular banner ad. HideMe stops that coroutine and
 * starts loading the ground scene.
 */
using UnityEngine;
using System.Collections;

public class FullAdBanner : MonoBehaviour 
{
	public static FullAdBanner instance;
	
	public 	UIButton closeBtn;
	public UIButton downloadBtn;
	public UIButton closeBufferBtn;
	public UIStateToggleBtn dontShowBtn;
	public GameObject imgGO;
	public  bool BackKeyEnable; 
	/// <summary>
	/// Set only after a successful download has been applied to imgGO. ShowMe checks it.
	/// </summary>
	bool imageLoaded;
	AdIntegrate AdIntegrateScript;
	GoogleAnalyticsBinder googleAnalyticsBinderScript;
	
	void Start () 
	{
		instance = this;
		AdIntegrateScript = GameObject.Find("AdIntegrate").GetComponent<AdIntegrate>();
		
		// Data tags each button so the shared handler can tell them apart: 0 is close, 1 is
		// download, 2 is buffer close.
		closeBtn.Data = 0;
		closeBtn.SetValueChangedDelegate(closeTheBanner);
		
		downloadBtn.Data = 1;
		downloadBtn.SetValueChangedDelegate(closeTheBanner);
		
		closeBufferBtn.Data = 2;
		closeBufferBtn.SetValueChangedDelegate(closeTheBanner);
		
		if(!Application.isEditor)
		{
			googleAnalyticsBinderScript = GameObject.Find("GoogleAnalytics").GetComponent<GoogleAnalyticsBinder>();
		}
	}
	
	/// <summary>
	/// Every button press ends in HideMe. Only the download button (Data 1) does extra work: it
	/// logs the click and opens the app URL, and does so only if that URL is set.
	/// </summary>
	void closeTheBanner(IUIObject Control)
	{
		UIButton curBtn = Control as UIButton;
		if (curBtn != null) 
		{
			if((int)curBtn.Data == 0)
			{
			}
			else if((int)curBtn.Data == 1)
			{
				if(CONTROLLER.fullAdAppURL != string.Empty)
				{
					if(GoogleAnalytics.instance != null)
						GoogleAnalytics.instance.LogEvent(CONTROLLER.fullAdBannerGATrackingID, "Click", "FullScreenBanner");
				
					if(googleAnalyticsBinderScript != null)
						googleAnalyticsBinderScript.PostEvent(CONTROLLER.fullAdBannerCName + "_FullScreenBanner_Clicked");
				
					Application.OpenURL(CONTROLLER.fullAdAppURL);
				}
			}
			else if((int)curBtn.Data == 2)
			{
			}
			
			HideMe();
		}
	}
	
	public IEnumerator LoadFullAdBanner()
	{
		// The 4x4 texture is only a placeholder. LoadImageIntoTexture resizes it to the size of
		// the downloaded image.
		Texture2D ProfilePic2D = new Texture2D(4, 4, TextureFormat.ARGB32, false);	
		// With an empty URL nothing is fetched, imageLoaded stays false, and ShowMe will skip the
		// banner.
		if(CONTROLLER.fullAdBannerURL != string.Empty)
		{
			WWW www = new WWW(CONTROLLER.fullAdBannerURL);
			yield return (www);
			
			if(www.isDone)
			{
				if(www.error == null || www.error == string.Empty)
				{
					www.LoadImageIntoTexture(ProfilePic2D); 
				
					if(imgGO != null)
					{	
						imageLoaded = true;
						imgGO.GetComponent<Renderer>().material.mainTexture = ((Texture)ProfilePic2D);	
					}
				}
			}
		}
	}
	
	
	/// <summary>
	/// Calls hideTheBannerAd once per second, then restarts itself under the same string name. The
	/// loop repeats until StopCoroutine("_hideAd") in HideMe ends it.
	/// </summary>
	IEnumerator _hideAd()
	{
		yield return new WaitForSeconds (1);
		if(AdIntegrateScript != null)
		{
			AdIntegrateScript.hideTheBannerAd();
		}
		StartCoroutine("_hideAd");
	}
	
	public void ShowMe()
	{
		if(imageLoaded)
		{
			// Started by string name because StopCoroutine("_hideAd") can only stop coroutines
			// that were started by name.
			StartCoroutine("_hideAd");
			gameObject.transform.localPosition = new Vector3(CONTROLLER.SHOWPOS.x,CONTROLLER.SHOWPOS.y,0.4f);
			BackKeyEnable = true;
			if(GoogleAnalytics.instance != null)
				GoogleAnalytics.instance.LogEvent(CONTROLLER.fullAdBannerGATrackingID, "Impression", "FullScreenBanner");
			
			if(googleAnalyticsBinderScript != null)
				googleAnalyticsBinderScript.PostEvent(CONTROLLER.fullAdBannerCName + "_FullScreenBanner_Impression");
		}
		else
		{
			StartCoroutine(SquadPage.instance.LoadGroundScene());
		}
	}
	
	public void HideMe()
	{
		StopCoroutine("_hideAd");
		// Hiding the banner always moves on to the ground scene, so closing or downloading leads
		// into the match.
		StartCoroutine(SquadPage.instance.LoadGroundScene());
		gameObject.transform.localPosition = CONTROLLER.HIDEPOS;
		BackKeyEnable = false;
	}
	
}
