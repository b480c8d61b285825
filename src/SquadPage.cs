/*
 * Runs the squad screen for a match: it shows both teams' names, flags, player names with captain
 * marks and role icons, and lets the user open player or team-name editors. When the user
 * continues, it checks both squads before moving on to an ad banner or to loading the ground. All
 * data is read from and written to static CONTROLLER fields, so edits made in the editor pages
 * show up when ShowMe calls SetSquadPage again. Buttons respond only after addEventListener has
 * wired them. The continue path runs MenuSelected, then ValidateTeam, then ShowError(0), and
 * finally FullAdBanner or LoadGroundScene.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SquadPage : MonoBehaviour
{

	/// <summary>
	/// Set in Awake to the most recently awoken SquadPage, so code elsewhere can call ShowMe or
	/// LoadGroundScene without a scene search.
	/// </summary>
	public static SquadPage instance ;

	/// <summary>
	/// The Data of these two backgrounds is set to a team index in SetSquadPage, and ChangeTeamName
	/// reads it to know which team to edit.
	/// </summary>
	public UIStateToggleBtn MyTeamBG ;
	public UIStateToggleBtn MyOppBG ;
	

	public SpriteText MyTeamName ;
	public SpriteText OppTeamName ;
	public UIStateToggleBtn MyTeamFlag ;
	public UIStateToggleBtn OppTeamFlag ;

	public SpriteText InstrText ;

	/// <summary>
	/// Each button's Data is set to its array index. MenuSelected treats 0 as back and 1 as
	/// continue, and the keyboard handlers rely on that order.
	/// </summary>
	public UIButton[] MenuBtns ;
	/// <summary>
	/// The length of MyTeam drives the player loops in SetSquadPage and ValidateTeam. OppTeam, both
	/// Prop arrays and both teams' PlayerList are indexed with the same i, so each must be at least
	/// this long.
	/// </summary>
	public SpriteText[] MyTeam ;
	public SpriteText[] OppTeam ;
	public UIButton[] MyTeamBtns ;
	public UIButton[] OppTeamBtns ;
	public UIStateToggleBtn[] MyTeamProp ;
	public UIStateToggleBtn[] OppTeamProp ;

	public bool BackKeyEnable = false;
	public bool ContinueKeyEnable = false;
	/// <summary>
	/// Time of the last blink toggle. blinkStatus is 0 while the instruction text is white and 1
	/// while it is red, and canUpdate gates the blinking.
	/// </summary>
	private float timeOutTextBlinkTime;
	private int blinkStatus;
	private bool canUpdate;
	private Renderer instrTxtRenderer;

	protected void Awake()
	{
		instance = this;
		// The renderer is cached so the blink can change its material colour twice a second
		// without repeated component lookups.
		instrTxtRenderer = InstrText.gameObject.GetComponent<Renderer> ();
		// Starts the page off-screen with key flags and blinking turned off until ShowMe is
		// called.
		this.HideMe ();
	}

	public void addEventListener()
	{
		for(int i=0 ; i<MenuBtns.Length ; i++)
		{
			MenuBtns[i].Data = i ;
			MenuBtns[i].SetValueChangedDelegate(MenuSelected) ;
		}

		for(int i=0 ; i<MyTeamBtns.Length ; i++)
		{
			// The slot index stored here becomes CONTROLLER.EditPlayerIndex in EditMyTeam or
			// EditOppTeam.
			MyTeamBtns[i].Data = i ;
			MyTeamBtns[i].SetValueChangedDelegate(EditMyTeam) ;
			OppTeamBtns[i].Data = i ;
			OppTeamBtns[i].SetValueChangedDelegate(EditOppTeam) ;

			// Role icons and flags are display-only, so their toggles are disabled.
			MyTeamProp[i].controlIsEnabled = false ;
			OppTeamProp[i].controlIsEnabled = false ;

			// On the facebook store, player names cannot be opened for editing, and SetSquadPage
			// blanks the instruction text to match.
			if(CONTROLLER.STORE == "facebook")			{MyTeamBtns[i].controlIsEnabled = false ;}
			if(CONTROLLER.STORE == "facebook")			{OppTeamBtns[i].controlIsEnabled = false ;}
		}

		MyTeamBG.SetValueChangedDelegate(ChangeTeamName) ;
		MyOppBG.SetValueChangedDelegate(ChangeTeamName) ;
		MyTeamFlag.controlIsEnabled = false ;
		OppTeamFlag.controlIsEnabled = false ;
	}

	public void ShowMe()
	{
		// Blinking is armed only outside the facebook store. Resetting the timer to now makes the
		// first switch to red come half a second after the page appears.
		if(CONTROLLER.STORE != "facebook")
		{
			canUpdate = true;
			timeOutTextBlinkTime = Time.time;
			blinkStatus = 0;
		
			instrTxtRenderer.material.color = new Color(1f,1f,1f,1f); 
		}
		SetSquadPage() ;
		// The page is shown and hidden by moving it between SHOWPOS and HIDEPOS, not by activating
		// or deactivating the object.
		this.gameObject.transform.localPosition = CONTROLLER.SHOWPOS ;
		ContinueKeyEnable = true ;
		BackKeyEnable = true ;
	}
	
	public void HideMe()
	{
		ContinueKeyEnable = false ;
		BackKeyEnable = false ;
		canUpdate = false;
		this.gameObject.transform.localPosition = CONTROLLER.HIDEPOS ;
	}


	private void SetSquadPage()
	{
		MyTeamBG.Data = CONTROLLER.myTeamIndex;
		MyOppBG.Data = CONTROLLER.opponentTeamIndex;

		if(InstrText != null)
		{
			if(CONTROLLER.STORE != "facebook")
			{
				if(CONTROLLER.gameMode != "WCC")
				{
					// ChangeTeamName ignores WCC, so in that mode the hint mentions only player
					// names.
					InstrText.Text = "Tap on team and player name to edit." ;
				}
				else
				{
					InstrText.Text = "Tap on player name to edit." ;
				}
			}
			else
			{
				InstrText.Text = string.Empty ;
			}
		}

		MyTeamName.Text = CONTROLLER.TeamList[CONTROLLER.myTeamIndex].teamName.ToUpper() ;
		OppTeamName.Text = CONTROLLER.TeamList[CONTROLLER.opponentTeamIndex].teamName.ToUpper() ;


		// Flag states are named after the team index. For example, team index 3 selects the state
		// "State 3".
		string tempStr = "State " + CONTROLLER.myTeamIndex ;
		MyTeamFlag.SetToggleState(tempStr) ;
		tempStr = "State " + CONTROLLER.opponentTeamIndex ;
		OppTeamFlag.SetToggleState(tempStr) ;
		
		// WPL and FCL replace the flag with a state named after the mode and squeeze the names to
		// half width. Other modes reset the scale because the same text objects are reused across
		// modes.
		if(CONTROLLER.gameMode == "WPL" || CONTROLLER.gameMode == "FCL")
		{
			MyTeamFlag.SetToggleState(CONTROLLER.gameMode) ;
			OppTeamFlag.SetToggleState(CONTROLLER.gameMode) ;
			
			MyTeamName.gameObject.transform.localScale = new Vector3(0.5f, 1, 1) ;
			OppTeamName.gameObject.transform.localScale = new Vector3(0.5f, 1, 1) ;
		}
		else
		{
			MyTeamName.gameObject.transform.localScale = Vector3.one ;
			OppTeamName.gameObject.transform.localScale = Vector3.one ;
		}
		
		// This runs after the mode branch, so on the facebook store the logo index wins. It picks
		// "State n" in WCC and "Custom n" otherwise.
		if (CONTROLLER.STORE == "facebook")
		{
			if(CONTROLLER.gameMode == "WCC")
				tempStr = "State " + CONTROLLER.fbMyTeamLogo ;
			else
				tempStr = "Custom " + CONTROLLER.fbMyTeamLogo ;
			
			MyTeamFlag.SetToggleState(tempStr) ;
			
			if(CONTROLLER.gameMode == "WCC")
				tempStr = "State " + CONTROLLER.fbOppTeamLogo ;
			else
				tempStr = "Custom " + CONTROLLER.fbOppTeamLogo ;
			OppTeamFlag.SetToggleState(tempStr) ;
		}
		
		for (int i = 0; i < MyTeam.Length; i++)
		{
			string currPlrName = CONTROLLER.TeamList[CONTROLLER.myTeamIndex].PlayerList[i].PlayerName ;
			// A name longer than 12 characters is cut to its first 10 and written back into
			// TeamList, so the shorter name persists. A 13-character name becomes 10 characters,
			// while 11- or 12-character names are kept whole.
			if(currPlrName.Length>12)
			{
				currPlrName = currPlrName.Substring(0, 10);
				CONTROLLER.TeamList[CONTROLLER.myTeamIndex].PlayerList[i].PlayerName = currPlrName ;
			}
			
			currPlrName = CONTROLLER.TeamList[CONTROLLER.opponentTeamIndex].PlayerList[i].PlayerName ;
			if(currPlrName.Length>12)
			{
				currPlrName = currPlrName.Substring(0, 10);
				CONTROLLER.TeamList[CONTROLLER.opponentTeamIndex].PlayerList[i].PlayerName = currPlrName ;
			}

			// Only the displayed text is upper-cased; the stored name keeps its case.
			MyTeam[i].Text = CONTROLLER.TeamList[CONTROLLER.myTeamIndex].PlayerList[i].PlayerName.ToUpper() ;
			OppTeam[i].Text = CONTROLLER.TeamList[CONTROLLER.opponentTeamIndex].PlayerList[i].PlayerName.ToUpper() ;
			
			if(CONTROLLER.TeamList[CONTROLLER.myTeamIndex].PlayerList[i].isCaptain)
			{
				MyTeam[i].Text += " (C)" ;
			}
			
			if(CONTROLLER.TeamList[CONTROLLER.opponentTeamIndex].PlayerList[i].isCaptain)
			{
				OppTeam[i].Text += " (C)" ;
			}

			
			// A player with a bowling rank shows "Allround" in slots 0 to 6 and "Bowl" from slot 7
			// on, and a player without a rank shows "Bat". For example, slot 8 with a rank shows
			// "Bowl".
			if(i<=6)
			{
				if(CONTROLLER.TeamList[CONTROLLER.myTeamIndex].PlayerList[i].BowlerList.bowlingRank != string.Empty)
				{
					MyTeamProp[i].SetToggleState("Allround") ; 
				}
				else
				{
					MyTeamProp[i].SetToggleState("Bat") ;
				}

				if(CONTROLLER.TeamList[CONTROLLER.opponentTeamIndex].PlayerList[i].BowlerList.bowlingRank != string.Empty)
				{
					OppTeamProp[i].SetToggleState("Allround") ; 
				}
				else
				{
					OppTeamProp[i].SetToggleState("Bat") ;
				}

			}
			else
			{
				if(CONTROLLER.TeamList[CONTROLLER.myTeamIndex].PlayerList[i].BowlerList.bowlingRank != string.Empty)
				{
					MyTeamProp[i].SetToggleState("Bowl") ; 
				}
				else
				{
					MyTeamProp[i].SetToggleState("Bat") ; 
				}

				if(CONTROLLER.TeamList[CONTROLLER.opponentTeamIndex].PlayerList[i].BowlerList.bowlingRank != string.Empty)
				{
					OppTeamProp[i].SetToggleState("Bowl") ; 
				}
				else
				{
					OppTeamProp[i].SetToggleState("Bat") ; 
				}
			}
			
			// for keeper icon
			if(CONTROLLER.TeamList[CONTROLLER.myTeamIndex].PlayerList[i].isKeeper)
			{
				// This is set after the role icon, so a keeper shows the keeper icon whatever
				// their bowling rank.
				MyTeamProp[i].SetToggleState("Keeper") ;
			}
			if(CONTROLLER.TeamList[CONTROLLER.opponentTeamIndex].PlayerList[i].isKeeper)
			{
				OppTeamProp[i].SetToggleState("Keeper") ;
			}
		}
	}

	public void MenuSelected(IUIObject Control)
	{
		UIButton Ctrl = Control as UIButton ;

		// The keyboard handlers pass MenuBtns entries straight in, so this depends on the Data
		// values set in addEventListener.
		if(Ctrl.Data != null) // The button contains the data
		{
			if(((int)Ctrl.Data) == 0)
			{
				this.HideMe();

				// Back goes to the settings prefab when faceBookGameMode is 1, the controls prefab
				// when it is 2, and the toss page otherwise. The prefabs are instantiated anew on
				// each press.
				if(CONTROLLER.faceBookGameMode == 1)
				{
					GameObject instGO, prefabGO ;
					prefabGO = Resources.Load("Prefabs/11_Settings") as GameObject ;
					instGO = Instantiate( prefabGO ) as GameObject ;
					instGO.name = "11_Settings" ;
					instGO.transform.localPosition = new Vector3(0f, 0f, 1f);
				}
				else if(CONTROLLER.faceBookGameMode == 2)
				{
					GameObject instGO, prefabGO ;
					prefabGO = Resources.Load("Prefabs/13_Controls") as GameObject ;
					instGO = Instantiate( prefabGO ) as GameObject ;
					instGO.name = "13_Controls" ;
					instGO.transform.localPosition = new Vector3(0f, 0f, 1f);
				}
				else
				{
					TossPage.instance.ShowMe() ;
				}
			}
			else if(((int)Ctrl.Data) == 1)
			{
				ValidateTeam() ;
			}
		}
	}
	
	/// <summary>
	/// Checks run in a fixed order: my captain, opponent captain, my keeper, opponent keeper, my
	/// bowlers, then opponent bowlers. The first failure shows errors 1 to 10 and stops. Every
	/// check that passed before the failure has already written its CaptainIndex, KeeperIndex or
	/// bowlingOrder.
	/// </summary>
	private void ValidateTeam()
	{
		int i ;
		
		// To validate the Team Captain 
		int captainIndex = 0;
		int capCounter = 0;
		// The loop stops as soon as a second captain is found. With captains in slots 2 and 5,
		// error 1 is raised on reaching slot 5.
		for (i = 0; i < MyTeam.Length; i++)
		{
			if(CONTROLLER.TeamList[CONTROLLER.myTeamIndex].PlayerList[i].isCaptain)
			{
				captainIndex = i;
				capCounter++;
				if(capCounter >= 2)
				{
					StartCoroutine(ShowError(1)) ;
					return;
				}
			}
		}
		
		if(capCounter == 0)
		{
			StartCoroutine(ShowError(2)) ;
			return;
		}
		// With exactly one captain, captainIndex holds that player's slot.
		CONTROLLER.TeamList[CONTROLLER.myTeamIndex].CaptainIndex= captainIndex;
		
		capCounter = 0;
		for (i = 0; i < OppTeam.Length; i++)
		{
			if(CONTROLLER.TeamList[CONTROLLER.opponentTeamIndex].PlayerList[i].isCaptain)
			{
				captainIndex = i;
				capCounter++;
				if(capCounter >= 2)
				{
					StartCoroutine(ShowError(3)) ;
					return;
				}
			}
		}
		
		if(capCounter == 0)
		{
			StartCoroutine(ShowError(4)) ;
			return;
		}
		CONTROLLER.TeamList[CONTROLLER.opponentTeamIndex].CaptainIndex= captainIndex;
		
		
		
		// To validate the wicketkeeper
		
		int keeperIndex = 0;
		int keeperCounter = 0;
		for (i = 0; i < MyTeam.Length; i++)
		{
			if(CONTROLLER.TeamList[CONTROLLER.myTeamIndex].PlayerList[i].isKeeper)
			{
				keeperIndex =i;
				keeperCounter++;
				if(keeperCounter >= 2)
				{
					StartCoroutine(ShowError(5)) ;
					return;
				}
			}
		}
		
		if(keeperCounter == 0)
		{
			StartCoroutine(ShowError(6)) ;
			return;
		}
		CONTROLLER.TeamList[CONTROLLER.myTeamIndex].KeeperIndex = keeperIndex;
		
		keeperCounter = 0;
		for (i = 0; i < OppTeam.Length; i++)
		{
			if(CONTROLLER.TeamList[CONTROLLER.opponentTeamIndex].PlayerList[i].isKeeper)
			{
				keeperIndex = i;
				keeperCounter++;
				if(keeperCounter >= 2)
				{
					StartCoroutine(ShowError(7)) ;
					return;
				}
			}
		}
		
		if(keeperCounter == 0)
		{
			StartCoroutine(ShowError(8)) ;
			return;
		}
		CONTROLLER.TeamList[CONTROLLER.opponentTeamIndex].KeeperIndex = keeperIndex;
		
		
		
		// To validate the bowlers count
		
		int bowCounter = 0;
		// Bowlers are numbered from 1 in slot order. Ranks in slots 5, 7, 8, 9 and 10 give orders
		// 1 to 5. The numbering is written before the count check, so it stays even when the count
		// fails.
		for (i = 0; i < MyTeam.Length; i++)
		{
			if(CONTROLLER.TeamList[CONTROLLER.myTeamIndex].PlayerList[i].BowlerList.bowlingRank != string.Empty)
			{
				bowCounter++; 
				CONTROLLER.TeamList[CONTROLLER.myTeamIndex].PlayerList[i].BowlerList.bowlingOrder = bowCounter ;
			}
		}
		
		// Between 5 and 8 bowlers inclusive is accepted.
		if( bowCounter < 5 || bowCounter > 8)
		{
			StartCoroutine(ShowError(9)) ;
			return;
		}
		
		bowCounter = 0;
		for (i = 0; i < OppTeam.Length; i++)
		{
			if(CONTROLLER.TeamList[CONTROLLER.opponentTeamIndex].PlayerList[i].BowlerList.bowlingRank != string.Empty)
			{
				bowCounter++;
				CONTROLLER.TeamList[CONTROLLER.opponentTeamIndex].PlayerList[i].BowlerList.bowlingOrder = bowCounter;
			}
		}
		
		if( bowCounter < 5 || bowCounter > 8)
		{
			StartCoroutine(ShowError(10)) ;
			return;
		}
		

		// No Errors found
		StartCoroutine(ShowError(0)) ;
	}
	
	/// <summary>
	/// An id above 0 shows a popup with the matching message. An id of 0 is the success path, and
	/// its only yield comes at its end.
	/// </summary>
	IEnumerator ShowError(int id)
	{
		if(id > 0)
		{
			string errorMsg = " " ;
			GameObject prefabGO = Resources.Load("Prefabs/ErrorPopup") as GameObject ;
			GameObject tempGO = Instantiate( prefabGO ) as GameObject ;
			tempGO.name = "ErrorPopup" ;
			tempGO.transform.localPosition = new Vector3(0f, 0f, 1f);
	
			ErrorMsg errorComponent = tempGO.GetComponent("ErrorMsg") as ErrorMsg ;
			// The popup is instantiated even if it lacks an ErrorMsg component, in which case no
			// text is shown. An id above 10 displays a single space.
			if(errorComponent != null)
			{
				if(id == 1)
				{errorMsg = "There should be only one captain in your team" ;}
				else if(id == 2)
				{errorMsg = "Please choose your team captain" ;}
				else if(id == 3)
				{errorMsg = "There should be only one captain in opponent team" ;}
				else if(id == 4)
				{errorMsg = "Please choose opponenet team captain" ;}
				else if(id == 5)
				{errorMsg = "There should be only one wicket keeper in your team" ;}
				else if(id == 6)
				{errorMsg = "Please choose your team wicket keeper" ;}
				else if(id == 7)
				{errorMsg = "There should be only one wicket keeper in opponent team" ;}
				else if(id == 8)
				{errorMsg = "Please choose opponent team wicket keeper" ;}
				else if(id == 9)
				{errorMsg = "There should be minimum 5 and maximum 8 bowlers in your team" ;}
				else if(id == 10)
				{errorMsg = "There should be minimum 5 and maximum 8 bowlers in opponent team" ;}

				errorComponent.DisplayError(errorMsg) ;
			}
		}
		else // Success
		{
			// Playing mode 1 marks the tournament as started. The batting side is A when my team
			// is A and bats first, or when my team is B and bats second. If my team matches
			// neither WPL index, the batting and bowling indexes are left as they were.
			if(CONTROLLER.gameMode == "WPL" || CONTROLLER.gameMode == "FCL")
			{
				if(CONTROLLER.PlayModeSelected == 1)
					CONTROLLER.TournamentStart = true ;

				if(CONTROLLER.WPLTeamIndexA == CONTROLLER.myTeamIndex)
				{
					if(CONTROLLER.meFirstBatting == 1)
					{
						CONTROLLER.WPLBattingTeamIndex = CONTROLLER.WPLPlayingTeamA ;
						CONTROLLER.WPLBowlingTeamIndex = CONTROLLER.WPLPlayingTeamB ;
					}
					else
					{
						CONTROLLER.WPLBattingTeamIndex = CONTROLLER.WPLPlayingTeamB ;
						CONTROLLER.WPLBowlingTeamIndex = CONTROLLER.WPLPlayingTeamA ;
					}
				}
				else if(CONTROLLER.WPLTeamIndexB == CONTROLLER.myTeamIndex )
				{
					if(CONTROLLER.meFirstBatting == 1)
					{
						CONTROLLER.WPLBattingTeamIndex = CONTROLLER.WPLPlayingTeamB ;
						CONTROLLER.WPLBowlingTeamIndex = CONTROLLER.WPLPlayingTeamA ;
					}
					else
					{
						CONTROLLER.WPLBattingTeamIndex = CONTROLLER.WPLPlayingTeamA ;
						CONTROLLER.WPLBowlingTeamIndex = CONTROLLER.WPLPlayingTeamB ;
					}
				}
			}



			// For WCC show team availability
			if(CONTROLLER.gameMode == "WCC")
			{
				// Ranks are stored as strings, so a non-numeric rank makes int.Parse throw.
				// GoodMatch is true only when both ranks are 8 or lower; ranks 3 and 9 give false.
				int myWCCRank = int.Parse(CONTROLLER.TeamList[CONTROLLER.myTeamIndex].rank);
				int oppWCCRank = int.Parse(CONTROLLER.TeamList[CONTROLLER.opponentTeamIndex].rank);

				if(myWCCRank <= 8 && oppWCCRank <= 8)
				{CONTROLLER.GoodMatch = true ;}
				else
				{CONTROLLER.GoodMatch = false ;}
			}

			// FullAdBanner is shown when isPayTMInstalled is false or when fullAdBannerCName is
			// neither empty nor "paytm". Otherwise the ground loads straight from here.
			if(!CONTROLLER.isPayTMInstalled || (CONTROLLER.fullAdBannerCName != "paytm" && CONTROLLER.fullAdBannerCName != string.Empty))
			{
				FullAdBanner.instance.ShowMe() ;
			}
			else
			{
			StartCoroutine(LoadGroundScene());
			}

			yield return new WaitForSeconds(0);
		}
	}


	/// <summary>
	/// The old ground is unloaded and a loading page is shown first. The coroutine then fixes the
	/// WCC batting order, refreshes the squad data, picks the bar-chart overs, and waits 0.2
	/// seconds before saving an edited team list and creating LoadScene.
	/// </summary>
	public IEnumerator LoadGroundScene()
	{
		LandingPage.instance.unLoadGround();
		GameObject prefabGO = Resources.Load("Prefabs/23_LoadingPage") as GameObject ;
		GameObject tempGO = Instantiate( prefabGO ) as GameObject ;
		tempGO.name = "23_LoadingPage" ;
		tempGO.transform.localPosition = new Vector3(0f, 0f, 1f);
		if(CONTROLLER.TeamEdited)
		{tempGO.SendMessage("UpdateText", "saving details...");}
		else
		{tempGO.SendMessage("UpdateText", "Building ground...");}

		SetTeamIndex() ;
		SetSquadPage() ;
		setBarChartDisplayOvers();
		
		// The short wait gives the loading page time to appear before the save.
		yield return new WaitForSeconds(0.2f);
		if(CONTROLLER.TeamEdited)
		{SavePlayerPrefs.SetTeamList();}
		
		
		tempGO.SendMessage("UpdateText", "Loading game assets...");
		prefabGO = Resources.Load("Prefabs/LoadScene") as GameObject ;
		GameObject LoadSceneGO = Instantiate( prefabGO ) as GameObject ;
		LoadSceneGO.name = "LoadScene" ;

	}



	/// <summary>
	/// Only WCC sets the batting and bowling indexes here. In the first innings, meFirstBatting 1
	/// makes my team bat. In the second innings the sides swap, except in faceBookGameMode 2, where
	/// my team always bats.
	/// </summary>
	private void SetTeamIndex()
	{
		if(CONTROLLER.gameMode == "WCC")
		{
			if(CONTROLLER.currentInnings == 0)
			{
				if(CONTROLLER.meFirstBatting == 1)
				{
					CONTROLLER.BattingTeamIndex = CONTROLLER.myTeamIndex ;
					CONTROLLER.BowlingTeamIndex = CONTROLLER.opponentTeamIndex ;
				}
				else
				{
					CONTROLLER.BattingTeamIndex = CONTROLLER.opponentTeamIndex ;
					CONTROLLER.BowlingTeamIndex = CONTROLLER.myTeamIndex ;
				}
			}
			else // second inning
			{
				if(CONTROLLER.faceBookGameMode == 2) // faceBook Challenge Mode
				{
					CONTROLLER.BattingTeamIndex = CONTROLLER.myTeamIndex ;
					CONTROLLER.BowlingTeamIndex = CONTROLLER.opponentTeamIndex ;
				}
				else if(CONTROLLER.meFirstBatting == 1)
				{
					CONTROLLER.BattingTeamIndex = CONTROLLER.opponentTeamIndex ;
					CONTROLLER.BowlingTeamIndex = CONTROLLER.myTeamIndex ;
				}
				else
				{
					CONTROLLER.BattingTeamIndex = CONTROLLER.myTeamIndex ;
					CONTROLLER.BowlingTeamIndex = CONTROLLER.opponentTeamIndex ;
				}
			}
		}
	}
	
	
	
	
	/// <summary>
	/// The previous entry under this mode's key is removed and up to three overs are picked for the
	/// bar chart, then saved as "a|b|c". Integer Random.Range excludes its maximum, so for 10 overs
	/// the first value is 3 or 4 and the second is 8 or 9, giving for example "4|9|0". An over
	/// count not listed leaves the array unchanged but still saves it.
	/// </summary>
	private void setBarChartDisplayOvers()
	{
		string oversKey = saveBarChartOvers() ;
		
		if(PlayerPrefs.HasKey(oversKey))
		{
			PlayerPrefs.DeleteKey(oversKey);
		}
		
		if(CONTROLLER.Overs[CONTROLLER.oversSelectedIndex] == 5)
		{
			CONTROLLER.barChartDisplayOver[0] = 4;
			CONTROLLER.barChartDisplayOver[1] = 0;
			CONTROLLER.barChartDisplayOver[2] = 0;
		}
		else if(CONTROLLER.Overs[CONTROLLER.oversSelectedIndex] == 10)
		{
			CONTROLLER.barChartDisplayOver[0] = (int)Random.Range(3, 6);
			// Redraws until the value differs from the one excluded for this length. For 15 overs
			// the first value lands in 4 to 9 except 7, and the second in 12 to 14.
			while(CONTROLLER.barChartDisplayOver[0] == 5)
			{
				CONTROLLER.barChartDisplayOver[0] = (int)Random.Range(3, 6);
			}
			CONTROLLER.barChartDisplayOver[1] = (int)Random.Range(8, 10);
			CONTROLLER.barChartDisplayOver[2] = 0;
		}
		else if(CONTROLLER.Overs[CONTROLLER.oversSelectedIndex] == 15)
		{
			CONTROLLER.barChartDisplayOver[0] = (int)Random.Range(4, 10);
			while(CONTROLLER.barChartDisplayOver[0] == 7)
			{
				CONTROLLER.barChartDisplayOver[0] = (int)Random.Range(4, 10);
			}
			CONTROLLER.barChartDisplayOver[1] = (int)Random.Range(12, 15);
			CONTROLLER.barChartDisplayOver[2] = 0;
		}
		else if(CONTROLLER.Overs[CONTROLLER.oversSelectedIndex] == 20)
		{
			CONTROLLER.barChartDisplayOver[0] = (int)Random.Range(4, 12);
			while(CONTROLLER.barChartDisplayOver[0] == 8)
			{
				CONTROLLER.barChartDisplayOver[0] = (int)Random.Range(4, 12);
			}
			CONTROLLER.barChartDisplayOver[1] = (int)Random.Range(15, 20);
			CONTROLLER.barChartDisplayOver[2] = 0;
		}
		else if(CONTROLLER.Overs[CONTROLLER.oversSelectedIndex] == 25)
		{
			CONTROLLER.barChartDisplayOver[0] = (int)Random.Range(4, 11);
			while(CONTROLLER.barChartDisplayOver[0] == 9)
			{
				CONTROLLER.barChartDisplayOver[0] = (int)Random.Range(4, 11);
			}
			CONTROLLER.barChartDisplayOver[1] = (int)Random.Range(14, 19);
			// For 25 overs the values fall in 4 to 10 except 9, then 14 to 18, then 22 to 24. For
			// 30 overs they fall in 5 to 13 except 10, then 19 to 24, then 27 to 29.
			CONTROLLER.barChartDisplayOver[2] = (int)Random.Range(22, 25);
		}
		else if(CONTROLLER.Overs[CONTROLLER.oversSelectedIndex] == 30)
		{
			CONTROLLER.barChartDisplayOver[0] = (int)Random.Range(5, 14);
			while(CONTROLLER.barChartDisplayOver[0] == 10)
			{
				CONTROLLER.barChartDisplayOver[0] = (int)Random.Range(5, 14);
			}
			CONTROLLER.barChartDisplayOver[1] = (int)Random.Range(19, 25);
			CONTROLLER.barChartDisplayOver[2] = (int)Random.Range(27, 30);
		}
		
		string myString = CONTROLLER.barChartDisplayOver[0] + "|" + CONTROLLER.barChartDisplayOver[1] + "|" + CONTROLLER.barChartDisplayOver[2];
		PlayerPrefs.SetString(oversKey, myString);
	}
	
	/// <summary>
	/// The key is the game mode plus a play-mode part plus "-BC". WPL in quick play gives
	/// "WPL-Quick-BC". A challenge with PrefabCallingType other than 0 drops the mode and gives
	/// "CH-" plus the match id plus "-BC". An unlisted play mode gives the mode plus "-BC".
	/// </summary>
	private string saveBarChartOvers()
	{
		string returnString = string.Empty;
		returnString = CONTROLLER.gameMode ;
		
		if(CONTROLLER.PlayModeSelected == 0)
		{returnString += "-Quick" ;}
		else if(CONTROLLER.PlayModeSelected == 1)
		{returnString += "-Tournament" ;}
		else if(CONTROLLER.PlayModeSelected == 2)
		{
			if(CONTROLLER.PrefabCallingType == 0)
			{returnString += "-CH-" + CONTROLLER.ChallengeMyUid ;}
			else
			{returnString = "CH-" + CONTROLLER.ChallengeCurrentMatchid ;}
		}
		
		returnString = returnString + "-BC" ;
		
		return returnString;
	}
	
	
	public void EditMyTeam(IUIObject Control)
	{
		UIButton Ctrl = Control as UIButton ;
		if(Ctrl != null)
		{
			// The editor reads which team and slot to edit from CONTROLLER, so both are set before
			// this page hides and hands over.
			CONTROLLER.EditTeamIndex = CONTROLLER.myTeamIndex ;
			CONTROLLER.EditPlayerIndex = (int)Ctrl.Data ;
			
			HideMe() ;
			EditPlayer.instance.EditPlayerInfo() ;
		}
	}
	
	public void EditOppTeam(IUIObject Control)
	{
		UIButton Ctrl = Control as UIButton ;
		if(Ctrl != null)
		{
			CONTROLLER.EditTeamIndex = CONTROLLER.opponentTeamIndex ;
			CONTROLLER.EditPlayerIndex = (int)Ctrl.Data ;

			HideMe() ;
			EditPlayer.instance.EditPlayerInfo() ;
		}
	}

	public void ChangeTeamName(IUIObject Control)
	{
		UIStateToggleBtn Ctrl = Control as UIStateToggleBtn ;

		// Team names can be edited only outside the facebook store and outside WCC. Otherwise the
		// tap is ignored and the page stays shown.
		if(CONTROLLER.STORE != "facebook" && CONTROLLER.gameMode != "WCC")
		{
			if(Ctrl != null)
			{
				CONTROLLER.EditTeamIndex = (int)Ctrl.Data ;

				HideMe() ;
				EditTeam.instance.EditTeamInfo() ;
			}
		}
	}

	protected void Update()
	{
		BlinkActionReplay();
	}

	public void BlinkActionReplay()
	{
		// Runs every frame from Update. Once half a second has passed while canUpdate is set, it
		// flips the instruction text between red and white.
		if((timeOutTextBlinkTime + 0.5f) < Time.time && canUpdate)
		{
			timeOutTextBlinkTime = Time.time;
			if(blinkStatus == 0)
			{
				instrTxtRenderer.material.color = new Color(1f,0f,0f,1f); 
				blinkStatus = 1;
			}
			else
			{
				blinkStatus = 0;
				instrTxtRenderer.material.color = new Color(1f,1f,1f,1f);
			}
		}
	}

	// KeyBoard Functions
	public void KeySSelected()
	{
		// The S key acts like the continue button and runs the same validation.
		MenuSelected(MenuBtns[1]) ;
	}
	
	public void BackKeySelected()
	{
		MenuSelected(MenuBtns[0]) ;
	}
}
