/*
 * Shows and hides an achievements panel by moving it between a fixed on-screen position and
 * CONTROLLER.HIDEPOS. FamePage or ShamePage loads a prefab from Resources under the panel and sets
 * the title and unlocked count. Closing destroys that copy and returns to the screen named in
 * pageFrom. After a short delay it shows an interstitial ad, but only if the fame page was open.
 * The back key reaches closeFunction only while the panel is shown.
 */
using UnityEngine;

public class GUIAchievements : MonoBehaviour 
{
	
	public static GUIAchievements	instance ;
	
	private AdIntegrate AdIntegrateScript ;
		
	public	UIButton	CloseBtn ;
	
	public string pageFrom	=	string.Empty ;
	
	public bool BackKeyEnable = false ;
	
	public SpriteText pageName ;
	public SpriteText achievementCountText;
	
	private GameObject PrefabGO	;
	private GameObject tempGO ;
	private bool famePage	=	false ;
	
	protected void Start () 
	{
		instance	=	this ;
		
		transform.localPosition	=	CONTROLLER.HIDEPOS ;
		
		AdIntegrateScript = GameObject.Find("AdIntegrate").GetComponent<AdIntegrate>() ;
		
		pageFrom	=	string.Empty ;
		BackKeyEnable = false ;
		addEventListener();
	}
	private void addEventListener()
	{
		CloseBtn.SetValueChangedDelegate(closeFunction);
	}
		
	public void HideMe()
	{
		BackKeyEnable = false ;
		gameObject.transform.localPosition = CONTROLLER.HIDEPOS ;
		Resources.UnloadUnusedAssets();
		// Invoke delays showInterstitialAd by 0.2 seconds. That method reads famePage, which is
		// cleared only after the ad check.
		Invoke("showInterstitialAd",0.2f);
	}
	
	
	private void showInterstitialAd()
	{
		if( (AdIntegrateScript != null) && (famePage) )
		{
			AdIntegrateScript.showTheInterstitialAd();
		}
		famePage = false ;
	}
	
	public void ShowMe()
	{
		BackKeyEnable = true ;
		gameObject.transform.localPosition = new Vector3( 0 , -92f , 0 ) ;
		
		if( AdIntegrateScript != null )
		{
			AdIntegrateScript.showTheBannerAd() ;

		}
	}
	
	private void closeFunction( IUIObject Control )	
	{
		// pageFrom chooses which screen to restore. Any other value, including empty, just hides
		// the panel.
		if( pageFrom == "landingPage")
		{
			if( LandingPage.instance != null )
			{
				LandingPage.instance.showUI();	
			}
		}
		else if( pageFrom == "submenu" )
		{
			MainMenu.instance.ShowMe();
		}
		
		HideMe() ;	
		if( tempGO != null)
		{
			Destroy(tempGO);	
			Resources.UnloadUnusedAssets();
		}
		
		pageFrom = string.Empty ;
		pageName.Text = string.Empty;
	}

	public void ShamePage()
	{
		pageName.Text = "HALL OF SHAME";
		achievementCountText.Text = "" + AchievementList.shameCount + " / 25 unlocked";
		// Each call creates a new prefab copy in tempGO. Only the copy held there is destroyed on
		// close.
		PrefabGO = Resources.Load("Achievement/Shame", typeof(GameObject)) as GameObject;
		tempGO = (GameObject)Instantiate(PrefabGO) ;
		tempGO.name = "Shame";
		tempGO.transform.parent = gameObject.transform ;
		
		// Moves the copy 40 units down and 1 unit back from the prefab's own local position, with
		// x fixed at -5.5.
		tempGO.transform.localPosition = new Vector3( -5.5f,tempGO.transform.localPosition.y-40f,tempGO.transform.localPosition.z+1f);
		famePage = false ;
	}
		
	public void FamePage()
	{
		pageName.Text = "HALL OF FAME";
		achievementCountText.Text = ""+AchievementList.fameCount + " / 76 unlocked";
		
		PrefabGO = Resources.Load("Achievement/Fame", typeof(GameObject)) as GameObject;
		tempGO = (GameObject)Instantiate(PrefabGO) ;
		tempGO.name = "Fame";
		tempGO.transform.parent = gameObject.transform ;
		tempGO.transform.localPosition = new Vector3( -5.5f , tempGO.transform.localPosition.y-40f , tempGO.transform.localPosition.z + 1f);
		
		famePage = true ;
	}
	
	public void	BackKeySelected()
	{
		if(BackKeyEnable)
		{
			closeFunction(CloseBtn);
		}
	}
	
}
