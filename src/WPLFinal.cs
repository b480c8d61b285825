/*
 * Drives the screen for one knockout match. ShowMe reloads stored tournament data outside the
 * facebook store, parses the two team indices from CONTROLLER.PlayOffMode, labels both team names
 * and finds each team's position in CONTROLLER.WPLTeamList before moving the panel on screen.
 * HideMe moves it off screen and turns off key handling. Button 0 leads back to the tournament
 * menu, or to a settings prefab on the facebook store. Button 1 offers a saved-game popup or
 * starts the match, and the back and continue keys reuse MenuSelected only while their flags are
 * set.
 */
using UnityEngine;

public class WPLFinal : MonoBehaviour
{
	/// <summary>
	/// Assigned in Awake; WPLLeagueRound reaches this screen through it to put it back on screen.
	/// </summary>
	public static WPLFinal instance;
	LoadPlayerPrefs loadPlayerPrefsScript;
	ButtonSource ButtonSoundScript;
	
	public bool ContinueKeyEnable;
	public bool BackKeyEnable;

	public UIButton[] MenuBtns;
	public SpriteText[] TeamNames;
	
	// Use this for initialization
	void Awake ()
	{
		// Starts hidden with both key flags off, so no key reaches MenuSelected until ShowMe runs.
		HideMe();
		loadPlayerPrefsScript = GameObject.Find("LoadPlayerPrefs").GetComponent<LoadPlayerPrefs>();
		ButtonSoundScript = GameObject.Find ("ButtonSource").GetComponent<ButtonSource> ();
		instance = this;
	}
	
	public void addEventListener ()
	{
		for (int i=0; i<MenuBtns.Length; i++) {
			// The index stored here is what MenuSelected reads as 0 (back) or 1 (continue).
			MenuBtns [i].Data = i;
			MenuBtns [i].SetValueChangedDelegate (MenuSelected);
			MenuBtns [i].soundOnClick = ButtonSoundScript.audioSource;
		}
	}
	
	public void ShowMe ()
	{
		SetFinal();
		BackKeyEnable = true;
		ContinueKeyEnable = true;
		gameObject.transform.localPosition = CONTROLLER.SHOWPOS;
	}
	
	public void HideMe ()
	{
		gameObject.transform.localPosition = CONTROLLER.HIDEPOS;
		BackKeyEnable = false;
		ContinueKeyEnable = false;
	}
	
	public void MenuSelected (IUIObject Control)
	{
		UIButton btn = (UIButton)Control as UIButton;
		
		// A button that addEventListener has not tagged has null Data and does nothing.
		if (btn.Data != null) {
			
			if ((int)btn.Data == 0) {
				HideMe ();
				

				if (CONTROLLER.STORE == "facebook") {
					GameObject popupHolder = (GameObject)Resources.Load ("Prefabs/11_Settings") as GameObject;
					GameObject Popup = (GameObject)Instantiate (popupHolder);
					Popup.name = "11_Settings";
					Popup.transform.localPosition = new Vector3 (0, 0, 1f);
				} else {
					if(CONTROLLER.gameMode == "WPL")
					{
						if(PlayerPrefs.HasKey("WPLTournamentStageList"))
						{
							loadPlayerPrefsScript.GetWPLTournamentStage();
						}
					}
					else if (CONTROLLER.gameMode == "FCL")
					{
						if(PlayerPrefs.HasKey("FCLTournamentStageList"))
						{
							loadPlayerPrefsScript.GetWPLTournamentStage();
						}
					}
					TournamentMenu.instance.ShowMe();
				}
				
			} else if ((int)btn.Data == 1) {
				string json = AutoSave.ReadFile ();
				// When an autosave exists the panel stays visible and the popup decides what
				// happens next; only an empty or null save moves straight on to CheckForTeam.
				if (json != string.Empty && json != null) {
					ShowSaveGamePopup ();
				} else {
					HideMe ();
					CheckForTeam ();
				}
			}
		}

	}

	public void ShowSaveGamePopup ()
	{
		GameObject popupHolder = (GameObject)Resources.Load ("Prefabs/GameQuitConfirm") as GameObject;
		GameObject Popup = (GameObject)Instantiate (popupHolder);
		Popup.name = "SaveGamePopup";
		Popup.transform.localPosition = new Vector3 (0, 0, 1f);
		
		if (QuitConfirm.instance != null) {
			// Marks this screen as the popup's caller, but only if the popup's instance is already
			// set.
			QuitConfirm.instance.calledFrom = "WPLFinal";
		}
	}
	
	private void SetFinal ()
	{
		
		if(CONTROLLER.STORE != "facebook")
		{
			loadPlayerPrefsScript.GetTournamentList();
			loadPlayerPrefsScript.GetWPLTournamentStage();
		}
		string[] str = new string[1];
		// For example "3&5" gives team A index 3 and team B index 5; a non-numeric part or a
		// missing '&' throws.
		str = CONTROLLER.PlayOffMode.Split (new char[] { '&' });
		CONTROLLER.WPLTeamIndexA = int.Parse(str[0]);
		CONTROLLER.WPLTeamIndexB = int.Parse (str [1]);
		
		TeamNames [0].Text = CONTROLLER.TeamList [CONTROLLER.WPLTeamIndexA].teamName;
		TeamNames [1].Text = CONTROLLER.TeamList [CONTROLLER.WPLTeamIndexB].teamName;
		
		CheckForPlayingTeam ();
		
		
	}
	
	void CheckForPlayingTeam ()
	{
		// A team index found nowhere in the list leaves that playing-team value as it was before.
		for (int i = 0; i < CONTROLLER.WPLTeamList.Length; i++) {
			
			if (CONTROLLER.WPLTeamIndexA == CONTROLLER.WPLTeamList [i]) {
				CONTROLLER.WPLPlayingTeamA = i;
			}
			if (CONTROLLER.WPLTeamIndexB == CONTROLLER.WPLTeamList [i]) {
				CONTROLLER.WPLPlayingTeamB = i;
			}
		}
	}
	
	public void CheckForTeam ()
	{	
		// Team A is checked first; a match of the user's team goes to the toss with the sides
		// ordered as mine and opponent.
		if (CONTROLLER.WPLTeamIndexA == CONTROLLER.WPLMyTeamIndex) {
			CONTROLLER.myTeamIndex = CONTROLLER.WPLTeamIndexA;
			CONTROLLER.opponentTeamIndex = CONTROLLER.WPLTeamIndexB;
			TossPage.instance.ShowMe();
		} else if (CONTROLLER.WPLTeamIndexB == CONTROLLER.WPLMyTeamIndex) {
			
			CONTROLLER.myTeamIndex = CONTROLLER.WPLTeamIndexB;
			CONTROLLER.opponentTeamIndex = CONTROLLER.WPLTeamIndexA;
			TossPage.instance.ShowMe();
		} else {
			
			StartCoroutine(WPLLeagueRound.instance.ShowMe());
		}
		
		
	}
	
	public void BackKeySelected ()
	{
		if (BackKeyEnable)
			MenuSelected (MenuBtns [0]);
	}
	
	public void KeySSelected ()
	{
		if (ContinueKeyEnable)
			MenuSelected (MenuBtns [1]);
	}
}
