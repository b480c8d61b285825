/*
 * Runs the power-up store: it shows the points balance, opens a purchase popup when a batting or
 * bowling icon is clicked, and offers rewarded-video ads for a random power-up or coins. Awake
 * caches the ad, sound and prefs objects, plus the scoreboard and preview screen in the Ground
 * scene, which GoToPreviousPage needs later. Batting and bowling icons share one index space in
 * CONTROLLER.SelectedPowerup, batting first. RandomPowerup picks a power-up, saves it to prefs as
 * a one-slot flag list, and returns the key that EnablePopupIcon turns into an icon name. Every
 * route out goes through HideMe.
 */
using UnityEngine;

public class PowerUpPage : MonoBehaviour {
	
	/// <summary>
	/// Looked up by name in Awake, replacing any value set in the inspector.
	/// </summary>
	public AdIntegrate AdIntegrateScript;
	
	public static PowerUpPage instance;
	private LoadPlayerPrefs loadPlayerPrefsScript;
	private ButtonSource ButtonSoundScript;
	public bool BackKeyEnable;
	
	public UIButton PurchasePointsBtn;
	public UIButton BackBtn;
	
	public SpriteText PointsTxt;
	public UIButton[] BattingPowerUpIcons;
	public UIButton[] BowlingPowerUpIcons;
	
	public UIButton RandomPowerUp;
	public UIButton EarnCoins;
	
	public UIButton RandomPowerUp_Inactive;
	public UIButton EarnCoins_Inactive;
	
	
	private string[] battingPowerUpDescArray = { "Fire the ball out of the grounds.", "The Zombies are no match for your shots!", "When everything goes good for you.",
			"Boost up your Confidence. Note: Veteran's call will be activated only if you turn on Batsman-Confidence in settings." };

	private string[] bowlingPowerUpDescArray = { "A super hero Fielding.", "Spin out a Tornado.", "Thats a freezer.", "He cant stand tall when you bowl.",
			"Set the ball on fire." };
	
	/// <summary>
	/// Display name of the last RandomPowerup pick.
	/// </summary>
	private string powername;
	private Scoreboard scoreboardScript;
	private PreviewScreen previewScreenScript;
	
	
	public void Awake () {
		
		AdIntegrateScript = GameObject.Find("AdIntegrate").GetComponent<AdIntegrate>();
		instance=this;
		ButtonSoundScript = GameObject.Find("ButtonSource").GetComponent<ButtonSource>();
		loadPlayerPrefsScript = GameObject.Find("LoadPlayerPrefs").GetComponent<LoadPlayerPrefs>();
		
		// The scoreboard and preview screen are looked up only in the Ground scene, where
		// GoToPreviousPage uses them; elsewhere they stay null.
		if(ManageScene.activeSceneName()=="Ground")
		{
			scoreboardScript = GameObject.Find("GUIContainer/03_Scoreboard").GetComponent<Scoreboard>();
			previewScreenScript = GameObject.Find("GUIContainer/04_PreviewScreen").GetComponent<PreviewScreen>();
		}
		
		// The points pass through ValidatePoints and are wrapped in inline yellow then white color
		// values, so only the number stands out.
		string validatedPoints = loadPlayerPrefsScript.ValidatePoints(string.Empty+CONTROLLER.PowerUpPoints);
		PointsTxt.Text="You have "+new Color(1.0f,1.0f,0.0f)+validatedPoints+new Color(1.0f,1.0f,1.0f)+" points.";
		Debug.Log("PointsTxt.Text "+PointsTxt.Text);
		
		// For these store values the purchase-points button is moved to z -10, keeping its x and
		// y.
		if(CONTROLLER.STORE=="samsung" || CONTROLLER.STORE=="chrome" || CONTROLLER.STORE=="intel")
		{
			PurchasePointsBtn.gameObject.transform.localPosition=new Vector3(PurchasePointsBtn.gameObject.transform.localPosition.x,PurchasePointsBtn.gameObject.transform.localPosition.y,-10.0f);
		}
		
	}
	/// <summary>
	/// BackKeyEnable turns true only after listeners are attached, so the back key does nothing
	/// before Start.
	/// </summary>
	protected void Start () {
		AddEventListener();
		BackKeyEnable=true;
	}
	
	
	
	public void HideMe()
	{
		BackKeyEnable =false;
		Destroy(gameObject);
		Resources.UnloadUnusedAssets();
	}
	
	public void AddEventListener()
	{
		for(int i=0;i<BattingPowerUpIcons.Length;i++)
		{
			// Data stores the icon's position; the selection handlers read it back to build
			// CONTROLLER.SelectedPowerup.
			BattingPowerUpIcons[i].Data=i;
			BattingPowerUpIcons[i].SetValueChangedDelegate(BattingPowerUpSelected);	
			if(ButtonSoundScript!=null)
				BattingPowerUpIcons[i].soundOnClick = ButtonSoundScript.audioSource;
		}
		for (int i = 0; i < BowlingPowerUpIcons.Length; i++)
		{
			BowlingPowerUpIcons[i].Data = i;
			BowlingPowerUpIcons[i].SetValueChangedDelegate(BowlingPowerUpSelected);
			if (ButtonSoundScript != null)
				BowlingPowerUpIcons[i].soundOnClick = ButtonSoundScript.audioSource;
		}
		
		
		PurchasePointsBtn.SetValueChangedDelegate(InAppPurchase);	
		BackBtn.SetValueChangedDelegate(GoToPreviousPage);
		
		RandomPowerUp.SetValueChangedDelegate(GetPowerup);	
		EarnCoins.SetValueChangedDelegate(RewardedVideo);	
		
		// The inactive variants only ask for an ad to load; they never show one.
		RandomPowerUp_Inactive.SetValueChangedDelegate(RequestReward);
		EarnCoins_Inactive.SetValueChangedDelegate(RequestReward);
		
		if(ButtonSoundScript!=null)
		{
			PurchasePointsBtn.soundOnClick = ButtonSoundScript.audioSource;
			BackBtn.soundOnClick = ButtonSoundScript.audioSource;
		}
	}
	
	/// <summary>
	/// Requests a rewarded video only when none is loaded, so repeated taps don't re-request an ad
	/// that is already ready.
	/// </summary>
	public void RequestReward(IUIObject Control)
	{
		UIButton item = Control as UIButton;
		if(item!=null)
		{
			if(!AdIntegrateScript.hasRewardedVideoAdLoaded())
			{
				AdIntegrateScript.requestTheRewardedVideoAd();
			}
		}
	}
	
	
	/// <summary>
	/// Marks the reward as PowerUp before showing the ad; if no ad is loaded it requests one
	/// instead, and nothing is shown on this tap.
	/// </summary>
	public void GetPowerup(IUIObject Control)
	{
		UIButton item = Control as UIButton;
		if(item!=null)
		{
			Debug.Log("Powerup"+CONTROLLER.SelectedPowerup+" name "+item.name);
			Debug.Log("Rewarded video "+CONTROLLER.RewardedType);
			CONTROLLER.RewardedType = "PowerUp";
			if(AdIntegrateScript.hasRewardedVideoAdLoaded())
			{
				AdIntegrateScript.showTheRewardedVideoAd();
			}else{
				AdIntegrateScript.requestTheRewardedVideoAd();
			}
		}
	}
	
	
	/// <summary>
	/// Same flow as GetPowerup, with RewardedType set to Coins.
	/// </summary>
	public void RewardedVideo(IUIObject Control)
	{
		UIButton item = Control as UIButton;
		if(item!=null)
		{
			Debug.Log("Button"+item.name);
			Debug.Log("Rewarded video "+CONTROLLER.RewardedType);
			CONTROLLER.RewardedType = "Coins";
			if(AdIntegrateScript.hasRewardedVideoAdLoaded())
			{
				AdIntegrateScript.showTheRewardedVideoAd();
			}else{
				AdIntegrateScript.requestTheRewardedVideoAd();
			}
		}
	}
	
	
	
	/// <summary>
	/// Maps a power-up key to its display name, e.g. "GooglyBall" to "Twister Ball"; an unknown key
	/// returns a single space.
	/// </summary>
	public string RenamePowerup(string power)
	{
		string power_str = " ";
		if(power=="AstroBat"){
			power_str = "Astro Bat";
		}else if(power=="Zombielders"){
			power_str = "Zombielders";
		}else if(power=="JokersCall"){
			power_str = "Joker's Call";
		}else if(power=="VeteransCall"){
			power_str = "Veteran's Call";
		}
		else if(power=="FireBall"){
			power_str = "Fire Ball";
		}else if(power=="GooglyBall"){
			power_str = "Twister Ball";
		}else if(power=="PsychOut"){
			power_str = "Psych Out";
		}else if(power=="Ballophobia"){
			power_str = "Ball-O-Phobia";
		}else if(power=="Super11"){
			power_str = "Super 11";
		}
		return power_str;
	}
	
	public string	RandomPowerup()
		
	{
		string power_str = string.Empty;
		// Random.Range with ints excludes the upper bound, so the pick is 0 to 8: 0-3 give batting
		// keys, 4-8 give bowling keys.
		CONTROLLER.SelectedPowerup = Random.Range(0,9);
		if(CONTROLLER.SelectedPowerup==0)
		{
			powername ="Astro Bat";
			power_str = "AstroBat";
		}else if(CONTROLLER.SelectedPowerup==1)
		{
			powername ="Zombielders";
			power_str = "Zombielders";
		}else if(CONTROLLER.SelectedPowerup==2)
		{
			powername ="Joker's Call";
			power_str = "JokersCall";
		}else if(CONTROLLER.SelectedPowerup==3)
		{
			powername ="Veteran's Call";
			power_str = "VeteransCall";
		}
		
		else if(CONTROLLER.SelectedPowerup==4)
		{
			powername ="Fire Ball";
			power_str = "FireBall";
		}else if(CONTROLLER.SelectedPowerup==5)
		{
			powername ="Tornado Ball";
			power_str = "GooglyBall";
		}else if(CONTROLLER.SelectedPowerup==6)
		{
			powername ="Psych Out";
			power_str = "PsychOut";
		}else if(CONTROLLER.SelectedPowerup==7)
		{
			powername ="Ball-O-Phobia";
			power_str = "Ballophobia";
		}else if(CONTROLLER.SelectedPowerup==8)
		{
			powername ="Super 11";
			power_str ="Super11";
		}

		// Five slots with only the picked one set to 1; batting picks use their index directly as
		// the slot.
		int[] validItemsArray = new int[5];
		if(CONTROLLER.SelectedPowerup<CONTROLLER.TotalBattingPowerUps)
		{
			validItemsArray[CONTROLLER.SelectedPowerup]=1;
			
			SavePlayerPrefs.SetBattingPowerUpList(validItemsArray);
			
		}else{
			// Bowling picks map 4 to slot 4 and 8 to slot 0, and the rest subtract
			// TotalBattingPowerUps; if that total is 4, a roll of 6 (PsychOut) sets slot 2.
			validItemsArray[CONTROLLER.SelectedPowerup==4 ? 4 : CONTROLLER.SelectedPowerup==8 ? 0 : CONTROLLER.SelectedPowerup-CONTROLLER.TotalBattingPowerUps]=1;
			SavePlayerPrefs.SetBowlingPowerUpList(validItemsArray);
		}
		
		
		
		return power_str;
	}
	
	
	public void BattingPowerUpSelected(IUIObject Control) {
		
		UIButton item = Control as UIButton;
		if(item!=null)
		{
			// Batting icons use their Data as the index directly, e.g. icon 1 gives 1.
			CONTROLLER.SelectedPowerup = int.Parse(string.Empty+item.Data);
			PurchasePopup();
		}			
	}
	
	public void BowlingPowerUpSelected(IUIObject Control)
    {
        UIButton item = Control as UIButton;
        if (item != null)
        {

            // Bowling indexes follow the batting ones: with four batting icons, bowling icon 2
            // gives SelectedPowerup 6.
            CONTROLLER.SelectedPowerup = BattingPowerUpIcons.Length + int.Parse(string.Empty + item.Data);
            PurchasePopup();
        }

    }
	
	
	
	/// <summary>
	/// Flags CONTROLLER.unsyncPowerup, logs a store event when the analytics binder exists, and
	/// opens the popup at SHOWPOS with z forced to 0.5; this page is not destroyed.
	/// </summary>
	private void PurchasePopup()
	{
		CONTROLLER.unsyncPowerup = true;
		if(GoogleAnalyticsBinder.instance!=null)
		{
			GoogleAnalyticsBinder.instance.PostEvent("Power-Up_Store");
		}
		
		GameObject LoadObj = Resources.Load("Prefabs/PowerupPopup") as GameObject;
		GameObject MenuObj = Instantiate(LoadObj) as GameObject;
		MenuObj.name="PowerupPopup";
		MenuObj.transform.localPosition=CONTROLLER.SHOWPOS;
		MenuObj.transform.localPosition=new Vector3(MenuObj.transform.localPosition.x,MenuObj.transform.localPosition.y,0.5f);
	}
	
	
	public void GoToPreviousPage(IUIObject Control)
	{
		// The page is destroyed first, but Destroy waits until the end of the frame, so the
		// branches below still run.
		HideMe();
		if(ManageScene.activeSceneName()=="MainMenu")
		{
			// From the main menu the inventory page is rebuilt at a fixed position, 32 units down.
			GameObject LoadObj = Resources.Load("Prefabs/InventoryPage") as GameObject;
			GameObject MenuObj = Instantiate(LoadObj) as GameObject;
			MenuObj.name="InventoryPage";
		    MenuObj.transform.localPosition=new Vector3(0.0f,  -32.0f, 1.0f);
		}
		else if(ManageScene.activeSceneName()=="Ground")
		{
			
			// While time runs, the in-match power-up page is reopened; when time is paused, the
			// scoreboard and its power-ups are unhidden instead.
			if(Time.timeScale>0)
			{
				GameObject LoadObj = Resources.Load("Prefabs/19_ShowPowerUpPage") as GameObject;
				GameObject MenuObj = Instantiate(LoadObj) as GameObject;
				MenuObj.name = "ShowPowerUpPage";
			    MenuObj.transform.localPosition=CONTROLLER.SHOWPOS;
			}else{
				scoreboardScript.Hide(false);
				scoreboardScript.HidePowerUps(false);
			}
			// In both Ground cases the preview screen's chosen power is cleared and its power
			// button shown again, using the objects found in Awake.
			previewScreenScript.PowerChoosed(string.Empty);
			previewScreenScript.HidePowerBtn(false);
		}
	}
	
	/// <summary>
	/// Closes this page and opens the purchase page at SHOWPOS.
	/// </summary>
	public void InAppPurchase(IUIObject Control)
	{
		Debug.Log("InAppPurchase");
		HideMe();
		GameObject LoadObj = Resources.Load("Prefabs/21_PurchasePage") as GameObject;
		GameObject MenuObj = Instantiate(LoadObj) as GameObject;
		MenuObj.name="PurchasePage";
	    MenuObj.transform.localPosition=CONTROLLER.SHOWPOS;
	}
	
	/// <summary>
	/// Opens the popup holder at SHOWPOS with z forced to 0.5, then rebuilds the points line from
	/// the current CONTROLLER.PowerUpPoints.
	/// </summary>
	public void ShowPopUp()
	{
		Debug.Log("ShowPopup");
		GameObject Obj = Resources.Load("Prefabs/22_PopupHolder") as GameObject;
		GameObject MenuObj = Instantiate(Obj) as GameObject;
		MenuObj.name="PopupHolder";
		MenuObj.transform.localPosition=CONTROLLER.SHOWPOS;
		MenuObj.transform.localPosition=new Vector3(MenuObj.transform.localPosition.x,MenuObj.transform.localPosition.y,0.5f);
		
		string validatedPoints = loadPlayerPrefsScript.ValidatePoints(string.Empty+CONTROLLER.PowerUpPoints);
		PointsTxt.Text="You have "+new Color(1.0f,1.0f,0.0f)+validatedPoints+new Color(1.0f,1.0f,1.0f)+" points.";
	}
	
	/// <summary>
	/// Needs the PopupHolder made by ShowPopUp to exist. It activates the child named key plus
	/// "_Icon", e.g. "FireBall" gives "FireBall_Icon", matching the keys RandomPowerup returns.
	/// </summary>
	public void EnablePopupIcon(string power)
	{
		GameObject poweruproot = GameObject.Find("PopupHolder/BG/PowerIcon");
		Debug.Log("EnablePopupIcon "+poweruproot.name+" power "+power);
		poweruproot.transform.Find(power+"_Icon").gameObject.SetActive(true);
	}
	
	/// <summary>
	/// Goes through GoToPreviousPage only while BackKeyEnable is true, which is between Start and
	/// HideMe.
	/// </summary>
	public void BackKeySelected()
	{
		if(BackKeyEnable==true)
		{
			GoToPreviousPage(null);
		}
	}
	
}
