/*
 * Drives the screen shown before a cricket challenge is sent or accepted, filling its texts from
 * static CONTROLLER state and choosing its layout from CONTROLLER.PrefabCallingType. With 0 the
 * player sends a new challenge that reports the batting team's score, with an optional comment.
 * With any other value the player sees the target of a received challenge and continues into the
 * Ground scene. Awake caches scene objects, and Start wires the buttons and then either parks the
 * screen (MainMenu) or fills it at once; in MainMenu, showMe fills and reveals it later.
 */
using UnityEngine;
using System.Collections;

// Handles the SendChallenge Screen
public class SendChallengeScript : MonoBehaviour 
{
	/// <summary>
	/// Set in Awake, so the most recently awakened instance overwrites any earlier one.
	/// </summary>
	public static SendChallengeScript 		instance;
	LoadPlayerPrefs    					loadPlayerPrefsScript;
	private ChallengeScreenScript 		ChallengeScreenClass;
	private	AdIntegrate 				AdIntegrateScript;
	private PHPChallengeIntegrator 		PHPChallengeIntegratorScript;
	private GoogleAnalyticsBinder		googleAnalyticsBinderScript;

	// UI Components
	public UIButton 					BackBtn;
	public UIButton 					ContinueBtn;
	public UIButton 					CancelBtn;
	public UIButton 					SendBtn;
	public SpriteText 					SendChallengeText;
	public SpriteText 					SendChallengeMode;
	public SpriteText 					ConfirmSendChallengeText;
	public SpriteText 					YourTeamText;
	public SpriteText 					OpponentTeamText;
	public SpriteText 					Vs;
	public SpriteText 					AddCommentLabel;
	public UITextField 					AddCommentBox;
	public UIButton	 					BuddyBtn;
	public SpriteText 					BuddyTxt;
	
	// Facebook Sprites
	public SpriteText 					ChosenOpponent;
	public GameObject 					ChosenOpponentpic;
	/// <summary>
	/// Set true only by the receive layout in FormatSendChallengeText; BackPage and ContinueButton
	/// clear it again.
	/// </summary>
	public bool 						BackKeyEnable;
	Renderer 							chooseOppPicRenderere;
	Renderer 							VsRenderere;

	// Initialization
	protected void Awake()
	{
		instance = this;
		
		chooseOppPicRenderere 	= ChosenOpponentpic.gameObject.GetComponent<Renderer>();
		VsRenderere				= Vs.gameObject.GetComponent<Renderer>();

		loadPlayerPrefsScript  	= GameObject.Find("LoadPlayerPrefs").GetComponent<LoadPlayerPrefs>();
		
		// ChallengeScreenClass is looked up only in MainMenu and stays null in other scenes, while
		// BackPage's receive branch and showMe both dereference it.
		if(ManageScene.activeSceneName() == "MainMenu")
		{
			ChallengeScreenClass= GameObject.Find("GUIContainer/24_ChallengeScreen").GetComponent<ChallengeScreenScript>();
		}

		AdIntegrateScript		= GameObject.Find("AdIntegrate").GetComponent<AdIntegrate>();
		PHPChallengeIntegratorScript=GameObject.Find("PHPChallengeIntegrator").GetComponent<PHPChallengeIntegrator>();

		// The analytics binder is looked up only outside the editor, so in the editor it stays
		// null; ContinueButton checks for that before posting.
		if(!Application.isEditor)
		{
			googleAnalyticsBinderScript =GameObject.Find("GoogleAnalytics").GetComponent<GoogleAnalyticsBinder>();
		}
	}

	protected void Start()
	{
		addEventListener();

		// In MainMenu, destroyMe only moves the screen to CONTROLLER.HIDEPOS, which keeps it alive
		// for showMe; in other scenes assignValues fills it immediately.
		if(ManageScene.activeSceneName() == "MainMenu")
		{
			destroyMe();
		}
		else
		{
			assignValues();
		}

	}

	// Handles the button clicks
	public void addEventListener()
	{
		// Each pair shares a handler. FormatSendChallengeText moves one button of each pair
		// off-screen and disables it, so only one of Back or Cancel and one of Send or Continue is
		// live in a given layout.
		BackBtn.SetValueChangedDelegate		(BackPage);
		CancelBtn.SetValueChangedDelegate	(BackPage);

		SendBtn.SetValueChangedDelegate		(ContinueButton);
		ContinueBtn.SetValueChangedDelegate	(ContinueButton);

		BuddyBtn.SetValueChangedDelegate	(BuddyBtnClicked);
	}

	// Assign texts to GUI components
	void assignValues()
	{
		
		// Set BuddyBtn
		if(CONTROLLER.ChOpponentIsMyBuddy == 0)
		{
			// A ChOpponentIsMyBuddy of 0 means the opponent is not a buddy yet, so the button
			// offers to add them; any other value offers removal.
			BuddyTxt.Text = "Set as Buddy";
		}
		else
		{
			BuddyTxt.Text = "Remove as Buddy";
		}
		// Unhides the button, which HideBuddyBtn may have hidden after an earlier add request.
		BuddyBtn.Hide(false);
		
		FormatSendChallengeText();
	}

	// Display text in the Confirmation Page
	public void FormatSendChallengeText()
	{
		ChosenOpponent.Text = CONTROLLER.RandomOppUsername;
		// The picture loads in the background, and the text and layout below are set without
		// waiting for it.
		StartCoroutine(LoadfacebookImages());				
		
		// For Battiing/Bowling with a new friend
		if(CONTROLLER.PrefabCallingType == 0)
		{
			// Disable Continue Button and move it offscreen for now
			ContinueBtn.controlIsEnabled 					= false;
			ContinueBtn.transform.localPosition				= new Vector3(-500f, -500f, -1f);
			BackBtn.transform.localPosition 				= new Vector3(-500f, -500f, -1f);
			BackBtn.controlIsEnabled						= false;
			
			// Set Commentbox
			SetCommentBox(true);
			
			ConfirmSendChallengeText.Text = string.Empty;
			if(CONTROLLER.meFirstBatting == 1)
			{
				// ME FIRST BAT
				SendChallengeMode.Text	=	"BATTING CHALLENGE";
				// The runs shown come from the batting team's currentMatchScores, and the over
				// count comes from indexing CONTROLLER.Overs with oversSelectedIndex.
				SendChallengeText.Text 	= 	"You have scored "
					+ CONTROLLER.TeamList[CONTROLLER.BattingTeamIndex].currentMatchScores 
							+ " runs in "
								+ CONTROLLER.Overs[CONTROLLER.oversSelectedIndex] 
									+ " over(s) against your opponent."
										;
			}
			else
			{
				// ME FIRST BOWL
				SendChallengeMode.Text	=	"BOWLING CHALLENGE";
				// Uses the same score field: if the batting team made 87 in 5 overs, the text
				// reads "restricted your opponent to 87 runs in 5 over(s)".
				SendChallengeText.Text 	= 	"You have restricted your opponent to " + CONTROLLER.TeamList[CONTROLLER.BattingTeamIndex].currentMatchScores 
							+ " runs in " + CONTROLLER.Overs[CONTROLLER.oversSelectedIndex] 
								+ " over(s)"
									;
			}
			
			//Hide the vs team sprites
			VsRenderere.enabled					= false;
			YourTeamText.Text 					= string.Empty;
			OpponentTeamText.Text 				= string.Empty;
			
			// SHOW INTERSTITIAL AD
			AdIntegrateScript.showTheInterstitialAd();
		}
		// For Battiing/Bowling with a friend
		else
		{
			// Disable Send Button and move it offscreen for now
			SendBtn.transform.localPosition 		= new Vector3(-500f, -500f, -1f);
			SendBtn.controlIsEnabled				= false;
			CancelBtn.transform.localPosition		= new Vector3(-500f, -500f, -1f);
			CancelBtn.controlIsEnabled				= false;
			
			// Set Commentbox
			SetCommentBox(false);
			
			ConfirmSendChallengeText.Text = "Continue to this Challenge ?";
			
			if(CONTROLLER.meFirstBatting == 1)
			{
				// ME FIRST BAT
				SendChallengeMode.Text	=	"BATTING CHALLENGE";
				// Shows one run above TargetToChase. With TargetToChase 120 and 10 overs, the text
				// reads "You need to score 121 runs in 10 over(s) to win this challenge".
				SendChallengeText.Text 	= 	
						"You need to score " 
						+ (CONTROLLER.TargetToChase + 1) 
						+ " runs in " + CONTROLLER.Overs[CONTROLLER.oversSelectedIndex] 
							+ " over(s) to win this challenge";
				VsRenderere.enabled					= true;
				YourTeamText.Text 					=	string.Empty + CONTROLLER.TeamList[CONTROLLER.opponentTeamIndex].abbrevation;
				OpponentTeamText.Text 				=	string.Empty + CONTROLLER.TeamList[CONTROLLER.myTeamIndex].abbrevation;
			}
			else
			{
				// ME FIRST BOWL
				SendChallengeMode.Text	=	"BOWLING CHALLENGE";	
				// A TargetToChase of 0 picks a message that reports 0 as the player's score and
				// asks them to defend it. Any other value asks them to keep the opponent below it:
				// with 95, "less than 95 runs".
				if(CONTROLLER.TargetToChase == 0)
				{
					SendChallengeText.Text 	= 	"You have scored " + CONTROLLER.TargetToChase
							+ " runs in " + CONTROLLER.Overs[CONTROLLER.oversSelectedIndex] 
								+ " over(s). Try to defend this challenge";
					VsRenderere.enabled					= true;
					YourTeamText.Text 					=	string.Empty+CONTROLLER.TeamList[CONTROLLER.opponentTeamIndex].abbrevation;
					OpponentTeamText.Text 				=	string.Empty+CONTROLLER.TeamList[CONTROLLER.myTeamIndex].abbrevation;
				}
				else
				{
					SendChallengeText.Text 	= 	"You need to restrict your opponent to less than " 
							+ CONTROLLER.TargetToChase 
								+ " runs in " + CONTROLLER.Overs[CONTROLLER.oversSelectedIndex] 
									+ " over(s) to win this challenge";
					VsRenderere.enabled					= true;
					YourTeamText.Text 					=	string.Empty+CONTROLLER.TeamList[CONTROLLER.opponentTeamIndex].abbrevation;
					OpponentTeamText.Text 				=	string.Empty+CONTROLLER.TeamList[CONTROLLER.myTeamIndex].abbrevation;
				}
			}

			// Enable the back key, since the send button is hidden here
			BackKeyEnable 										= true;
		}
	}

	// Page redirection on pressing back button
	public void BackPage(IUIObject Control)
	{
		BackKeyEnable = false;
		if(CONTROLLER.PrefabCallingType == 0)
		{
			// On the send layout, backing out does not leave directly; a popup keyed
			// "confirmcancelchallenge" opens and this screen stays up.
			AskForConfirmation();

		}
		else
		{
			// On the receive layout, the challenge screen is reset, set to layout 1 and shown,
			// then this screen is parked (MainMenu) or destroyed.
			ChallengeScreenClass.ResetSizeandPosition();
			ChallengeScreenClass.SetSizeandPosition(1);
			ChallengeScreenClass.ShowMe();
			destroyMe();
		}
	}
	
	// Make the Animation Visible
	public void showMe()
	{
		// The team list is reloaded first because FormatSendChallengeText indexes
		// CONTROLLER.TeamList for scores and abbreviations.
		loadPlayerPrefsScript.GetTeamList();
		assignValues();

		// WaitTime.instance is set only while a loading overlay exists, so the check lets showMe
		// run when there is none.
		if(WaitTime.instance != null)
		{
			WaitTime.instance.HideMe();
		}
		ChallengeScreenClass.HideMe();	// If somehow the ChallengeScreen is out of its position			
		// Moving the screen to the origin at z 2 brings it back from HIDEPOS into view.
		gameObject.transform.position = new Vector3(0f, 0f, 2f);
	}

	// Remove it from visible screen while destroying the game object
	public void destroyMe()
	{
		// In MainMenu the object is reused by showMe, so it is only moved away; in any other scene
		// it is destroyed.
		if(ManageScene.activeSceneName() == "MainMenu")
		{
			gameObject.transform.position = CONTROLLER.HIDEPOS;
		}
		else
		{
			Destroy (gameObject);
		}
	}

	// On clicking continue button
	public void ContinueButton(IUIObject Control)
	{
		BackKeyEnable = false;
		// A value of 1 accepts a received challenge: it logs an analytics event if the binder is
		// present, spawns 19_Preload as a loading screen, stops MainMenu's user-detail fetching
		// and loads Ground.
		if(CONTROLLER.PrefabCallingType == 1)
		{
			if(googleAnalyticsBinderScript != null)
			{
				googleAnalyticsBinderScript.PostEvent("Ch_accepted");
			}
			
			GameObject prefabGO 		= Resources.Load("Prefabs/19_Preload")			as GameObject;
			GameObject tempGO			= Instantiate(prefabGO) as GameObject;
			tempGO.name					= "19_Preload";
			tempGO.transform.localPosition 			= new Vector3(0f, 0f, 0.5f);
			
			if(MainMenu.instance != null)
			{
				MainMenu.instance.stopGettingUserDetails();
			}
			
			ManageScene.loadScene("Ground");
		}
		else
		{
			// Any other value posts the new challenge with the typed comment and the opponent id.
			// The request runs as a coroutine on this component, so it stops if this object is
			// destroyed.
			StartCoroutine(PHPChallengeIntegratorScript.NewChallenge(
				AddCommentBox.Text,
				CONTROLLER.RandomOppUserid
				));
		}
	}
	
	// Show/Hide the CommentBox
	public void SetCommentBox(bool boolean)
	{
		if(boolean == true)
		{
			// True places the label and the field at fixed visible local positions; false moves
			// both far off-screen to (-800, -1000), leaving them active.
			AddCommentLabel.gameObject.transform.localPosition = new Vector3(-55f, -175f, -0.02f);
			AddCommentBox.gameObject.transform.localPosition = new Vector3(-40f, -182f, -0.02f);
		}
		else
		{
			AddCommentLabel.gameObject.transform.localPosition = new Vector3(-800f, -1000f, -0.02f);
			AddCommentBox.gameObject.transform.localPosition = new Vector3(-800f, -1000f, -0.02f);
		}
	}
	
	// On clicking the Buddy Button
	public void BuddyBtnClicked(IUIObject Control)
	{
		if(CONTROLLER.ChOpponentIsMyBuddy == 0)
		{
			// The button is hidden before the add request starts, so it cannot be pressed again
			// while the request runs.
			HideBuddyBtn();
			
			// SET AS BUDDY
			StartCoroutine(PHPChallengeIntegratorScript.setAsMyBuddy(
				CONTROLLER.RandomOppUserid
				));
		}
		else
		{
			// REMOVE AS BUDDY
			PHPChallengeIntegratorScript.removeAsMyBuddy(
				CONTROLLER.RandomOppUserid
				);
		}
	}
	
	//Make the BuddyBtn invisible
	public void HideBuddyBtn()
	{
		BuddyBtn.Hide(true);	
		BuddyTxt.Text = string.Empty;
	}
	
	// Ask the user to confirm cancelling the challenge
	private void AskForConfirmation()
	{
		// Spawns and names the popup, then initialises it only if its ConfirmationPopup component
		// is found.
		GameObject prefabGO 			= Resources.Load("Prefabs/ConfirmationPopup")			as GameObject;
		GameObject tempGO				= Instantiate(prefabGO) as GameObject;
		tempGO.name						= "ConfirmationPopup";
		tempGO.transform.localPosition 	= new Vector3(0f, 0f, 0.5f);
		
		ConfirmationPopup displayConfirmationPopup 	= tempGO.GetComponent("ConfirmationPopup") as ConfirmationPopup;
		
		if(displayConfirmationPopup != null)
		{
			displayConfirmationPopup.InitConfirmation("confirmcancelchallenge", string.Empty);
		}
	}
	
	// Load FacebookImages
	IEnumerator LoadfacebookImages()
	{
		// The 4x4 texture is only a target, because LoadImageIntoTexture resizes it to match the
		// downloaded image.
		Texture2D	RandomOppFbpic2D						= new Texture2D(4, 4, TextureFormat.ARGB32, false);
		
		// A null or empty URL skips the download and falls back to CONTROLLER.DefaultFbpic, as
		// does any download error.
		if (CONTROLLER.RandomOppFbpic != null && CONTROLLER.RandomOppFbpic != string.Empty)
		{
			WWW www = new WWW(CONTROLLER.RandomOppFbpic);
			yield return www;
			if (www.isDone)
			{
				if (www.error == null || www.error == string.Empty)
				{
					www.LoadImageIntoTexture(RandomOppFbpic2D);
					chooseOppPicRenderere.material.mainTexture 	= RandomOppFbpic2D;
				}
				else
				{
					chooseOppPicRenderere.material.mainTexture 	= CONTROLLER.DefaultFbpic;
				}
			}
			else
			{
				chooseOppPicRenderere.material.mainTexture 		= CONTROLLER.DefaultFbpic;
			}
			
		}
		else
		{
			chooseOppPicRenderere.material.mainTexture 		= CONTROLLER.DefaultFbpic;
		}
	}
	
	// BackKey Handler
	public void BackKeySelected()
	{
		// BackPage ignores its control argument, so null is passed for back-key presses.
		BackPage(null);
	}

}
