/*
 * Runs the challenge setup screen. The player picks their own team, the opponent team, the overs,
 * batting or bowling, and the difficulty, then starts the match. Every selection is kept in static
 * CONTROLLER fields. The arrow handlers change those indexes, and SetNewChallenge then rebuilds
 * the labels, the WPL/FCL batting and bowling indexes, and which arrows are enabled. ShowMe resets
 * the choices, applies any saved "challengeDetails" record and loads the opponent's picture. In
 * the free version it also starts a repeating timer for time-limited overs options. Continue saves
 * the choices and loads the "Ground" scene, and Back returns to the challenge screen.
 */
using UnityEngine;
using System.Collections;

public class NewChallengeScreen : MonoBehaviour {
	
	/// <summary>
	/// Looked up in Awake by its scene path, then used by BackPage to return and by LoadGround to
	/// post analytics.
	/// </summary>
	private ChallengeScreenScript ChallengeScreenClass;

	public SpriteText YourTeamText;
	public SpriteText OpponentTeamText;
	public SpriteText OversText;
	public SpriteText ChallengeModeText;
	public SpriteText DifficultyText;

	public SpriteText GameMode;
	public SpriteText ChosenOpponent;
	
	public UIButton YourTeamLeftArrow;
	public UIButton OpponentTeamLeftArrow;
	public UIButton OversLeftArrow;
	public UIButton ChallengeModeLeftArrow;
	public UIButton DifficultyLeftArrow;

	public UIButton YourTeamRightArrow;
	public UIButton OpponentTeamRightArrow;
	public UIButton OversRightArrow;
	public UIButton ChallengeModeRightArrow;
	public UIButton DifficultyRightArrow;

	public UIButton BackBtn;
	public UIButton ContinueBtn;

	public GameObject ChosenOpponentpic;
	/// <summary>
	/// Cached in Awake; LoadfacebookImages puts either the downloaded picture or
	/// CONTROLLER.DefaultFbpic on its material's mainTexture.
	/// </summary>
	private Renderer choseOppPicRenderer;
	
	/// <summary>
	/// True between ShowMe and HideMe, so it shows whether this screen is currently on screen.
	/// </summary>
	public bool BackKeyEnable;

	public SpriteText TimerText;

	/// <summary>
	/// Recreated as a 4x4 ARGB32 texture on each LoadfacebookImages run before any download fills
	/// it.
	/// </summary>
	Texture2D RandomOppFbpic2D;  

	/// <summary>
	/// GameObject.Find returns null if the path is missing, and the chained GetComponent then
	/// throws. HideMe is called last so the screen starts parked at HIDEPOS.
	/// </summary>
	void Awake () {
		choseOppPicRenderer		= ChosenOpponentpic.gameObject.GetComponent<Renderer>();
		ChallengeScreenClass 	= GameObject.Find("GUIContainer/24_ChallengeScreen").GetComponent<ChallengeScreenScript>();
		HideMe();
	}

	/// <summary>
	/// Data tags each arrow with its row: 0 own team, 1 opponent team, 2 overs, 3 batting/bowling,
	/// 4 difficulty. The left and right arrows of a row share one handler that branches on this
	/// tag.
	/// </summary>
	public void addEventListener() {
		BackBtn.SetValueChangedDelegate(BackPage);
		ContinueBtn.SetValueChangedDelegate(StartGame);

		YourTeamLeftArrow.Data = 0;
		YourTeamLeftArrow.SetValueChangedDelegate(LeftMenuSelected);

		OpponentTeamLeftArrow.Data = 1;
		OpponentTeamLeftArrow.SetValueChangedDelegate(LeftMenuSelected);

		OversLeftArrow.Data = 2;
		OversLeftArrow.SetValueChangedDelegate(LeftMenuSelected);

		ChallengeModeLeftArrow.Data = 3;
		ChallengeModeLeftArrow.SetValueChangedDelegate(LeftMenuSelected);

		DifficultyLeftArrow.Data = 4;
		DifficultyLeftArrow.SetValueChangedDelegate(LeftMenuSelected);


		YourTeamRightArrow.Data = 0;
		YourTeamRightArrow.SetValueChangedDelegate(RightMenuSelected);

		OpponentTeamRightArrow.Data = 1;
		OpponentTeamRightArrow.SetValueChangedDelegate(RightMenuSelected);

		OversRightArrow.Data = 2;
		OversRightArrow.SetValueChangedDelegate(RightMenuSelected);

		ChallengeModeRightArrow.Data = 3;
		ChallengeModeRightArrow.SetValueChangedDelegate(RightMenuSelected);

		DifficultyRightArrow.Data = 4;
		DifficultyRightArrow.SetValueChangedDelegate(RightMenuSelected);
	}

	/// <summary>
	/// The picture coroutine runs on while ResetData loads the selections, so the image can arrive
	/// after the screen has moved to SHOWPOS.
	/// </summary>
	public void ShowMe() {
		CONTROLLER.unlockProFeatureCurrentlySelectedMode  = "challengeFriend";
		GameMode.Text = "" + CONTROLLER.gameMode + " CHALLENGE";
		StartCoroutine(LoadfacebookImages()); 
		ResetData();
		ChosenOpponentDetails();
		gameObject.transform.localPosition = CONTROLLER.SHOWPOS;
		BackKeyEnable = true;
		CheckAndRunTimerLoop();
	}

	/// <summary>
	/// Only the free version with at least one of the 10, 20 or 30 overs options unlocked polls the
	/// timer, every 0.1 s after a 0.1 s delay. HideMe and StartGame cancel it.
	/// </summary>
	private void CheckAndRunTimerLoop(){
		if(CONTROLLER.isFreeVersion){
			if(CONTROLLER.overs10Unlocked == 1 || CONTROLLER.overs20Unlocked == 1 || CONTROLLER.overs30Unlocked == 1){
				InvokeRepeating("PROFeatureTimerUpdate", 0.1f, 0.1f);
			}
		}
	}

	/// <summary>
	/// Overs indexes 3, 4 and 5 are the 10, 20 and 30 over options. While one is selected,
	/// TimerText shows its validity status. When that option's unlocked flag drops to 0, the
	/// selection falls back to index 1 ("2" overs) and both arrows are re-enabled. SetNewChallenge
	/// is not called here, so the label is written directly. Other indexes leave TimerText as it
	/// is.
	/// </summary>
	private void PROFeatureTimerUpdate(){
		if(CONTROLLER.oversSelectedIndex == 3){
			TimerText.Text = CONTROLLER.overs10TimeValidityStatus;
			if(CONTROLLER.overs10Unlocked == 0){
				CONTROLLER.oversSelectedIndex = 1;
				OversText.Text = "2";
				TimerText.Text = string.Empty;
				OversLeftArrow.controlIsEnabled = true;
				OversRightArrow.controlIsEnabled = true;
			}
		}
		else if(CONTROLLER.oversSelectedIndex == 4){
			TimerText.Text = CONTROLLER.overs20TimeValidityStatus;
			if(CONTROLLER.overs20Unlocked == 0){
				CONTROLLER.oversSelectedIndex = 1;
				OversText.Text = "2";
				TimerText.Text = string.Empty;
				OversLeftArrow.controlIsEnabled = true;
				OversRightArrow.controlIsEnabled = true;
			}
		}
		else if(CONTROLLER.oversSelectedIndex == 5){
			TimerText.Text = CONTROLLER.overs30TimeValidityStatus;
			if(CONTROLLER.overs30Unlocked == 0){
				CONTROLLER.oversSelectedIndex = 1;
				OversText.Text = "2";
				TimerText.Text = string.Empty;
				OversLeftArrow.controlIsEnabled = true;
				OversRightArrow.controlIsEnabled = true;
			}
		}
	}

	/// <summary>
	/// Shows CONTROLLER.RandomOppUsername; the picture is handled separately by LoadfacebookImages.
	/// </summary>
	public void ChosenOpponentDetails() {
		ChosenOpponent.Text = CONTROLLER.RandomOppUsername;
	}

	/// <summary>
	/// Hides this screen and re-shows the challenge screen, resetting its size and position before
	/// applying layout 3.
	/// </summary>
	public void BackPage(IUIObject Control) {
		HideMe();
		ChallengeScreenClass.ShowMe();
		ChallengeScreenClass.ResetSizeandPosition();
		ChallengeScreenClass.SetSizeandPosition(3);
	}

	/// <summary>
	/// Decrements the tagged index, then SetNewChallenge refreshes everything. For teams, an index
	/// that lands on the other team's index moves once more. For example, own team 3 with opponent
	/// 2 becomes 2, clashes, and ends at 1. Lower bounds are enforced only by DisableBtns disabling
	/// the arrow.
	/// </summary>
	public void LeftMenuSelected(IUIObject Control)  {
		UIButton tempBtn = Control as UIButton;
		if(tempBtn != null) {
			if((int)tempBtn.Data ==  0) {
				CONTROLLER.myTeamIndex--;
				if(CONTROLLER.myTeamIndex == CONTROLLER.opponentTeamIndex) {
					CONTROLLER.myTeamIndex--;
				}
			} else if((int)tempBtn.Data ==  1) {
				CONTROLLER.opponentTeamIndex--;
				if(CONTROLLER.myTeamIndex == CONTROLLER.opponentTeamIndex) {
					CONTROLLER.opponentTeamIndex--;
				}
			} else if((int)tempBtn.Data ==  2) {
				TimerText.Text = string.Empty;
				if(CONTROLLER.isFreeVersion){
					// Free version: at index 3 or below it is a plain decrement. From 5 or 4 it
					// jumps to the nearest lower unlocked tier, else to 2 (5 overs). For example,
					// from 5 with only 10 overs unlocked it lands on 3.
					if(CONTROLLER.oversSelectedIndex <= 3){
						CONTROLLER.oversSelectedIndex--;
					}
					else if(CONTROLLER.oversSelectedIndex >= 4){
						if(CONTROLLER.oversSelectedIndex == 5){
							if(CONTROLLER.overs20Unlocked == 1){
								CONTROLLER.oversSelectedIndex = 4;
							}
							else if(CONTROLLER.overs10Unlocked == 1){
								CONTROLLER.oversSelectedIndex = 3;
							}
							else {
								CONTROLLER.oversSelectedIndex = 2;
							}
						}
						else if(CONTROLLER.oversSelectedIndex == 4){
							if(CONTROLLER.overs10Unlocked == 1){
								CONTROLLER.oversSelectedIndex = 3;
							}
							else{
								CONTROLLER.oversSelectedIndex = 2;
							}
						}
					}
				}
				else{
					// The full version steps through all six overs options in order.
					CONTROLLER.oversSelectedIndex--;
				}
			} else if((int)tempBtn.Data ==  3) {
				CONTROLLER.challengeModeIndex--;
			} else if((int)tempBtn.Data == 4) {
				CONTROLLER.difficultyIndex--;
			}
			SetNewChallenge();
		}
	}

	/// <summary>
	/// Mirror of LeftMenuSelected, stepping upward with the same skip over the other team's index.
	/// </summary>
	public void RightMenuSelected(IUIObject Control) {
		UIButton tempBtn = Control as UIButton;
		if(tempBtn != null) {
			if((int)tempBtn.Data ==  0) {
				CONTROLLER.myTeamIndex++;
				if(CONTROLLER.myTeamIndex == CONTROLLER.opponentTeamIndex) {
					CONTROLLER.myTeamIndex++;
				}
			} else if((int)tempBtn.Data ==  1) {
				CONTROLLER.opponentTeamIndex++;
				if(CONTROLLER.myTeamIndex == CONTROLLER.opponentTeamIndex) {
					CONTROLLER.opponentTeamIndex++;
				}
			} else if((int)tempBtn.Data ==  2) {
				TimerText.Text = string.Empty;
				if(CONTROLLER.isFreeVersion){
					// Free version: below 2 it is a plain increment. From 2 upward it jumps to the
					// next unlocked tier in the order 10, 20, 30, and it stays put if none is
					// unlocked. For example, from 2 with only 30 overs unlocked it jumps to 5.
					if(CONTROLLER.oversSelectedIndex < 2){
						CONTROLLER.oversSelectedIndex++;
					}
					else if(CONTROLLER.oversSelectedIndex >= 2){
						if(CONTROLLER.oversSelectedIndex == 2){
							if(CONTROLLER.overs10Unlocked == 1){
								CONTROLLER.oversSelectedIndex = 3;
							}
							else if(CONTROLLER.overs20Unlocked == 1){
								CONTROLLER.oversSelectedIndex = 4;
							}
							else if(CONTROLLER.overs30Unlocked == 1){
								CONTROLLER.oversSelectedIndex = 5;
							}
						}
						else if(CONTROLLER.oversSelectedIndex == 3){
							if(CONTROLLER.overs20Unlocked == 1){
								CONTROLLER.oversSelectedIndex = 4;
							}
							else if(CONTROLLER.overs30Unlocked == 1){
								CONTROLLER.oversSelectedIndex = 5;
							}
						}
						else if(CONTROLLER.oversSelectedIndex == 4){
							if(CONTROLLER.overs30Unlocked == 1){
								CONTROLLER.oversSelectedIndex = 5;
							}
						}
					}
				}
				else{
					CONTROLLER.oversSelectedIndex++;
				}
			} else if((int)tempBtn.Data ==  3) {
				CONTROLLER.challengeModeIndex++;
			}else if((int)tempBtn.Data == 4) {
				CONTROLLER.difficultyIndex++;
			}
			SetNewChallenge();
		}
	}

	/// <summary>
	/// Recomputes every label and derived CONTROLLER value from the current indexes, then resets
	/// the arrow states. Team labels are only written for indexes within TeamList.
	/// </summary>
	public void SetNewChallenge() {
		if ((CONTROLLER.myTeamIndex < CONTROLLER.TeamList.Length) && (CONTROLLER.myTeamIndex >= 0)) {
			YourTeamText.Text = CONTROLLER.TeamList[CONTROLLER.myTeamIndex].teamName.ToUpper();
		}
		if ((CONTROLLER.opponentTeamIndex < CONTROLLER.TeamList.Length) && (CONTROLLER.opponentTeamIndex >= 0))  { 
			OpponentTeamText.Text = CONTROLLER.TeamList[CONTROLLER.opponentTeamIndex].teamName.ToUpper();
		}

		// WPL and FCL modes halve the horizontal scale of both team name labels; other modes
		// restore full scale.
		if(CONTROLLER.gameMode == "WPL" || CONTROLLER.gameMode == "FCL") {
			YourTeamText.gameObject.transform.localScale = new Vector3(0.5f, 1f, 1f);
			OpponentTeamText.gameObject.transform.localScale = new Vector3(0.5f, 1f, 1f);
		} else {
			YourTeamText.gameObject.transform.localScale = Vector3.one;
			OpponentTeamText.gameObject.transform.localScale = Vector3.one;
		}

		// Folds the team indexes into a 0-9 range by subtracting 20 or 10; for example, 23 and 13
		// both become 3. If both sides fold to the same team, team B shifts by one: down when it
		// is 9 or more, otherwise up. For example, A=3 and B=13 gives B=4.
		if(CONTROLLER.gameMode == "WPL" || CONTROLLER.gameMode == "FCL") {
			CONTROLLER.WPLTeamIndexA = CONTROLLER.myTeamIndex;
			CONTROLLER.WPLTeamIndexB = CONTROLLER.opponentTeamIndex;
			if(CONTROLLER.WPLTeamIndexA >= 20) {
				CONTROLLER.WPLPlayingTeamA = CONTROLLER.WPLTeamIndexA - 20; 
			} else if(CONTROLLER.WPLTeamIndexA >= 10) {
				CONTROLLER.WPLPlayingTeamA = CONTROLLER.WPLTeamIndexA - 10; 
			} else  {
				CONTROLLER.WPLPlayingTeamA = CONTROLLER.WPLTeamIndexA; 
			}
			if(CONTROLLER.WPLTeamIndexB >= 20) {
				CONTROLLER.WPLPlayingTeamB = CONTROLLER.WPLTeamIndexB - 20;
			} else if(CONTROLLER.WPLTeamIndexB >= 10) {
				CONTROLLER.WPLPlayingTeamB = CONTROLLER.WPLTeamIndexB - 10; 
			} else {
				CONTROLLER.WPLPlayingTeamB = CONTROLLER.WPLTeamIndexB; 
			}

			if(CONTROLLER.WPLPlayingTeamA == CONTROLLER.WPLPlayingTeamB) {
				if(CONTROLLER.WPLPlayingTeamB >= 9) {
					CONTROLLER.WPLPlayingTeamB--;
				} else {
					CONTROLLER.WPLPlayingTeamB++;
				}
			}

			// WPLTeamIndexA has just been copied from myTeamIndex. So challengeModeIndex 0 makes
			// team A bat and B bowl, and any other value swaps them.
			if(CONTROLLER.WPLTeamIndexA == CONTROLLER.myTeamIndex) {
				if(CONTROLLER.challengeModeIndex == 0) {
					CONTROLLER.WPLBattingTeamIndex = CONTROLLER.WPLPlayingTeamA;
					CONTROLLER.WPLBowlingTeamIndex = CONTROLLER.WPLPlayingTeamB;
				} else {
					CONTROLLER.WPLBattingTeamIndex = CONTROLLER.WPLPlayingTeamB;
					CONTROLLER.WPLBowlingTeamIndex = CONTROLLER.WPLPlayingTeamA;
				}
			} else if(CONTROLLER.WPLTeamIndexB == CONTROLLER.myTeamIndex) {
				if(CONTROLLER.challengeModeIndex == 0) {
					CONTROLLER.WPLBattingTeamIndex = CONTROLLER.WPLPlayingTeamB;
					CONTROLLER.WPLBowlingTeamIndex = CONTROLLER.WPLPlayingTeamA;
				} else {
					CONTROLLER.WPLBattingTeamIndex = CONTROLLER.WPLPlayingTeamA;
					CONTROLLER.WPLBowlingTeamIndex = CONTROLLER.WPLPlayingTeamB;
				}
			}
		}
		
		// Index to overs label: 0→1, 1→2, 2→5, 3→10, 4→20; any other value, including out-of-range
		// ones, shows 30.
		if(CONTROLLER.oversSelectedIndex == 0) {
			OversText.Text = "1";
		} else if(CONTROLLER.oversSelectedIndex == 1) {
			OversText.Text = "2";
		} else if(CONTROLLER.oversSelectedIndex == 2) {
			OversText.Text = "5";
		} else if(CONTROLLER.oversSelectedIndex == 3) {
			OversText.Text = "10";
		} else if(CONTROLLER.oversSelectedIndex == 4) {
			OversText.Text = "20";
		} else {
			OversText.Text = "30";
		}
		
		
		// Any challengeModeIndex other than 0 counts as bowling first.
		if(CONTROLLER.challengeModeIndex == 0) {
			ChallengeModeText.Text = "BATTING";
			CONTROLLER.meFirstBatting = 1;
		} else {
			ChallengeModeText.Text = "BOWLING";
			CONTROLLER.meFirstBatting = 0;
		}
		
		// Any difficultyIndex above 1 (or below 0) maps to hard.
		if(CONTROLLER.difficultyIndex == 0) {
			DifficultyText.Text = "EASY";
			CONTROLLER.difficultyMode = "easy";
		}
		else if(CONTROLLER.difficultyIndex == 1) {
			DifficultyText.Text = "MEDIUM";
			CONTROLLER.difficultyMode = "medium";
		}
		else {
			DifficultyText.Text = "HARD";
			CONTROLLER.difficultyMode = "hard";
		}

		// The order matters. DisableBtns enables the overs right arrow below index 5, and
		// DisableBtnsForFreeUsers then disables it again where needed. Swapping the two calls
		// would undo the free-version lock.
		DisableBtns();
		DisableBtnsForFreeUsers();
	}

	/// <summary>
	/// Disables the overs right arrow when no higher unlocked tier exists. In that case
	/// RightMenuSelected would leave the index unchanged anyway.
	/// </summary>
	private void DisableBtnsForFreeUsers(){
		if(CONTROLLER.isFreeVersion){
			if(CONTROLLER.oversSelectedIndex == 2){
				if(CONTROLLER.overs10Unlocked == 0 && CONTROLLER.overs20Unlocked == 0 && CONTROLLER.overs30Unlocked == 0){
					OversRightArrow.controlIsEnabled = false;
				}
			}
			else if(CONTROLLER.oversSelectedIndex == 3){
				if(CONTROLLER.overs20Unlocked == 0 && CONTROLLER.overs30Unlocked == 0){
					OversRightArrow.controlIsEnabled = false;
				}
			}
			else if(CONTROLLER.oversSelectedIndex == 4){
				if(CONTROLLER.overs30Unlocked == 0){
					OversRightArrow.controlIsEnabled = false;
				}
			}
		}
	}

	public void DisableBtns() {

		// Disabled at index 0, or at 1 when the other team holds 0, because the clash skip would
		// then step to -1. The same rule applies to the opponent arrow below.
		if((CONTROLLER.myTeamIndex < 1) || ((CONTROLLER.myTeamIndex == 1) && (CONTROLLER.opponentTeamIndex == 0))) {
			YourTeamLeftArrow.controlIsEnabled = false;
		} else if(CONTROLLER.myTeamIndex > 0) {
			YourTeamLeftArrow.controlIsEnabled = true;
		}
		
		if((CONTROLLER.opponentTeamIndex < 1) || ((CONTROLLER.opponentTeamIndex == 1) && (CONTROLLER.myTeamIndex == 0))) {
			OpponentTeamLeftArrow.controlIsEnabled = false;
		} else if(CONTROLLER.opponentTeamIndex > 0) {
			OpponentTeamLeftArrow.controlIsEnabled = true;
		}
		
		if(CONTROLLER.oversSelectedIndex <= 0) {
			OversLeftArrow.controlIsEnabled = false;
		} else {
			OversLeftArrow.controlIsEnabled = true;
		}
		
		if(CONTROLLER.challengeModeIndex <= 0) {
			ChallengeModeLeftArrow.controlIsEnabled = false;
		} else {
			ChallengeModeLeftArrow.controlIsEnabled = true;
		}
		
		if(CONTROLLER.difficultyIndex <= 0) {
			 DifficultyLeftArrow.controlIsEnabled = false;
		} else {
			DifficultyLeftArrow.controlIsEnabled = true;
		}
		
		
		// Disabled at the last team, or at the second-to-last when the other team holds the last,
		// because the skip would step past the end of TeamList.
		if((CONTROLLER.myTeamIndex >= CONTROLLER.TeamList.Length-1) || ((CONTROLLER.myTeamIndex ==CONTROLLER.TeamList.Length-2) && (CONTROLLER.opponentTeamIndex >= CONTROLLER.TeamList.Length-1))) {
			YourTeamRightArrow.controlIsEnabled = false;
		} else if(CONTROLLER.myTeamIndex <  CONTROLLER.TeamList.Length-1) {
			YourTeamRightArrow.controlIsEnabled = true;
		}
		
		if((CONTROLLER.opponentTeamIndex >= CONTROLLER.TeamList.Length-1) || ((CONTROLLER.opponentTeamIndex == CONTROLLER.TeamList.Length-2)&& (CONTROLLER.myTeamIndex >= CONTROLLER.TeamList.Length-1))) {
			OpponentTeamRightArrow.controlIsEnabled = false;
		} else if(CONTROLLER.opponentTeamIndex < CONTROLLER.TeamList.Length-1) {
			OpponentTeamRightArrow.controlIsEnabled = true;
		}
		
		
		// Upper limits: overs index 5, challenge mode 1, difficulty 2.
		if(CONTROLLER.oversSelectedIndex >= 5) {
			OversRightArrow.controlIsEnabled = false;
		} else {
			OversRightArrow.controlIsEnabled = true;
		}
		
		if(CONTROLLER.challengeModeIndex >= 1) {
			ChallengeModeRightArrow.controlIsEnabled = false;
		} else {
			ChallengeModeRightArrow.controlIsEnabled = true;
		}
		
		if(CONTROLLER.difficultyIndex >= 2) {
			DifficultyRightArrow.controlIsEnabled = false;
		} else {
			DifficultyRightArrow.controlIsEnabled = true;
		} 
	}

	/// <summary>
	/// Sets the defaults (own team 0, opponent 1, overs 0) before any saved values overwrite them.
	/// challengeModeIndex and difficultyIndex are not reset here, so without a saved record they
	/// keep their earlier values. SetNewChallenge then recomputes the arrow states, replacing the
	/// blanket disabling above.
	/// </summary>
	private void ResetData() { 
		YourTeamLeftArrow.controlIsEnabled = false;
		OpponentTeamLeftArrow.controlIsEnabled = false;
		OversLeftArrow.controlIsEnabled = false;
		ChallengeModeLeftArrow.controlIsEnabled = false;
		DifficultyLeftArrow.controlIsEnabled = false;
	
		YourTeamText.Text  = CONTROLLER.TeamList[0].teamName.ToUpper();
		YourTeamText.Text  = CONTROLLER.TeamList[1].teamName.ToUpper();
		CONTROLLER.myTeamIndex = 0;
		CONTROLLER.opponentTeamIndex = 1;
		CONTROLLER.oversSelectedIndex = 0;
		TimerText.Text = string.Empty;
		GetStoredValues();
		SetNewChallenge();
	}

	/// <summary>
	/// Reads a pipe-separated record of five integers: own team, opponent, overs, mode and
	/// difficulty. A non-numeric part makes int.Parse throw, and fewer than five parts throws when
	/// indexing. The free version always forces overs index 2 (5 overs). In WCC mode, team indexes
	/// above 13 fall back to 0 and 1.
	/// </summary>
	private void GetStoredValues() {
		if(PlayerPrefs.HasKey("challengeDetails")) {
			string str = PlayerPrefs.GetString("challengeDetails");
			string[] spstr = str.Split('|');
			CONTROLLER.myTeamIndex = int.Parse(spstr[0]);
			CONTROLLER.opponentTeamIndex 	= int.Parse(spstr[1]);
			CONTROLLER.oversSelectedIndex = int.Parse(spstr[2]);
			if(CONTROLLER.isFreeVersion){
				CONTROLLER.oversSelectedIndex = 2;
			}
			CONTROLLER.challengeModeIndex = int.Parse(spstr[3]);
			CONTROLLER.difficultyIndex = int.Parse(spstr[4]);
			if(CONTROLLER.gameMode == "WCC") {
				if(CONTROLLER.myTeamIndex > 13){
					CONTROLLER.myTeamIndex = 0;
				}
				if(CONTROLLER.opponentTeamIndex > 13) {
					CONTROLLER.opponentTeamIndex = 1; 
				}
			} 
		}
	}

	/// <summary>
	/// An empty or null URL, a download error or an unfinished request all show
	/// CONTROLLER.DefaultFbpic. On success, LoadImageIntoTexture replaces the 4x4 placeholder's
	/// contents with the downloaded image.
	/// </summary>
	private IEnumerator LoadfacebookImages()
	{
		RandomOppFbpic2D = new Texture2D (4, 4, TextureFormat.ARGB32, false);
		if(CONTROLLER.RandomOppFbpic != null && CONTROLLER.RandomOppFbpic != "" ) { 
			WWW www = new WWW(CONTROLLER.RandomOppFbpic);
			yield return www;
			if (www.isDone) {
				if(www.error == null || www.error == "") {
					www.LoadImageIntoTexture(RandomOppFbpic2D);
					choseOppPicRenderer.material.mainTexture =  RandomOppFbpic2D;
				} else {
					choseOppPicRenderer.material.mainTexture = CONTROLLER.DefaultFbpic;
				} 
			} else {
				choseOppPicRenderer.material.mainTexture = CONTROLLER.DefaultFbpic;
			}
		} else {
			choseOppPicRenderer.material.mainTexture = CONTROLLER.DefaultFbpic;
		}
	}  


	/// <summary>
	/// The timer is cancelled before the scene changes so it stops updating this screen.
	/// </summary>
	private void StartGame(IUIObject Control) { 
		CheckAndCancelInvoke();
		LoadGround();
	}

	/// <summary>
	/// Saves the challenge details and resets ConfidenceVal and PrefabCallingType to 0. It then
	/// posts analytics and spawns the "19_Preload" prefab at z = 1. If a MainMenu instance exists,
	/// its user-detail fetching is stopped, and finally the "Ground" scene loads.
	/// </summary>
	private void LoadGround() {
		SavePlayerPrefs.SetNewChallengeDetails();
		CONTROLLER.ConfidenceVal = 0;
		CONTROLLER.PrefabCallingType = 0;
		ChallengeScreenClass.PostNewChallengeModeOnGoogleAnalytics();
		GameObject PreloadScript =  Resources.Load("Prefabs/19_Preload") as GameObject;
		GameObject game =  Instantiate(PreloadScript) as GameObject;
		game.name = "19_Preload";
		game.transform.localPosition = new Vector3(0, 0, 1.0f);
		if(MainMenu.instance != null) {
			MainMenu.instance.stopGettingUserDetails();
		}
		ManageScene.loadScene("Ground");
	}

	/// <summary>
	/// Spawns the ErrorPopup prefab at z = 0.6 and passes the message on only if the prefab has an
	/// ErrorMsg component.
	/// </summary>
	private void ShowErrorPopup(string errorStr) {
		GameObject ErrorMsgScript =  Resources.Load("Prefabs/ErrorPopup") as GameObject;
		GameObject game =  Instantiate(ErrorMsgScript) as GameObject;
		game.name = "ErrorPopup";
		game.transform.localPosition = new Vector3(0, 0, 0.6f);
		ErrorMsg errorMsg = game.GetComponent("ErrorMsg")  as ErrorMsg;
		if(errorMsg != null) {
			errorMsg.DisplayError(errorStr);
		}
	}

	/// <summary>
	/// Moving the screen to HIDEPOS hides it without deactivating the object, so Awake-cached
	/// references stay valid.
	/// </summary>
	public void HideMe() {
		CheckAndCancelInvoke();
  		gameObject.transform.localPosition = CONTROLLER.HIDEPOS;
		BackKeyEnable = false;
	}

	/// <summary>
	/// The back key goes through the same path as tapping BackBtn.
	/// </summary>
	public void BackKeySelected() {
		BackPage(BackBtn);
	}

	/// <summary>
	/// Only the free version checks, matching CheckAndRunTimerLoop, which only starts the repeat
	/// there.
	/// </summary>
	private void CheckAndCancelInvoke(){
		if(CONTROLLER.isFreeVersion){
			if(IsInvoking("PROFeatureTimerUpdate")){
				CancelInvoke("PROFeatureTimerUpdate");
			}
		}
	}
}
