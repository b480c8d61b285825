/*
 * Drives the league fixtures screen. SetLeaguePage fills the fixture rows from CONTROLLER state,
 * writes the next fixture's teams back into CONTROLLER and highlights that row. Menu buttons, the
 * back key and the continue key all go through MenuSelected, which branches on each button's Data
 * index. CheckForTeam either starts the next league match or, once every fixture is played, ranks
 * the teams, builds the play-off bracket string and saves it. addEventListener must be called
 * before the buttons respond, and ShowMe calls SetLeaguePage before scrolling so that
 * CurrentItemSnapped holds the page of the current match.
 */
using UnityEngine;


public class WPLLeaguePage : MonoBehaviour
{

	public static WPLLeaguePage instance;
	LoadPlayerPrefs loadPlayerPrefsScript;
	
	ButtonSource ButtonSoundScript;
	
	public bool ContinueKeyEnable;
	public bool BackKeyEnable;

	public UIScrollList LeagueScroller;
	public GameObject[] HighlightBtn;
	public UIButton[] MenuBtns;
	public SpriteText[] LeagueMatches;
	public UIRadioBtn[] Dots;

	int CurrentItemSnapped;
	bool userQualified = false;

	// Use this for initialization
	void Awake ()
	{
		instance = this;		
		loadPlayerPrefsScript = GameObject.Find("LoadPlayerPrefs").GetComponent<LoadPlayerPrefs>();
		ButtonSoundScript = GameObject.Find ("ButtonSource").GetComponent<ButtonSource> ();
		// Runs in Awake, when GUIModel.instance may not exist yet, which is why HideMe checks it
		// for null.
		HideMe ();
		LeagueScroller.AddItemSnappedDelegate (UIScrollerSnapped);
	}

	public void addEventListener ()
	{
		for (int i=0; i<MenuBtns.Length; i++) {
			// MenuSelected dispatches on this index, so the order of MenuBtns sets what each
			// button does.
			MenuBtns [i].Data = i;
			MenuBtns [i].SetValueChangedDelegate (MenuSelected);
			MenuBtns [i].soundOnClick = ButtonSoundScript.audioSource;
		}
	}

	public void ShowMe ()
	{
		SetLeaguePage ();
		gameObject.transform.localPosition = CONTROLLER.SHOWPOS;
		BackKeyEnable = true;
		ContinueKeyEnable = true;
		GUIModel.instance.showHideAd(false);

		// A duration of 0 jumps straight to the page holding the current match instead of
		// animating.
		LeagueScroller.ScrollToItem (CurrentItemSnapped, 0);
	}


	public void HideMe ()
	{
		BackKeyEnable = false;
		ContinueKeyEnable = false;
		if(GUIModel.instance != null){
			GUIModel.instance.showHideAd(true);
		}
		gameObject.transform.localPosition = CONTROLLER.HIDEPOS;
	}

	public void MenuSelected (IUIObject Control)
	{
		UIButton btn = (UIButton)Control as UIButton;
		if (btn.Data != null) {
			
			string json = string.Empty;
			
			if ((int)btn.Data == 0) {
				
				HideMe ();
				
				// On the facebook store, button 0 opens the settings prefab instead of a
				// tournament menu.
				if (CONTROLLER.STORE == "facebook") {
					GameObject popupHolder = (GameObject)Resources.Load ("Prefabs/11_Settings") as GameObject;
					GameObject Popup = (GameObject)Instantiate (popupHolder);
					Popup.name = "11_Settings";
					Popup.transform.localPosition = new Vector3 (0, 0, 1f);
				} else {
					json = AutoSave.ReadFile ();
					if(CONTROLLER.gameMode == "WPL")
					{
						// A non-empty autosave file or a saved stage list resumes the tournament
						// menu; with neither, the WPL tournament menu is shown.
						if (json != string.Empty && json != null) {
							TournamentMenu.instance.ShowMe ();
						}
						else if(PlayerPrefs.HasKey("WPLTournamentStageList"))
						{
							loadPlayerPrefsScript.GetWPLTournamentStage();
							TournamentMenu.instance.ShowMe();
						}
						else
						{
							WPLTournamentMenu.instance.ShowMe();
						}
					}
					else if (CONTROLLER.gameMode == "FCL")
					{
						if (json != string.Empty && json != null) {
							TournamentMenu.instance.ShowMe ();
						}
						else if(PlayerPrefs.HasKey("FCLTournamentStageList"))
						{
							loadPlayerPrefsScript.GetWPLTournamentStage();
							TournamentMenu.instance.ShowMe();
						}
						else
						{
							WPLTournamentMenu.instance.ShowMe();
						}	
					}
				}

			} else if ((int)btn.Data == 1) {
				
				json = AutoSave.ReadFile ();
				
				// With an autosave present, the player is asked to confirm through a popup before
				// anything else happens; otherwise the next match is started.
				if (json != string.Empty && json != null) {
					ShowSaveGamePopup ();
				} else {
					HideMe ();
					CheckForTeam ();
				}
				

			} else if ((int)btn.Data == 2) {

				HideMe();
				PointsTable.instance.ShowMe ();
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
			// Records this page as the caller on the popup's QuitConfirm instance.
			QuitConfirm.instance.calledFrom = "WPLLeaguePage";
		}
	}

	public void UIScrollerSnapped (IUIObject Control)
	{
		UIListItemContainer Item = LeagueScroller.SnappedItem as UIListItemContainer;
		// The snapped page index selects the matching dot, so Dots needs an entry for every
		// scroller item.
		CurrentItemSnapped = Item.Index;
		
		Dots [CurrentItemSnapped].Value = true;
	}


	
	private void SetLeaguePage ()
	{
		
		if(CONTROLLER.STORE != "facebook")
		{
			loadPlayerPrefsScript.GetTournamentList();
		}
		
		
		string currentLeague;
		string[] currentMatch = new string[2];
		int teamAIndex;
		int teamBIndex;
		string vsText;


		string[] playedResult = new string[10];
		// Stored results are '&'-separated, one entry per already played match index.
		playedResult = CONTROLLER.storedLeagueResult.Split (new char[] { '&' });
		
		int matchesPerLeague = 12;
		// Each scroller page holds 12 fixtures; for example, GroupMatchID 13 gives 13 / 12 = page
		// 1.
		CurrentItemSnapped = CONTROLLER.GroupMatchID / matchesPerLeague;
		Dots [CurrentItemSnapped].Value = true;
		
		// Every highlight is pushed back to z -10; only the current match's highlight is brought
		// forward to z 0 below.
		for(int i=0;i<HighlightBtn.Length;i++){
			HighlightBtn[i].transform.localPosition = new Vector3(HighlightBtn[i].transform.localPosition.x,
			                                                      HighlightBtn[i].transform.localPosition.y,
			                                                      -10f);
		}

		for (int i= 0; i<LeagueMatches.Length; i++) {
			
			currentLeague = CONTROLLER.WPLLeagueMatches [i];
			// Each fixture reads "aXb", where a and b are positions in WPLTeamList, mapped to team
			// indices on the next lines.
			currentMatch = currentLeague.Split (new char[] { 'X' });			
			teamAIndex = int.Parse (currentMatch [0]);
			teamBIndex = int.Parse (currentMatch [1]);
			
			teamAIndex = CONTROLLER.WPLTeamList [teamAIndex];
			teamBIndex = CONTROLLER.WPLTeamList [teamBIndex];
			
			// Played matches are drawn at 90% scale and show their stored result instead of the
			// team names.
			if (i < CONTROLLER.GroupMatchID) {
				LeagueMatches [i].gameObject.transform.localScale = new Vector3 (0.9f, 0.9f, 1f);
				LeagueMatches [i].Text = playedResult [i];
			
			} else {
				if (i == CONTROLLER.GroupMatchID) {
				
					// Both the mapped team indices and the raw list positions are kept for the
					// match that is about to be played.
					CONTROLLER.WPLTeamIndexA = teamAIndex;
					CONTROLLER.WPLTeamIndexB = teamBIndex;
					CONTROLLER.WPLPlayingTeamA = int.Parse (currentMatch [0]);
					CONTROLLER.WPLPlayingTeamB = int.Parse (currentMatch [1]);
					
					// The highlight sits 17 units left of the current row, on the page computed
					// above.
					HighlightBtn [CurrentItemSnapped].transform.localPosition = new Vector3 (LeagueMatches [i].gameObject.transform.localPosition.x - 17,
					                                                                     LeagueMatches [i].gameObject.transform.localPosition.y,
					                                                                     0);
				}
				// The user's team name is prefixed with yellow, other teams with white, and "Vs"
				// with cyan.
				if (teamAIndex == CONTROLLER.WPLMyTeamIndex) {
					vsText = new Color (1, 1, 0) + CONTROLLER.TeamList [teamAIndex].teamName;
				} else {
					vsText = new Color (1, 1, 1) + CONTROLLER.TeamList [teamAIndex].teamName;
				}
				
				vsText = vsText + new Color (0, 1, 1) + "   Vs   ";
				
				if (teamBIndex == CONTROLLER.WPLMyTeamIndex) {
					vsText = vsText + new Color (1, 1, 0) + CONTROLLER.TeamList [teamBIndex].teamName;
				} else {
					vsText = vsText + new Color (1, 1, 1) + CONTROLLER.TeamList [teamBIndex].teamName;
				}
				
				LeagueMatches [i].Text = vsText;
			}
		}
	}

	public void CheckForTeam ()
	{

		// League matches remain while GroupMatchID is below the number of fixture rows; otherwise
		// the league stage is finished.
		if (CONTROLLER.GroupMatchID < LeagueMatches.Length) {
			// If the user's team plays this fixture, the user's team and the opponent are set
			// before the toss; otherwise the round screen coroutine takes over.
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
		} else {
			
			GUIModel.instance.SortPointsTable();

			// Only the first four sorted teams qualify; the bonus is given at most once, because
			// of the break.
			for(int i=0;i<4;i++){
				if(CONTROLLER.WPLTeamList[CONTROLLER.SortedPointsTable[i]] == CONTROLLER.WPLMyTeamIndex){
					CONTROLLER.PowerUpPoints += 200;
					CONTROLLER.earnedPoints += 200;
					SavePlayerPrefs.SetPowerUpPoints();
					userQualified = true;
					break;
				}
			}



			CONTROLLER.TournamentStage = 1;//qualifier
			// Each qualifier is "teamA&teamB&-1&"; for example, sorted teams 5, 2, 7 and 0 give
			// json "1|5&2&-1&|7&0&-1&|-1&-1&-1&", where the third match has no teams yet.
			string qualifier0 = string.Empty+ CONTROLLER.WPLTeamList[CONTROLLER.SortedPointsTable[0]];
				qualifier0 = qualifier0 + "&"+CONTROLLER.WPLTeamList[CONTROLLER.SortedPointsTable[1]];
				qualifier0 += "&" + (-1) + "&";
				qualifier0 += string.Empty;
			
			string qualifier1 = string.Empty+ CONTROLLER.WPLTeamList[CONTROLLER.SortedPointsTable[2]];
				qualifier1 = qualifier1 + "&" + CONTROLLER.WPLTeamList[CONTROLLER.SortedPointsTable[3]];
				qualifier1 += "&" + (-1) + "&";
				qualifier1 += string.Empty;
			
			string qualifier2 = (-1) + "" ;
				qualifier2 += "&"+(-1) ;
				qualifier2 += "&"+(-1) + "&";
				qualifier2 += string.Empty;
			
			string json = string.Empty+ CONTROLLER.TournamentStage
							+ "|" + qualifier0
							+ "|" + qualifier1 
							+ "|" + qualifier2;

			if(userQualified){
				UserStarCaps.inMatchCaps = 2;
				CONTROLLER.PopupText = "Congratulations! For Entering into Play-offs, you earn "+200+" points and "+2+" caps.";
				GameObject popupHolder = (GameObject)Resources.Load("Prefabs/22_PopupHolder") as GameObject;
				GameObject Popup = (GameObject)Instantiate (popupHolder);
				Popup.name = "PopupHolder";
				Popup.transform.localPosition = CONTROLLER.SHOWPOS;
				// Only the z of the show position is replaced, with 0.5.
				Popup.transform.localPosition = new Vector3(Popup.transform.localPosition.x,Popup.transform.localPosition.y,0.5f);
			}
			CONTROLLER.TournamentStage = 1;//qualifier
			CONTROLLER.PlayOffMode = qualifier0 + "|" + qualifier1 + "|" + qualifier2;
			
			// On the facebook store the stage is sent to the server; otherwise it is saved to
			// PlayerPrefs.
			if (CONTROLLER.STORE == "facebook") {
				StartCoroutine (PHPIntegrator.instance.SendAutoGenerateDetails (string.Empty, json, string.Empty));
			} else {
				SavePlayerPrefs.SetTournamentStage (json);
			}
			//PlayOff
			WPLPlayOff.instance.ShowMe();
			
		}
	}

	public void BackKeySelected ()
	{
		// The back key acts as button 0, but only while the page is shown.
		if (BackKeyEnable)
			MenuSelected (MenuBtns [0]);
	}
	
	public void KeySSelected ()
	{
		// The continue key acts as button 1 under the same shown-only rule.
		if (ContinueKeyEnable)
			MenuSelected (MenuBtns [1]);
	}
}
