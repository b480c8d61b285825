/*
 * Sends Firebase Analytics events for match starts and results, rewarded-video stages, tournament
 * stage outcomes and in-app purchase states, with each event picked by a small integer code. Every
 * method reads shared static state from CONTROLLER (gameMode, difficultyIndex, PlayModeSelected
 * and QualifierMatchID) at the moment of the call, so those values must be set before logging. A
 * code with no matching case logs nothing. The two forfeit helpers turn a stage number into the
 * forfeit code expected by TournamentResults and AlternateTournamentResults.
 */
using UnityEngine;
using Firebase;
using Firebase.Analytics;
public class FireBaseBindScript : MonoBehaviour
{
	/// <summary>
	/// Fixed fragment placed between CONTROLLER.gameMode and the outcome word to build quick-play
	/// event names.
	/// </summary>
	string QuickPlayWord = "QuickPlay";
	/// <summary>
	/// Holds the most recent quick-play event name built in CreateEvent; it is rebuilt on each call
	/// before use, so no value carries over between calls.
	/// </summary>
	string QuickPlay;
	/// <summary>
	/// Fixed fragment placed between CONTROLLER.gameMode and the outcome word to build tournament
	/// event names.
	/// </summary>
	string TournamentWord = "Tournament";
	/// <summary>
	/// Holds the most recent tournament event name built in CreateEvent; like QuickPlay it is
	/// rebuilt before each use.
	/// </summary>
	string Tournament;
	public static FireBaseBindScript instance;

	/// <summary>
	/// Keeps this component's GameObject alive across scene loads, so later scenes can still reach
	/// it and log events.
	/// </summary>
	public void Awake()
	{
		DontDestroyOnLoad(this);
	}


	/// <summary>
	/// Builds the event name from CONTROLLER.gameMode, then the mode word, then an outcome chosen
	/// by check: 0 Started, 1 Won, 2 Lost, 3 Tie, 4 Forfeit. For example, if gameMode were "A",
	/// PlayModeSelected 0 with check 1 logs "AQuickPlayWon". Each event carries the given Overs and
	/// CONTROLLER.difficultyIndex. A PlayModeSelected other than 0 or 1, or a check outside 0 to 4,
	/// logs nothing.
	/// </summary>
	public void CreateEvent(int check,int Overs)
	{
		// Mode 0 uses the QuickPlay word; mode 1 below uses the Tournament word with the same five
		// outcome codes.
		if (CONTROLLER.PlayModeSelected == 0)
		{
			switch (check)
			{
				case 0:
				QuickPlay = CONTROLLER.gameMode+QuickPlayWord + "Started";
				FirebaseAnalytics.LogEvent(QuickPlay,new Parameter("Overs",Overs), new Parameter("Difficulty", CONTROLLER.difficultyIndex));
				break;
				case 1:
				QuickPlay = CONTROLLER.gameMode+QuickPlayWord + "Won";
				FirebaseAnalytics.LogEvent(QuickPlay, new Parameter("Overs", Overs), new Parameter("Difficulty", CONTROLLER.difficultyIndex));
				break;
				case 2:
				QuickPlay = CONTROLLER.gameMode + QuickPlayWord + "Lost";
				FirebaseAnalytics.LogEvent(QuickPlay, new Parameter("Overs", Overs), new Parameter("Difficulty", CONTROLLER.difficultyIndex));
				break;
				case 3:
				QuickPlay = CONTROLLER.gameMode+QuickPlayWord + "Tie";
				FirebaseAnalytics.LogEvent(QuickPlay, new Parameter("Overs", Overs), new Parameter("Difficulty", CONTROLLER.difficultyIndex));
				break;
				case 4:
				QuickPlay = CONTROLLER.gameMode + QuickPlayWord + "Forfeit";
				FirebaseAnalytics.LogEvent(QuickPlay, new Parameter("Overs", Overs), new Parameter("Difficulty", CONTROLLER.difficultyIndex));
				break;
			}
		}
		else if (CONTROLLER.PlayModeSelected == 1)
		{
			// Same check-to-outcome mapping as the quick-play branch, so a given check means the
			// same outcome in both modes.
			switch (check)
			{
				case 0:
					Tournament = CONTROLLER.gameMode + TournamentWord + "Started";
					FirebaseAnalytics.LogEvent(Tournament, new Parameter("Overs", Overs), new Parameter("Difficulty", CONTROLLER.difficultyIndex));
					break;
				case 1:
					Tournament = CONTROLLER.gameMode + TournamentWord + "Won";
					FirebaseAnalytics.LogEvent(Tournament, new Parameter("Overs", Overs), new Parameter("Difficulty", CONTROLLER.difficultyIndex));
					break;
				case 2:
					Tournament = CONTROLLER.gameMode + TournamentWord + "Lost";
					FirebaseAnalytics.LogEvent(Tournament, new Parameter("Overs", Overs), new Parameter("Difficulty", CONTROLLER.difficultyIndex));
					break;
				case 3:
					Tournament = CONTROLLER.gameMode + TournamentWord + "Tie";
					FirebaseAnalytics.LogEvent(Tournament, new Parameter("Overs", Overs), new Parameter("Difficulty", CONTROLLER.difficultyIndex));
					break;

				case 4:
					Tournament = CONTROLLER.gameMode + TournamentWord + "Forfeit";
					FirebaseAnalytics.LogEvent(Tournament, new Parameter("Overs", Overs), new Parameter("Difficulty", CONTROLLER.difficultyIndex));
					break;
			}
		}
	}

	/// <summary>
	/// Every stage is logged under the single event name "RewardedVideo". The stage shows only in
	/// the parameter name (0 Request, 1 Filled, 2 Impression, 3 Completion), and that parameter's
	/// value is the code itself as text. For example, check 2 sends Impression="2" together with
	/// GameMode.
	/// </summary>
	public void RewardedVideoEvent(int check)
	{
		switch (check)
		{
			case 0:
				FirebaseAnalytics.LogEvent("RewardedVideo", new Parameter("Request", check.ToString()), new Parameter("GameMode", CONTROLLER.gameMode));
				break;
			case 1:
				FirebaseAnalytics.LogEvent("RewardedVideo", new Parameter("Filled",check.ToString()), new Parameter("GameMode", CONTROLLER.gameMode));
				break;
			case 2:
				FirebaseAnalytics.LogEvent("RewardedVideo",new Parameter("Impression",check.ToString()), new Parameter("GameMode", CONTROLLER.gameMode));
				break;
			case 3:
				FirebaseAnalytics.LogEvent("RewardedVideo", new Parameter("Completion", check.ToString()), new Parameter("GameMode", CONTROLLER.gameMode));
				break;
		}
	}


	/// <summary>
	/// Logs every outcome as one "TournamentResults" event whose State parameter carries the
	/// outcome. Codes 0 to 2 cover the league (Completed, Failed, Forfeit). After that, each
	/// knockout round takes four codes in the order Won, Lost, Tie, Forfeit: 3 to 6 quarterfinal, 7
	/// to 10 semifinal, 11 to 14 final. Because of this layout, the forfeit codes are 2, 6, 10 and
	/// 14, which are the values TournamentForfeit returns.
	/// </summary>
	public void TournamentResults(int check, int Overs)
	{
		switch (check)
		{
			case 0:
				FirebaseAnalytics.LogEvent("TournamentResults",new Parameter("State", "League_Completed"), new Parameter("GameMode", CONTROLLER.gameMode), new Parameter("Difficulty", CONTROLLER.difficultyIndex),new Parameter("Overs",Overs));
				break;
			case 1:
				FirebaseAnalytics.LogEvent("TournamentResults",new Parameter("State","League_Failed"), new Parameter("GameMode", CONTROLLER.gameMode), new Parameter("Difficulty", CONTROLLER.difficultyIndex), new Parameter("Overs", Overs));
				break;
			case 2:
				FirebaseAnalytics.LogEvent("TournamentResults",new Parameter("State", "League_Forfeit"), new Parameter("GameMode", CONTROLLER.gameMode), new Parameter("Difficulty", CONTROLLER.difficultyIndex), new Parameter("Overs", Overs));
				break;
			case 3:
				FirebaseAnalytics.LogEvent("TournamentResults",new Parameter("State","QuaterFinal_Won"), new Parameter("GameMode", CONTROLLER.gameMode), new Parameter("Difficulty", CONTROLLER.difficultyIndex), new Parameter("Overs", Overs));
				break;
			case 4:
				FirebaseAnalytics.LogEvent("TournamentResults",new Parameter ("State", "QuaterFinal_Lost"), new Parameter("GameMode", CONTROLLER.gameMode), new Parameter("Difficulty", CONTROLLER.difficultyIndex), new Parameter("Overs", Overs));
				break;
			case 5:
				FirebaseAnalytics.LogEvent("TournamentResults",new Parameter ("State", "QuaterFinal_Tie"), new Parameter("GameMode", CONTROLLER.gameMode), new Parameter("Difficulty", CONTROLLER.difficultyIndex), new Parameter("Overs", Overs));
				break;
			case 6:
				FirebaseAnalytics.LogEvent("TournamentResults",new Parameter("State","QuaterFinal_Forfeit"), new Parameter("GameMode", CONTROLLER.gameMode), new Parameter("Difficulty", CONTROLLER.difficultyIndex), new Parameter("Overs", Overs));
				break;
			case 7:
				FirebaseAnalytics.LogEvent("TournamentResults",new Parameter ("State","SemiFinal_Won"), new Parameter("GameMode", CONTROLLER.gameMode), new Parameter("Difficulty", CONTROLLER.difficultyIndex), new Parameter("Overs", Overs));
				break;
			case 8:
				FirebaseAnalytics.LogEvent("TournamentResults",new Parameter("State" ,"SemiFinal_Lost"), new Parameter("GameMode", CONTROLLER.gameMode), new Parameter("Difficulty", CONTROLLER.difficultyIndex), new Parameter("Overs", Overs));
				break;
			case 9:
				FirebaseAnalytics.LogEvent("TournamentResults",new Parameter ("State", "SemiFinal_Tie"), new Parameter("GameMode", CONTROLLER.gameMode), new Parameter("Difficulty", CONTROLLER.difficultyIndex), new Parameter("Overs", Overs));
				break;
			case 10:
				FirebaseAnalytics.LogEvent("TournamentResults",new Parameter("State" ,"SemiFinal_Forfeit"), new Parameter("GameMode", CONTROLLER.gameMode), new Parameter("Difficulty", CONTROLLER.difficultyIndex), new Parameter("Overs", Overs));
				break;
			case 11:
				FirebaseAnalytics.LogEvent("TournamentResults",new Parameter("State" ,"Final_Won"), new Parameter("GameMode", CONTROLLER.gameMode), new Parameter("Difficulty", CONTROLLER.difficultyIndex), new Parameter("Overs", Overs));
				break;
			case 12:
				FirebaseAnalytics.LogEvent("TournamentResults",new Parameter("State" ,"Final_Lost"), new Parameter("GameMode", CONTROLLER.gameMode), new Parameter("Difficulty", CONTROLLER.difficultyIndex), new Parameter("Overs", Overs));
				break;
			case 13:
				FirebaseAnalytics.LogEvent("TournamentResults",new Parameter ("State","Final_Tie"), new Parameter("GameMode", CONTROLLER.gameMode), new Parameter("Difficulty", CONTROLLER.difficultyIndex), new Parameter("Overs", Overs));
				break;

			case 14:
				FirebaseAnalytics.LogEvent("TournamentResults",new Parameter("State","Final_Forfeit"), new Parameter("GameMode", CONTROLLER.gameMode), new Parameter("Difficulty", CONTROLLER.difficultyIndex), new Parameter("Overs", Overs));
				break;
		}
	}

	/// <summary>
	/// Uses the same event name and league codes 0 to 2 as TournamentResults, but with five later
	/// rounds of four codes each (Won, Lost, Tie, Forfeit): 3 to 6 Qualifier1, 7 to 10 Qualifier2,
	/// 11 to 14 Eliminator, 15 to 18 Final. Its forfeit codes are therefore 2, 6, 10, 14 and 18,
	/// matching AlternateTournamentForfeit.
	/// </summary>
	public void AlternateTournamentResults(int check, int Overs)
	{
		switch (check)
		{
			case 0:
				FirebaseAnalytics.LogEvent("TournamentResults", new Parameter("State", "League_Completed"), new Parameter("GameMode", CONTROLLER.gameMode), new Parameter("Difficulty", CONTROLLER.difficultyIndex), new Parameter("Overs", Overs));
				break;
			case 1:
				FirebaseAnalytics.LogEvent("TournamentResults", new Parameter("State", "League_Failed"), new Parameter("GameMode", CONTROLLER.gameMode), new Parameter("Difficulty", CONTROLLER.difficultyIndex), new Parameter("Overs", Overs));
				break;
			case 2:
				FirebaseAnalytics.LogEvent("TournamentResults", new Parameter("State", "League_Forfeit"), new Parameter("GameMode", CONTROLLER.gameMode), new Parameter("Difficulty", CONTROLLER.difficultyIndex), new Parameter("Overs", Overs));
				break;
			case 3:
				FirebaseAnalytics.LogEvent("TournamentResults", new Parameter("State", "Qualifier1_Won"), new Parameter("GameMode", CONTROLLER.gameMode), new Parameter("Difficulty", CONTROLLER.difficultyIndex), new Parameter("Overs", Overs));
				break;
			case 4:
				FirebaseAnalytics.LogEvent("TournamentResults", new Parameter("State", "Qualifier1_Lost"), new Parameter("GameMode", CONTROLLER.gameMode), new Parameter("Difficulty", CONTROLLER.difficultyIndex), new Parameter("Overs", Overs));
				break;
			case 5:
				FirebaseAnalytics.LogEvent("TournamentResults", new Parameter("State", "Qualifier1_Tie"), new Parameter("GameMode", CONTROLLER.gameMode), new Parameter("Difficulty", CONTROLLER.difficultyIndex), new Parameter("Overs", Overs));
				break;
			case 6:
				FirebaseAnalytics.LogEvent("TournamentResults", new Parameter("State", "Qualifier1_Forfeit"), new Parameter("GameMode", CONTROLLER.gameMode), new Parameter("Difficulty", CONTROLLER.difficultyIndex), new Parameter("Overs", Overs));
				break;
			case 7:
				FirebaseAnalytics.LogEvent("TournamentResults", new Parameter("State", "Qualifier2_Won"), new Parameter("GameMode", CONTROLLER.gameMode), new Parameter("Difficulty", CONTROLLER.difficultyIndex), new Parameter("Overs", Overs));
				break;
			case 8:
				FirebaseAnalytics.LogEvent("TournamentResults", new Parameter("State", "Qualifier2_Lost"), new Parameter("GameMode", CONTROLLER.gameMode), new Parameter("Difficulty", CONTROLLER.difficultyIndex), new Parameter("Overs", Overs));
				break;
			case 9:
				FirebaseAnalytics.LogEvent("TournamentResults", new Parameter("State", "Qualifier2_Tie"), new Parameter("GameMode", CONTROLLER.gameMode), new Parameter("Difficulty", CONTROLLER.difficultyIndex), new Parameter("Overs", Overs));
				break;
			case 10:
				FirebaseAnalytics.LogEvent("TournamentResults", new Parameter("State", "Qualifier2_Forfeit"), new Parameter("GameMode", CONTROLLER.gameMode), new Parameter("Difficulty", CONTROLLER.difficultyIndex), new Parameter("Overs", Overs));
				break;
			case 11:
				FirebaseAnalytics.LogEvent("TournamentResults", new Parameter("State", "Eliminator_Won"), new Parameter("GameMode", CONTROLLER.gameMode), new Parameter("Difficulty", CONTROLLER.difficultyIndex), new Parameter("Overs", Overs));
				break;
			case 12:
				FirebaseAnalytics.LogEvent("TournamentResults", new Parameter("State", "Eliminator_Lost"), new Parameter("GameMode", CONTROLLER.gameMode), new Parameter("Difficulty", CONTROLLER.difficultyIndex), new Parameter("Overs", Overs));
				break;
			case 13:
				FirebaseAnalytics.LogEvent("TournamentResults", new Parameter("State", "Eliminator_Tie"), new Parameter("GameMode", CONTROLLER.gameMode), new Parameter("Difficulty", CONTROLLER.difficultyIndex), new Parameter("Overs", Overs));
				break;

			case 14:
				FirebaseAnalytics.LogEvent("TournamentResults", new Parameter("State", "Eliminator_Forfeit"), new Parameter("GameMode", CONTROLLER.gameMode), new Parameter("Difficulty", CONTROLLER.difficultyIndex), new Parameter("Overs", Overs));
				break;
			case 15:
				FirebaseAnalytics.LogEvent("TournamentResults", new Parameter("State", "Final_Won"), new Parameter("GameMode", CONTROLLER.gameMode), new Parameter("Difficulty", CONTROLLER.difficultyIndex), new Parameter("Overs", Overs));
				break;
			case 16:
				FirebaseAnalytics.LogEvent("TournamentResults", new Parameter("State", "Final_Lost"), new Parameter("GameMode", CONTROLLER.gameMode), new Parameter("Difficulty", CONTROLLER.difficultyIndex), new Parameter("Overs", Overs));
				break;
			case 17:
				FirebaseAnalytics.LogEvent("TournamentResults", new Parameter("State", "Final_Tie"), new Parameter("GameMode", CONTROLLER.gameMode), new Parameter("Difficulty", CONTROLLER.difficultyIndex), new Parameter("Overs", Overs));
				break;

			case 18:
				FirebaseAnalytics.LogEvent("TournamentResults", new Parameter("State", "Final_Forfeit"), new Parameter("GameMode", CONTROLLER.gameMode), new Parameter("Difficulty", CONTROLLER.difficultyIndex), new Parameter("Overs", Overs));
				break;
		}
	}

	/// <summary>
	/// check 0---Clicked
	///       1---Cancelled
	///       2---Failed
	///       3---Purchased
	/// </summary>
	public void IAP(int ProductID,int check,string currency,string value)
	{
		// Each state logs an "IAP_Pack" event with the integer ProductID, the State text, and the
		// currency and price strings exactly as passed in. A check outside 0 to 3 logs nothing.
		switch (check)
		{
			case 0:
				FirebaseAnalytics.LogEvent("IAP_Pack", new Parameter("ProductID",ProductID),new Parameter("State","Clicked"), new Parameter("Price",value), new Parameter("Currency", currency), new Parameter("Price", value));
				break;
			case 1:
				FirebaseAnalytics.LogEvent("IAP_Pack", new Parameter("ProductID", ProductID), new Parameter("State", "Cancelled"), new Parameter("Price", value), new Parameter("Currency", currency), new Parameter("Price", value));
				break;
			case 2:
				FirebaseAnalytics.LogEvent("IAP_Pack", new Parameter("ProductID", ProductID), new Parameter("State", "Failed"), new Parameter("Price", value), new Parameter("Currency", currency), new Parameter("Price", value));
				break;
			case 3:
				FirebaseAnalytics.LogEvent("IAP_Pack", new Parameter("ProductID", ProductID), new Parameter("State", "Purchased"), new Parameter("Price", value), new Parameter("Currency", currency), new Parameter("Price", value));
				break;
		}
	}
	/// <summary>
	/// Maps stage 0 to 3 onto the forfeit code of that round in TournamentResults, which works out
	/// to 2 + 4 × stage; for example, stage 2 gives 10, SemiFinal_Forfeit. Any other stage returns
	/// 0, which TournamentResults would log as League_Completed.
	/// </summary>
	public int TournamentForfeit(int stage)
	{
		// Stays 0 when the stage matches no case.
		int m = 0;
		switch (stage)
		{
			case 0:
				m = 2;
				break;
			case 1:
				m = 6;
				break;
			case 2:
				m = 10;
				break;
			case 3:
				m = 14;
				break;
		}
		return m;
	}

	/// <summary>
	/// Finds the forfeit code for AlternateTournamentResults in two steps. First the stage, and for
	/// stage 1 the qualifier match, picks a round index n. Then the switch below turns n into that
	/// round's forfeit code.
	/// </summary>
	public int AlternateTournamentForfeit(int stage)
	{
		int m = 0;
		// Round index in the order of AlternateTournamentResults: 0 league, 1 Qualifier1, 2
		// Qualifier2, 3 Eliminator, 4 Final.
		int n = 0;

		// Stage 0 resolves to the league round, so the method returns 2, League_Forfeit.
		if(stage==0)
		{
			n = 0;
		}
		else if(stage==1)
		{
			// The match IDs do not map to rounds in ascending order: 45 gives Qualifier1, 46 gives
			// the Eliminator (index 3) and 47 gives Qualifier2 (index 2). Any other ID leaves n at
			// 0, so the league forfeit code 2 is returned.
			if (CONTROLLER.QualifierMatchID == 45)
			{
				n = 1;
			}
			else if (CONTROLLER.QualifierMatchID == 46)
			{
				n =3;
			}
			else if(CONTROLLER.QualifierMatchID==47)
			{
				n = 2;
			}
		}
		else if(stage==2)
		{
			// Stage 2 resolves to the final, giving code 18, Final_Forfeit. A stage outside 0 to 2
			// also leaves n at 0 and returns 2.
			n = 4;
		}

		// Converts the round index to its forfeit code, 2 + 4 × n. For example, QualifierMatchID
		// 46 at stage 1 gives n 3, so the method returns 14, Eliminator_Forfeit.
		switch (n)
		{
			case 0:
				m = 2;
				break;
			case 1:
				m = 6;
				break;
			case 2:
				m = 10;
				break;
			case 3:
				m = 14;
				break;
			case 4:
				m = 18;
				break;
		}

		return m;
	}

	// Use this for initialization
	void Start()
    {

	}

    // Update is called once per frame
    void Update()
    {
        
    }
}
