/*
 * Tracks progress on up to seven timed challenge slots across four game-mode groups and keeps that
 * progress in PlayerPrefs between sessions. A once-a-second countdown decrements realTime and
 * formats timeTxt, and activeChallenge turns the remaining time into how many slots are open.
 * During play, dataTracking reads ball results from the GameModel found in the Ground scene and
 * matchTracking reads match results; both raise counters in the static challengeCONTROLLER grid
 * and set progressTxt and status per slot. Completed slots are then reported online or queued for
 * a retry loop, and the load and save methods convert all of this to and from delimited strings.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine.SceneManagement;

public class GOCGameModel : MonoBehaviour
{
	/// <summary>
	/// Source of the per-ball values (runs, wicket type, extras, over state). It is set only when a
	/// scene named Ground loads and stays null until then, so dataTracking depends on that scene
	/// having loaded.
	/// </summary>
	GameModel interfaceConnector;
	/// <summary>
	/// Popup that receives achievement id 104 whenever a slot completes; like interfaceConnector,
	/// it is assigned only on a Ground scene load.
	/// </summary>
	AchivementHolder achivementHolderScript;
	PHPChallengeIntegrator PHPChallengeIntegratorScript;
	PHPGangIntegrator PHPGangIntegratorScript;
	/// <summary>
	/// Game-mode group per slot, written by assignGameMode and compared with each challenge's
	/// gameMode. Entries start at 0 from assignClass and keep whatever an earlier call wrote when
	/// the current match type does not overwrite them.
	/// </summary>
	public int[] GameMode;
	/// <summary>
	/// Number of slots not yet open; the open count is GOCCONTROLLER.challengeCount minus this. It
	/// defaults to 6 when nothing is saved, so with seven challenges one slot is open at first. It
	/// is saved on quit under activeChallenge.
	/// </summary>
	public int yetToActiveChallenge;
	/// <summary>
	/// Filled in Awake from the orderid preference.
	/// </summary>
	public List<int> updatedOrderId = new List<int>();
	string[] _previousId;
	/// <summary>
	/// saveChallengeData builds this by appending, so it must be emptied before each save or the
	/// new record lands after the old one.
	/// </summary>
	public string wholeChallengeData = string.Empty;
	public int gangMemberCountRewards = 500;

	/// <summary>
	/// Last powerup string read or written, in the batting-'$'-bowling format that savePowerups
	/// produces.
	/// </summary>
	public string _powerupPoints = string.Empty;
	/// <summary>
	/// Last profile statistics string read or written: twelve '|'-separated integers.
	/// </summary>
	public string _statistics = string.Empty;
	/// <summary>
	/// Remaining seconds of the campaign countdown. It is copied from GOCCONTROLLER.realtime in
	/// CampaigntimeTrigger and decremented once per tick.
	/// </summary>
	public double realTime;
	public int _roundedSeconds;
	public int _timeSeconds;
	public int _timeMinutes;
	public int _timeHours;
	public int _timeDays;
	public TimeSpan _time;
	public string timeTxt;
	/// <summary>
	/// Per-slot percentage stored as a string. "100", together with status "Completed", is the pair
	/// the report methods look for.
	/// </summary>
	public string[] progressTxt;
	public string[] status;
	bool _timeStart;
	bool _timeRestart;
	/// <summary>
	/// When true, the countdown stops and dataTracking, matchTracking and loadChallengeData do
	/// nothing.
	/// </summary>
	public bool timeStop;
	int _count;
	string tempStr = string.Empty;
	/// <summary>
	/// Guard between loadChallengeData and forNewUser so that each can call the other without
	/// looping.
	/// </summary>
	bool isCallfromloadchallegne;
	/// <summary>
	/// Builds the challenge arrays first, then finds the two PHP integrator objects by name. Those
	/// objects must exist in the scene where this component starts.
	/// </summary>
	void Awake ()
	{
		assignClass();
		PHPChallengeIntegratorScript = GameObject.Find ("PHPChallengeIntegrator").GetComponent<PHPChallengeIntegrator> ();
		PHPGangIntegratorScript = GameObject.Find ("PHPGangIntegrator").GetComponent<PHPGangIntegrator> ();
		// The saved order ids are joined with '|', and the loop stops one piece short, which skips
		// the empty piece after a trailing '|'. For example, "4|9|" gives 4 and 9. An empty stored
		// value deletes the key instead.
		if (PlayerPrefs.HasKey ("orderid")) {
			string _id = PlayerPrefs.GetString ("orderid");
			if (_id != string.Empty) {
				string[] _idSpiltter = _id.Split ('|');
				int[] _value = new int[_idSpiltter.Length];
				for (int i = 0; i < _idSpiltter.Length - 1; i++) {
					_value [i] = int.Parse (_idSpiltter [i]);
					updatedOrderId.Add (_value [i]);
				}
			} else {
				PlayerPrefs.DeleteKey ("orderid");
			}
		} else {
			updatedOrderId.Clear ();
		}
		// Subscribing lets the Ground scene's GameModel and achievement popup be picked up each
		// time that scene loads. DontDestroyOnLoad keeps this component and its tracking state
		// across scene changes.
		SceneManager.sceneLoaded += onSceneLoaded;
		DontDestroyOnLoad (this);
	}
	
	void onSceneLoaded (Scene scene, LoadSceneMode mode)
	{
		// Other scenes leave both references unchanged.
		if (scene.name == "Ground") {
			interfaceConnector = GameObject.Find ("GUIContainer").GetComponent<GameModel> ();
			achivementHolderScript = GameObject.Find ("13_AchievementPopup").GetComponent<AchivementHolder> ();
		}
	}

	/// <summary>
	/// Loops every 300 seconds: it stops the running countdown by name, starts a server time
	/// request and starts a fresh copy of itself. Starting it by name lets StopCoroutine with the
	/// same string end it.
	/// </summary>
	IEnumerator UpdateserverTime ()
	{
		yield return new WaitForSeconds (300);
		StopCoroutine ("challengeTimeTracking");
		StartCoroutine (PHPGangIntegratorScript.serverTime ());
		StartCoroutine ("UpdateserverTime");
	}
	/// <summary>
	/// Entry point for the five-minute loop. It requests server time at once; the loop's first
	/// refresh comes 300 seconds later.
	/// </summary>
	public void Servertimecheck ()
	{
		StartCoroutine (PHPGangIntegratorScript.serverTime ());
		StartCoroutine ("UpdateserverTime");
	}

	/// <summary>
	/// Waits one second, then takes the remaining time from GOCCONTROLLER.realtime and clears
	/// timeStop so tracking resumes. It restores the saved count of closed slots, using 6 when
	/// nothing is saved, recomputes that count from the time, and starts the once-a-second
	/// countdown.
	/// </summary>
	public IEnumerator CampaigntimeTrigger ()
	{
		yield return new WaitForSeconds (1);
		realTime = GOCCONTROLLER.realtime;
		if (timeStop) {
			timeStop = false;
		}
		if (PlayerPrefs.HasKey ("activeChallenge")) {
			yetToActiveChallenge = PlayerPrefs.GetInt ("activeChallenge");
		} else {
			yetToActiveChallenge = 6;
		}
		activeChallenge ();
		StartCoroutine ("challengeTimeTracking");
	}

	/// <summary>
	/// Allocates seven per-slot entries for GameMode, progressTxt and status. It also builds a 4 ×
	/// 7 grid of counter objects in the static challengeCONTROLLER.challenge, indexed first by game
	/// mode and then by slot. Because the grid is static, each call replaces the grid that every
	/// other script reads.
	/// </summary>
	void assignClass ()
	{
		GameMode = new int[7];
		progressTxt = new string[7];
		status = new string[7];
		challengeCONTROLLER.challenge = new gameModeChallenge[4];
		for (int i = 0; i < 4; i++) {
			challengeCONTROLLER.challenge [i] = new gameModeChallenge ();
			challengeCONTROLLER.challenge [i].goCricket = new goCricketChallenge[7];
			for (int j = 0; j < 7; j++) {
				challengeCONTROLLER.challenge [i].goCricket [j] = new goCricketChallenge ();
				status [j] = string.Empty;
			}
		}
	}

	/// <summary>
	/// Each run is one tick: it waits a second, decrements realTime and starts a new copy of itself
	/// by name, which is how the countdown repeats. When realTime is already below zero or timeStop
	/// is set, it sets timeStop and ends without restarting.
	/// </summary>
	IEnumerator challengeTimeTracking ()
	{
		yield return new WaitForSeconds (1f);
		if (realTime >= 0 && !timeStop) {
			realTime--;
		} else {
			timeStop = true;
			yield break; 
		}
		// The largest non-zero unit decides the text. For example, realTime 90060 is 1 day, 1 hour
		// and 1 minute, so timeTxt becomes "1 Day left".
		_time = TimeSpan.FromSeconds (double.Parse (realTime.ToString ()));
		if (_time.Days == 0) {
			if (_time.Hours == 0) {
				if (_time.Minutes == 0) {
					// With every unit at zero, nothing is written and timeTxt keeps its last text.
					// Seconds can go negative: when realTime was 0, the decrement gives -1,
					// TimeSpan seconds is -1, and the else branch runs, so the check below marks
					// the countdown Expired.
					if (_time.Seconds == 0) {
							
					} else {
						timeTxt = string.Empty + _time.Seconds + " Secs left";
						if (_time.Seconds <= 0) {
							timeStop = true;
							timeTxt = "Expired";
							// A non-zero campaign id raises CONTROLLER.isCampaignupdate and ends
							// without rescheduling. With id 0 the flow falls through to the
							// restart below, and the next tick finds realTime negative and stops.
							if (GOCCONTROLLER.campaignID != 0) {
								CONTROLLER.isCampaignupdate = true;
								yield break;
							}
						}
					}
				} else {
					// The unit is singular below 2, so 1 reads "Min left" and 59 reads "Mins
					// left".
					tempStr = _time.Minutes < 2 ? " Min left" : " Mins left";
					timeTxt = _time.Minutes + tempStr;
				}
			} else {
				tempStr = _time.Hours < 2 ? " Hr left" : " Hrs left";
				timeTxt = _time.Hours + tempStr;
			}
		} else {
			tempStr = _time.Days < 2 ? " Day left" : " Days left";
			timeTxt = _time.Days + tempStr;
		}
		// timeTxt is empty only if nothing has been written yet, for example when the first tick
		// lands on zero. In that case fresh server time is requested.
		if (string.IsNullOrEmpty (timeTxt)) {
			timeTxt = "Calculating...";
			StartCoroutine (PHPGangIntegratorScript.serverTime ());
			StopCoroutine ("challengeTimeTracking");
		}
			StartCoroutine ("challengeTimeTracking");
	}

	/// <summary>
	/// Splits challengedetail[0].duRation into sevenths and sets how many slots stay closed from
	/// where realTime falls; the lower bounds subtract from challengedetail[1].duRation. With both
	/// durations 700 (a step of 100), realTime 650 matches only the first window, leaving 6 closed,
	/// and 550 leaves 5. Windows share endpoints and later checks win, so 600 ends at 5. The
	/// windows are evaluated only while at least one slot is already open.
	/// </summary>
	public void activeChallenge ()
	{
		if (GOCCONTROLLER.challengeCount - yetToActiveChallenge > 0) {
			if (realTime <= GOCCONTROLLER.challengedetail [0].duRation && realTime >= GOCCONTROLLER.challengedetail [1].duRation - GOCCONTROLLER.challengedetail [0].duRation / 7) {
				yetToActiveChallenge = 6;
			}
			if (realTime <= GOCCONTROLLER.challengedetail [0].duRation - GOCCONTROLLER.challengedetail [0].duRation / 7 && realTime >= GOCCONTROLLER.challengedetail [1].duRation - GOCCONTROLLER.challengedetail [0].duRation / 7 * 2) {
				yetToActiveChallenge = 5;
			}
			if (realTime <= GOCCONTROLLER.challengedetail [0].duRation - GOCCONTROLLER.challengedetail [0].duRation / 7 * 2 && realTime >= GOCCONTROLLER.challengedetail [1].duRation - GOCCONTROLLER.challengedetail [0].duRation / 7 * 3) {
				yetToActiveChallenge = 4;
			}
			if (realTime <= GOCCONTROLLER.challengedetail [0].duRation - GOCCONTROLLER.challengedetail [0].duRation / 7 * 3 && realTime >= GOCCONTROLLER.challengedetail [1].duRation - GOCCONTROLLER.challengedetail [0].duRation / 7 * 4) {
				yetToActiveChallenge = 3;
			}
			if (realTime <= GOCCONTROLLER.challengedetail [0].duRation - GOCCONTROLLER.challengedetail [0].duRation / 7 * 4 && realTime >= GOCCONTROLLER.challengedetail [1].duRation - GOCCONTROLLER.challengedetail [0].duRation / 7 * 5) {
				yetToActiveChallenge = 2;
			}
			if (realTime <= GOCCONTROLLER.challengedetail [0].duRation - GOCCONTROLLER.challengedetail [0].duRation / 7 * 5 && realTime >= GOCCONTROLLER.challengedetail [1].duRation - GOCCONTROLLER.challengedetail [0].duRation / 7 * 6) {
				yetToActiveChallenge = 1;
			}
			// Below the sixth step, every slot opens; with the durations above, realTime 50 gives
			// 0 closed.
			if (realTime <= GOCCONTROLLER.challengedetail [1].duRation - GOCCONTROLLER.challengedetail [0].duRation / 7 * 6) {
				yetToActiveChallenge = 0;
			}
		}
		if (GOCPage.instance != null) {
			// Shows the open-slot count, or "-" when it is zero.
			GOCPage.instance.campaignCount.Text = string.Empty + (GOCCONTROLLER.challengeCount - yetToActiveChallenge);
			if (GOCPage.instance.campaignCount.Text == "0") {
				GOCPage.instance.campaignCount.Text = "-";
			}
		}
	}

	/// <summary>
	/// Uses per-ball values already placed on interfaceConnector. For each open slot whose game
	/// mode, difficulty and confidence match the current match, it adds to every counter that has a
	/// target and turns the counter into a percentage of that target. Reaching 100 marks the slot
	/// Completed and pushes achievement 104. The blocks run in order and each checks status, so
	/// once one block completes a slot, the later ones skip it for the same ball.
	/// </summary>
	public void dataTracking ()
	{
		// Refreshes GameMode for the current match type before any slot is compared.
		assignGameMode ();
		if (!timeStop) {
			if (CONTROLLER.ChallengeLoginData.InitialLogin) {
				for (int i = 0; i < GOCCONTROLLER.challengeCount - yetToActiveChallenge; i++) {

					// Counters live at challenge[mode][slot]. A slot is skipped while its tracked
					// totalMembers equals the target totalMembers.
					if (GOCCONTROLLER.challengedetail [i].gameMode == GameMode [i] && challengeCONTROLLER.challenge [GOCCONTROLLER.challengedetail [i].gameMode].goCricket [i].totalMembers != GOCCONTROLLER.challengedetail [i].totalMembers) {

						// Batting branch: the player's team must be the batting side.
						if (CONTROLLER.myTeamIndex == CONTROLLER.BattingTeamIndex && GOCCONTROLLER.challengedetail [i].diffCulty == CONTROLLER.difficultyMode && GOCCONTROLLER.challengedetail [i].confiDence == CONTROLLER.ConfidenceVal) {
						
						// A six counts when the slot has either a six target or a boundary target,
						// so boundary slots also collect sixes here for the total computed below.
						if (interfaceConnector.transferRunScore == 6 ) {
								if(GOCCONTROLLER.challengedetail [i].totalSix!=0 && status[i] != "Completed"|| GOCCONTROLLER.challengedetail [i].totalBoundary!=0 && status[i] != "Completed"){
							challengeCONTROLLER.challenge [GOCCONTROLLER.challengedetail [i].gameMode].goCricket [i].totalSix += 1;
							// A zero six target leaves progress to the boundary block. Otherwise,
							// for example, a target of 5 and the third six give "60".
							if (GOCCONTROLLER.challengedetail [i].totalSix == 0) {} else if ((float)challengeCONTROLLER.challenge [GOCCONTROLLER.challengedetail [i].gameMode].goCricket [i].totalSix / (float)GOCCONTROLLER.challengedetail [i].totalSix * 100 < 100) {
								progressTxt [i] = string.Empty + ((float)challengeCONTROLLER.challenge [GOCCONTROLLER.challengedetail [i].gameMode].goCricket [i].totalSix / (float)GOCCONTROLLER.challengedetail [i].totalSix) * 100;
							} else {
								progressTxt [i] = "100";
								status [i] = "Completed";
										achivementHolderScript.PushId (104);
							        }
								}
						}

						// Fours follow the same rule as sixes. For example, a four target of 4 and
						// the first four give "25".
						if (interfaceConnector.transferRunScore == 4) {
								if(GOCCONTROLLER.challengedetail [i].totalFour!=0 && status[i] != "Completed" || GOCCONTROLLER.challengedetail [i].totalBoundary!=0 && status[i] != "Completed"){
							challengeCONTROLLER.challenge [GOCCONTROLLER.challengedetail [i].gameMode].goCricket [i].totalFour += 1;
							if (GOCCONTROLLER.challengedetail [i].totalFour == 0) {} else if ((float)challengeCONTROLLER.challenge [GOCCONTROLLER.challengedetail [i].gameMode].goCricket [i].totalFour / (float)GOCCONTROLLER.challengedetail [i].totalFour * 100 < 100) {
								progressTxt [i] = string.Empty + ((float)challengeCONTROLLER.challenge [GOCCONTROLLER.challengedetail [i].gameMode].goCricket [i].totalFour / (float)GOCCONTROLLER.challengedetail [i].totalFour) * 100;
							} else {
								progressTxt [i] = "100";
								status [i] = "Completed";
										achivementHolderScript.PushId (104);
							        }
								}
						}
						// Every scoring value from 0 up adds to the run total, including a 4 or 6
						// already counted above. For example, a target of 50 with runs reaching 20
						// gives "40".
						if (interfaceConnector.transferRunScore >= 0) {
								if(GOCCONTROLLER.challengedetail [i].totalRuns!=0 && 
							status[i] != "Completed")
							
						{
							
							challengeCONTROLLER.challenge [GOCCONTROLLER.challengedetail [i].gameMode].goCricket [i].totalRuns += interfaceConnector.transferRunScore;
							if ((float)challengeCONTROLLER.challenge [GOCCONTROLLER.challengedetail [i].gameMode].goCricket [i].totalRuns / (float)GOCCONTROLLER.challengedetail [i].totalRuns * 100 < 100) {
								progressTxt [i] = string.Empty + ((float)challengeCONTROLLER.challenge [GOCCONTROLLER.challengedetail [i].gameMode].goCricket [i].totalRuns / (float)GOCCONTROLLER.challengedetail [i].totalRuns) * 100;
							} else {
								progressTxt [i] = "100";
								status [i] = "Completed";
										achivementHolderScript.PushId (104);
							        }
								}
						}
							// The boundary counter is recomputed as fours plus sixes rather than
							// incremented, so it stays in step with those two counters. For
							// example, 3 fours and 2 sixes against a target of 10 give "50".
							if (GOCCONTROLLER.challengedetail [i].totalBoundary != 0 && (interfaceConnector.transferRunScore == 4 || interfaceConnector.transferRunScore == 6) && status [i] != "Completed") {
								challengeCONTROLLER.challenge [GOCCONTROLLER.challengedetail [i].gameMode].goCricket [i].totalBoundary = challengeCONTROLLER.challenge [GOCCONTROLLER.challengedetail [i].gameMode].goCricket [i].totalFour + challengeCONTROLLER.challenge [GOCCONTROLLER.challengedetail [i].gameMode].goCricket [i].totalSix;
							if ((float)challengeCONTROLLER.challenge [GOCCONTROLLER.challengedetail [i].gameMode].goCricket [i].totalBoundary / (float)GOCCONTROLLER.challengedetail [i].totalBoundary * 100 < 100) {
								progressTxt [i] = string.Empty + ((float)challengeCONTROLLER.challenge [GOCCONTROLLER.challengedetail [i].gameMode].goCricket [i].totalBoundary / (float)GOCCONTROLLER.challengedetail [i].totalBoundary) * 100;
							} else {
								progressTxt [i] = "100";
								status [i] = "Completed";
									achivementHolderScript.PushId (104);
								}
						}
						// Any ball worth 0 to 3 runs adds its run value, so a two adds 2. A dot
						// ball passes the check but adds nothing.
						if (GOCCONTROLLER.challengedetail [i].totalSingleRuns != 0 && interfaceConnector.transferRunScore <= 3 && status [i] != "Completed") {
							
							challengeCONTROLLER.challenge [GOCCONTROLLER.challengedetail [i].gameMode].goCricket [i].totalSingleRuns += interfaceConnector.transferRunScore;
							if ((float)challengeCONTROLLER.challenge [GOCCONTROLLER.challengedetail [i].gameMode].goCricket [i].totalSingleRuns / (float)GOCCONTROLLER.challengedetail [i].totalSingleRuns * 100 < 100) {
								progressTxt [i] = string.Empty + ((float)challengeCONTROLLER.challenge [GOCCONTROLLER.challengedetail [i].gameMode].goCricket [i].totalSingleRuns / (float)GOCCONTROLLER.challengedetail [i].totalSingleRuns) * 100;
							} else {
								progressTxt [i] = "100";
								status [i] = "Completed";
									achivementHolderScript.PushId (104);
								}
						
						    }
					}

						// Bowling branch, with the same difficulty and confidence match and the
						// slot not yet completed. transferWicketType values are compared with the
						// string targetwicketType, and each specific wicket type measures against
						// the slot's totalWickets target.
						if (CONTROLLER.myTeamIndex == CONTROLLER.BowlingTeamIndex && GOCCONTROLLER.challengedetail [i].diffCulty == CONTROLLER.difficultyMode && GOCCONTROLLER.challengedetail [i].confiDence == CONTROLLER.ConfidenceVal && status [i] != "Completed") {
							
						if (interfaceConnector.transferWicketType == 1 && GOCCONTROLLER.challengedetail [i].targetwicketType == "1" && GOCCONTROLLER.challengedetail [i].totalWickets!=0) {
							challengeCONTROLLER.challenge [GOCCONTROLLER.challengedetail [i].gameMode].goCricket [i].bowLed += 1;
							if ((float)challengeCONTROLLER.challenge [GOCCONTROLLER.challengedetail [i].gameMode].goCricket [i].bowLed / (float)GOCCONTROLLER.challengedetail [i].totalWickets * 100 < 100) {
								progressTxt [i] = string.Empty + ((float)challengeCONTROLLER.challenge [GOCCONTROLLER.challengedetail [i].gameMode].goCricket [i].bowLed / (float)GOCCONTROLLER.challengedetail [i].totalWickets) * 100;
							} else {
								progressTxt [i] = "100";
								status [i] = "Completed";
									achivementHolderScript.PushId (104);
								}
						}
							if (interfaceConnector.transferWicketType == 2 && GOCCONTROLLER.challengedetail [i].targetwicketType == "2" && GOCCONTROLLER.challengedetail [i].totalWickets != 0 && status [i] != "Completed") {
							challengeCONTROLLER.challenge [GOCCONTROLLER.challengedetail [i].gameMode].goCricket [i].lBw += 1;
							if ((float)challengeCONTROLLER.challenge [GOCCONTROLLER.challengedetail [i].gameMode].goCricket [i].lBw / (float)GOCCONTROLLER.challengedetail [i].totalWickets * 100 < 100) {
								progressTxt [i] = string.Empty + ((float)challengeCONTROLLER.challenge [GOCCONTROLLER.challengedetail [i].gameMode].goCricket [i].lBw / (float)GOCCONTROLLER.challengedetail [i].totalWickets) * 100;
							} else {
								progressTxt [i] = "100";
								status [i] = "Completed";
									achivementHolderScript.PushId (104);
								}
						}

							// Wicket types 3 and 5 both feed the target type "3".
							if (interfaceConnector.transferWicketType == 3 || interfaceConnector.transferWicketType == 5) {
							   if(GOCCONTROLLER.challengedetail [i].targetwicketType == "3" && GOCCONTROLLER.challengedetail [i].totalWickets != 0 && status [i] != "Completed"){
							challengeCONTROLLER.challenge [GOCCONTROLLER.challengedetail [i].gameMode].goCricket [i].cauGht += 1;
							if ((float)challengeCONTROLLER.challenge [GOCCONTROLLER.challengedetail [i].gameMode].goCricket [i].cauGht / (float)GOCCONTROLLER.challengedetail [i].totalWickets * 100 < 100) {
								progressTxt [i] = string.Empty + ((float)challengeCONTROLLER.challenge [GOCCONTROLLER.challengedetail [i].gameMode].goCricket [i].cauGht / (float)GOCCONTROLLER.challengedetail [i].totalWickets) * 100;
							} else {
								progressTxt [i] = "100";
								status [i] = "Completed";
										achivementHolderScript.PushId (104);
							        }
							     }
						}
						if (interfaceConnector.transferWicketType == 4 && GOCCONTROLLER.challengedetail [i].targetwicketType == "4" && GOCCONTROLLER.challengedetail [i].totalWickets != 0 && status [i] != "Completed") {
							challengeCONTROLLER.challenge [GOCCONTROLLER.challengedetail [i].gameMode].goCricket [i].runOut += 1;
							if ((float)challengeCONTROLLER.challenge [GOCCONTROLLER.challengedetail [i].gameMode].goCricket [i].runOut / (float)GOCCONTROLLER.challengedetail [i].totalWickets * 100 < 100) {
								progressTxt [i] = string.Empty + ((float)challengeCONTROLLER.challenge [GOCCONTROLLER.challengedetail [i].gameMode].goCricket [i].runOut / (float)GOCCONTROLLER.challengedetail [i].totalWickets) * 100;
							} else {
								progressTxt [i] = "100";
								status [i] = "Completed";
									achivementHolderScript.PushId (104);
								}
						}

							// A target type of "0" or empty counts any non-zero wicket type. For
							// example, a target of 3 and the second wicket give 2/3 × 100, shown
							// as "66.66667".
							if (GOCCONTROLLER.challengedetail [i].totalWickets != 0) {
								if (GOCCONTROLLER.challengedetail [i].targetwicketType == "0" || string.IsNullOrEmpty(GOCCONTROLLER.challengedetail[i].targetwicketType)) {
									if (interfaceConnector.transferWicketType != 0 && status [i] != "Completed") {
										challengeCONTROLLER.challenge [GOCCONTROLLER.challengedetail [i].gameMode].goCricket [i].totalWickets += 1;
										if ((float)challengeCONTROLLER.challenge [GOCCONTROLLER.challengedetail [i].gameMode].goCricket [i].totalWickets / (float)GOCCONTROLLER.challengedetail [i].totalWickets * 100 < 100) {
											progressTxt [i] = string.Empty + ((float)challengeCONTROLLER.challenge [GOCCONTROLLER.challengedetail [i].gameMode].goCricket [i].totalWickets / (float)GOCCONTROLLER.challengedetail [i].totalWickets) * 100;
										} else {
											progressTxt [i] = "100";
											status [i] = "Completed";
											achivementHolderScript.PushId (104);
										}
									}
								}
							}

						    // Treats the over as maiden once it has reached ball 5 or later with
						    // no runs in it. Each non-zero target moves its own counter, and the
						    // maiden-wicket counter also needs at least one wicket in that over.
						    if (interfaceConnector.WicketsInOver >= 0 && interfaceConnector.runsScoredInOver <= 0 && interfaceConnector.currentBall >= 5) {
								   if(GOCCONTROLLER.challengedetail [i].totalMaidenWickets != 0 || GOCCONTROLLER.challengedetail [i].totalMaidenOvers != 0){
								      if(status [i] != "Completed"){
									if (GOCCONTROLLER.challengedetail [i].totalMaidenWickets != 0 && interfaceConnector.WicketsInOver > 0) {
										challengeCONTROLLER.challenge [GOCCONTROLLER.challengedetail [i].gameMode].goCricket [i].totalMaidenWickets += 1;
										if ((float)challengeCONTROLLER.challenge [GOCCONTROLLER.challengedetail [i].gameMode].goCricket [i].totalMaidenWickets / (float)GOCCONTROLLER.challengedetail [i].totalMaidenWickets * 100 < 100) {
											progressTxt [i] = string.Empty + ((float)challengeCONTROLLER.challenge [GOCCONTROLLER.challengedetail [i].gameMode].goCricket [i].totalMaidenWickets / (float)GOCCONTROLLER.challengedetail [i].totalMaidenWickets) * 100;
										} else {
											progressTxt [i] = "100";
											status [i] = "Completed";
											achivementHolderScript.PushId (104);
										}
									}
									if (GOCCONTROLLER.challengedetail [i].totalMaidenOvers != 0) {
										challengeCONTROLLER.challenge [GOCCONTROLLER.challengedetail [i].gameMode].goCricket [i].totalMaidenOvers += 1;
										if ((float)challengeCONTROLLER.challenge [GOCCONTROLLER.challengedetail [i].gameMode].goCricket [i].totalMaidenOvers / (float)GOCCONTROLLER.challengedetail [i].totalMaidenOvers * 100 < 100) {
											progressTxt [i] = string.Empty + ((float)challengeCONTROLLER.challenge [GOCCONTROLLER.challengedetail [i].gameMode].goCricket [i].totalMaidenOvers / (float)GOCCONTROLLER.challengedetail [i].totalMaidenOvers) * 100;
										} else {
											progressTxt [i] = "100";
											status [i] = "Completed";
											achivementHolderScript.PushId (104);
										}
									}
								}
								}
							}
							// Adds 1, not the extra amount, on every ball where transferExtraRun
							// is zero or more.
							if (interfaceConnector.transferExtraRun >= 0 && GOCCONTROLLER.challengedetail [i].totalExtraRuns != 0 && status [i] != "Completed") {
								challengeCONTROLLER.challenge [GOCCONTROLLER.challengedetail [i].gameMode].goCricket [i].totalExtraRuns += 1;
								if ((float)challengeCONTROLLER.challenge [GOCCONTROLLER.challengedetail [i].gameMode].goCricket [i].totalExtraRuns / (float)GOCCONTROLLER.challengedetail [i].totalExtraRuns * 100 < 100) {
									progressTxt [i] = string.Empty + ((float)challengeCONTROLLER.challenge [GOCCONTROLLER.challengedetail [i].gameMode].goCricket [i].totalExtraRuns / (float)GOCCONTROLLER.challengedetail [i].totalExtraRuns) * 100;
								} else {
									progressTxt [i] = "100";
									status [i] = "Completed";
									achivementHolderScript.PushId (104);
								}
							}
					   }
					}
				}
			}
		}
	}

	/// <summary>
	/// Reads CONTROLLER.matchWon and matchLoss after a match. For each open slot with a matching
	/// mode, difficulty and confidence, it advances the streak and match-count targets, then clears
	/// both flags so the same result is not counted again. When timeStop is set, the flags are left
	/// untouched.
	/// </summary>
	public void matchTracking ()
	{
		if (!timeStop) {
			for (int i = 0; i < GOCCONTROLLER.challengeCount - yetToActiveChallenge; i++) {
				if (GOCCONTROLLER.challengedetail [i].gameMode == GameMode [i]) {
					if (CONTROLLER.ChallengeLoginData.InitialLogin && challengeCONTROLLER.challenge [GOCCONTROLLER.challengedetail [i].gameMode].goCricket [i].totalMembers != GOCCONTROLLER.challengedetail [i].totalMembers) {
						// Either side index qualifies, so a slot is updated whether the player
						// ended the match batting or bowling.
						if (CONTROLLER.myTeamIndex == CONTROLLER.BowlingTeamIndex || CONTROLLER.myTeamIndex == CONTROLLER.BattingTeamIndex) {
							if (GOCCONTROLLER.challengedetail [i].diffCulty == CONTROLLER.difficultyMode && GOCCONTROLLER.challengedetail [i].confiDence == CONTROLLER.ConfidenceVal && status [i] != "Completed") {
								if (CONTROLLER.matchWon) {
									// A win adds to the winning streak; for example, with a target
									// of 3, the third win in a row gives "100" and Completed.
									if (GOCCONTROLLER.challengedetail [i].winningStreak != 0) {
										challengeCONTROLLER.challenge [GOCCONTROLLER.challengedetail [i].gameMode].goCricket [i].winningStreak += 1;
										if ((float)challengeCONTROLLER.challenge [GOCCONTROLLER.challengedetail [i].gameMode].goCricket [i].winningStreak / (float)GOCCONTROLLER.challengedetail [i].winningStreak * 100 < 100) {
											progressTxt [i] = string.Empty + ((float)challengeCONTROLLER.challenge [GOCCONTROLLER.challengedetail [i].gameMode].goCricket [i].winningStreak / (float)GOCCONTROLLER.challengedetail [i].winningStreak) * 100;
										} else {
											progressTxt [i] = "100";
											status [i] = "Completed";
											achivementHolderScript.PushId (104);
										}
										if (challengeCONTROLLER.challenge [GOCCONTROLLER.challengedetail [i].gameMode].goCricket [i].winningStreak == GOCCONTROLLER.challengedetail [i].winningStreak) {
											if (challengeCONTROLLER.challenge [GOCCONTROLLER.challengedetail [i].gameMode].goCricket [i].winningStreak == GOCCONTROLLER.challengedetail [i].totalMatches) {
												status [i] = "Completed";
											}
										}
									}
								}
								// A loss resets the winning streak and its shown progress to "0",
								// then adds to the losing streak. A win does not reset the losing
								// streak.
								if (CONTROLLER.matchLoss) {
									if (GOCCONTROLLER.challengedetail [i].winningStreak != 0) {
										challengeCONTROLLER.challenge [GOCCONTROLLER.challengedetail [i].gameMode].goCricket [i].winningStreak = 0;
										progressTxt [i] = "0";
									}
									if (GOCCONTROLLER.challengedetail [i].lossingStreak != 0) {
										challengeCONTROLLER.challenge [GOCCONTROLLER.challengedetail [i].gameMode].goCricket [i].lossingStreak += 1;
										if ((float)challengeCONTROLLER.challenge [GOCCONTROLLER.challengedetail [i].gameMode].goCricket [i].lossingStreak / (float)GOCCONTROLLER.challengedetail [i].lossingStreak * 100 < 100) {
											progressTxt [i] = string.Empty + ((float)challengeCONTROLLER.challenge [GOCCONTROLLER.challengedetail [i].gameMode].goCricket [i].lossingStreak / (float)GOCCONTROLLER.challengedetail [i].lossingStreak) * 100;
										} else {
											progressTxt [i] = "100";
											status [i] = "Completed";
											achivementHolderScript.PushId (104);
										}
										if (challengeCONTROLLER.challenge [GOCCONTROLLER.challengedetail [i].gameMode].goCricket [i].lossingStreak == GOCCONTROLLER.challengedetail [i].lossingStreak) {
											if (challengeCONTROLLER.challenge [GOCCONTROLLER.challengedetail [i].gameMode].goCricket [i].lossingStreak == GOCCONTROLLER.challengedetail [i].totalMatches) {
												status [i] = "Completed";
											}
										}
									}
								}
								// Any finished match, won or lost, counts toward totalMatches.
								// Since this block runs last, its percentage is the one
								// progressTxt shows when a slot has several targets.
								if (GOCCONTROLLER.challengedetail [i].totalMatches != 0) {
									if (CONTROLLER.matchLoss || CONTROLLER.matchWon) {
										challengeCONTROLLER.challenge [GOCCONTROLLER.challengedetail [i].gameMode].goCricket [i].totalMatches += 1;
										if ((float)challengeCONTROLLER.challenge [GOCCONTROLLER.challengedetail [i].gameMode].goCricket [i].totalMatches / (float)GOCCONTROLLER.challengedetail [i].totalMatches * 100 < 100) {
											progressTxt [i] = string.Empty + ((float)challengeCONTROLLER.challenge [GOCCONTROLLER.challengedetail [i].gameMode].goCricket [i].totalMatches / (float)GOCCONTROLLER.challengedetail [i].totalMatches) * 100;
										} else {
											progressTxt [i] = "100";
											status [i] = "Completed";
											achivementHolderScript.PushId (104);
										}
										if (challengeCONTROLLER.challenge [GOCCONTROLLER.challengedetail [i].gameMode].goCricket [i].totalMatches == GOCCONTROLLER.challengedetail [i].totalMatches) {
											status [i] = "Completed";
										}
									}
								}
							}
						}
					}
				}
			}
			CONTROLLER.matchWon = false;
			CONTROLLER.matchLoss = false;
		}
	}
	

	
	/// <summary>
	/// Reports each open slot showing "100" and Completed once: updatedStatus "0" or empty becomes
	/// "1", which stops later calls from reporting it again. The global orderID and
	/// missionCompleteId are set just before Missionupdate starts, and the next reported slot
	/// overwrites them.
	/// </summary>
	public void ChallengeUpdatingServerCheck ()
	{
		for (int i = 0; i < GOCCONTROLLER.challengeCount - yetToActiveChallenge; i++) {
			if (progressTxt [i] == "100" && status [i] == "Completed") {
				if (GOCCONTROLLER.updatedStatus [i] == "0" || GOCCONTROLLER.updatedStatus [i] == string.Empty) {
					GOCCONTROLLER.updatedStatus [i] = "1";
					// Achievement calculation 13 runs for every newly reported slot, even when the
					// member check below skips the server update.
					AchievementsCalculation.instance.calculation (13);
					GOCCONTROLLER.orderID = GOCCONTROLLER.challengedetail [i].orderID;
					GOCCONTROLLER.missionCompleteId = GOCCONTROLLER.challengedetail [i].challengeID;
					if (challengeCONTROLLER.challenge [GOCCONTROLLER.challengedetail [i].gameMode].goCricket [i].totalMembers < GOCCONTROLLER.challengedetail [i].totalMembers) {
						StartCoroutine (PHPGangIntegratorScript.Missionupdate ());
					}
				}
			}
		}
	}

	/// <summary>
	/// Queues the completed slot whose challengeID equals campID for later upload. The record
	/// "orderID|campaignID|challengeID$" is appended to GOCCONTROLLER._offLineChallengeUpdate and
	/// saved under offlinechallengeupdate. The retry loop restarts afterwards whether or not a
	/// record was added.
	/// </summary>
	public void OfflineChallengeUpdateStore (string campID)
	{
		_count++;
		for (int i = 0; i < GOCCONTROLLER.challengeCount - yetToActiveChallenge; i++) {
			if (progressTxt [i] == "100" && status [i] == "Completed" && GOCCONTROLLER.challengedetail [i].challengeID == campID) {
				if (challengeCONTROLLER.challenge [GOCCONTROLLER.challengedetail [i].gameMode].goCricket [i].totalMembers < GOCCONTROLLER.challengedetail [i].totalMembers) {
					GOCCONTROLLER.missionCompleteId = GOCCONTROLLER.challengedetail [i].challengeID;
					GOCCONTROLLER.orderID = GOCCONTROLLER.challengedetail [i].orderID;
					string _str = GOCCONTROLLER._offLineChallengeUpdate;
					GOCCONTROLLER._offLineChallengeUpdate = _str + GOCCONTROLLER.orderID + "|" + GOCCONTROLLER.campaignID + "|" + GOCCONTROLLER.missionCompleteId + "$";
					PlayerPrefs.SetString ("offlinechallengeupdate", GOCCONTROLLER._offLineChallengeUpdate);
				}
			}
		}
		// Resetting the counter to 0 lets the coroutine below pass its first-run check.
		GOCCONTROLLER._recursiveCount = 0;
		StartCoroutine (RecursiveCheckMissionupdate ());
	}

	/// <summary>
	/// Retry loop for queued offline updates; only a run that raises _recursiveCount to exactly 1
	/// does any work, so a second start without a reset returns at once. It waits 60 seconds and
	/// probes CONTROLLER.PHPChallengeURL with action checkinternet. On an error it resets the
	/// counter and starts itself again, retrying each minute; on success it hands over to
	/// offLineUpdate. If the queue key is gone, it simply ends.
	/// </summary>
	public IEnumerator RecursiveCheckMissionupdate ()
	{
		GOCCONTROLLER._recursiveCount++;
		if (GOCCONTROLLER._recursiveCount == 1) {//resend check
			yield return new WaitForSeconds (60);
			if (PlayerPrefs.HasKey ("offlinechallengeupdate")) {
				WWWForm form = new WWWForm ();
				form.AddField ("action", "checkinternet");
				WWW download = new WWW (CONTROLLER.PHPChallengeURL, form);
				yield return download;
					if (!string.IsNullOrEmpty(download.error)) {//Offline recursive
					GOCCONTROLLER._recursiveCount = 0;
					StartCoroutine (RecursiveCheckMissionupdate ());
					} else {
					StartCoroutine (PHPGangIntegratorScript.offLineUpdate ());
					yield break;
					}
			}
		}
	}

	/// <summary>
	/// Writes what the next launch reads back: powerups, profile statistics, per-slot challenge
	/// data, the closed-slot count and the campaign id.
	/// </summary>
	void OnApplicationQuit ()
	{	
		if (!string.IsNullOrEmpty (CONTROLLER.ChallengeMyUid)) {
			CONTROLLER.previousChallengeMyUid = CONTROLLER.ChallengeMyUid;
		}

		savePowerups ();
		saveStats ();
		// saveChallengeData appends to this field, so it is emptied first.
		wholeChallengeData = string.Empty;
		saveChallengeData ();
		// Either unsynced flag leaves isSync at 1 for the next session.
		if (CONTROLLER.unsyncPowerup || CONTROLLER.unsyncForcequit) {
			PlayerPrefs.SetInt ("isSync", 1);
		}
		PlayerPrefs.SetString ("previousChallengeMyUid", CONTROLLER.previousChallengeMyUid);
		PlayerPrefs.SetInt ("activeChallenge", yetToActiveChallenge);
		PlayerPrefs.SetInt ("campID", GOCCONTROLLER.campaignID);
	}

	/// <summary>
	/// Restores statistics, powerups and per-slot challenge state from PlayerPrefs, writing current
	/// values back where a key is missing or empty. The whole method is skipped when timeStop is
	/// set.
	/// </summary>
	public void loadChallengeData ()
	{
		if (!timeStop) {
			if (PlayerPrefs.HasKey ("Profiles")) 
			{
				_statistics = PlayerPrefs.GetString ("Profiles");
				if (!string.IsNullOrEmpty (_statistics)) {
					// Profiles holds twelve '|'-separated integers in the order saveStats writes
					// them. A non-numeric piece makes int.Parse throw, and a shorter string throws
					// on indexing.
					string[] str = _statistics.Split ('|');
					UserProfileList.MatchesPlayed = int.Parse (str [0]);
					UserProfileList.TimeInGame = int.Parse (str [1]);
					UserProfileList.MatchesWon = int.Parse (str [2]);
					UserProfileList.MatchesLost = int.Parse (str [3]);
					UserProfileList.RunsScored = int.Parse (str [4]);
					UserProfileList.BallsFaced = int.Parse (str [5]);
					UserProfileList.Sixes = int.Parse (str [6]);
					UserProfileList.Fours = int.Parse (str [7]);
					UserProfileList.RunsGiven = int.Parse (str [8]);
					UserProfileList.BallsBowled = int.Parse (str [9]);
					UserProfileList.WicketsTaken = int.Parse (str [10]);
					UserProfileList.ExtrasBowled = int.Parse (str [11]);
					if (LandingPage.instance != null) {
						LandingPage.instance.saveStatistics ();
					}
				} else {
					saveStats ();
				}
			} 
			else 
			{
				saveStats ();
			}
			if (PlayerPrefs.HasKey ("powerupPts")) {
				_powerupPoints = PlayerPrefs.GetString ("powerupPts");
				if (!string.IsNullOrEmpty (_powerupPoints)) {
					// Powerups are two groups split by '$': four batting values, then five bowling
					// values, as savePowerups writes them.
					string[] mtch = _powerupPoints.Split ('$');
					string batStr = mtch [0];
					string bowlStr = mtch [1];
					
					string[] batPwr = batStr.Split ('|');
					string[] bowlPwr = bowlStr.Split ('|');
					
					PowerUpPoints.TotalAstroBalls = int.Parse (batPwr [0]);
					PowerUpPoints.TotalZombielders = int.Parse (batPwr [1]);
					PowerUpPoints.TotalBadCalls = int.Parse (batPwr [2]);
					PowerUpPoints.TotalVeteransCalls = int.Parse (batPwr [3]);

					PowerUpPoints.TotalSuperEleven = int.Parse (bowlPwr [0]);
					PowerUpPoints.TotalGooglyballs = int.Parse (bowlPwr [1]);
					PowerUpPoints.TotalPsychOuts = int.Parse (bowlPwr [2]);
					PowerUpPoints.TotalBallOPhobia = int.Parse (bowlPwr [3]);
					PowerUpPoints.TotalFireballs = int.Parse (bowlPwr [4]);
				} else {
					savePowerups ();
				}
			} 
			else 
			{
				savePowerups ();
			}
				
			if (PlayerPrefs.HasKey ("wholeChallengeData")) {	
				if (PlayerPrefs.GetString ("wholeChallengeData") != string.Empty) {	
					if (PlayerPrefs.GetString ("wholeChallengeData") != "$$$$$||||||") {
						string _GOCdata = PlayerPrefs.GetString ("wholeChallengeData");
						// Sections split by '$': 0 to 3 are the counters for game modes 0 to 3, 4
						// is progress text, 5 is status, 6 is the campaign id and 7 is
						// updatedStatus. This matches the order saveChallengeData appends them.
						string[] _section = _GOCdata.Split ('$');
						string data1 = string.Empty, data2 = string.Empty, data3 = string.Empty, data4 = string.Empty, data5 = string.Empty, data6 = string.Empty;
						data1 = _section [0];
						data2 = _section [1];
						data3 = _section [2];
						data4 = _section [3];
						data5 = _section [4];
						data6 = _section [7];	//section 6 campaignID
						int _campID =int.Parse(_section [6]);
						// If the saved id is neither 0 nor the current campaign id, and
						// CONTROLLER.isCampupdated is false, the saved progress is dropped. The
						// old id is kept as PreviousCampId, the saved closed-slot count and data
						// are removed, and forNewUser zeroes the slots before returning.
						if (_campID != GOCCONTROLLER.campaignID && _campID != 0 && !CONTROLLER.isCampupdated) {	//when campaignID in device memory doent match the current server time campaignID -> it will use as new user. 
							GOCCONTROLLER.previousCampaignID = _campID;
							PlayerPrefs.SetInt ("PreviousCampId", GOCCONTROLLER.previousCampaignID);
							PlayerPrefs.DeleteKey ("activeChallenge");
							PlayerPrefs.DeleteKey ("wholeChallengeData");
							PlayerPrefs.SetString ("wholeChallengeData", string.Empty);
							forNewUser ();
							return;
						}

						string[] _GOCSplitAs = data1.Split ('|');
						string[] _GOCSplitBs = data2.Split ('|');
						string[] _GOCSplitCp4 = data3.Split ('|');
						string[] _GOCSplitCp2 = data4.Split ('|');
						string[] _progText = data5.Split ('|');
						string[] _upStatus = data6.Split ('|');
						string[] _savedStatus = _section [5].Split ('|');

						// A mode-0 section with fewer than two pieces is treated as unusable and
						// replaced with a fresh save of the in-memory data.
						if (_GOCSplitAs.Length < 2) {
							wholeChallengeData = string.Empty;
							saveChallengeData ();
							return;
						}

						// Each slot takes 18 consecutive pieces in a fixed field order. For
						// example, slot 2 starts at piece 36, so its totalRuns is piece 39. Only
						// wicketType is kept as text.
						for (int j = 0; j < GOCCONTROLLER.challengeCount; j++) {
							if (string.IsNullOrEmpty (_GOCSplitAs [j])) {
								_GOCSplitAs [j] = "0";
							}
							int _tempAs = j * 18;
							challengeCONTROLLER.challenge [0].goCricket [j].totalSix = int.Parse (_GOCSplitAs [_tempAs]);
							challengeCONTROLLER.challenge [0].goCricket [j].totalFour = int.Parse (_GOCSplitAs [1 + _tempAs]);
							challengeCONTROLLER.challenge [0].goCricket [j].totalBoundary = int.Parse (_GOCSplitAs [2 + _tempAs]);
							challengeCONTROLLER.challenge [0].goCricket [j].totalRuns = int.Parse (_GOCSplitAs [3 + _tempAs]);
							challengeCONTROLLER.challenge [0].goCricket [j].totalSingleRuns = int.Parse (_GOCSplitAs [4 + _tempAs]);
							challengeCONTROLLER.challenge [0].goCricket [j].totalWickets = int.Parse (_GOCSplitAs [5 + _tempAs]);
							challengeCONTROLLER.challenge [0].goCricket [j].lBw = int.Parse (_GOCSplitAs [6 + _tempAs]);
							challengeCONTROLLER.challenge [0].goCricket [j].bowLed = int.Parse (_GOCSplitAs [7 + _tempAs]);
							challengeCONTROLLER.challenge [0].goCricket [j].cauGht = int.Parse (_GOCSplitAs [8 + _tempAs]);
							challengeCONTROLLER.challenge [0].goCricket [j].runOut = int.Parse (_GOCSplitAs [9 + _tempAs]);
							challengeCONTROLLER.challenge [0].goCricket [j].wicketType = _GOCSplitAs [10 + _tempAs];
							challengeCONTROLLER.challenge [0].goCricket [j].totalExtraRuns = int.Parse (_GOCSplitAs [11 + _tempAs]);
							challengeCONTROLLER.challenge [0].goCricket [j].totalMaidenOvers = int.Parse (_GOCSplitAs [12 + _tempAs]);
							challengeCONTROLLER.challenge [0].goCricket [j].totalMaidenWickets = int.Parse (_GOCSplitAs [13 + _tempAs]);
							challengeCONTROLLER.challenge [0].goCricket [j].totalMatches = int.Parse (_GOCSplitAs [14 + _tempAs]);
							challengeCONTROLLER.challenge [0].goCricket [j].winningStreak = int.Parse (_GOCSplitAs [15 + _tempAs]);
							challengeCONTROLLER.challenge [0].goCricket [j].lossingStreak = int.Parse (_GOCSplitAs [16 + _tempAs]);
							challengeCONTROLLER.challenge [0].goCricket [j].totalWinningTournaments = int.Parse (_GOCSplitAs [17 + _tempAs]);
						}
						for (int j = 0; j < GOCCONTROLLER.challengeCount; j++) {
							int _tempBs = j * 18;
							challengeCONTROLLER.challenge [1].goCricket [j].totalSix = int.Parse (_GOCSplitBs [_tempBs]);
							challengeCONTROLLER.challenge [1].goCricket [j].totalFour = int.Parse (_GOCSplitBs [1 + _tempBs]);
							challengeCONTROLLER.challenge [1].goCricket [j].totalBoundary = int.Parse (_GOCSplitBs [2 + _tempBs]);
							challengeCONTROLLER.challenge [1].goCricket [j].totalRuns = int.Parse (_GOCSplitBs [3 + _tempBs]);
							challengeCONTROLLER.challenge [1].goCricket [j].totalSingleRuns = int.Parse (_GOCSplitBs [4 + _tempBs]);
							challengeCONTROLLER.challenge [1].goCricket [j].totalWickets = int.Parse (_GOCSplitBs [5 + _tempBs]);
							challengeCONTROLLER.challenge [1].goCricket [j].lBw = int.Parse (_GOCSplitBs [6 + _tempBs]);
							challengeCONTROLLER.challenge [1].goCricket [j].bowLed = int.Parse (_GOCSplitBs [7 + _tempBs]);
							challengeCONTROLLER.challenge [1].goCricket [j].cauGht = int.Parse (_GOCSplitBs [8 + _tempBs]);
							challengeCONTROLLER.challenge [1].goCricket [j].runOut = int.Parse (_GOCSplitBs [9 + _tempBs]);
							challengeCONTROLLER.challenge [1].goCricket [j].wicketType = _GOCSplitBs [10 + _tempBs];
							challengeCONTROLLER.challenge [1].goCricket [j].totalExtraRuns = int.Parse (_GOCSplitBs [11 + _tempBs]);
							challengeCONTROLLER.challenge [1].goCricket [j].totalMaidenOvers = int.Parse (_GOCSplitBs [12 + _tempBs]);
							challengeCONTROLLER.challenge [1].goCricket [j].totalMaidenWickets = int.Parse (_GOCSplitBs [13 + _tempBs]);
							challengeCONTROLLER.challenge [1].goCricket [j].totalMatches = int.Parse (_GOCSplitBs [14 + _tempBs]);
							challengeCONTROLLER.challenge [1].goCricket [j].winningStreak = int.Parse (_GOCSplitBs [15 + _tempBs]);
							challengeCONTROLLER.challenge [1].goCricket [j].lossingStreak = int.Parse (_GOCSplitBs [16 + _tempBs]);
							challengeCONTROLLER.challenge [1].goCricket [j].totalWinningTournaments = int.Parse (_GOCSplitBs [17 + _tempBs]);
						}
						for (int j = 0; j < GOCCONTROLLER.challengeCount; j++) {
							int _tempCp4 = j * 18;
							challengeCONTROLLER.challenge [2].goCricket [j].totalSix = int.Parse (_GOCSplitCp4 [_tempCp4]);
							challengeCONTROLLER.challenge [2].goCricket [j].totalFour = int.Parse (_GOCSplitCp4 [1 + _tempCp4]);
							challengeCONTROLLER.challenge [2].goCricket [j].totalBoundary = int.Parse (_GOCSplitCp4 [2 + _tempCp4]);
							challengeCONTROLLER.challenge [2].goCricket [j].totalRuns = int.Parse (_GOCSplitCp4 [3 + _tempCp4]);
							challengeCONTROLLER.challenge [2].goCricket [j].totalSingleRuns = int.Parse (_GOCSplitCp4 [4 + _tempCp4]);
							challengeCONTROLLER.challenge [2].goCricket [j].totalWickets = int.Parse (_GOCSplitCp4 [5 + _tempCp4]);
							challengeCONTROLLER.challenge [2].goCricket [j].lBw = int.Parse (_GOCSplitCp4 [6 + _tempCp4]);
							challengeCONTROLLER.challenge [2].goCricket [j].bowLed = int.Parse (_GOCSplitCp4 [7 + _tempCp4]);
							challengeCONTROLLER.challenge [2].goCricket [j].cauGht = int.Parse (_GOCSplitCp4 [8 + _tempCp4]);
							challengeCONTROLLER.challenge [2].goCricket [j].runOut = int.Parse (_GOCSplitCp4 [9 + _tempCp4]);
							challengeCONTROLLER.challenge [2].goCricket [j].wicketType = _GOCSplitCp4 [10 + _tempCp4];
							challengeCONTROLLER.challenge [2].goCricket [j].totalExtraRuns = int.Parse (_GOCSplitCp4 [11 + _tempCp4]);
							challengeCONTROLLER.challenge [2].goCricket [j].totalMaidenOvers = int.Parse (_GOCSplitCp4 [12 + _tempCp4]);
							challengeCONTROLLER.challenge [2].goCricket [j].totalMaidenWickets = int.Parse (_GOCSplitCp4 [13 + _tempCp4]);
							challengeCONTROLLER.challenge [2].goCricket [j].totalMatches = int.Parse (_GOCSplitCp4 [14 + _tempCp4]);
							challengeCONTROLLER.challenge [2].goCricket [j].winningStreak = int.Parse (_GOCSplitCp4 [15 + _tempCp4]);
							challengeCONTROLLER.challenge [2].goCricket [j].lossingStreak = int.Parse (_GOCSplitCp4 [16 + _tempCp4]);
							challengeCONTROLLER.challenge [2].goCricket [j].totalWinningTournaments = int.Parse (_GOCSplitCp4 [17 + _tempCp4]);
						}
						for (int j = 0; j < GOCCONTROLLER.challengeCount; j++) {
							int _tempCp2 = j * 18;
							challengeCONTROLLER.challenge [3].goCricket [j].totalSix = int.Parse (_GOCSplitCp2 [_tempCp2]);
							challengeCONTROLLER.challenge [3].goCricket [j].totalFour = int.Parse (_GOCSplitCp2 [1 + _tempCp2]);
							challengeCONTROLLER.challenge [3].goCricket [j].totalBoundary = int.Parse (_GOCSplitCp2 [2 + _tempCp2]);
							challengeCONTROLLER.challenge [3].goCricket [j].totalRuns = int.Parse (_GOCSplitCp2 [3 + _tempCp2]);
							challengeCONTROLLER.challenge [3].goCricket [j].totalSingleRuns = int.Parse (_GOCSplitCp2 [4 + _tempCp2]);
							challengeCONTROLLER.challenge [3].goCricket [j].totalWickets = int.Parse (_GOCSplitCp2 [5 + _tempCp2]);
							challengeCONTROLLER.challenge [3].goCricket [j].lBw = int.Parse (_GOCSplitCp2 [6 + _tempCp2]);
							challengeCONTROLLER.challenge [3].goCricket [j].bowLed = int.Parse (_GOCSplitCp2 [7 + _tempCp2]);
							challengeCONTROLLER.challenge [3].goCricket [j].cauGht = int.Parse (_GOCSplitCp2 [8 + _tempCp2]);
							challengeCONTROLLER.challenge [3].goCricket [j].runOut = int.Parse (_GOCSplitCp2 [9 + _tempCp2]);
							challengeCONTROLLER.challenge [3].goCricket [j].wicketType = _GOCSplitCp2 [10 + _tempCp2];
							challengeCONTROLLER.challenge [3].goCricket [j].totalExtraRuns = int.Parse (_GOCSplitCp2 [11 + _tempCp2]);
							challengeCONTROLLER.challenge [3].goCricket [j].totalMaidenOvers = int.Parse (_GOCSplitCp2 [12 + _tempCp2]);
							challengeCONTROLLER.challenge [3].goCricket [j].totalMaidenWickets = int.Parse (_GOCSplitCp2 [13 + _tempCp2]);
							challengeCONTROLLER.challenge [3].goCricket [j].totalMatches = int.Parse (_GOCSplitCp2 [14 + _tempCp2]);
							challengeCONTROLLER.challenge [3].goCricket [j].winningStreak = int.Parse (_GOCSplitCp2 [15 + _tempCp2]);
							challengeCONTROLLER.challenge [3].goCricket [j].lossingStreak = int.Parse (_GOCSplitCp2 [16 + _tempCp2]);
							challengeCONTROLLER.challenge [3].goCricket [j].totalWinningTournaments = int.Parse (_GOCSplitCp2 [17 + _tempCp2]);
						}

						// Progress, updatedStatus and status hold one piece per slot for the first
						// challengeCount slots.
						for (int j = 0; j < GOCCONTROLLER.challengeCount; j++) {
							progressTxt [j] = _progText [j];
							GOCCONTROLLER.updatedStatus [j] = _upStatus [j].ToString ();
							status [j] = _savedStatus [j];
						}
					} else {
						// When the data equals the literal above, is empty or is missing, the flag
						// makes forNewUser return without loading. The zeroed state is then saved,
						// and this method runs once more and finds that saved string.
						wholeChallengeData = string.Empty;
						isCallfromloadchallegne = true;
						forNewUser ();
						saveChallengeData ();
						loadChallengeData ();
					}
				} else {
					wholeChallengeData = string.Empty;
					isCallfromloadchallegne = true;
					forNewUser ();
					saveChallengeData ();
					loadChallengeData ();
				}
			} else {
				wholeChallengeData = string.Empty;
				isCallfromloadchallegne = true;
				forNewUser ();
				saveChallengeData ();
				loadChallengeData ();
			}
		}
	}

	/// <summary>
	/// Joins the twelve profile values with '|' into Profiles, the format loadChallengeData and
	/// SyncpointAndStatistics read. It then refreshes LandingPage when one exists.
	/// </summary>
	public void saveStats ()
	{
		_statistics = UserProfileList.MatchesPlayed + "|" + UserProfileList.TimeInGame + "|"
			+ UserProfileList.MatchesWon + "|" + UserProfileList.MatchesLost + "|"+ UserProfileList.RunsScored + "|"
				+ UserProfileList.BallsFaced + "|" + UserProfileList.Sixes + "|" + UserProfileList.Fours + "|"
				+ UserProfileList.RunsGiven + "|" + UserProfileList.BallsBowled + "|" + UserProfileList.WicketsTaken + "|"
					+ UserProfileList.ExtrasBowled;
		PlayerPrefs.SetString ("Profiles", _statistics);
		if (LandingPage.instance != null) {
			LandingPage.instance.saveStatistics ();
		}
	}

	/// <summary>
	/// Writes four batting values, then '$', then five bowling values, each group joined with '|';
	/// for example, 1|0|2|0$3|0|0|1|0.
	/// </summary>
	public void savePowerups ()
	{
		_powerupPoints = PowerUpPoints.TotalAstroBalls + "|" + PowerUpPoints.TotalZombielders + "|" + PowerUpPoints.TotalBadCalls + "|" +
			PowerUpPoints.TotalVeteransCalls + "$" + PowerUpPoints.TotalSuperEleven + "|" + PowerUpPoints.TotalGooglyballs + "|"
				+ PowerUpPoints.TotalPsychOuts + "|" + PowerUpPoints.TotalBallOPhobia + "|" + PowerUpPoints.TotalFireballs;
		PlayerPrefs.SetString ("powerupPts", _powerupPoints);
		if (LandingPage.instance != null) {
			LandingPage.instance.saveStatistics ();
		}
	}

	/// <summary>
	/// Serializes the four-mode counter grid for challengeCount slots, plus per-slot progress,
	/// status, campaign id and updatedStatus. The result is one '$'-separated string appended to
	/// wholeChallengeData and stored under the same key.
	/// </summary>
	public void saveChallengeData ()
	{
		string _GOCSplitD = string.Empty;
		string _GOCSplitP = string.Empty;
		string _GOCSplitCp4 = string.Empty;
		string _GOCSplitCp2 = string.Empty;
		string _status = string.Empty;
		string _upStatus = string.Empty;
		int _campID;
		string _progTxt = string.Empty;

		// Every field is followed by '|', so each section ends with '|' and splitting it yields a
		// trailing empty piece. The 18 fields per slot set the stride that loadChallengeData uses.
		for (int i = 0; i < GOCCONTROLLER.challengeCount; i++) {
			_GOCSplitD = _GOCSplitD + challengeCONTROLLER.challenge [0].goCricket [i].totalSix + "|";
			_GOCSplitD = _GOCSplitD + challengeCONTROLLER.challenge [0].goCricket [i].totalFour + "|";
			_GOCSplitD = _GOCSplitD + challengeCONTROLLER.challenge [0].goCricket [i].totalBoundary + "|";
			_GOCSplitD = _GOCSplitD + challengeCONTROLLER.challenge [0].goCricket [i].totalRuns + "|";
			_GOCSplitD = _GOCSplitD + challengeCONTROLLER.challenge [0].goCricket [i].totalSingleRuns + "|";
			_GOCSplitD = _GOCSplitD + challengeCONTROLLER.challenge [0].goCricket [i].totalWickets + "|";
			_GOCSplitD = _GOCSplitD + challengeCONTROLLER.challenge [0].goCricket [i].lBw + "|";
			_GOCSplitD = _GOCSplitD + challengeCONTROLLER.challenge [0].goCricket [i].bowLed + "|";
			_GOCSplitD = _GOCSplitD + challengeCONTROLLER.challenge [0].goCricket [i].cauGht + "|";
			_GOCSplitD = _GOCSplitD + challengeCONTROLLER.challenge [0].goCricket [i].runOut + "|";
			_GOCSplitD = _GOCSplitD + challengeCONTROLLER.challenge [0].goCricket [i].wicketType + "|";
			_GOCSplitD = _GOCSplitD + challengeCONTROLLER.challenge [0].goCricket [i].totalExtraRuns + "|";
			_GOCSplitD = _GOCSplitD + challengeCONTROLLER.challenge [0].goCricket [i].totalMaidenOvers + "|";
			_GOCSplitD = _GOCSplitD + challengeCONTROLLER.challenge [0].goCricket [i].totalMaidenWickets + "|";
			_GOCSplitD = _GOCSplitD + challengeCONTROLLER.challenge [0].goCricket [i].totalMatches + "|";
			_GOCSplitD = _GOCSplitD + challengeCONTROLLER.challenge [0].goCricket [i].winningStreak + "|";
			_GOCSplitD = _GOCSplitD + challengeCONTROLLER.challenge [0].goCricket [i].lossingStreak + "|";
			_GOCSplitD = _GOCSplitD + challengeCONTROLLER.challenge [0].goCricket [i].totalWinningTournaments + "|";
		}
		for (int i = 0; i < GOCCONTROLLER.challengeCount; i++) {
			_GOCSplitP = _GOCSplitP + challengeCONTROLLER.challenge [1].goCricket [i].totalSix + "|";
			_GOCSplitP = _GOCSplitP + challengeCONTROLLER.challenge [1].goCricket [i].totalFour + "|";
			_GOCSplitP = _GOCSplitP + challengeCONTROLLER.challenge [1].goCricket [i].totalBoundary + "|";
			_GOCSplitP = _GOCSplitP + challengeCONTROLLER.challenge [1].goCricket [i].totalRuns + "|";
			_GOCSplitP = _GOCSplitP + challengeCONTROLLER.challenge [1].goCricket [i].totalSingleRuns + "|";
			_GOCSplitP = _GOCSplitP + challengeCONTROLLER.challenge [1].goCricket [i].totalWickets + "|";
			_GOCSplitP = _GOCSplitP + challengeCONTROLLER.challenge [1].goCricket [i].lBw + "|";
			_GOCSplitP = _GOCSplitP + challengeCONTROLLER.challenge [1].goCricket [i].bowLed + "|";
			_GOCSplitP = _GOCSplitP + challengeCONTROLLER.challenge [1].goCricket [i].cauGht + "|";
			_GOCSplitP = _GOCSplitP + challengeCONTROLLER.challenge [1].goCricket [i].runOut + "|";
			_GOCSplitP = _GOCSplitP + challengeCONTROLLER.challenge [1].goCricket [i].wicketType + "|";
			_GOCSplitP = _GOCSplitP + challengeCONTROLLER.challenge [1].goCricket [i].totalExtraRuns + "|";
			_GOCSplitP = _GOCSplitP + challengeCONTROLLER.challenge [1].goCricket [i].totalMaidenOvers + "|";
			_GOCSplitP = _GOCSplitP + challengeCONTROLLER.challenge [1].goCricket [i].totalMaidenWickets + "|";
			_GOCSplitP = _GOCSplitP + challengeCONTROLLER.challenge [1].goCricket [i].totalMatches + "|";
			_GOCSplitP = _GOCSplitP + challengeCONTROLLER.challenge [1].goCricket [i].winningStreak + "|";
			_GOCSplitP = _GOCSplitP + challengeCONTROLLER.challenge [1].goCricket [i].lossingStreak + "|";
			_GOCSplitP = _GOCSplitP + challengeCONTROLLER.challenge [1].goCricket [i].totalWinningTournaments + "|";
		}
		for (int i = 0; i < GOCCONTROLLER.challengeCount; i++) {
			_GOCSplitCp4 = _GOCSplitCp4 + challengeCONTROLLER.challenge [2].goCricket [i].totalSix + "|";
			_GOCSplitCp4 = _GOCSplitCp4 + challengeCONTROLLER.challenge [2].goCricket [i].totalFour + "|";
			_GOCSplitCp4 = _GOCSplitCp4 + challengeCONTROLLER.challenge [2].goCricket [i].totalBoundary + "|";
			_GOCSplitCp4 = _GOCSplitCp4 + challengeCONTROLLER.challenge [2].goCricket [i].totalRuns + "|";
			_GOCSplitCp4 = _GOCSplitCp4 + challengeCONTROLLER.challenge [2].goCricket [i].totalSingleRuns + "|";
			_GOCSplitCp4 = _GOCSplitCp4 + challengeCONTROLLER.challenge [2].goCricket [i].totalWickets + "|";
			_GOCSplitCp4 = _GOCSplitCp4 + challengeCONTROLLER.challenge [2].goCricket [i].lBw + "|";
			_GOCSplitCp4 = _GOCSplitCp4 + challengeCONTROLLER.challenge [2].goCricket [i].bowLed + "|";
			_GOCSplitCp4 = _GOCSplitCp4 + challengeCONTROLLER.challenge [2].goCricket [i].cauGht + "|";
			_GOCSplitCp4 = _GOCSplitCp4 + challengeCONTROLLER.challenge [2].goCricket [i].runOut + "|";
			_GOCSplitCp4 = _GOCSplitCp4 + challengeCONTROLLER.challenge [2].goCricket [i].wicketType + "|";
			_GOCSplitCp4 = _GOCSplitCp4 + challengeCONTROLLER.challenge [2].goCricket [i].totalExtraRuns + "|";
			_GOCSplitCp4 = _GOCSplitCp4 + challengeCONTROLLER.challenge [2].goCricket [i].totalMaidenOvers + "|";
			_GOCSplitCp4 = _GOCSplitCp4 + challengeCONTROLLER.challenge [2].goCricket [i].totalMaidenWickets + "|";
			_GOCSplitCp4 = _GOCSplitCp4 + challengeCONTROLLER.challenge [2].goCricket [i].totalMatches + "|";
			_GOCSplitCp4 = _GOCSplitCp4 + challengeCONTROLLER.challenge [2].goCricket [i].winningStreak + "|";
			_GOCSplitCp4 = _GOCSplitCp4 + challengeCONTROLLER.challenge [2].goCricket [i].lossingStreak + "|";
			_GOCSplitCp4 = _GOCSplitCp4 + challengeCONTROLLER.challenge [2].goCricket [i].totalWinningTournaments + "|";
		}
		for (int i = 0; i < GOCCONTROLLER.challengeCount; i++) {
			_GOCSplitCp2 = _GOCSplitCp2 + challengeCONTROLLER.challenge [3].goCricket [i].totalSix + "|";
			_GOCSplitCp2 = _GOCSplitCp2 + challengeCONTROLLER.challenge [3].goCricket [i].totalFour + "|";
			_GOCSplitCp2 = _GOCSplitCp2 + challengeCONTROLLER.challenge [3].goCricket [i].totalBoundary + "|";
			_GOCSplitCp2 = _GOCSplitCp2 + challengeCONTROLLER.challenge [3].goCricket [i].totalRuns + "|";
			_GOCSplitCp2 = _GOCSplitCp2 + challengeCONTROLLER.challenge [3].goCricket [i].totalSingleRuns + "|";
			_GOCSplitCp2 = _GOCSplitCp2 + challengeCONTROLLER.challenge [3].goCricket [i].totalWickets + "|";
			_GOCSplitCp2 = _GOCSplitCp2 + challengeCONTROLLER.challenge [3].goCricket [i].lBw + "|";
			_GOCSplitCp2 = _GOCSplitCp2 + challengeCONTROLLER.challenge [3].goCricket [i].bowLed + "|";
			_GOCSplitCp2 = _GOCSplitCp2 + challengeCONTROLLER.challenge [3].goCricket [i].cauGht + "|";
			_GOCSplitCp2 = _GOCSplitCp2 + challengeCONTROLLER.challenge [3].goCricket [i].runOut + "|";
			_GOCSplitCp2 = _GOCSplitCp2 + challengeCONTROLLER.challenge [3].goCricket [i].wicketType + "|";
			_GOCSplitCp2 = _GOCSplitCp2 + challengeCONTROLLER.challenge [3].goCricket [i].totalExtraRuns + "|";
			_GOCSplitCp2 = _GOCSplitCp2 + challengeCONTROLLER.challenge [3].goCricket [i].totalMaidenOvers + "|";
			_GOCSplitCp2 = _GOCSplitCp2 + challengeCONTROLLER.challenge [3].goCricket [i].totalMaidenWickets + "|";
			_GOCSplitCp2 = _GOCSplitCp2 + challengeCONTROLLER.challenge [3].goCricket [i].totalMatches + "|";
			_GOCSplitCp2 = _GOCSplitCp2 + challengeCONTROLLER.challenge [3].goCricket [i].winningStreak + "|";
			_GOCSplitCp2 = _GOCSplitCp2 + challengeCONTROLLER.challenge [3].goCricket [i].lossingStreak + "|";
			_GOCSplitCp2 = _GOCSplitCp2 + challengeCONTROLLER.challenge [3].goCricket [i].totalWinningTournaments + "|";
		}
		for (int i = 0; i < GOCCONTROLLER.challengeCount; i++) {
			_progTxt = _progTxt + progressTxt [i] + "|";
			_upStatus = _upStatus + GOCCONTROLLER.updatedStatus [i] + "|";
		}
		// Status is written for seven slots whatever challengeCount is, with no trailing '|'.
		_status = _status + status [0] + "|";
		_status = _status + status [1] + "|";
		_status = _status + status [2] + "|";
		_status = _status + status [3] + "|";
		_status = _status + status [4] + "|";
		_status = _status + status [5] + "|";
		_status = _status + status [6];
		_campID = GOCCONTROLLER.campaignID;
		wholeChallengeData = wholeChallengeData + _GOCSplitD + "$";
		wholeChallengeData = wholeChallengeData + _GOCSplitP + "$";
		wholeChallengeData = wholeChallengeData + _GOCSplitCp4 + "$";
		wholeChallengeData = wholeChallengeData + _GOCSplitCp2 + "$";
		wholeChallengeData = wholeChallengeData + _progTxt + "$";
		wholeChallengeData = wholeChallengeData + _status + "$";
		wholeChallengeData = wholeChallengeData + _campID + "$";
		wholeChallengeData = wholeChallengeData + _upStatus + "$";
		// An existing key is deleted and rewritten. Only a first save turns a value equal to the
		// literal into an empty string.
		if (PlayerPrefs.HasKey ("wholeChallengeData")) {
			PlayerPrefs.DeleteKey ("wholeChallengeData");
			PlayerPrefs.SetString ("wholeChallengeData", wholeChallengeData);
		} else {
			if (wholeChallengeData == "$$$$$||||||") {
				wholeChallengeData = string.Empty;
			}
			PlayerPrefs.SetString ("wholeChallengeData", wholeChallengeData);
		}
	}

	/// <summary>
	/// When both powerupPts and Profiles hold data, the stored strings are parsed into
	/// PowerUpPoints and UserProfileList; otherwise the strings are rebuilt from those static
	/// values. Either way both strings are written back with earnedPts and spentPts, so stored and
	/// in-memory values agree afterwards.
	/// </summary>
	public void SyncpointAndStatistics ()
	{
		if (PlayerPrefs.HasKey ("powerupPts") && PlayerPrefs.HasKey ("Profiles")) { 
			_powerupPoints = PlayerPrefs.GetString ("powerupPts");		//store powerups values
			_statistics = PlayerPrefs.GetString ("Profiles"); 			//store match statistics value
			if (!string.IsNullOrEmpty (_powerupPoints) && !string.IsNullOrEmpty (_statistics)) {
				string[] mtch = _powerupPoints.Split ('$');
				string[] stt = _statistics.Split ('|');
				string batStr = mtch [0];
				string bowlStr = mtch [1];

				string[] batPwr = batStr.Split ('|');
				string[] bowlPwr = bowlStr.Split ('|');
				
				PowerUpPoints.TotalAstroBalls = int.Parse (batPwr [0]);
				PowerUpPoints.TotalZombielders = int.Parse (batPwr [1]);
				PowerUpPoints.TotalBadCalls = int.Parse (batPwr [2]);
				PowerUpPoints.TotalVeteransCalls = int.Parse (batPwr [3]);
				
				PowerUpPoints.TotalSuperEleven = int.Parse (bowlPwr [0]);
				PowerUpPoints.TotalGooglyballs = int.Parse (bowlPwr [1]);
				PowerUpPoints.TotalPsychOuts = int.Parse (bowlPwr [2]);
				PowerUpPoints.TotalBallOPhobia = int.Parse (bowlPwr [3]);
				PowerUpPoints.TotalFireballs = int.Parse (bowlPwr [4]);

				UserProfileList.MatchesPlayed = int.Parse (stt [0]);
				UserProfileList.TimeInGame = int.Parse (stt [1]);
				UserProfileList.MatchesWon = int.Parse (stt [2]);
				UserProfileList.MatchesLost = int.Parse (stt [3]);
				UserProfileList.RunsScored = int.Parse (stt [4]);
				UserProfileList.BallsFaced = int.Parse (stt [5]);
				UserProfileList.Sixes = int.Parse (stt [6]);
				UserProfileList.Fours = int.Parse (stt [7]);
				UserProfileList.RunsGiven = int.Parse (stt [8]);
				UserProfileList.BallsBowled = int.Parse (stt [9]);
				UserProfileList.WicketsTaken = int.Parse (stt [10]);
				UserProfileList.ExtrasBowled = int.Parse (stt [11]);
			} else {
				_powerupPoints = PowerUpPoints.TotalAstroBalls + "|" + PowerUpPoints.TotalZombielders + "|" + PowerUpPoints.TotalBadCalls + "|" + PowerUpPoints.TotalVeteransCalls + "$" + PowerUpPoints.TotalSuperEleven + "|" + PowerUpPoints.TotalGooglyballs + "|" + PowerUpPoints.TotalPsychOuts + "|" + PowerUpPoints.TotalBallOPhobia + "|" + PowerUpPoints.TotalFireballs;
				_statistics = UserProfileList.MatchesPlayed + "|" + UserProfileList.TimeInGame + "|" + UserProfileList.MatchesWon + "|" + UserProfileList.MatchesLost + "|" + UserProfileList.RunsScored + "|" + UserProfileList.BallsFaced + "|" + UserProfileList.Sixes + "|" + UserProfileList.Fours + "|" + UserProfileList.RunsGiven + "|" + UserProfileList.BallsBowled + "|" + UserProfileList.WicketsTaken + "|" + UserProfileList.ExtrasBowled;
			}
		} else {
			_powerupPoints = PowerUpPoints.TotalAstroBalls + "|" + PowerUpPoints.TotalZombielders + "|" + PowerUpPoints.TotalBadCalls + "|" + PowerUpPoints.TotalVeteransCalls + "$" + PowerUpPoints.TotalSuperEleven + "|" + PowerUpPoints.TotalGooglyballs + "|" + PowerUpPoints.TotalPsychOuts + "|" + PowerUpPoints.TotalBallOPhobia + "|" + PowerUpPoints.TotalFireballs;
			_statistics = UserProfileList.MatchesPlayed + "|" + UserProfileList.TimeInGame + "|" + UserProfileList.MatchesWon + "|" + UserProfileList.MatchesLost + "|" + UserProfileList.RunsScored + "|" + UserProfileList.BallsFaced + "|" + UserProfileList.Sixes + "|" + UserProfileList.Fours + "|" + UserProfileList.RunsGiven + "|" + UserProfileList.BallsBowled + "|" + UserProfileList.WicketsTaken + "|" + UserProfileList.ExtrasBowled;
		}

		PlayerPrefs.SetString ("powerupPts", _powerupPoints);
		PlayerPrefs.SetString ("Profiles", _statistics);
		PlayerPrefs.SetInt ("earnedPts", CONTROLLER.earnedPoints);
		PlayerPrefs.SetInt ("spentPts", CONTROLLER.spentPoints);
	}

	/// <summary>
	/// Stores the challenge ids of the first seven challengedetail entries, joined with '|' and no
	/// trailing separator, under challengeId. It needs at least seven entries.
	/// </summary>
	void saveChallengeID ()
	{
		string _challgID = string.Empty;
		_challgID = _challgID + GOCCONTROLLER.challengedetail [0].challengeID + "|";
		_challgID = _challgID + GOCCONTROLLER.challengedetail [1].challengeID + "|";
		_challgID = _challgID + GOCCONTROLLER.challengedetail [2].challengeID + "|";
		_challgID = _challgID + GOCCONTROLLER.challengedetail [3].challengeID + "|";
		_challgID = _challgID + GOCCONTROLLER.challengedetail [4].challengeID + "|";
		_challgID = _challgID + GOCCONTROLLER.challengedetail [5].challengeID + "|";
		_challgID = _challgID + GOCCONTROLLER.challengedetail [6].challengeID;
		PlayerPrefs.SetString ("challengeId", _challgID);
	}

	/// <summary>
	/// Records which game-mode group each open slot belongs to for the current match type. FCL, WPL
	/// and WCC all accept group 0, and WCC, WPL and FCL also accept groups 1, 2 and 3 respectively.
	/// For example, in a WPL match a group 2 slot gets GameMode 2, while a group 1 slot is left
	/// unchanged and matches only if an earlier value already equals 1.
	/// </summary>
	void assignGameMode ()
	{
		for (int i = 0; i < GOCCONTROLLER.challengeCount - yetToActiveChallenge; i++) {
			if (CONTROLLER.gameMode == "FCL" || CONTROLLER.gameMode == "WPL" || CONTROLLER.gameMode == "WCC") {
				if (GOCCONTROLLER.challengedetail [i].gameMode == 0) {				
					GameMode [i] = 0;
				}
			}
			if (CONTROLLER.gameMode == "WCC") {
				if (GOCCONTROLLER.challengedetail [i].gameMode == 1) {
					GameMode [i] = 1;
				}
			}
			if (CONTROLLER.gameMode == "WPL") {
				if (GOCCONTROLLER.challengedetail [i].gameMode == 2) {
					GameMode [i] = 2;
				}
			}
			if (CONTROLLER.gameMode == "FCL") {
				if (GOCCONTROLLER.challengedetail [i].gameMode == 3) {
					GameMode [i] = 3;
				}
			}
		}
	}

	/// <summary>
	/// Resets the seven slots to progress "0", empty status and updatedStatus "0", zeroing counters
	/// only under each slot's own game mode. Statistics and points are zeroed only when no saved
	/// Profiles value exists. Any exception ends the reset quietly and clears the guard flag.
	/// </summary>
	public void forNewUser ()//A fresh start for new user
	{
		try {
			if (!PlayerPrefs.HasKey ("Profiles") || string.IsNullOrEmpty (PlayerPrefs.GetString ("Profiles"))) {
				CONTROLLER.earnedPoints = 0;
				CONTROLLER.spentPoints = 0;
				UserProfileList.MatchesPlayed = 0;
				UserProfileList.TimeInGame = 0;
				UserProfileList.MatchesWon = 0;
				UserProfileList.MatchesLost = 0;
				UserProfileList.RunsScored = 0;
				UserProfileList.BallsFaced = 0;
				UserProfileList.Sixes = 0;
				UserProfileList.Fours = 0;
				UserProfileList.RunsGiven = 0;
				UserProfileList.BallsBowled = 0;
				UserProfileList.WicketsTaken = 0;
				UserProfileList.ExtrasBowled = 0;
				saveStats ();
			}
			for (int i = 0; i < 7; i++) {
				status [i] = string.Empty;
				progressTxt [i] = "0";
				GOCCONTROLLER.updatedStatus [i] = "0";
				challengeCONTROLLER.challenge [GOCCONTROLLER.challengedetail [i].gameMode].goCricket [i].totalSix = 0;
				challengeCONTROLLER.challenge [GOCCONTROLLER.challengedetail [i].gameMode].goCricket [i].totalFour = 0;
				challengeCONTROLLER.challenge [GOCCONTROLLER.challengedetail [i].gameMode].goCricket [i].totalBoundary = 0;
				challengeCONTROLLER.challenge [GOCCONTROLLER.challengedetail [i].gameMode].goCricket [i].totalRuns = 0;
				challengeCONTROLLER.challenge [GOCCONTROLLER.challengedetail [i].gameMode].goCricket [i].totalSingleRuns = 0;
				challengeCONTROLLER.challenge [GOCCONTROLLER.challengedetail [i].gameMode].goCricket [i].totalWickets = 0;
				challengeCONTROLLER.challenge [GOCCONTROLLER.challengedetail [i].gameMode].goCricket [i].lBw = 0;
				challengeCONTROLLER.challenge [GOCCONTROLLER.challengedetail [i].gameMode].goCricket [i].bowLed = 0;
				challengeCONTROLLER.challenge [GOCCONTROLLER.challengedetail [i].gameMode].goCricket [i].cauGht = 0;
				challengeCONTROLLER.challenge [GOCCONTROLLER.challengedetail [i].gameMode].goCricket [i].runOut = 0;
				challengeCONTROLLER.challenge [GOCCONTROLLER.challengedetail [i].gameMode].goCricket [i].wicketType = string.Empty;
				challengeCONTROLLER.challenge [GOCCONTROLLER.challengedetail [i].gameMode].goCricket [i].totalExtraRuns = 0;
				challengeCONTROLLER.challenge [GOCCONTROLLER.challengedetail [i].gameMode].goCricket [i].totalMaidenOvers = 0;
				challengeCONTROLLER.challenge [GOCCONTROLLER.challengedetail [i].gameMode].goCricket [i].totalMaidenWickets = 0;
				challengeCONTROLLER.challenge [GOCCONTROLLER.challengedetail [i].gameMode].goCricket [i].totalMatches = 0;
				challengeCONTROLLER.challenge [GOCCONTROLLER.challengedetail [i].gameMode].goCricket [i].winningStreak = 0;
				challengeCONTROLLER.challenge [GOCCONTROLLER.challengedetail [i].gameMode].goCricket [i].lossingStreak = 0;
				challengeCONTROLLER.challenge [GOCCONTROLLER.challengedetail [i].gameMode].goCricket [i].totalWinningTournaments = 0;
			}
			// Outside a call from loadChallengeData, this reloads the saved data. Inside one, it
			// only clears the flag and returns, and loadChallengeData then saves and reloads, so
			// the two methods do not call each other endlessly.
			if (!isCallfromloadchallegne) {
				loadChallengeData ();
			} else
				isCallfromloadchallegne = false;
		} catch (Exception) {
			isCallfromloadchallegne = false;		
		}
	}
}
