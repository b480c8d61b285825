/*
 * Drives one row of a challenge list and starts or closes the challenge it shows.
 * AssignValuestoPrefab stores which list the row comes from (1 your turn, 2 their turn, 3 recently
 * played) and its index, then fills the labels from that entry in the CONTROLLER lists. The button
 * handlers later reread that entry and copy opponent, team, overs and difficulty data into
 * CONTROLLER's static fields. They then hand off to ChallengeScreenScript, LandingPage or
 * PHPChallengeIntegrator. InitChallengeBox should run before AssignValuestoPrefab, because it
 * records the close button position that FormatChallengeResult later restores.
 */
using UnityEngine;

public class ChallengeBoxScript : MonoBehaviour {
	
	/// <summary>
	/// Holds whichever box ran Awake most recently, so with several boxes alive only the last one
	/// is reachable through it.
	/// </summary>
	public static ChallengeBoxScript instance;
	public GameObject SendChallengeScreen;
	public UIButton ChallengeBtn;
	public UIStateToggleBtn ProfilePic;
	public SpriteText ChallengerName;
	public SpriteText ChallengerComment;
	public SpriteText ChallengerScore;
	public SpriteText ElapsedTime;
	public SpriteText ChallengeMode;
	public UIStateToggleBtn ChallengeType;

	public UIButton CloseBtn;
	public UIStateToggleBtn Stars;

	public GameObject WonChallengeScreen;
	public GameObject LostChallengeScreen;
	public GameObject TiedChallengeScreen;

	private ChallengeScreenScript ChallengeScreenClass;
	private PHPChallengeIntegrator PHPChallengeIntegratorScript;
	private LandingPage LandingPageScript;

	/// <summary>
	/// Which list the row belongs to: 1 your turn, 2 their turn, 3 recently played; any other value
	/// leaves the labels and button handlers doing nothing.
	/// </summary>
	private int SelectedTurn;
	private int SelectedIndex;
	/// <summary>
	/// The close button's position captured in InitChallengeBox, before a "new" result moves it to
	/// CONTROLLER.HIDEPOS.
	/// </summary>
	private Vector3 CloseBtnPos;

	protected void Awake() 
	{	
		instance = this;
		
		ChallengeScreenClass = GameObject.Find ("GUIContainer/24_ChallengeScreen").GetComponent<ChallengeScreenScript>();
		PHPChallengeIntegratorScript = GameObject.Find ("PHPChallengeIntegrator").GetComponent<PHPChallengeIntegrator>();
		
		// LandingPageScript is only found in the MainMenu scene, and the your-turn start path
		// calls LoadGround on it.
		if( ManageScene.activeSceneName() == "MainMenu" )
		{
			LandingPageScript = GameObject.Find ("GUIContainer/00_GameModeNew").GetComponent<LandingPage>();
		}
	}

	/// <summary>
	/// Wires the buttons and saves the close button position; a "new" result parks the button at
	/// HIDEPOS, and FormatChallengeResult moves it back only for other results.
	/// </summary>
	public void InitChallengeBox( string result )
	{
		addEventListener();
		CloseBtnPos = CloseBtn.gameObject.transform.localPosition;
		if( result == "new" )
		{
			CloseBtn.gameObject.transform.localPosition = CONTROLLER.HIDEPOS;
		}
	}

	public void addEventListener()
	{
		ChallengeBtn.SetValueChangedDelegate(StartSelectedChallenge);
		CloseBtn.SetValueChangedDelegate(CloseButtonClicked);
	}

	/// <summary>
	/// Always reads ChallengeTheirTurnList, whatever SelectedTurn is. It stores the index in
	/// CONTROLLER._challengeIndex so updateAfterDeleteChallenge can find the same entry once the
	/// hide request finishes.
	/// </summary>
	public void CloseButtonClicked(IUIObject Control) 
	{
		CONTROLLER.RandomOppUserid = CONTROLLER.ChallengeTheirTurnList[SelectedIndex].ChallengerUserID;
		CONTROLLER.RandomOppUsername = CONTROLLER.ChallengeTheirTurnList[SelectedIndex].ChallengerName;
		CONTROLLER.RandomOppFbpic = CONTROLLER.ChallengeTheirTurnList[SelectedIndex].ChallengerProfilePicture;
		CONTROLLER.ChOpponentIsMyBuddy = CONTROLLER.ChallengeTheirTurnList[SelectedIndex].isBuddy;
		CONTROLLER._challengeIndex = SelectedIndex;

		// Reward 1 maps to easy, 2 to medium and every other value, including 0, to hard.
		if( CONTROLLER.ChallengeTheirTurnList[SelectedIndex].ChallengeReward == 1 )
		{
			CONTROLLER.difficultyMode = "easy";
		}
		else if( CONTROLLER.ChallengeTheirTurnList[SelectedIndex].ChallengeReward == 2 )
		{
			CONTROLLER.difficultyMode = "medium";
		}
		else
		{
			CONTROLLER.difficultyMode = "hard";
		}
		CONTROLLER.PrefabCallingType = 0;

		// The coroutine runs on this component, so it stops if this box is destroyed first.
		StartCoroutine(PHPChallengeIntegratorScript.HideChallenge( CONTROLLER.ChallengeTheirTurnList[SelectedIndex].MatchID ));
	}

	/// <summary>
	/// Uses CONTROLLER._challengeIndex, set by CloseButtonClicked, rather than this box's own
	/// index. "won" shows the win screen with achievement 2, "tied" only the tie screen, and any
	/// other result the loss screen with achievement 19.
	/// </summary>
	public void updateAfterDeleteChallenge()
	{
		if( CONTROLLER.ChallengeTheirTurnList[CONTROLLER._challengeIndex].Result == "won" )
		{
			Instantiate( WonChallengeScreen );
			AchievementsCalculation.instance.calculation(2);
		}
		else if( CONTROLLER.ChallengeTheirTurnList[CONTROLLER._challengeIndex].Result == "tied" )
		{
			Instantiate (TiedChallengeScreen);
		}
		else
		{
			Instantiate( LostChallengeScreen );
			AchievementsCalculation.instance.calculation(19);
		}
		ChallengeScreenClass.HideMe();
	}

	/// <summary>
	/// Turn 1 accepts the challenge and turn 3 starts a rematch against the same opponent; turn 2
	/// has no branch here.
	/// </summary>
	public void StartSelectedChallenge(IUIObject Control) 
	{
		if( SelectedTurn == 1 )
		{
			CONTROLLER.RandomOppUserid = CONTROLLER.ChallengeYourTurnList[SelectedIndex].ChallengerUserID;
			CONTROLLER.RandomOppUsername = CONTROLLER.ChallengeYourTurnList[SelectedIndex].ChallengerName;
			CONTROLLER.RandomOppFbpic = CONTROLLER.ChallengeYourTurnList[SelectedIndex].ChallengerProfilePicture;
			CONTROLLER.ChOpponentIsMyBuddy = CONTROLLER.ChallengeYourTurnList[SelectedIndex].isBuddy;

			CONTROLLER.challengeOppUserid = CONTROLLER.ChallengeYourTurnList[SelectedIndex].ChallengerUserID;
			CONTROLLER.ChallengeCurrentMatchid = CONTROLLER.ChallengeYourTurnList[SelectedIndex].MatchID;
			CONTROLLER.ConfidenceVal = 0;
			// gameMode is set before LoadGround runs, and the team indices only after it.
			CONTROLLER.gameMode = CONTROLLER.ChallengeYourTurnList[SelectedIndex].ChallengeMode;
			LandingPageScript.LoadGround();
			// Sides are swapped: the player takes the challenge's OpponentTeam, and the
			// challenger's own team becomes the opponent.
			CONTROLLER.myTeamIndex = CONTROLLER.ChallengeYourTurnList[SelectedIndex].OpponentTeam;
			CONTROLLER.opponentTeamIndex = CONTROLLER.ChallengeYourTurnList[SelectedIndex].ChallengerTeam;

			// Only the exact string "batting" makes the player bat first; any other type means
			// bowling first.
			if(  CONTROLLER.ChallengeYourTurnList[SelectedIndex].ChallengeType == "batting" )
			{
				CONTROLLER.meFirstBatting = 1;
			}
			else
			{
				CONTROLLER.meFirstBatting = 0;
			}

			if( CONTROLLER.gameMode == "WPL" || CONTROLLER.gameMode == "FCL" )
			{
				CONTROLLER.WPLTeamIndexA = CONTROLLER.myTeamIndex;
				CONTROLLER.WPLTeamIndexB = CONTROLLER.opponentTeamIndex;
				
				// Folds the team index into the range below 10 by removing one band of 10 or 20;
				// for example 23 becomes 3, 14 becomes 4 and 7 stays 7.
				if( CONTROLLER.WPLTeamIndexA >= 20 )
				{
					CONTROLLER.WPLPlayingTeamA = CONTROLLER.WPLTeamIndexA - 20;
				}
				else if( CONTROLLER.WPLTeamIndexA >= 10 )
				{
					CONTROLLER.WPLPlayingTeamA = CONTROLLER.WPLTeamIndexA - 10;
				}
				else
				{
					CONTROLLER.WPLPlayingTeamA = CONTROLLER.WPLTeamIndexA;
				}
				
				if( CONTROLLER.WPLTeamIndexB >= 20 )
				{
					CONTROLLER.WPLPlayingTeamB = CONTROLLER.WPLTeamIndexB - 20;
				}
				else if( CONTROLLER.WPLTeamIndexB >= 10 )
				{
					CONTROLLER.WPLPlayingTeamB = CONTROLLER.WPLTeamIndexB - 10;
				}
				else
				{
					CONTROLLER.WPLPlayingTeamB = CONTROLLER.WPLTeamIndexB;
				}

				// When both sides fold to the same team, team B is moved by one: 9 becomes 8 and 3
				// becomes 4.
				if( CONTROLLER.WPLPlayingTeamA == CONTROLLER.WPLPlayingTeamB )
				{
					if( CONTROLLER.WPLPlayingTeamB >= 9 )
					{
						CONTROLLER.WPLPlayingTeamB--;
					}
					else
					{
						CONTROLLER.WPLPlayingTeamB++;
					}
				}

				// WPLTeamIndexA was just copied from myTeamIndex, so this branch is taken, and the
				// batting-first flag decides which folded team bats.
				if( CONTROLLER.WPLTeamIndexA == CONTROLLER.myTeamIndex )
				{
					if( CONTROLLER.meFirstBatting == 1 )
					{
						CONTROLLER.WPLBattingTeamIndex = CONTROLLER.WPLPlayingTeamA;
						CONTROLLER.WPLBowlingTeamIndex = CONTROLLER.WPLPlayingTeamB;
					}
					else
					{
						CONTROLLER.WPLBattingTeamIndex = CONTROLLER.WPLPlayingTeamB;
						CONTROLLER.WPLBowlingTeamIndex = CONTROLLER.WPLPlayingTeamA;
					}
				}
				else if( CONTROLLER.WPLTeamIndexB == CONTROLLER.myTeamIndex )
				{
					if( CONTROLLER.meFirstBatting == 1 )
					{
						CONTROLLER.WPLBattingTeamIndex = CONTROLLER.WPLPlayingTeamB;
						CONTROLLER.WPLBowlingTeamIndex = CONTROLLER.WPLPlayingTeamA;
					}
					else
					{
						CONTROLLER.WPLBattingTeamIndex = CONTROLLER.WPLPlayingTeamA;
						CONTROLLER.WPLBowlingTeamIndex = CONTROLLER.WPLPlayingTeamB;
					}
				}
			}
			// Stored as an index, the same value FormatScore looks up in CONTROLLER.Overs.
			CONTROLLER.oversSelectedIndex = CONTROLLER.ChallengeYourTurnList[SelectedIndex].ChallengeOvers;

			if( CONTROLLER.ChallengeYourTurnList[SelectedIndex].ChallengeReward == 1 )
			{
				CONTROLLER.difficultyMode = "easy";
			}
			else if( CONTROLLER.ChallengeYourTurnList[SelectedIndex].ChallengeReward == 2 )
			{
				CONTROLLER.difficultyMode = "medium";
			}
			else
			{
				CONTROLLER.difficultyMode = "hard";
			}

			//TargetToChase
			CONTROLLER.TargetToChase = CONTROLLER.ChallengeYourTurnList[SelectedIndex].ChallengerScore;

			// 1 marks a start from a challenge, while CloseButtonClicked sets 0.
			CONTROLLER.PrefabCallingType = 1;

			string isStringPresent = string.Empty;
			// An empty or null result means there is no saved game.
			isStringPresent = AutoSave.ReadFile();

			// In the free version, overs indexes 3, 4 and 5 are checked against their unlock
			// flags. The error popup appears only when there is also no saved game; with a save
			// present, the flow falls through to the save popup instead.
			if( CONTROLLER.ChallengeYourTurnList[SelectedIndex].ChallengeOvers > 2 
			    && CONTROLLER.isFreeVersion
			    )
			{
				if( CONTROLLER.ChallengeYourTurnList[SelectedIndex].ChallengeOvers == 3 )
				{
					if( CONTROLLER.overs10Unlocked == 0 )
					{
						if( isStringPresent == string.Empty
						    || isStringPresent == null
						    )
						{
							ShowErrorPopup("You have to Unlock the\n 10 Overs pack to play this challenge!");
							return;
						}
					}
				} 
				else if( CONTROLLER.ChallengeYourTurnList[SelectedIndex].ChallengeOvers == 4 )
				{
					if( CONTROLLER.overs20Unlocked == 0 )
					{
						if( isStringPresent == string.Empty
						    || isStringPresent == null
						    )
						{
							ShowErrorPopup("You have to Unlock the\n 20 Overs pack to play this challenge!");
							return;
						}
					}
				}
				else if( CONTROLLER.ChallengeYourTurnList[SelectedIndex].ChallengeOvers == 5 )
				{
					if( CONTROLLER.overs30Unlocked == 0 )
					{
						if( isStringPresent == string.Empty
						    || isStringPresent == null
						    )
						{
							ShowErrorPopup("You have to Unlock the\n 30 Overs pack to play this challenge!");
							return;
						}
					}
				}
			}

			// With no saved game the challenge is accepted at once; otherwise the player must
			// first answer the save-game prompt.
			if( isStringPresent == string.Empty ||
			    isStringPresent == null )
			{
				ChallengeScreenClass.AcceptNewChallenge();
			}
			else
			{
				ShowSaveGamePopup();
			}
		}
		else if( SelectedTurn == 3 )
		{
			// Only the opponent is copied; match settings are chosen again on the new-challenge
			// screen.
			CONTROLLER.RandomOppUserid =		 		CONTROLLER.RecentlyPlayedList[SelectedIndex].ChallengerUserID;
			CONTROLLER.RandomOppUsername = 		CONTROLLER.RecentlyPlayedList[SelectedIndex].ChallengerName;
			CONTROLLER.RandomOppFbpic = CONTROLLER.RecentlyPlayedList[SelectedIndex].ChallengerProfilePicture;
			CONTROLLER.ChOpponentIsMyBuddy = CONTROLLER.RecentlyPlayedList[SelectedIndex].isBuddy;
			ChallengeScreenClass.MovetoNewChallenge();
		}
	}

	public void ShowSaveGamePopup()
	{
		GameObject gameQuitConfirmPopup = Resources.Load("Prefabs/GameQuitConfirm") as GameObject;
		
		GameObject dynamicPopupGameObject = Instantiate(gameQuitConfirmPopup) as GameObject;
		
		// Need to Change the GameObject name here
		dynamicPopupGameObject.name = "SaveGamePopup";
		
		//Set co-ordinate of Game Object
		dynamicPopupGameObject.transform.localPosition = new Vector3(0.0f, 0.0f, 1.0f);

		// calledFrom is only set when a QuitConfirm instance exists right after the prefab is
		// created.
		if( QuitConfirm.instance != null )
		{
			QuitConfirm.instance.calledFrom = "ChallengeScreenScript";
		}
	}

	/// <summary>
	/// Must run before either button handler, because both read the turn and index stored here.
	/// </summary>
	public void AssignValuestoPrefab( int turn, int index )
	{
		this.SelectedTurn = turn;
		this.SelectedIndex = index;

		if( turn == 1 )
		{
			ChallengerName.Text = CONTROLLER.ChallengeYourTurnList[index].ChallengerName;
			ChallengerComment.Text = CONTROLLER.ChallengeYourTurnList[index].ChallengerComment;
			ChallengerScore.Text = FormatScore( CONTROLLER.ChallengeYourTurnList[index].ChallengerScore, CONTROLLER.ChallengeYourTurnList[index].ChallengeOvers );
			ElapsedTime.Text = FormatElapsedTime( CONTROLLER.ChallengeYourTurnList[index].ChallengeDate );
			FormatChallengeMode( CONTROLLER.ChallengeYourTurnList[index].ChallengeMode );
			FormatChallengeType( CONTROLLER.ChallengeYourTurnList[index].ChallengeType );
			FormatChallengeResult( CONTROLLER.ChallengeYourTurnList[index].Result );
			FormatReward( CONTROLLER.ChallengeYourTurnList[index].ChallengeReward );
		}

		if( turn == 2 )
		{
			// Removing the collider makes the play button unclickable for rows where it is the
			// other player's turn.
			BoxCollider collider = ChallengeBtn.GetComponent<BoxCollider>();
			
			if(collider!=null)
			{
				Destroy(collider);
			}
			
			ChallengerName.Text = CONTROLLER.ChallengeTheirTurnList[index].ChallengerName;
			ChallengerComment.Text = CONTROLLER.ChallengeTheirTurnList[index].ChallengerComment;
			ChallengerScore.Text = FormatScore( CONTROLLER.ChallengeTheirTurnList[index].ChallengerScore, CONTROLLER.ChallengeTheirTurnList[index].ChallengeOvers );
			// A "new" result shows time left, "tied" shows "Game tied", and anything else is
			// prefixed with "You", for example "You won".
			if( CONTROLLER.ChallengeTheirTurnList[SelectedIndex].Result == "new" )
			{
				ElapsedTime.Text = FormatElapsedTime( CONTROLLER.ChallengeTheirTurnList[index].ChallengeDate );
			}
			else if( CONTROLLER.ChallengeTheirTurnList[SelectedIndex].Result == "tied" )
			{
				ElapsedTime.Text = "Game " + CONTROLLER.ChallengeTheirTurnList[SelectedIndex].Result;
			}
			else
			{
				ElapsedTime.Text = "You " + CONTROLLER.ChallengeTheirTurnList[SelectedIndex].Result;
			}
			FormatChallengeMode( CONTROLLER.ChallengeTheirTurnList[index].ChallengeMode );
			FormatChallengeType( CONTROLLER.ChallengeTheirTurnList[index].ChallengeType );
			FormatChallengeResult( CONTROLLER.ChallengeTheirTurnList[index].Result );
			FormatReward( CONTROLLER.ChallengeTheirTurnList[index].ChallengeReward );
		}

		
		if( turn == 3 )
		{
			ChallengerName.Text = CONTROLLER.RecentlyPlayedList[index].ChallengerName;
			ChallengerComment.Text = CONTROLLER.RecentlyPlayedList[index].ChallengerComment;
			ChallengerScore.Text = FormatScore( CONTROLLER.RecentlyPlayedList[index].ChallengerScore, CONTROLLER.RecentlyPlayedList[index].ChallengeOvers );
			
			if(  CONTROLLER.RecentlyPlayedList[index].Result == "tied" )
			{
				ElapsedTime.Text = "Game " + CONTROLLER.RecentlyPlayedList[index].Result;
			}
			else
			{
				ElapsedTime.Text = "You " + CONTROLLER.RecentlyPlayedList[index].Result;
			}
			FormatChallengeMode( CONTROLLER.RecentlyPlayedList[index].ChallengeMode );
			FormatChallengeType( CONTROLLER.RecentlyPlayedList[index].ChallengeType );
			FormatChallengeResult( CONTROLLER.RecentlyPlayedList[index].Result );
			FormatReward( CONTROLLER.RecentlyPlayedList[index].ChallengeReward );
		}


	}

	/// <summary>
	/// For score 45 and overs index 2 this gives "45 Runs in " plus CONTROLLER.Overs[2] plus "
	/// Over(s)".
	/// </summary>
	public string FormatScore( int score, int overs )
	{
		return "" + score + " Runs in " + CONTROLLER.Overs[overs] + " Over(s)";
	}

	/// <summary>
	/// Treats date as seconds and uses integer division. For example 59 gives "59 secs left", 125
	/// gives "2 mins left", 7200 gives "2 hours left" and 90000 gives "1 day left"; any value under
	/// 60, negatives included, prints as seconds.
	/// </summary>
	public string FormatElapsedTime( long date )
	{
		if( date / 60 < 1 )
		{
			return date + " secs left";
		}
		else if( date / 60 > 0 && date / 60 < 60 )
		{
			if( date / 60 == 1 )
			{
				return "" + (date / 60) + " min left";
			}
			else
			{
				return "" + (date / 60) + " mins left";
			}
		}
		else if ( date / 3600 < 24 )
		{
			if( date / 3600 == 1 )
			{
				return "" + (date / 3600) + " hour left";
			}
			else
			{
				return "" + (date / 3600) + " hours left";
			}
		}
		else
		{
			if( date / 86400 == 1 )
			{
				return "" + (date / 86400) + " day left";
			}
			else
			{
				return "" + (date / 86400) + " days left";
			}
		}
	}

	/// <summary>
	/// Shows the type by toggle state name, then removes the collider so the toggle only displays
	/// and can't be clicked.
	/// </summary>
	public void FormatChallengeType( string type )
	{
		this.ChallengeType.SetToggleState( type );
		BoxCollider collider = ChallengeType.GetComponent<BoxCollider>();
		if(collider!=null)
		{
			Destroy(collider);
		}
	}
	
	/// <summary>
	/// Reward values start at 1 and toggle states at 0, so reward 3 shows state 2.
	/// </summary>
	public void FormatReward( int val )
	{
		this.Stars.SetToggleState( (val-1) );
		BoxCollider collider = Stars.GetComponent<BoxCollider>();
		if(collider!=null)
		{
			Destroy(collider);
		}
	}

	public void FormatChallengeMode( string mode )
	{
		this.ChallengeMode.Text = "in " + mode;
	}

	/// <summary>
	/// Rows with a "new" result, and every recently played row, get a disabled close button, and
	/// its position is left as it is. Other rows enable it and restore the position saved in
	/// InitChallengeBox; their-turn rows also pass their match ID to the challenge screen.
	/// </summary>
	public void FormatChallengeResult( string res )
	{
		if( res == "new" || SelectedTurn == 3 )
		{
			CloseBtn.controlIsEnabled = false;
		}
		else
		{
			if( SelectedTurn == 2 )
			{
				ChallengeScreenClass.ConcatMatchID( CONTROLLER.ChallengeTheirTurnList[SelectedIndex].MatchID );
			}
			CloseBtn.controlIsEnabled = true;
			CloseBtn.gameObject.transform.localPosition = this.CloseBtnPos;
		}
	}

	/// <summary>
	/// Sits at z 0.6, nearer than the save popup at 1.0; the message is only set if the prefab has
	/// an ErrorMsg component.
	/// </summary>
	private void ShowErrorPopup( string errorStr )
	{
		// Loading the Prefab for the Pop Up.
		GameObject invalidUserInputPopup = Resources.Load("Prefabs/ErrorPopup") as GameObject;
		// Loading it in the Scene
		GameObject dynamicPopupGameObject = Instantiate(invalidUserInputPopup) as GameObject;

		// Need to Change the GameObject name here
		dynamicPopupGameObject.name = "ErrorPopup";

		//Set co-ordinate of Game Object
		dynamicPopupGameObject.transform.localPosition = new Vector3(0.0f, 0.0f, 0.6f);

		ErrorMsg dynamicPopupScript = dynamicPopupGameObject.GetComponent("ErrorMsg") as ErrorMsg;

		if(dynamicPopupScript != null)
		{		
			// Calling the Functions in the Script to set Message.
			dynamicPopupScript.DisplayError(errorStr);
		}
	}
}
