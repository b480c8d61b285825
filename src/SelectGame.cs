/*
 * Runs a game-mode selection panel whose buttons are tagged with their array index. Indices 0 to 2
 * set CONTROLLER.gameMode, load the team list and then either open the challenge screen, when no
 * autosave text exists, or spawn the save-game popup. Index 3 returns to the landing page only
 * while BackKeyEnable is set. ShowMe and HideMe move the panel and toggle that flag.
 */
using UnityEngine;

public class SelectGame : MonoBehaviour {
	public static SelectGame instance = null; 
	private ChallengeScreenScript ChallengeScreenClass;
	public UIButton[] GameBtns;

	public bool BackKeyEnable;

	private LoadPlayerPrefs loadPlayerPrefsScript;

	void Start () {   
		instance = this; 
		loadPlayerPrefsScript = GameObject.Find("LoadPlayerPrefs").GetComponent<LoadPlayerPrefs>();
		ChallengeScreenClass =  GameObject.Find("GUIContainer/24_ChallengeScreen").GetComponent<ChallengeScreenScript>();
		HideMe();
		addEventListener();
	}

	public void addEventListener()
	{
		for(int i = 0; i < GameBtns.Length; i++)
		{
			// The index stored in Data drives modeSelected, so the order of GameBtns fixes the
			// mapping: 0 WCC, 1 WPL, 2 FCL, 3 back.
			GameBtns[i].Data = i;
			GameBtns[i].SetValueChangedDelegate(modeSelected);
		}
	}

	private void modeSelected(IUIObject Control) {
		UIButton btn = Control as UIButton;
		if(btn != null) {
			if((int)btn.Data ==  0) {
				CONTROLLER.gameMode 		= "WCC";
			} else if((int)btn.Data ==  1) {
				CONTROLLER.gameMode 		= "WPL";
			} else if((int)btn.Data ==  2) {
				CONTROLLER.gameMode = "FCL";
			} else if((int)btn.Data == 3 && BackKeyEnable) {
				BackKeySelected();
			}
			// Index 3 never reaches this block, even when back is disabled.
			if((int)btn.Data != 3) {
				loadPlayerPrefsScript.GetTeamList();

				CONTROLLER.PlayModeSelected = 2;
				CONTROLLER.ConfidenceVal = 0;
				string temp = string.Empty;
				temp = AutoSave.ReadFile();
				// Both empty and null count as no saved game.
				if (temp == string.Empty || temp == null) {
					HideMe();
					ChallengeScreenClass.ResetSizeandPosition();
					ChallengeScreenClass.SetSizeandPosition(3);
					ChallengeScreenClass.ShowMe();	
				} else {
					ShowSaveGamePopup();
				}
			}
		} 
	}  

	public void ShowSaveGamePopup() { 
		GameObject GameQuitConfirmScript =  Resources.Load("Prefabs/GameQuitConfirm") as GameObject;
		GameObject game =  Instantiate(GameQuitConfirmScript) as GameObject;
		game.name = "SaveGamePopup";
		game.transform.localPosition = new Vector3(0, 0, 1.0f);
		// calledFrom is set only if QuitConfirm.instance is already non-null here.
		if(QuitConfirm.instance != null) {
			QuitConfirm.instance.calledFrom = "ChallengeHome";
		}
	}  

	public void BackKeySelected() {
		LandingPage.instance.ShowMe();
		HideMe();
	}

	public void ShowMe() {  
		BackKeyEnable = true;
		gameObject.transform.localPosition = CONTROLLER.SHOWPOS;
	}

	public void HideMe() {
		BackKeyEnable = false;
		gameObject.transform.localPosition = CONTROLLER.HIDEPOS;
	}
}
