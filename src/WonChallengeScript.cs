/*
 * Runs the won, tied and lost challenge result screens, telling them apart by their instantiated
 * object names. Start records the result in CONTROLLER.challengeStatus, checks mission 7 on a win
 * and, when PrefabCallingType is 1, posts the result to the server. showMe reveals the screen and
 * plays one of four random commentary clips for a win or a loss, and hideMe parks it at
 * CONTROLLER.HIDEPOS. The buttons lead back to the challenge screen or a new challenge, either in
 * place within MainMenu or by loading MainMenu.
 */
using UnityEngine;
using System.Collections;

public class WonChallengeScript : MonoBehaviour 
{
	public static WonChallengeScript instance;

	/// <summary>
	/// Found only in the Ground scene; showMe uses it for commentary.
	/// </summary>
	private GameModel 						gameModelScript;
	/// <summary>
	/// Both are found only in MainMenu and used by the non-1 branches of gotoMainMenu and
	/// challengeAgain.
	/// </summary>
	private ChallengeScreenScript 			ChallengeScreenClass;
	private NewChallengeScreen				NewChallengeScript;
	private PHPChallengeIntegrator			PHPChallengeIntegratorScript;
	public UIStateToggleBtn 				Stars;
	public UIButton 						menuBtn;
	public UIButton 						challengeAgainBtn;
	public UIButton	 						BuddyBtn;
	public SpriteText 						BuddyTxt;
	public SpriteText 						ChosenOpponent;
	public GameObject 						ChosenOpponentpic;

	/// <summary>
	/// Used only by gotoMainMenu, for the preload prefab and its spawned copy.
	/// </summary>
	private GameObject 						prefabGO;
	private GameObject 						tempGO;
	Renderer 								chooseOppPicRenderere;

	// Initialisation
	protected void Awake()
	{
		instance = this;
		chooseOppPicRenderere 	= ChosenOpponentpic.gameObject.GetComponent<Renderer>();
		if(ManageScene.activeSceneName() == "Ground")
		{
			gameModelScript			= GameObject.Find("GUIContainer").GetComponent<GameModel>();
		}
		if(ManageScene.activeSceneName() == "MainMenu")
		{
			ChallengeScreenClass	= GameObject.Find("GUIContainer/24_ChallengeScreen").GetComponent<ChallengeScreenScript>();
			NewChallengeScript		= GameObject.Find("GUIContainer/26_NewChallengeScreen").GetComponent<NewChallengeScreen>();
		}
		
		PHPChallengeIntegratorScript=GameObject.Find("PHPChallengeIntegrator").GetComponent<PHPChallengeIntegrator>();
		// PrefabCallingType 1 starts the screen hidden until showMe places it.
		if(CONTROLLER.PrefabCallingType == 1)
		{
			hideMe();
		}
	}
	
	// Use this for initialization
	protected void Start () 
	{
		addEventListner();
		PrintStars();

		// Set BuddyBtn
		if(CONTROLLER.ChOpponentIsMyBuddy == 0)
		{
			BuddyTxt.Text = "Set as Buddy";
		}
		else
		{
			BuddyTxt.Text = "Remove as Buddy";
		}

		ChosenOpponent.Text = CONTROLLER.RandomOppUsername;
		StartCoroutine(LoadfacebookImages());

		// Unity names instantiated objects after their prefab with "(Clone)" appended, so the name
		// identifies which result prefab this is; any other name leaves challengeStatus unchanged.
		if(gameObject.name == "WonChallengeScreen(Clone)")
		{
			CONTROLLER.challengeStatus = "won";
		}
		else if(gameObject.name == "TiedChallengeScreen(Clone)")
		{
			CONTROLLER.challengeStatus = "tied";
		}
		else if(gameObject.name == "LostChallengeScreen(Clone)")
		{
			CONTROLLER.challengeStatus = "lost";
		}
		if(gameObject.name == "WonChallengeScreen(Clone)")
		{
			Debug.Log("HERE");
			// Mission 7 is checked only on a win and only when MissionControl has challenges
			// enabled.
			if(MissionControl.isChallengesEnabled)
				Missions.instance.MissionCheck(7);
		}
		sendDataToPHP();
	}
	
	// Handles the buttons
	public void addEventListner()
	{
		menuBtn.SetValueChangedDelegate				(gotoMainMenu);
		challengeAgainBtn.SetValueChangedDelegate	(challengeAgain);
		BuddyBtn.SetValueChangedDelegate			(BuddyBtnClicked);
	}
	
	// Send/Receive challenge data
	public void sendDataToPHP()
	{
		// The result is sent only for PrefabCallingType 1, and a status other than won, tied or
		// lost sends nothing.
		if(CONTROLLER.PrefabCallingType == 1)
		{
			if(CONTROLLER.challengeStatus == "won")
			{
				StartCoroutine(PHPChallengeIntegratorScript.ChallengeResult("won"));
			}
			else if(CONTROLLER.challengeStatus == "tied")
			{
				StartCoroutine(PHPChallengeIntegratorScript.ChallengeResult("tied"));
			}
			else if(CONTROLLER.challengeStatus == "lost")
			{
				StartCoroutine(PHPChallengeIntegratorScript.ChallengeResult("lost"));
			}
		}
	}

	// On clicking challenge again
	public void challengeAgain(IUIObject Control)
	{
		if(CONTROLLER.PrefabCallingType == 1)
		{
			// CurrentMenu "NewGame" is set before MainMenu loads. Within MainMenu, this screen is
			// instead destroyed and the new challenge screen shown.
			CONTROLLER.CurrentMenu = "NewGame";
			ManageScene.loadScene("MainMenu");
		}
		else
		{
			Destroy(gameObject);
			NewChallengeScript.ShowMe();
		}
	}

	// Assign the stars
	public void PrintStars()
	{
		if(CONTROLLER.difficultyMode == "hard")
		{
			// hard maps to toggle state 2, medium to 1, and any other mode to 0.
			Stars.SetToggleState(2);
		}
		else if(CONTROLLER.difficultyMode == "medium")
		{
			Stars.SetToggleState(1);
		}
		else
		{
			Stars.SetToggleState(0);
		}
		
		// Remove the collider so the stars can't be clicked
		BoxCollider tempBoxCollider				= Stars.GetComponent<BoxCollider>();
		if(tempBoxCollider != null)
		{
			// Without its collider the toggle receives no clicks, so the player cannot change the
			// displayed stars.
			Destroy(tempBoxCollider);
		}
	}

	// Back to Main Menu
	void gotoMainMenu(IUIObject Control)
	{
		if(CONTROLLER.PrefabCallingType == 1)
		{
			// Spawns 19_Preload as a loading overlay before MainMenu loads with CurrentMenu set to
			// "ChallengeHome".
			prefabGO 		= Resources.Load("Prefabs/19_Preload")			as GameObject;
			tempGO			= Instantiate(prefabGO) as GameObject;
			tempGO.name		= "19_Preload";
			tempGO.transform.localPosition 			= new Vector3(0f, 0f, 0.5f);
			
			CONTROLLER.CurrentMenu = "ChallengeHome";
			ManageScene.loadScene("MainMenu");
		}
		else
		{
			// Within MainMenu, the challenge screen is reset to layout 2 and shown before this
			// screen is destroyed.
			ChallengeScreenClass.ResetSizeandPosition();
			ChallengeScreenClass.SetSizeandPosition(2);
			ChallengeScreenClass.ShowMe();
			Destroy(gameObject);
		}
	}
	
	// On clicking the BuddyBtn
	public void BuddyBtnClicked(IUIObject Control)
	{
		if(CONTROLLER.ChOpponentIsMyBuddy == 0)
		{
			// The button is hidden before the add request starts, so it cannot be pressed again
			// while that request runs.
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
	
	// Display the Opponents Facebook Profile pic
	IEnumerator LoadfacebookImages()
	{
		// The 4x4 texture is only a target; LoadImageIntoTexture resizes it, and a missing URL or
		// a download error uses CONTROLLER.DefaultFbpic.
		Texture2D	RandomOppFbpic2D						= new Texture2D(4, 4, TextureFormat.ARGB32, false);
		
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

	// SHOW POP UP
	public void showMe()
	{
		gameObject.transform.localPosition 				= CONTROLLER.SHOWPOS;
		// Keeps the x and y of SHOWPOS but forces z to 2.
		gameObject.transform.localPosition 				= new Vector3(gameObject.transform.localPosition.x,gameObject.transform.localPosition.y,2.0f);
		
		if(gameObject.name == "WonChallengeScreen(Clone)")
		{
			// Random.Range with int arguments excludes the upper bound, so randIndex runs 0 to 3,
			// one value per clip; a tied screen plays no clip.
			int randIndex = Random.Range(0,4);
			if(randIndex == 0)
			{
				gameModelScript.PlayCommentarySound("Challenge/1_Congrats");
			}
			else if(randIndex == 1)
			{
				gameModelScript.PlayCommentarySound("Challenge/2_You beat your");
			}
			else if(randIndex == 2)
			{
				gameModelScript.PlayCommentarySound("Challenge/3_Congratulations");
			}
			else
			{
				gameModelScript.PlayCommentarySound("Challenge/4_You played");
			}
		}
		else if(gameObject.name == "LostChallengeScreen(Clone)")
		{
			int randIndex = Random.Range(0,4);
			if(randIndex == 0)
			{
				gameModelScript.PlayCommentarySound("Challenge/5_You lost");
			}
			else if(randIndex == 1)
			{
				gameModelScript.PlayCommentarySound("Challenge/6_You played well");
			}
			else if(randIndex == 2)
			{
				gameModelScript.PlayCommentarySound("Challenge/7_You lost this time");
			}
			else
			{
				gameModelScript.PlayCommentarySound("Challenge/8_Oh your friend");
			}
		}
		
	}
	
	// HIDE POP UP
	public void hideMe()
	{
		gameObject.transform.localPosition 				= CONTROLLER.HIDEPOS;
	}

}
