// Tournaments (J22-J29): WCC setup and stages, WPL/FCL team choice, league, simulated matches, points table,
// play-offs and final. The paid build (the free one gates tournaments behind the pro unlock, J40). The player's own
// matches are played in Ground with typed balls; a saved tournament state in PlayerPrefs is only a starting position.
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class TournamentTests : GameTest
{
	const string Teams = "0|1|2|4|5|6|7|8|10|9|";
	const string Table = "9&9&0&0&18&8|9&8&1&0&16&8|9&7&2&0&14&7|9&5&4&0&10&6|9&5&4&0&10&7|9&2&7&0&4&6|9&1&8&0&2&6|9&6&3&0&12&5|9&9&0&0&20&8.456|9&0&9&0&0&5|";
	static readonly string League45 = "0|45|" + string.Concat(Enumerable.Range(1, 45).Select(i => "R" + i + "&"));

	// Boots the paid build with the given PlayerPrefs, picks the mode (0 WCC, 1 WPL, 2 FCL) and taps Tournament.
	void Tournament(int mode, params string[] prefs)
	{
		Start(boot: false);
		CONTROLLER.isFreeVersion = false;
		for (int i = 0; i < prefs.Length; i += 2) PlayerPrefs.SetString(prefs[i], prefs[i + 1]);
		GameHost.Boot();
		ToLanding();
		Do("tap GUIContainer/00_GameModeNew/MenuBtns[" + mode + "]");
		Do("tap GUIContainer/01_MainMenu/MenuBtns[1]");
	}

	string Show(string page) => Do("show GUIContainer/" + page);

	static string T(string path, string text) => path + "  \"" + text + "\"";

	[Fact]
	public void J22_WccSetupSavesTeamAndOvers()
	{
		Tournament(0);
		Assert.Contains(T("08_TournamentPlay/MyTeamName", "AMBERLAND"), Show("08_TournamentPlay"));
		Do("tap GUIContainer/08_TournamentPlay/MyRightArrow");
		Do("tap GUIContainer/08_TournamentPlay/paidOversHolder/OverRightArrow");
		Do("tap GUIContainer/08_TournamentPlay/paidOversHolder/OverRightArrow");
		Do("tap GUIContainer/08_TournamentPlay/MenuBtns[1]");
		Assert.Equal("1|2|", PlayerPrefs.GetString("TournamentPlay"));
		Assert.Contains(T("09_League/MyTeamName", "BLUEMOOR"), Show("09_League"));
		Do("tap GUIContainer/09_League/MenuBtns[0]");
		string setup = Show("08_TournamentPlay");
		Assert.Contains(T("08_TournamentPlay/MyTeamName", "BLUEMOOR"), setup);
		Assert.Contains(T("08_TournamentPlay/paidOversHolder/OverTxt", "15"), setup);
	}

	// The five group matches (the second lost), the quarter-final and semi-final won, the final lost: each result moves
	// the stage page on, and the lost final ends the tournament.
	[Fact]
	public void J23_WccTournamentIsPlayedThroughItsStages()
	{
		Tournament(0);
		Do("tap GUIContainer/08_TournamentPlay/MenuBtns[1]");
		for (int m = 0; m < 4; m++) Play("09_League", m != 1);
		string league = Show("09_League");
		Assert.Contains(T("09_League/ResultTxt[0]", "AMBERLAND won by 10 wickets"), league);
		Assert.Contains(T("09_League/ResultTxt[1]", "CORALIA won by 1 runs"), league);
		Assert.StartsWith("0|3|4|", PlayerPrefs.GetString("TournamentStageList"));
		Play("09_League", true);
		Assert.Equal("1|0|1|0&1&2&3&4&5&6&7", PlayerPrefs.GetString("TournamentStageList"));
		string quarter = Show("10_QuarterFinal");
		Assert.Contains(T("10_QuarterFinal/TeamName[0]", "AMBERLAND"), quarter);
		Assert.Contains(T("10_QuarterFinal/TeamName[1]", "BLUEMOOR"), quarter);
		Assert.Contains(T("10_QuarterFinal/TeamName[7]", CONTROLLER.TeamList[7].teamName.ToUpper()), quarter);
		Play("10_QuarterFinal", true);
		Assert.Contains(T("11_SemiFinal/TeamName[0]", "AMBERLAND"), Show("11_SemiFinal"));
		Play("11_SemiFinal", true);
		Assert.StartsWith("3|0|1|1&", PlayerPrefs.GetString("TournamentStageList"));
		Assert.Contains(T("12_Final/TeamName[0]", "AMBERLAND"), Show("12_Final"));
		Play("12_Final", false);
		Assert.False(PlayerPrefs.HasKey("TournamentStageList"));
		Assert.Equal("0|0|1|0|0", PlayerPrefs.GetString("NewSetShame"));
		Assert.Contains("01_MainMenu/MenuBtns[1]", Show("01_MainMenu"));
	}

	// The next match from a stage page, bowling first: the opponent all out for 0 (or 1), then a run wins (or all out).
	void Play(string page, bool win)
	{
		Do("tap GUIContainer/" + page + "/MenuBtns[1]");
		Do("tap GUIContainer/03_Toss/MenuBtns[2]");
		Do("tap GUIContainer/04_Squad/MenuBtns[1]");
		Do("wait 3");
		Do("tap GUIContainer/01_BattingScoreCard/ContinueBtn");
		if (!win) Do("ball 1");
		for (int i = 0; i < 10; i++) Do("ball W");
		PlayOut(win ? "1" : "W");
		Do("tap GUIContainer/18_PointsEarned/ContinueBtn");
		Do("wait 2");
	}

	[Fact]
	public void J24_TenTeamsAreChosen()
	{
		Tournament(1);
		Do("tap GUIContainer/14_ChooseTeams/Btns[0]");
		Assert.Contains("YOU ALREADY HAVE 10 TEAMS TO PLAY. PLEASE REMOVE ANY TEAM TO CHOOSE", Do("show ErrorPopup"));
		Do("tap ErrorPopup/BackBtn");
		Do("tap GUIContainer/14_ChooseTeams/WPLTeamHolder/Team_3/01_TeamBG");
		Do("tap GUIContainer/14_ChooseTeams/Btns[1]");
		Do("tap GUIContainer/14_ChooseTeams/Btns[5]");
		Assert.Contains("YOU HAVE TO CHOOSE 10 TEAMS TO PLAY TOURNAMENT", Do("show ErrorPopup"));
		Assert.DoesNotContain("MyTeamName", Show("15_WPLTournamentMenu"));
		Do("tap ErrorPopup/BackBtn");
		Do("tap GUIContainer/14_ChooseTeams/OtherTeamScroll/Team_10/01_TeamBG");
		Do("tap GUIContainer/14_ChooseTeams/Btns[0]");
		Do("tap GUIContainer/14_ChooseTeams/Btns[5]");
		Assert.Equal("0|1|2|4|5|6|7|8|9|10|", PlayerPrefs.GetString("WPLTeams"));
		Assert.Contains(T("15_WPLTournamentMenu/MyTeamName", "HARBOR HAWKS"), Show("15_WPLTournamentMenu"));
	}

	[Fact]
	public void J25_OwnTeamAndOversThenTheOwnFixtureGoesToTheToss()
	{
		Tournament(2);
		Do("tap GUIContainer/14_ChooseTeams/Btns[5]");
		for (int i = 0; i < 5; i++) Do("tap GUIContainer/15_WPLTournamentMenu/MyRightArrow");
		Do("tap GUIContainer/15_WPLTournamentMenu/paidOversHolder/OverRightArrow");
		Do("tap GUIContainer/15_WPLTournamentMenu/MenuBtns[1]");
		Assert.Equal("5|1|", PlayerPrefs.GetString("FCLTournamentPlay"));
		Assert.Contains("Vs   RGBA(1.000, 1.000, 0.000, 1.000)Canyon Cobras\"", Show("16_WPLLeague/LeagueMatches[0]"));
		Do("tap GUIContainer/16_WPLLeague/MenuBtns[1]");
		string toss = Show("03_Toss");
		Assert.Contains(T("03_Toss/MyTeamName", "CANYON COBRAS"), toss);
		Assert.Contains(T("03_Toss/OppTeamName", "HARBOR HAWKS"), toss);
		Do("tap GUIContainer/03_Toss/MenuBtns[0]");
		Do("tap GUIContainer/16_WPLLeague/MenuBtns[0]");
		Assert.Contains(T("15_WPLTournamentMenu/paidOversHolder/OverTxt", "10"), Show("15_WPLTournamentMenu"));
	}

	// The top four of the sorted table reach the play-offs; the 200-point bonus goes to the player's team only
	// when it is among them (10: Mesa Mustangs, first; 8: Granite Giants, fifth).
	[Theory]
	[InlineData(10, 200)]
	[InlineData(8, 0)]
	public void J26_LeagueEndsInThePlayOffsWithTheBonusForTheTopFour(int myTeam, int bonus)
	{
		Tournament(1, "WPLTeams", Teams, "WPLTournamentPlay", myTeam + "|0|", "WPLTournamentStageList", League45, "WPLPointsTable", Table);
		Do("tap GUIContainer/07_TournamentMenu/MenuBtns[0]");
		int before = CONTROLLER.PowerUpPoints, earned = CONTROLLER.earnedPoints;
		Do("tap GUIContainer/16_WPLLeague/MenuBtns[1]");
		Assert.Equal((bonus, bonus), (CONTROLLER.PowerUpPoints - before, CONTROLLER.earnedPoints - earned));   // the sync keeps it
		Assert.Equal(bonus > 0, Do("show PopupHolder").Contains("Congratulations! For Entering into Play-offs, you earn 200 points and 2 caps."));
		Assert.Equal("1|10&0&-1&|1&2&-1&|-1&-1&-1&", PlayerPrefs.GetString("WPLTournamentStageList"));
		string board = Show("20_WPLPlayOff");
		Assert.Contains(T("20_WPLPlayOff/PlayOffMatches[0]/TeamA", "Mesa Mustangs"), board);
		Assert.Contains(T("20_WPLPlayOff/PlayOffMatches[1]/TeamB", "River City Rams"), board);
		Assert.Contains(T("20_WPLPlayOff/PlayOffMatches[2]/TeamA", "TBD"), board);
	}

	// The player's own fixture, Harbor Hawks against Canyon Cobras, played with balls (Harbor Hawks bowl first and
	// chase): the result and both table rows are recorded as for a simulated match, and are there after a restart.
	[Fact]
	public void J26_OwnFixtureIsPlayedRecordedAndKeptAfterARestart()
	{
		OwnFirstFixture();
		PlayOwnMatch(bat: false);
		Do("ball 6");
		Do("ball 3");
		Assert.Contains(T("03_Scoreboard/LogoText", "CNC"), Show("03_Scoreboard"));
		for (int i = 0; i < 10; i++) Do("ball W");
		Do("tap GUIContainer/01_BattingScoreCard/ContinueBtn");
		Do("ball 4");
		Assert.Contains(T("03_Scoreboard/LogoText", "HHK"), Show("03_Scoreboard"));
		Assert.Contains(T("18_PointsEarned/ResultTxt", "HARBOR HAWKS won by 10 wickets"), PlayOut("4"));
		Assert.Equal(2, PlayerPrefs.GetInt("TournamentSixes"));
		Do("tap GUIContainer/18_PointsEarned/ContinueBtn");
		Do("wait 2");
		string result = T("16_WPLLeague/LeagueMatches[0]", "Harbor Hawks won by 10 wickets Vs Canyon Cobras");
		Assert.Contains(result, Show("16_WPLLeague"));
		PlayerPrefs.Save();
		Tournament(1);
		Do("tap GUIContainer/07_TournamentMenu/MenuBtns[0]");
		Assert.Contains(result, Show("16_WPLLeague"));
		Do("tap GUIContainer/16_WPLLeague/MenuBtns[2]");
		string table = Show("19_PointsTable"), yellow = "RGBA(1.000, 1.000, 0.000, 1.000)";
		Assert.Contains(T("19_PointsTable/PointDetails[0]/TeamName", yellow + "Harbor Hawks"), table);
		Assert.Contains(T("19_PointsTable/PointDetails[0]/PtsNum", yellow + "4"), table);
		Assert.Contains(T("19_PointsTable/PointDetails[0]/NRR", yellow + "24"), table);
		Assert.Contains(T("19_PointsTable/PointDetails[1]/TeamName", "Canyon Cobras"), table);
		Assert.Contains(T("19_PointsTable/PointDetails[1]/LostNum", "1"), table);
		Assert.Contains(T("19_PointsTable/PointDetails[1]/NRR", "3"), table);
	}

	// Both sides all out for a six: the league lists the tie as the table records it.
	[Fact]
	public void J26_TiedOwnFixtureIsListedAsATie()
	{
		OwnFirstFixture();
		PlayOwnMatch(bat: false);
		for (int i = 0; i < 10; i++) Do("ball W");
		Do("tap GUIContainer/01_BattingScoreCard/ContinueBtn");
		Do("ball 6");
		Assert.Contains(T("18_PointsEarned/ResultTxt", "MATCH TIED"), PlayOut());
		Do("tap GUIContainer/18_PointsEarned/ContinueBtn");
		Do("wait 2");
		Assert.Contains(T("16_WPLLeague/LeagueMatches[0]", "Canyon Cobras tied Vs Harbor Hawks"), Show("16_WPLLeague"));
		Assert.Equal(2, PlayerPrefs.GetString("WPLPointsTable").Split('|').Count(row => row.StartsWith("1&0&0&1&2&")));
	}

	// The first league match left after a ball and resumed from the WCC quick play: it ends as the WPL tournament's match,
	// recorded in its league.
	[Fact]
	public void J20_TournamentMatchResumedFromAnotherModeIsRecordedInItsLeague()
	{
		OwnFirstFixture();
		PlayOwnMatch(bat: true);
		Do("quit");
		Start(boot: false);
		CONTROLLER.isFreeVersion = false;
		GameHost.Boot();
		ToLanding();
		Do("tap GUIContainer/00_GameModeNew/MenuBtns[0]");
		Do("tap GUIContainer/01_MainMenu/MenuBtns[0]");
		Do("tap SaveGamePopup/YesBtn");
		Do("wait 3");
		Do("tap GUIContainer/01_BattingScoreCard/ContinueBtn");
		Assert.Contains(T("18_PointsEarned/ResultTxt", "HARBOR HAWKS won by 6 runs"), PlayOut());
		Do("tap GUIContainer/18_PointsEarned/ContinueBtn");
		Do("wait 2");
		Assert.Contains(T("16_WPLLeague/LeagueMatches[0]", "Harbor Hawks won by 6 runs Vs Canyon Cobras"), Show("16_WPLLeague"));
	}

	// A new WPL tournament with the ten first teams, then Play on its first fixture, the player's own: the toss.
	void OwnFirstFixture()
	{
		Tournament(1);
		Do("tap GUIContainer/14_ChooseTeams/Btns[5]");
		Do("tap GUIContainer/15_WPLTournamentMenu/MenuBtns[1]");
		Do("tap GUIContainer/16_WPLLeague/MenuBtns[1]");
	}

	// From the toss to the Ground, where the side batting first opens with a six (PlayOut then bowls both sides out).
	void PlayOwnMatch(bool bat)
	{
		Do("tap GUIContainer/03_Toss/MenuBtns[" + (bat ? 1 : 2) + "]");
		Do("tap GUIContainer/04_Squad/MenuBtns[1]");
		Do("wait 3");
		Do("tap GUIContainer/01_BattingScoreCard/ContinueBtn");
		Do("ball 6");
	}

	// A simulated league match: the result follows the scores, the winner gets 4 points, each side's run rate is
	// averaged over its matches, sixes are counted for scores below 100; or the player takes one side and plays it,
	// and it is recorded the same way.
	[Fact]
	public void J27_OtherTeamsMatchIsSimulatedOrPlayed()
	{
		string table = "2&1&1&0&4&6|2&1&1&0&4&6|2&1&1&0&4&6|0&0&0&0&0&0|0&0&0&0&0&0|0&0&0&0&0&0|0&0&0&0&0&0|0&0&0&0&0&0|0&0&0&0&0&0|2&1&1&0&4&6|";
		Tournament(1, "WPLTournamentPlay", "0|0|", "WPLTournamentStageList", "0|1|R1&", "WPLPointsTable", table);
		Do("tap GUIContainer/07_TournamentMenu/MenuBtns[0]");
		Do("tap GUIContainer/16_WPLLeague/MenuBtns[1]");
		string round = Show("17_WPLLeagueRound");
		Assert.Contains(T("17_WPLLeagueRound/titleText", "LEAGUE ROUND"), round);
		Assert.Contains(T("17_WPLLeagueRound/MatchNumber", "MATCH #2"), round);
		Do("tap GUIContainer/17_WPLLeagueRound/AutoGenerateBtn");
		string sim = Show("18_AutoGenerate");
		var a = Score(sim, "TeamAScore");
		var b = Score(sim, "TeamBScore");
		string result = a.runs > b.runs ? "Mill Town Lions won by " + (a.runs - b.runs) + " runs" : "Lakeside Lynx won by " + (10 - b.wkts) + " wickets";
		Assert.Contains(T("18_AutoGenerate/ResultTxt", "RGBA(1.000, 1.000, 0.000, 1.000)" + result), sim);
		string[] rows = PlayerPrefs.GetString("WPLPointsTable").Split('|');
		Assert.Equal(Row(a, a.runs > b.runs), rows[1]);
		Assert.Equal(Row(b, b.runs > a.runs), rows[9]);
		Assert.True(PlayerPrefs.GetInt("TournamentSixes") >= 2);
		Do("tap GUIContainer/18_AutoGenerate/ContinueBtn");
		Assert.Contains(T("16_WPLLeague/LeagueMatches[1]", result + " Vs " + (a.runs > b.runs ? "Lakeside Lynx" : "Mill Town Lions")), Show("16_WPLLeague"));
		Do("tap GUIContainer/16_WPLLeague/MenuBtns[1]");
		Do("tap GUIContainer/17_WPLLeagueRound/TeamBBtn");
		Assert.Contains(T("03_Toss/MyTeamName", "GRANITE GIANTS"), Show("03_Toss"));
		PlayOwnMatch(bat: true);
		Assert.Contains(T("18_PointsEarned/ResultTxt", "GRANITE GIANTS won by 6 runs"), PlayOut());
		rows = PlayerPrefs.GetString("WPLPointsTable").Split('|');
		Assert.Equal(Row((0, 10, 30), false), rows[2]);
		Assert.Equal("1&1&0&0&4&" + 6f / 30 * 6f, rows[8]);
		Do("tap GUIContainer/18_PointsEarned/ContinueBtn");
		Do("wait 2");
		Assert.Contains(T("16_WPLLeague/LeagueMatches[2]", "Granite Giants won by 6 runs Vs River City Rams"), Show("16_WPLLeague"));
	}

	static (int runs, int wkts, int balls) Score(string page, string field)
	{
		var m = Regex.Match(page, field + "  \"(\\d+)/(\\d+) in (\\d+)\\.(\\d) Overs\"");
		Assert.True(m.Success, field);
		int w = int.Parse(m.Groups[2].Value);
		return (int.Parse(m.Groups[1].Value), w, w >= 10 ? 30 : int.Parse(m.Groups[3].Value) * 6 + int.Parse(m.Groups[4].Value));
	}

	// The row after a third match of a side that had 1 win, 1 loss, 4 points and a run rate of 6 in two.
	static string Row((int runs, int wkts, int balls) s, bool won)
	{
		float rate = (6f * 2 + s.runs / (float)s.balls * 6f) / 3;
		return "3&" + (won ? 2 : 1) + "&" + (won ? 1 : 2) + "&0&" + (won ? 8 : 4) + "&" + rate;
	}

	[Fact]
	public void J28_PointsTableIsSortedByPointsThenRunRate()
	{
		Tournament(1, "WPLTeams", Teams, "WPLTournamentPlay", "10|0|", "WPLTournamentStageList", League45, "WPLPointsTable", Table);
		Do("tap GUIContainer/07_TournamentMenu/MenuBtns[0]");
		Do("tap GUIContainer/16_WPLLeague/MenuBtns[2]");
		string table = Show("19_PointsTable");
		string[] order = { "Mesa Mustangs", "Harbor Hawks", "Mill Town Lions", "River City Rams", "Granite Giants", "Canyon Cobras", "Bay Bulls", "Delta Dolphins", "Forest Falcons", "Lakeside Lynx" };
		for (int i = 1; i < order.Length; i++)
			Assert.Contains(T("19_PointsTable/PointDetails[" + i + "]/TeamName", order[i]), table);
		string yellow = "RGBA(1.000, 1.000, 0.000, 1.000)";
		Assert.Contains(T("19_PointsTable/PointDetails[0]/TeamName", yellow + "Mesa Mustangs"), table);
		Assert.Contains(T("19_PointsTable/PointDetails[0]/NRR", yellow + "8.46"), table);
		Do("tap GUIContainer/19_PointsTable/MenuBtns[0]");
		Assert.Contains("16_WPLLeague/MenuBtns[1]", Show("16_WPLLeague"));
	}

	// Harbor Hawks play Qualifier 2 and win it by play: the row is recorded and the page follows; the play-offs lead
	// to the final with the bonus; the final, lost by play, ends the tournament as a simulated one does, with a loss.
	[Fact]
	public void J29_PlayOffWonAndFinalLostByPlayEndTheTournament()
	{
		string playOffs = "1|10&0&10&Mesa Mustangs won by 3 runs Vs Harbor Hawks|1&2&2&River City Rams won by 5 runs Vs Mill Town Lions|0&2&-1&";
		Tournament(1, "WPLTeams", Teams, "WPLTournamentPlay", "0|0|", "WPLTournamentStageList", playOffs, "WPLPointsTable", Table);
		Do("tap GUIContainer/07_TournamentMenu/MenuBtns[0]");
		Do("tap GUIContainer/20_WPLPlayOff/MenuBtns[1]");
		Assert.Contains(T("03_Toss/OppTeamName", "RIVER CITY RAMS"), Show("03_Toss"));
		PlayOwnMatch(bat: true);
		Assert.Contains(T("18_PointsEarned/ResultTxt", "HARBOR HAWKS won by 6 runs"), PlayOut());
		Do("tap GUIContainer/18_PointsEarned/ContinueBtn");
		Do("wait 2");
		Assert.Contains(T("20_WPLPlayOff/PlayOffMatches[2]/ResultText", "Harbor Hawks won by 6 runs Vs River City Rams"), Show("20_WPLPlayOff"));
		int before = CONTROLLER.PowerUpPoints, earned = CONTROLLER.earnedPoints;
		Do("tap GUIContainer/20_WPLPlayOff/MenuBtns[1]");
		Assert.Equal((500, 500), (CONTROLLER.PowerUpPoints - before, CONTROLLER.earnedPoints - earned));
		Assert.Contains("Congratulations! For Entering into final, you earn 500 points and 5 caps.", Do("show PopupHolder"));
		Assert.Equal("2|10&0", PlayerPrefs.GetString("WPLTournamentStageList"));
		Do("tap PopupHolder/OkButton");
		Assert.Contains(T("21_WPLFinal/TeamNames[1]", "Harbor Hawks"), Show("21_WPLFinal"));
		Do("tap GUIContainer/21_WPLFinal/MenuBtns[1]");
		Assert.Contains(T("03_Toss/OppTeamName", "MESA MUSTANGS"), Show("03_Toss"));
		PlayOwnMatch(bat: false);
		Assert.Contains(T("18_PointsEarned/ResultTxt", "MESA MUSTANGS won by 6 runs"), PlayOut());
		Assert.False(PlayerPrefs.HasKey("WPLTournamentStageList") || PlayerPrefs.HasKey("WPLPointsTable") || PlayerPrefs.HasKey("TournamentSixes"));
		Assert.Equal((0, 1), (CONTROLLER.totalWPLTournamentsWon, CONTROLLER.totalWPLTournamentsLoss));
		Do("tap GUIContainer/18_PointsEarned/ContinueBtn");
		Do("wait 2");
		Do("tap GUIContainer/01_MainMenu/MenuBtns[1]");
		Assert.Contains("14_ChooseTeams/Btns[5]", Show("14_ChooseTeams"));
	}

	// A final between two other teams is simulated and ends the tournament the same way.
	[Fact]
	public void J29_SimulatedFinalEndsTheTournament()
	{
		Tournament(1, "WPLTeams", Teams, "WPLTournamentPlay", "0|0|", "WPLTournamentStageList", "2|10&2", "WPLPointsTable", Table);
		Do("tap GUIContainer/07_TournamentMenu/MenuBtns[0]");
		Do("tap GUIContainer/21_WPLFinal/MenuBtns[1]");
		Do("tap GUIContainer/17_WPLLeagueRound/AutoGenerateBtn");
		Assert.Matches("ResultTxt  \".* won by \\d+ (runs|wickets) and Won the World Premier League Tournament\"", Show("18_AutoGenerate"));
		Do("tap GUIContainer/18_AutoGenerate/ContinueBtn");
		Assert.False(PlayerPrefs.HasKey("WPLTournamentStageList") || PlayerPrefs.HasKey("WPLPointsTable") || PlayerPrefs.HasKey("TournamentSixes"));
		Do("tap GUIContainer/01_MainMenu/MenuBtns[1]");
		Assert.Contains("14_ChooseTeams/Btns[5]", Show("14_ChooseTeams"));
	}

	// Facebook canvas: reaching the final sends the new stage to the server (PHPIntegrator.SendAutoGenerateDetails).
	[Fact]
	public void FinalStageIsSentToTheCanvasServer()
	{
		string playOffs = "1|10&0&10&A|1&2&2&B|0&2&2&C";
		Start(server: true, boot: false);
		var user = new GameServer.User { Id = 1, FbId = "900", Name = "Fb User" };
		Server.Users.Add(user);
		Tournament(1, "WPLTeams", Teams, "WPLTournamentPlay", "10|0|", "WPLTournamentStageList", playOffs);
		Do("tap GUIContainer/07_TournamentMenu/MenuBtns[0]");
		CONTROLLER.STORE = "facebook";
		CONTROLLER.facebookUserID = "900";
		CONTROLLER.facebookMatchID = "1";   // what the page's session sets (host/Page.cs)
		CONTROLLER.accessToken = "canvas";
		Do("tap GUIContainer/20_WPLPlayOff/MenuBtns[1]");
		Do("wait 1");
		Assert.Equal("2|10$2", user.Canvas["tournamentStage"]);
	}
}
