using UnityEngine;
using System.Collections.Generic;

public class GameModel : MonoBehaviour {

	public GreedyFloatUnitLoader GreedyFloatUnitLoaderScript;
	public string ScoreStr = string.Empty;
	public string OversStr = string.Empty;
	public bool SkipUpdate;
	public int rewardedShown;
	public int currentBall;
	public int runsScoredInOver;
	public int WicketsInOver;
	public int transferRunScore;
	public int transferWicketType;
	public int transferExtraRun;

	public Camera GUICamera;
	public GameObject SendChallenge;
	public GameObject WonChallengeScreen;
	public GameObject TiedChallengeScreen;
	public GameObject LostChallengeScreen;

	private int action = -1;
	private bool matchOver, tournamentOver;
	private string stageStr = string.Empty;
	private float matchStartTime;
	private Scoreboard scoreboardScript;
	private PauseGameScreen pauseGameScreenScript;
	private BattingScoreCard battingScoreCardScript;
	private GroundController groundControllerScript;
	private GOCGameModel gocGameModelScript;
	private ProfileDisplayer profileDisplayerScript;
	private int foursInRow, sixesInRow, sixesInOver, sixesConceded, wicketsInRow;
	private int[] bowlerWickets;
	private List<int> famesPaid = new List<int>();

	protected void Awake()
	{
		scoreboardScript = GameObject.Find("GUIContainer/03_Scoreboard").GetComponent<Scoreboard>();
		pauseGameScreenScript = GameObject.Find("GUIContainer/09_GamePause").GetComponent<PauseGameScreen>();
		battingScoreCardScript = GameObject.Find("GUIContainer/01_BattingScoreCard").GetComponent<BattingScoreCard>();
		groundControllerScript = GameObject.Find("GroundController").GetComponent<GroundController>();
		gocGameModelScript = GameObject.Find("GOCGameModel").GetComponent<GOCGameModel>();
	}

	protected void Start()
	{
		if(CONTROLLER.GameStartsFromSave)
		{
			AutoSave.LoadGame(this);
		}
		else
		{
			NewMatch();
		}
		CONTROLLER.GameStartsFromSave = false;
		matchStartTime = Time.time;
		foreach(int index in new int[] { CONTROLLER.BattingTeamIndex, CONTROLLER.BowlingTeamIndex })
		{
			foreach(PlayerInfo player in CONTROLLER.TeamList[index].PlayerList)
			{
				player.ScoreboardName = player.PlayerName;
			}
		}
		scoreboardScript.addEventListener();
		scoreboardScript.HideStrip(false);
		scoreboardScript.ShowTargetScreen(CONTROLLER.currentInnings == 1);
		scoreboardScript.ShowChallengeOpponent();
		if(CONTROLLER.isFreeHitBall)
		{
			scoreboardScript.showFreeHitBg(true);
		}
		HideRewardedPopup(null);
		StartInnings();
		if(CONTROLLER.STORE == "facebook")
		{
			Invoke("ShowPlayerProfiles", 0f);
		}
	}

	protected void Update()
	{
		if(action == 0 && !SkipUpdate)
		{
			DrawScore();
		}
	}

	private void DrawScore()
	{
		UpdateScoreStr();
		scoreboardScript.UpdateScoreCard();
		if(CONTROLLER.currentInnings == 1)
		{
			scoreboardScript.TargetToWin();
		}
	}

	// The batting side's card, after the FCL power-up page; the first ball waits for its continue.
	private void StartInnings()
	{
		UpdateAction(-1);
		if(CONTROLLER.gameMode == "FCL")
		{
			GameObject powerUpPage = Instantiate(Resources.Load("Prefabs/19_ShowPowerUpPage") as GameObject) as GameObject;
			powerUpPage.name = "ShowPowerUpPage";
			powerUpPage.transform.localPosition = CONTROLLER.SHOWPOS;
		}
		else
		{
			ShowBattingScoreCard();
		}
	}

	// Both sides are TeamList indices in every mode: the player's side bats first when meFirstBatting is 1.
	private void NewMatch()
	{
		bool meFirst = CONTROLLER.meFirstBatting == 1;
		CONTROLLER.BattingTeamIndex = meFirst ? CONTROLLER.myTeamIndex : CONTROLLER.opponentTeamIndex;
		CONTROLLER.BowlingTeamIndex = meFirst ? CONTROLLER.opponentTeamIndex : CONTROLLER.myTeamIndex;
		CONTROLLER.currentInnings = 0;
		foreach(int index in new int[] { CONTROLLER.BattingTeamIndex, CONTROLLER.BowlingTeamIndex })
		{
			TeamInfo team = CONTROLLER.TeamList[index];
			team.currentMatchScores = team.currentMatchWickets = team.currentMatchBalls = team.currentMatchExtras = 0;
			foreach(PlayerInfo player in team.PlayerList)
			{
				player.BatsmanList.RunsScored = player.BatsmanList.BallsPlayed = 0;
			}
		}
		CurrencyPoints.RunPoints = CurrencyPoints.FourPoints = CurrencyPoints.SixPoints = CurrencyPoints.WicketPoints = CurrencyPoints.MaidenPoints = CurrencyPoints.inMatchPoints = 0;
		NewInnings();
	}

	private void NewInnings()
	{
		CONTROLLER.StrikerIndex = 0;
		CONTROLLER.NonStrikerIndex = 1;
		CONTROLLER.isFreeHitBall = false;
		runsScoredInOver = WicketsInOver = 0;
		CONTROLLER.CurrentBowlerIndex = NextBowler();
		scoreboardScript.NewOver();
	}

	// The bowling side's bowlers take the overs in their bowling order.
	private int NextBowler()
	{
		TeamInfo bowling = CONTROLLER.TeamList[CONTROLLER.BowlingTeamIndex];
		int bowlers = 0;
		foreach(PlayerInfo player in bowling.PlayerList)
		{
			bowlers += string.IsNullOrEmpty(player.BowlerList.bowlingRank) ? 0 : 1;
		}
		int order = CONTROLLER.TeamList[CONTROLLER.BattingTeamIndex].currentMatchBalls / 6 % Mathf.Max(bowlers, 1) + 1;
		for(int i = bowling.PlayerList.Length - 1; i >= 0; i--)
		{
			if(!string.IsNullOrEmpty(bowling.PlayerList[i].BowlerList.bowlingRank) && bowling.PlayerList[i].BowlerList.bowlingOrder == order)
			{
				return i;
			}
		}
		return bowling.PlayerList.Length - 1;
	}

	// One ball, as the ball-by-ball play reports it: runs off the bat, the wicket type (0 none, 1 bowled, 2 lbw,
	// 3 or 5 caught, 4 run out) and the extra ("wd", "nb" or empty: one run, not a legal ball). False when no ball is in play.
	public bool BallCompleted(int runs, int wicketType, string extra)
	{
		if(action != 0 || matchOver)
		{
			return false;
		}
		TeamInfo batting = CONTROLLER.TeamList[CONTROLLER.BattingTeamIndex];
		TeamInfo bowling = CONTROLLER.TeamList[CONTROLLER.BowlingTeamIndex];
		bool legal = extra == string.Empty;
		// On a free hit only a run out dismisses the batsman; any other wicket is a dot ball.
		wicketType = CONTROLLER.isFreeHitBall && wicketType != 4 ? 0 : wicketType;
		bool myBatting = CONTROLLER.BattingTeamIndex == CONTROLLER.myTeamIndex;
		int extraRun = legal ? 0 : 1;
		currentBall = batting.currentMatchBalls % 6;
		transferRunScore = runs;
		transferWicketType = wicketType;
		transferExtraRun = legal ? -1 : extraRun;

		batting.currentMatchScores += runs + extraRun;
		batting.currentMatchWickets += wicketType > 0 ? 1 : 0;
		batting.currentMatchBalls += legal ? 1 : 0;
		bowling.currentMatchExtras += extraRun;
		runsScoredInOver += runs + extraRun;
		WicketsInOver += wicketType > 0 ? 1 : 0;
		BatsmenInfo striker = batting.PlayerList[CONTROLLER.StrikerIndex].BatsmanList;
		striker.RunsScored += runs;
		striker.BallsPlayed += extra == "wd" ? 0 : 1;
		batting.ballUpdate[currentBall] = (batting.ballUpdate[currentBall] + " " + (legal ? (wicketType > 0 ? "W" : string.Empty + runs) : extra)).Trim();

		if(CONTROLLER.isFreeHitBall && legal)
		{
			CONTROLLER.isFreeHitBall = false;
			scoreboardScript.showFreeHitBg(false);
		}
		if(extra == "nb")
		{
			CONTROLLER.isFreeHitBall = true;
			scoreboardScript.showFreeHitBg(true);
		}
		gocGameModelScript.dataTracking();

		int points = 0;
		if(myBatting && runs == 4)
		{
			CurrencyPoints.FourPoints++;
			points = 6;
		}
		else if(myBatting && runs == 6)
		{
			CurrencyPoints.SixPoints++;
			points = 8;
		}
		else if(myBatting)
		{
			CurrencyPoints.RunPoints += runs;
			points = runs;
		}
		else if(wicketType > 0)
		{
			CurrencyPoints.WicketPoints++;
			points = 10;
		}
		bool overDone = legal && batting.currentMatchBalls % 6 == 0;
		if(overDone && !myBatting && runsScoredInOver == 0)
		{
			CurrencyPoints.MaidenPoints++;
			points += 50;
		}
		if(points > 0)
		{
			CurrencyPoints.inMatchPoints += points;
			scoreboardScript.UpdatePointsCaps(points, 0);
		}
		BallAchievements(runs, wicketType, legal, overDone);

		int bowler = CONTROLLER.CurrentBowlerIndex;
		bool changeStrike = runs % 2 == 1 ^ overDone;
		if(wicketType > 0)
		{
			CONTROLLER.StrikerIndex = Mathf.Max(CONTROLLER.StrikerIndex, CONTROLLER.NonStrikerIndex) + 1;
		}
		if(changeStrike)
		{
			int onStrike = CONTROLLER.StrikerIndex;
			CONTROLLER.StrikerIndex = CONTROLLER.NonStrikerIndex;
			CONTROLLER.NonStrikerIndex = onStrike;
		}
		if(InningsOver(batting))
		{
			DrawScore();
			if(CONTROLLER.PlayModeSelected != 2 && CONTROLLER.currentInnings == 0)
			{
				ChangeInnings();
			}
			else
			{
				MatchEnded();
			}
			return true;
		}
		if(overDone)
		{
			runsScoredInOver = WicketsInOver = 0;
			CONTROLLER.CurrentBowlerIndex = NextBowler();
			scoreboardScript.NewOver();
		}
		if(CONTROLLER.STORE == "facebook" && (wicketType > 0 || changeStrike || bowler != CONTROLLER.CurrentBowlerIndex))
		{
			ShowPlayerProfiles();
		}
		AutoSave.SaveGame(this);
		return true;
	}

	// All out, the overs bowled, or the target passed (a challenge's one innings is played against TargetToChase + 1).
	private bool InningsOver(TeamInfo batting)
	{
		bool chasing = CONTROLLER.currentInnings == 1 || (CONTROLLER.PlayModeSelected == 2 && CONTROLLER.PrefabCallingType == 1);
		return batting.currentMatchWickets >= CONTROLLER.totalWickets || batting.currentMatchBalls >= CONTROLLER.Overs[CONTROLLER.oversSelectedIndex] * 6
			|| (chasing && batting.currentMatchScores >= Target());
	}

	private int Target()
	{
		return CONTROLLER.PlayModeSelected == 2 ? CONTROLLER.TargetToChase + 1 : CONTROLLER.TargetToChase;
	}

	private void ChangeInnings()
	{
		CONTROLLER.currentInnings = 1;
		CONTROLLER.TargetToChase = CONTROLLER.TeamList[CONTROLLER.BattingTeamIndex].currentMatchScores + 1;
		int batting = CONTROLLER.BattingTeamIndex;
		CONTROLLER.BattingTeamIndex = CONTROLLER.BowlingTeamIndex;
		CONTROLLER.BowlingTeamIndex = batting;
		NewInnings();
		scoreboardScript.HideStrip(false);
		scoreboardScript.ShowTargetScreen(true);
		AutoSave.SaveGame(this);
		StartInnings();
		if(CONTROLLER.STORE == "facebook")
		{
			ShowFielderProfiles();
			ShowPlayerProfiles();
		}
	}

	// The player's result: 1 won, 0 tied, -1 lost. A challenge's one innings is scored against its target.
	public int MatchResult()
	{
		int mine = CONTROLLER.TeamList[CONTROLLER.myTeamIndex].currentMatchScores;
		int theirs = CONTROLLER.TeamList[CONTROLLER.opponentTeamIndex].currentMatchScores;
		if(CONTROLLER.PlayModeSelected == 2)
		{
			if(CONTROLLER.BattingTeamIndex == CONTROLLER.myTeamIndex)
			{
				theirs = CONTROLLER.TargetToChase;
			}
			else
			{
				mine = CONTROLLER.TargetToChase;
			}
		}
		return mine > theirs ? 1 : (mine < theirs ? -1 : 0);
	}

	// "<WINNER> won by N runs" when the winner batted first, "... N wickets" when it chased.
	public string ResultText()
	{
		TeamInfo first = CONTROLLER.TeamList[CONTROLLER.BowlingTeamIndex], second = CONTROLLER.TeamList[CONTROLLER.BattingTeamIndex];
		if(first.currentMatchScores == second.currentMatchScores)
		{
			return "MATCH TIED";
		}
		if(first.currentMatchScores > second.currentMatchScores)
		{
			return first.teamName.ToUpper() + " won by " + (first.currentMatchScores - second.currentMatchScores) + " runs";
		}
		return second.teamName.ToUpper() + " won by " + (CONTROLLER.totalWickets - second.currentMatchWickets) + " wickets";
	}

	private void MatchEnded()
	{
		matchOver = true;
		UpdateAction(-1);
		int result = CONTROLLER.PlayModeSelected == 2 && CONTROLLER.PrefabCallingType == 0 ? 0 : MatchResult();
		TeamInfo my = CONTROLLER.TeamList[CONTROLLER.myTeamIndex], opponent = CONTROLLER.TeamList[CONTROLLER.opponentTeamIndex];
		CONTROLLER.matchWon = result > 0;
		CONTROLLER.matchLoss = result < 0;
		CONTROLLER.gameCompleted = true;
		gocGameModelScript.matchTracking();
		gocGameModelScript.ChallengeUpdatingServerCheck();

		int runsOffTheBat = 0;
		foreach(PlayerInfo player in my.PlayerList)
		{
			runsOffTheBat += player.BatsmanList.RunsScored;
		}
		int[] missions = { 1, result > 0 ? 1 : 0, CurrencyPoints.SixPoints, CurrencyPoints.FourPoints, runsOffTheBat, CurrencyPoints.WicketPoints, CurrencyPoints.MaidenPoints };
		for(int type = 0; type < missions.Length; type++)
		{
			for(int n = 0; n < missions[type]; n++)
			{
				Missions.instance.MissionCheck(type);
			}
		}

		UserProfileList.MatchesPlayed++;
		UserProfileList.TimeInGame += (int)((Time.time - matchStartTime) / 60f);
		UserProfileList.MatchesWon += result > 0 ? 1 : 0;
		UserProfileList.MatchesLost += result < 0 ? 1 : 0;
		UserProfileList.RunsScored += my.currentMatchScores;
		UserProfileList.BallsFaced += my.currentMatchBalls;
		UserProfileList.Sixes += CurrencyPoints.SixPoints;
		UserProfileList.Fours += CurrencyPoints.FourPoints;
		UserProfileList.RunsGiven += opponent.currentMatchScores;
		UserProfileList.BallsBowled += opponent.currentMatchBalls;
		UserProfileList.WicketsTaken += opponent.currentMatchWickets;
		UserProfileList.ExtrasBowled += my.currentMatchExtras;
		SavePlayerPrefs.SetProfileList();

		if(result > 0)
		{
			AchievementList.WonOneMatch++;
			AchievementList.NoOfWinInRow++;
			AchievementList.NoOfLoseInRow = 0;
			AchievementList.WonInARow += AchievementList.NoOfWinInRow == 3 ? 1 : 0;
		}
		else if(result < 0)
		{
			AchievementList.LostOneMatch++;
			AchievementList.NoOfLoseInRow++;
			AchievementList.NoOfWinInRow = 0;
			AchievementList.LoseInARow += AchievementList.NoOfLoseInRow == 3 ? 1 : 0;
		}
		MatchAchievements(result);
		SavePlayerPrefs.SetAchievementList();

		SavePlayerPrefs.SetUserCaps();
		UserStarCaps.beforeMatchCaps += UserStarCaps.inMatchCaps;
		UserStarCaps.inMatchCaps = 0;
		AutoSave.DeleteFile();
		RecordResult(result);
	}

	// The Hall of Fame and Shame counters a ball raises: the player's batsmen (50, 100, three or six fours in a row, three
	// sixes in a row or six in an over, a golden duck, a maiden played) or bowlers (three wickets in three balls, six by one
	// bowler, a wicket maiden, three sixes in a row given). Bowlers are not credited with run outs.
	private void BallAchievements(int runs, int wicketType, bool legal, bool overDone)
	{
		TeamInfo batting = CONTROLLER.TeamList[CONTROLLER.BattingTeamIndex];
		BatsmenInfo striker = batting.PlayerList[CONTROLLER.StrikerIndex].BatsmanList;
		if(CONTROLLER.BattingTeamIndex == CONTROLLER.myTeamIndex)
		{
			foursInRow = runs == 4 ? foursInRow + 1 : (legal ? 0 : foursInRow);
			sixesInRow = runs == 6 ? sixesInRow + 1 : (legal ? 0 : sixesInRow);
			sixesInOver += runs == 6 ? 1 : 0;
			Raise(striker.RunsScored >= 50 && striker.RunsScored - runs < 50, ref AchievementList.HalfCentury, 7);
			Raise(striker.RunsScored >= 100 && striker.RunsScored - runs < 100, ref AchievementList.Century, 4);
			Raise(foursInRow == 3, ref AchievementList.HatrickFours, 1);
			Raise(foursInRow == 6, ref AchievementList.SixFours, 13);
			Raise(sixesInRow == 3, ref AchievementList.HatrickSixes, 8);
			Raise(sixesInOver == 6, ref AchievementList.SixSixes, 14);
			Raise(wicketType > 0 && striker.BallsPlayed == 1 && striker.RunsScored == 0, ref AchievementList.GoldenDuck, -1);
			Raise(overDone && runsScoredInOver == 0, ref AchievementList.MaidenOver, -1);
		}
		else
		{
			bool bowlersWicket = wicketType > 0 && wicketType != 4;
			bowlerWickets = bowlerWickets ?? new int[CONTROLLER.TeamList[CONTROLLER.BowlingTeamIndex].PlayerList.Length];
			bowlerWickets[CONTROLLER.CurrentBowlerIndex] += bowlersWicket ? 1 : 0;
			wicketsInRow = bowlersWicket ? wicketsInRow + 1 : (legal ? 0 : wicketsInRow);
			sixesConceded = runs == 6 ? sixesConceded + 1 : (legal ? 0 : sixesConceded);
			Raise(wicketsInRow == 3, ref AchievementList.HatrickWickets, 11);
			Raise(bowlersWicket && bowlerWickets[CONTROLLER.CurrentBowlerIndex] == 6, ref AchievementList.SixWickets, 10);
			Raise(overDone && runsScoredInOver == 0 && WicketsInOver > 0, ref AchievementList.MaidenOverWicket, 2);
			Raise(sixesConceded == 3, ref AchievementList.GivenHatrickSixes, -1);
		}
		sixesInOver = overDone ? 0 : sixesInOver;
	}

	// The counters the match end raises (a win without a wicket lost; all out, an innings without a boundary), and the
	// win counters raised above it counted among the match's fames.
	private void MatchAchievements(int result)
	{
		TeamInfo my = CONTROLLER.TeamList[CONTROLLER.myTeamIndex];
		Raise(result > 0 && my.currentMatchWickets == 0, ref AchievementList.NoLossWin, 15);
		Raise(my.currentMatchWickets >= CONTROLLER.totalWickets, ref AchievementList.AllOut, -1);
		Raise(my.currentMatchBalls > 0 && CurrencyPoints.FourPoints + CurrencyPoints.SixPoints == 0, ref AchievementList.WithoutBoundary, -1);
		if(result > 0)
		{
			PayFame(9);
		}
		if(result > 0 && AchievementList.NoOfWinInRow == 3)
		{
			PayFame(16);
		}
		CurrencyPoints.HOFPoints = famesPaid.Count;
	}

	// Raises the counter when its rule holds, and saves it; fame is its trophy in the Hall of Fame, -1 for a shame counter.
	private void Raise(bool rule, ref int counter, int fame)
	{
		if(!rule)
		{
			return;
		}
		counter++;
		if(fame >= 0)
		{
			PayFame(fame);
		}
		SavePlayerPrefs.SetAchievementList();
	}

	// A fame counter raised in the match counts once in HOFPoints (50 points each), paid as the other points are.
	private void PayFame(int fame)
	{
		if(famesPaid.Contains(fame))
		{
			return;
		}
		famesPaid.Add(fame);
		CurrencyPoints.inMatchPoints += 50;
		scoreboardScript.UpdatePointsCaps(50, 0);
	}

	// The result by mode, in the formats the menu's pages read, then the points screen.
	private void RecordResult(int result)
	{
		if(CONTROLLER.PlayModeSelected == 2)
		{
			ChallengeEnded(result);
			return;
		}
		if(CONTROLLER.PlayModeSelected == 1 && CONTROLLER.gameMode == "WCC")
		{
			WCCResult(result);
		}
		else if(CONTROLLER.PlayModeSelected == 1)
		{
			WPLResult(result);
		}
		if(CONTROLLER.STORE == "facebook")
		{
			SendWebResult(result);
		}
		GameObject.Find("GUIContainer/18_PointsEarned").GetComponent<MatchEarnings>().ShowMe(ResultText());
	}

	// Web build: the SavePlayerPrefs setters don't save there, so the server keeps the result and the stage for the next
	// session (a quick play sends back the session's own; a WPL/FCL tournament's stage and table are those of
	// AutoGenerate's recording of the match).
	private void SendWebResult(int result)
	{
		PHPIntegrator php = PHPIntegrator.instance;
		if(CONTROLLER.faceBookGameMode == 2)
		{
			php.StartCoroutine(CONTROLLER.faceBookTargetToChase == 0 ? php.SendChallengeToPHP() : php.AcceptChallengeDataToPHP());
			return;
		}
		string stage = CONTROLLER.PlayModeSelected == 1 ? stageStr : CONTROLLER.fbTournamentStage, table = CONTROLLER.fbPointTable;
		if(CONTROLLER.PlayModeSelected == 1 && CONTROLLER.gameMode != "WCC")
		{
			stage = AutoGenerate.instance.RecordedStage;
			table = AutoGenerate.instance.RecordedPointsTable;
		}
		php.StartCoroutine(php.SendGameOverData(result > 0 ? "Won" : (result < 0 ? "Lost" : "Tie"), stage, table));
	}

	// A challenge's innings: a new one opens the send screen (it sends the batting side's score); an accepted one opens the
	// screen of its result, which reports it to the server. Their own buttons lead back to the menu: no points screen.
	private void ChallengeEnded(int result)
	{
		if(CONTROLLER.PrefabCallingType == 0)
		{
			Instantiate(SendChallenge);
			return;
		}
		Instantiate(result > 0 ? WonChallengeScreen : (result < 0 ? LostChallengeScreen : TiedChallengeScreen));
		if(result != 0)
		{
			AchievementsCalculation.instance.calculation(result > 0 ? 1 : 18);
			SavePlayerPrefs.SetAchievementList();
		}
	}

	// WCC tournament: the player's match moves the stage on, in TournamentStageList's formats and the CONTROLLER copies
	// the stage pages read. Three wins in the five group matches qualify; a knock-out is won only by a win; the ties
	// the player doesn't play are decided at random, as simulated matches are. The final's list is 1-based (Final.cs).
	private void WCCResult(int result)
	{
		if(CONTROLLER.TournamentStage == 0)
		{
			CONTROLLER.storedLeagueResult += ResultText() + "&";
			CONTROLLER.GroupMatchID++;
			CONTROLLER.previousWinCount += result > 0 ? 1 : 0;
			stageStr = "0|" + CONTROLLER.previousWinCount + "|" + CONTROLLER.GroupMatchID + "|" + CONTROLLER.storedLeagueResult;
			if(CONTROLLER.GroupMatchID == 5 && CONTROLLER.previousWinCount >= 3)
			{
				string teams = string.Empty + CONTROLLER.myTeamIndex;
				for(int i = 0, count = 0; count < 7; i++)
				{
					if(i != CONTROLLER.myTeamIndex)
					{
						teams += "&" + i;
						count++;
					}
				}
				NextStage(teams);
			}
			else if(CONTROLLER.GroupMatchID == 5)
			{
				TournamentEnded(false, "TournamentStageList");
				return;
			}
		}
		else if(result <= 0 || CONTROLLER.TournamentStage == 3)
		{
			TournamentEnded(result > 0, "TournamentStageList");
			return;
		}
		else
		{
			string[] list = (CONTROLLER.TournamentStage == 1 ? CONTROLLER.QuaterFinalList : CONTROLLER.SemiFinalList).Split('&');
			string winners = string.Empty;
			for(int tie = 0; tie < list.Length / 2; tie++)
			{
				int winner = CONTROLLER.myTeamPosition / 2 == tie ? CONTROLLER.myTeamPosition : 2 * tie + Random.Range(0, 2);
				winners += (tie > 0 ? "&" : string.Empty) + (int.Parse(list[winner]) + (CONTROLLER.TournamentStage == 2 ? 1 : 0));
			}
			NextStage(winners);
		}
		SavePlayerPrefs.SetTournamentStage(stageStr);
	}

	private void NextStage(string teams)
	{
		CONTROLLER.TournamentStage++;
		CONTROLLER.myTeamPosition = 0;
		CONTROLLER.oppTeamPosition = 1;
		CONTROLLER.QuaterFinalList = CONTROLLER.TournamentStage == 1 ? teams : CONTROLLER.QuaterFinalList;
		CONTROLLER.SemiFinalList = CONTROLLER.TournamentStage == 2 ? teams : CONTROLLER.SemiFinalList;
		CONTROLLER.FinalList = CONTROLLER.TournamentStage == 3 ? teams : CONTROLLER.FinalList;
		stageStr = CONTROLLER.TournamentStage + "|0|1|" + teams;
	}

	// The tournament is over: its Won or Loss counter by mode, the achievement that follows (17 won, 20 lost), its keys
	// gone, and the points screen leads back to the menu.
	private void TournamentEnded(bool won, params string[] keys)
	{
		bool wcc = CONTROLLER.gameMode == "WCC", wpl = CONTROLLER.gameMode == "WPL", fcl = CONTROLLER.gameMode == "FCL";
		if(won)
		{
			CONTROLLER.totalWCCTournamentsWon += wcc ? 1 : 0;
			CONTROLLER.TournamentWonCount += wcc ? 1 : 0;
			CONTROLLER.totalWPLTournamentsWon += wpl ? 1 : 0;
			CONTROLLER.totalFCLTournamentsWon += fcl ? 1 : 0;
		}
		else
		{
			CONTROLLER.totalWCCTournamentsLoss += wcc ? 1 : 0;
			CONTROLLER.totalWPLTournamentsLoss += wpl ? 1 : 0;
			CONTROLLER.totalFCLTournamentsLoss += fcl ? 1 : 0;
		}
		AchievementsCalculation.instance.calculation(won ? 17 : 20);
		SavePlayerPrefs.SetAchievementList();
		foreach(string key in keys)
		{
			PlayerPrefs.DeleteKey(key);
		}
		stageStr = string.Empty;
		tournamentOver = true;
	}

	// WPL/FCL tournament: the player's fixture is recorded as AutoGenerate records the ones it plays itself.
	private void WPLResult(int result)
	{
		// AutoGenerate takes team A for the side that batted first (at the end, the bowling side).
		if(CONTROLLER.WPLTeamIndexA != CONTROLLER.BowlingTeamIndex)
		{
			int row = CONTROLLER.WPLPlayingTeamA;
			CONTROLLER.WPLPlayingTeamA = CONTROLLER.WPLPlayingTeamB;
			CONTROLLER.WPLPlayingTeamB = row;
			CONTROLLER.WPLTeamIndexB = CONTROLLER.WPLTeamIndexA;
			CONTROLLER.WPLTeamIndexA = CONTROLLER.BowlingTeamIndex;
		}
		AutoGenerate.instance.RecordPlayedMatch();
		if(CONTROLLER.TournamentStage != 2)
		{
			return;
		}
		// The final ends the tournament: its keys go, as AutoGenerate's continue deletes them after a simulated final.
		string mode = CONTROLLER.gameMode;
		TournamentEnded(result > 0, mode + "TournamentStageList", mode + "PointsTable", (mode == "WPL" ? string.Empty : mode) + "TournamentSixes");
	}

	// Facebook build: the name tags over the batsmen and the bowler (again when they change), the keeper and the fielders.
	private void ShowPlayerProfiles()
	{
		if(profileDisplayerScript == null)
		{
			profileDisplayerScript = GameObject.Find("PlayerProfile").GetComponent<ProfileDisplayer>();
			ShowFielderProfiles();
		}
		foreach(string tag in new string[] { "Batsman", "Runner", "Bowler" })
		{
			GameObject old = GameObject.Find("FielderProfileHolder/" + tag);
			if(old != null)
			{
				old.name = string.Empty;
				Destroy(old);
			}
		}
		profileDisplayerScript.ShowStrikerProfile();
	}

	// The keeper's and the fielders' tags name the fielding side: made anew at the innings change, the old ones renamed
	// so that the new ones are found before the old are gone.
	private void ShowFielderProfiles()
	{
		foreach(Transform tag in GameObject.Find("FielderProfileHolder").transform)
		{
			tag.gameObject.name = string.Empty;
		}
		profileDisplayerScript.RemoveFielderProfile();
		profileDisplayerScript.SetWicketKeeperProfile();
		for(int i = 1; i <= CONTROLLER.totalWickets; i++)
		{
			profileDisplayerScript.SetFielderProfile(i);
		}
	}

	private void UpdateScoreStr()
	{
		TeamInfo team = CONTROLLER.TeamList[CONTROLLER.BattingTeamIndex];
		ScoreStr = team.currentMatchScores + "/" + team.currentMatchWickets;
		OversStr = (team.currentMatchBalls / 6) + "." + (team.currentMatchBalls % 6) + " (" + CONTROLLER.Overs[CONTROLLER.oversSelectedIndex] + ")";
	}

	public int GetAction()
	{
		return action;
	}

	public void UpdateAction(int newAction)
	{
		action = newAction;
	}

	public Vector3 GetScreenPoint(Vector3 point)
	{
		return GUICamera.WorldToScreenPoint(point);
	}

	public void GamePaused(bool isPaused)
	{
		groundControllerScript.gamePaused = isPaused;
		Time.timeScale = isPaused ? 0f : 1f;
		pauseGameScreenScript.Hide(!isPaused);
		scoreboardScript.Hide(isPaused);
		scoreboardScript.HidePowerUps(isPaused);
		UpdateAction(isPaused ? -1 : 0);
	}

	public void AgainToGamePauseScreen()
	{
		pauseGameScreenScript.Hide(false);
	}

	public void GameQuitted()
	{
		Time.timeScale = 1f;
		AutoSave.DeleteFile();
		if(CONTROLLER.PlayModeSelected == 1 && !tournamentOver)
		{
			string[] pages = CONTROLLER.gameMode == "WCC" ? new string[] { "League", "Quater", "Semi", "Final" } : new string[] { "WPLLeaguePage", "WPLPlayOff", "WPLFinal" };
			CONTROLLER.CurrentMenu = pages[CONTROLLER.TournamentStage];
		}
		else
		{
			CONTROLLER.CurrentMenu = CONTROLLER.PlayModeSelected == 2 ? "ChallengeHome" : "MainMenu";
		}
		CONTROLLER.currentInnings = 0;
		GameObject loadScene = Instantiate(Resources.Load("Prefabs/LoadScene") as GameObject) as GameObject;
		loadScene.name = "LoadScene";
	}

	public void ShowBattingScoreCard()
	{
		UpdateScoreStr();
		battingScoreCardScript.ShowMe();
	}

	public void HideRewardedPopup(UIButton item)
	{
		GameObject.Find("GUIContainer/RewardedVideo").transform.localPosition = CONTROLLER.HIDEPOS;
	}

	public void PlayCollectionSound(string path)
	{
		Debug.Log("Sound: " + path);
	}

	public void PlayCommentarySound(string path)
	{
		Debug.Log("Commentary: " + path);
	}
}
