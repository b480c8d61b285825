/*
 * Shows a confirmation popup whose meaning depends on the active scene: in MainMenu it offers to
 * resume an autosaved game, and in Ground it asks whether to quit the match. Awake caches
 * components for the current scene by GameObject path. Start dims the backdrop and calls
 * addEventListener, which tags each button with a Data code and routes every button to
 * CloseErrorMsg. CloseErrorMsg destroys the popup, then acts on the button code and the scene; on
 * No in MainMenu, the public calledFrom string picks which screen to return to.
 */
using UnityEngine;

public class QuitConfirm : MonoBehaviour
{

	/// <summary>
	/// Assigned in Awake, so it points to the most recently awakened popup.
	/// </summary>
	public static QuitConfirm instance;
	private GameModel gameModelScript;
	private GroundController groundControllerScript;
	private PauseGameScreen pauseGameScreenScript;
	/// <summary>
	/// Only one group of these references is filled: the Ground group or the MainMenu group,
	/// depending on the scene at Awake; the other group stays null.
	/// </summary>
	private ChallengeHome ChallengeHomeScript;
	private ChallengeLogin ChallengeLoginScript;
	private ChallengeScreenScript ChallengeScreenClass;

	private ButtonSource ButtonSoundScript;

	public UIStateToggleBtn Blocker;
	public SpriteText QuitText;

	public UIButton YesBtn;
	public UIButton NoBtn;
	public UIButton CancelBtn;

	/// <summary>
	/// Set by whoever opens the popup and compared only on No in MainMenu; a value that matches no
	/// branch falls through to the PlayModeSelected checks.
	/// </summary>
	public string calledFrom;

	LoadPlayerPrefs loadPlayerPrefsScript;

	// Use this for initialization
	protected void Awake()
	{
		instance = this;

		ButtonSoundScript = GameObject.Find("ButtonSource").GetComponent<ButtonSource>();

		// A scene other than Ground or MainMenu leaves all scene-specific references null.
		if(ManageScene.activeSceneName()=="Ground"){
		
			groundControllerScript = GameObject.Find("GroundController").GetComponent<GroundController>();
			gameModelScript = GameObject.Find("GUIContainer").GetComponent<GameModel>();
			pauseGameScreenScript = GameObject.Find("GUIContainer/09_GamePause").GetComponent<PauseGameScreen>();
		}
		else if(ManageScene.activeSceneName()=="MainMenu")
		{
			ChallengeLoginScript = GameObject.Find("GUIContainer/22_ChallengeLogin").GetComponent<ChallengeLogin>();
			ChallengeHomeScript = GameObject.Find("GUIContainer/23_ChallengeHome").GetComponent<ChallengeHome>();
			ChallengeScreenClass = GameObject.Find("GUIContainer/24_ChallengeScreen").GetComponent<ChallengeScreenScript>();
		}

		loadPlayerPrefsScript = GameObject.Find("LoadPlayerPrefs").GetComponent<LoadPlayerPrefs>();
	}

	protected void Start()
	{
		
		// Black at 0.8 alpha darkens whatever is behind the popup.
		Blocker.gameObject.GetComponent<Renderer>().material.color = new Color(0, 0, 0, 0.8f);
		addEventListener();
	}

	// Add events to buttons
	public void addEventListener()
	{
		// These Data codes let CloseErrorMsg tell the buttons apart: 0 is Yes, 1 is No and 2 is
		// Cancel.
		YesBtn.Data = 0;
		YesBtn.SetValueChangedDelegate(CloseErrorMsg);
		NoBtn.Data = 1;
		NoBtn.SetValueChangedDelegate(CloseErrorMsg);
		CancelBtn.Data = 2;
		CancelBtn.SetValueChangedDelegate(CloseErrorMsg);

		if (ButtonSoundScript != null) {
			YesBtn.soundOnClick = ButtonSoundScript.audioSource;
			NoBtn.soundOnClick = ButtonSoundScript.audioSource;
		}

		if(ManageScene.activeSceneName() == "MainMenu"){
			QuitText.Text = "It seems there is an unfinished game. Do you want to continue?";
		}
		else if(ManageScene.activeSceneName() == "Ground"){
			// In Ground there is no cancel choice: No moves into Cancel's slot and Cancel is
			// parked at HIDEPOS, leaving two buttons on screen.
			NoBtn.gameObject.transform.localPosition = CancelBtn.gameObject.transform.localPosition;
			CancelBtn.gameObject.transform.localPosition = CONTROLLER.HIDEPOS;
			QuitText.Text = "ARE YOU SURE YOU WANT TO QUIT THE GAME?";
		}
	}

	// Close the Error Messagebox
	public void CloseErrorMsg(IUIObject Control)
	{
		UIButton item = Control as UIButton;
		if (item != null)
		{
			// Unity delays Destroy until the end of the frame, so the rest of this handler still
			// runs; Cancel (code 2) does nothing beyond this and the asset unload.
			Destroy(gameObject);
			if ((int)item.Data == 0)
			{
				if(ManageScene.activeSceneName() == "MainMenu"){
					// The resume path loads the team list, flags the start as coming from the
					// save, loads the save, then spawns the loading page and the LoadScene prefab.
					loadPlayerPrefsScript.GetTeamList();
					CONTROLLER.GameStartsFromSave = true;
					AutoSave.LoadGame();
					GameObject loaderPrefab = Resources.Load("Prefabs/23_LoadingPage") as GameObject; 
					GameObject loader = (GameObject)Instantiate(loaderPrefab);
					loader.name = "23_LoadingPage";
					loader.transform.localPosition = new Vector3(0,0,1);
					loader.SendMessage("UpdateText","Building ground...");
					GameObject loadScene = Resources.Load("Prefabs/LoadScene") as GameObject; 
					GameObject newscene = (GameObject)Instantiate(loadScene);
					newscene.name = "LoadScene";
				}
				else if(ManageScene.activeSceneName() == "Ground"){
					#region from Ground,now quit the game
					//Quit the game
					groundControllerScript.removeGround();
					// The ground has already been removed above; the pause screen is hidden next,
					// and then the model is told the game was quit.
					pauseGameScreenScript.Hide(true);
					gameModelScript.GameQuitted();
					#endregion
				}
			}
			else if ((int)item.Data == 1)
			{
				// Declining the resume discards the save: menus are hidden, save flags are cleared
				// and the autosave file is deleted before another screen opens.
				if(ManageScene.activeSceneName() == "MainMenu"){
					MainMenu.instance.HideMe();
					SelectGame.instance.HideMe();
					ChallengeHomeScript.HideMe();

					CONTROLLER.GameStartsFromSave = false;
					CONTROLLER.isFreeHitBall = false;
					AutoSave.DeleteFile();
					 
					CONTROLLER.canShowPartnerShip = true;
					// The first matching branch wins, and the named branches also need their
					// target to exist; for example, "WPLFinal" with no WPLFinal.instance and
					// PlayModeSelected 1 opens tournament selection.
					if (calledFrom == "toss") {
						TossPage.instance.ShowMe();
					}else if(calledFrom == "WPLLeaguePage" && WPLLeaguePage.instance != null){
						Debug.Log("ForfeitWPLLeaguePage");
						WPLLeaguePage.instance.HideMe();
						WPLLeaguePage.instance.CheckForTeam();
					}else if(calledFrom == "WPLPlayOff" && WPLPlayOff.instance != null){
						Debug.Log("ForfeitWPLPlayOff");
						WPLPlayOff.instance.HideMe();
						WPLPlayOff.instance.CheckForTeam();
					}else if(calledFrom == "ChallengeHome" && ChallengeHomeScript != null){
						ChallengeHomeScript.NewGameBtnClicked(null);
					}else if(calledFrom == "ChallengeScreenScript" && ChallengeScreenClass != null){
						ChallengeScreenClass.ResetSizeandPosition();
						ChallengeScreenClass.SetSizeandPosition(1);
						ChallengeScreenClass.ShowMe();
					}else if(calledFrom == "WPLFinal" && WPLFinal.instance != null){
						Debug.Log("ForfeitWPLFinal");
						WPLFinal.instance.HideMe();
						WPLFinal.instance.CheckForTeam();
					}else if(CONTROLLER.PlayModeSelected == 0){
						Debug.Log("QuickPlay:::::Forfeit");
						QuickPlay.instance.ShowMe();
					}else if(CONTROLLER.PlayModeSelected == 1){
						Debug.Log("Tournament:::::Forfeit");
						GUIModel.instance.TournamentSelected();
					}else if(CONTROLLER.PlayModeSelected == 2){
						// Until the initial challenge login is done, mode 2 shows the login screen
						// instead of challenge home.
						if(!CONTROLLER.ChallengeLoginData.InitialLogin){
							ChallengeLoginScript.ShowMe();
						}else{
							ChallengeHomeScript.ShowMe();
						}
					}
				}
				else if(ManageScene.activeSceneName() == "Ground"){
					#region once in GroundScene,now clicked No
					gameModelScript.AgainToGamePauseScreen();
					#endregion
				}

			}
			// Runs for all three buttons after the popup has been handled.
			Resources.UnloadUnusedAssets();
		}
		
	}
}
