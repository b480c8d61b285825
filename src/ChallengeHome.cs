/*
 * Runs the challenge-mode home screen. Awake caches the statistics, challenge-screen and
 * server-integration components from fixed scene paths, then starts the screen hidden. Showing and
 * hiding move the object between CONTROLLER.SHOWPOS and CONTROLLER.HIDEPOS and flip BackKeyEnable
 * and CONTROLLER.ChallengeRecursion together. Once addEventListener wires the buttons, each
 * handler hides this screen and opens another: the main menu, the challenge screen in mode 1, 2 or
 * 3, or statistics.
 */
using UnityEngine;

public class ChallengeHome : MonoBehaviour {
	
	public UIButton BackBtn;
	public UIButton NewGameBtn;
	public UIButton YourTurnBtn;
	public UIButton TheirTurnBtn;
	public UIButton LeaderBoardBtn;
	public UIStateToggleBtn Popup;
	public SpriteText PopupCountText;
	public SpriteText WelcomeText;
	public GameObject YourPic;

	public bool BackKeyEnable;

	private ChallengeStatistics ChallengeStatisticsScript;
	private ChallengeScreenScript ChallengeScreenClass;
	private GoogleAnalyticsBinder googleAnalyticsBinderScript;
	private PHPChallengeIntegrator PHPChallengeIntegratorScript;

	private Renderer popupCountRenderer;
	private Renderer popupRenderer;
	private Renderer YourPicRenderer;
	
	protected void Awake() 
	{	
		// These are fixed scene paths, so if an object is absent, GetComponent is called on null
		// and Awake throws.
		ChallengeStatisticsScript = GameObject.Find ("GUIContainer/28_Statistics").GetComponent<ChallengeStatistics>();
		ChallengeScreenClass = GameObject.Find ("GUIContainer/24_ChallengeScreen").GetComponent<ChallengeScreenScript>();
		PHPChallengeIntegratorScript = GameObject.Find ("PHPChallengeIntegrator").GetComponent<PHPChallengeIntegrator>();
		
		// Outside the editor only, so in the editor this field stays null and
		// LeaderBoardBtnClicked skips posting the event.
		if (!Application.isEditor)
		{
			googleAnalyticsBinderScript = GameObject.Find ("GoogleAnalytics").GetComponent<GoogleAnalyticsBinder>();
		}
		
		popupCountRenderer = PopupCountText.gameObject.GetComponent<Renderer>();
		popupRenderer = Popup.gameObject.GetComponent<Renderer>();
		YourPicRenderer = YourPic.gameObject.GetComponent<Renderer>();

		// The screen stays off-screen until something calls ShowMe.
		HideMe ();
	}

	/// <summary>
	/// Awake does not wire the buttons, so they stay inert until this is called.
	/// </summary>
	public void addEventListener() 
	{
		BackBtn.SetValueChangedDelegate(BackPage);
		NewGameBtn.SetValueChangedDelegate(NewGameBtnClicked);
		YourTurnBtn.SetValueChangedDelegate(YourTurnBtnClicked);
		TheirTurnBtn.SetValueChangedDelegate(TheirTurnBtnClicked);
		LeaderBoardBtn.SetValueChangedDelegate(LeaderBoardBtnClicked);
	}

	public void BackPage(IUIObject Control) 
	{
		HideMe();
		MainMenu.instance.ShowMe();
		return;
	}

	public void NewGameBtnClicked( IUIObject Control ) 
	{
		string isStringPresent = string.Empty;
		isStringPresent = AutoSave.ReadFile();
		
		// Null or empty save data means no saved game, so the challenge screen opens in mode 3.
		// Any saved content asks the player about the saved game first.
		if( isStringPresent == string.Empty ||
		   isStringPresent == null )
		{
			HideMe();
			ChallengeScreenClass.ResetSizeandPosition();
			ChallengeScreenClass.SetSizeandPosition( 3 );
			ChallengeScreenClass.ShowMe();
		}
		else
		{
			ShowSaveGamePopup();
		}
	}
	public void YourTurnBtnClicked( IUIObject Control ) 
	{
		HideMe();
		ChallengeScreenClass.ResetSizeandPosition();
		ChallengeScreenClass.SetSizeandPosition( 1 );
		ChallengeScreenClass.ShowMe();
		// Stops the main menu's user-detail fetching, then starts a "refresh" fetch. The coroutine
		// runs on this component, not on the integrator.
		MainMenu.instance.stopGettingUserDetails();
		StartCoroutine(PHPChallengeIntegratorScript.UserDetails("refresh"));
	}
	public void TheirTurnBtnClicked( IUIObject Control ) 
	{
		HideMe();
		ChallengeScreenClass.ResetSizeandPosition();
		ChallengeScreenClass.SetSizeandPosition( 2 );
		ChallengeScreenClass.ShowMe();
	}
	
	public void LeaderBoardBtnClicked( IUIObject Control ) 
	{
		if( googleAnalyticsBinderScript != null )
		{
			googleAnalyticsBinderScript.PostEvent("Ch_Leaderboard_view");
		}
		HideMe();

		ChallengeStatisticsScript.ShowMe ();
	}
	
	public void ShowMe() 
	{
		CONTROLLER.PrefabCallingType = 0;
		CONTROLLER.isTimedOutDuringLogin = false;
		
		CONTROLLER.ChallengeRecursion = true;
		// The picture is updated only when a profile texture exists; otherwise the previous
		// material texture stays.
		if( CONTROLLER.MyProfileImage != null )
		{
			LoadUserImg ();
		}

		ChallengePopup ();
		
		WelcomeText.Text = "Welcome, " + CONTROLLER.ChallengeLoginData.UserName;
		
		this.gameObject.transform.localPosition = CONTROLLER.SHOWPOS;
		BackKeyEnable = true;
		
		Debug.Log ("Function Called::");
	}

	public void ChallengePopup()
	{
		// The badge shows only with a user id and a non-empty your-turn list. For example, three
		// entries display "3".
		if (CONTROLLER.ChallengeMyUid == null) {
			popupCountRenderer.enabled = false;
			popupRenderer.enabled = false;		
		}
		else
			if (CONTROLLER.ChallengeYourTurnList.Length > 0 && CONTROLLER.ChallengeMyUid != null) {
			popupCountRenderer.enabled = true;
			PopupCountText.Text = "" + CONTROLLER.ChallengeYourTurnList.Length;
			popupRenderer.enabled = true;
		} else {
			popupCountRenderer.enabled = false;
			popupRenderer.enabled = false;
		}
	}	
	
	public void LoadUserImg() 
	{	
		YourPicRenderer.material.mainTexture = CONTROLLER.MyProfileImage;
	}

	public void ShowSaveGamePopup()
	{
		GameObject gameQuitConfirmPopup = Resources.Load("Prefabs/GameQuitConfirm") as GameObject;
		
		GameObject dynamicPopupGameObject = Instantiate(gameQuitConfirmPopup) as GameObject;
		
		// Need to Change the GameObject name here
		dynamicPopupGameObject.name = "SaveGamePopup";
		
		//Set co-ordinate of Game Object
		dynamicPopupGameObject.transform.localPosition = new Vector3(0.0f, 0.0f, 1.0f);

		// Tags the popup with its caller. When no QuitConfirm instance exists, the tag is skipped.
		if( QuitConfirm.instance != null )
		{
			QuitConfirm.instance.calledFrom = "ChallengeHome";
		}
	}
	
	public void HideMe() 
	{
		BackKeyEnable = false;
		CONTROLLER.ChallengeRecursion = false;
		this.gameObject.transform.localPosition = CONTROLLER.HIDEPOS;
	}
	
	/// <summary>
	/// The hardware back key behaves exactly like pressing BackBtn.
	/// </summary>
	public void BackKeySelected() 
	{
		BackPage( BackBtn );
	}
}
