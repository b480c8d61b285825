/*
 * Shows one entry in the goodies list. Its index into Goodies.instance.GoodiesList comes from the
 * GameObject's name. Start picks the banner layout (AdType "0") or the install layout (AdType
 * "1"), pushes the other layout back to z -1000, and wires that layout's button to OpenPage. It
 * then starts downloading the entry's image. An impression is logged once per Start, and clicks
 * are logged before the app URL opens.
 */
using UnityEngine;
using System.Collections;

public class GoodieList : MonoBehaviour 
{
	public GameObject installType;
	public GameObject bannerType;
	public GameObject installTypeImg;
	public GameObject bannerImg;
	public 	UIButton bannerBtn;
	public UIButton downloadBtn;
	public SpriteText imgLoadingText;
	
	int goodieIndex;
	
	void Start()
	{
		// The object's name must be a plain integer, such as "3". int.Parse throws on any other
		// name.
		goodieIndex = int.Parse(gameObject.name);
		
		// Any AdType other than "0" or "1" leaves both layouts in place and wires neither button.
		if(Goodies.instance.GoodiesList[goodieIndex].AdType == "0")
		{
			installType.transform.localPosition = new Vector3 (installType.transform.localPosition.x, installType.transform.localPosition.y, -1000);
			StartCoroutine(LoadAdBanner(goodieIndex,bannerImg));
			bannerBtn.SetValueChangedDelegate(OpenPage);
		}
		else if(Goodies.instance.GoodiesList[goodieIndex].AdType == "1")
		{
			bannerType.transform.localPosition = new Vector3 (bannerType.transform.localPosition.x, bannerType.transform.localPosition.y, -1000);
			downloadBtn.SetValueChangedDelegate(OpenPage);
			StartCoroutine(LoadAdBanner(goodieIndex,installTypeImg));
		}
		
		if(GoogleAnalytics.instance != null)
			GoogleAnalytics.instance.LogEvent(Goodies.instance.GoodiesList[goodieIndex].GATrackingID, "Impression", "Goodies");
		
		if(Goodies.instance.googleAnalyticsBinderScript != null)
			Goodies.instance.googleAnalyticsBinderScript.PostEvent(Goodies.instance.GoodiesList[goodieIndex].CName + "_Goodies_Impression");
	}
	
	void OpenPage(IUIObject Control)
	{
		UIButton curBtn = Control as UIButton;
		if (curBtn != null) 
		{
			if(GoogleAnalytics.instance != null)
				GoogleAnalytics.instance.LogEvent(Goodies.instance.GoodiesList[goodieIndex].GATrackingID, "Click", "Goodies");
			
			if(Goodies.instance.googleAnalyticsBinderScript != null)
				Goodies.instance.googleAnalyticsBinderScript.PostEvent(Goodies.instance.GoodiesList[goodieIndex].CName + "_Goodies_Clicked");
			
			// OpenPage reads the entry at goodieIndex, not the pressed button, so both buttons
			// open the same URL.
			Application.OpenURL(Goodies.instance.GoodiesList[goodieIndex].AppUrl);
		}
	}
	
	IEnumerator LoadAdBanner(int index, GameObject _go)
	{
		Texture2D ProfilePic2D = new Texture2D(4, 4, TextureFormat.ARGB32, false);	
		if(Goodies.instance.GoodiesList[index].ImgUrl != string.Empty)
		{
			WWW www = new WWW(Goodies.instance.GoodiesList[index].ImgUrl);
			yield return (www);
			
			if(www.isDone)
			{
				if(www.error == null || www.error == string.Empty)
				{
					www.LoadImageIntoTexture(ProfilePic2D); 
				
					if(_go != null)
					{	
						// Clearing the loading text happens only on a successful download. After
						// an empty URL or an error, the loading text stays.
						imgLoadingText.Text = string.Empty;
						_go.GetComponent<Renderer>().material.mainTexture = ((Texture)ProfilePic2D);	
					}
				}
			}
		}
	}
}
