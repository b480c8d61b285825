using System;
using GameServer;
using UnityEngine;
using Xunit;

// Challenge a Friend (J47-J54) through the host's MainMenu/Ground scenes and the in-process server: Ann (101) and Bob (102)
// are registered in the server's store; one of them is logged in as a login leaves it saved, then the game starts.
public class ChallengeTests : GameTest
{
	User A, B;

	void Begin(bool asBob, params Challenge[] challenges)
	{
		Start(server: true, boot: false);
		A = new User { Id = 101, Email = "ann@example.com", Password = "pw", Name = "Ann", Verified = true };
		B = new User { Id = 102, Email = "bob@example.com", Password = "pw", Name = "Bob", Verified = true };
		lock (Server.Gate)
		{
			Server.Users.Add(A);
			Server.Users.Add(B);
			Server.Challenges.AddRange(challenges);
		}
		LogIn(asBob ? B : A, false);
	}

	void LogIn(User u, bool restart)
	{
		CONTROLLER.ChallengeMyPic = Server.Url + "img/" + u.Id + ".png";
		LogInAs(u);
		if (restart) Restart(); else GameHost.Boot();
		ToLanding(wait: 6);
		Assert.Equal("MainMenu", Scene);
	}

	// Landing → WCC → Challenge a friend (MainMenu Data 9) → ChallengeHome.
	void Home()
	{
		Do("tap GUIContainer/00_GameModeNew/MenuBtns[0]");
		Do("tap GUIContainer/01_MainMenu/MenuBtns[9]");
	}

	static Challenge Ch(int id, int from, int to, string result = "new", string mode = "WCC", int runs = 57, int reward = 2, int daysAgo = 0, string type = "batting") =>
		new Challenge { Id = id, From = from, To = to, Mode = mode, Type = type, Runs = runs, Overs = 1, Reward = reward, Comment = "beat this",
			ChallengerTeam = 0, OpponentTeam = 1, Result = result, Sent = DateTime.UtcNow.AddDays(-daysAgo), Played = DateTime.UtcNow.AddDays(-daysAgo) };

	static string Label(string path) => GameObject.Find(path).GetComponent<AutoSpriteControlBase>().Text;
	const string List = "GUIContainer/24_ChallengeScreen/ListHolder/";

	[Fact]
	public void J47_HomeListsYourTurnFromTheServerAndRefreshes()
	{
		Begin(false, Ch(1, 102, 101));
		Home();
		Assert.Equal("Welcome, Ann", Text("GUIContainer/23_ChallengeHome/WelcomeText"));
		Assert.Equal("1", Text("GUIContainer/23_ChallengeHome/PopupCountText"));
		Do("tap GUIContainer/23_ChallengeHome/YourTurnBtn");
		string rows = Do("show " + List);
		Assert.Contains("Challenge0/ChallengerName  \"Bob\"", rows);
		Assert.Contains("\"57 Runs in 2 Over(s)\"", rows);
		Assert.Contains("\"6 days left\"", rows);
		Assert.DoesNotContain("Challenge1", rows);

		lock (Server.Gate) Server.Challenges.Add(Ch(2, 102, 101, runs: 80));
		Do("tap GUIContainer/24_ChallengeScreen/BackBtn");
		Do("tap GUIContainer/23_ChallengeHome/YourTurnBtn");
		Assert.Equal("80 Runs in 2 Over(s)", Text(List + "Challenge1/ChallengerScore"));
		Assert.Equal("2", Text("GUIContainer/23_ChallengeHome/PopupCountText"));
	}

	[Fact]
	public void J48_FindsAnOpponentByEmailAtRandomFromBuddiesAndRecent()
	{
		Begin(false);
		lock (Server.Gate)
		{
			A.Buddies.Add(B.Id);
			Server.Challenges.Add(Ch(1, 101, 102, "won"));
		}
		Home();
		Do("tap GUIContainer/23_ChallengeHome/NewGameBtn");
		Do("type GUIContainer/24_ChallengeScreen/EmailText nobody@example.com");
		Do("tap GUIContainer/24_ChallengeScreen/SearchBtn");
		Assert.Equal("SORRY.. WE COULDN'T FIND ANY OPPONENT WITH THE GIVEN EMAIL ID", Text("ErrorPopup/ErrorTxt"));
		Do("tap ErrorPopup/BackBtn");
		Do("type GUIContainer/24_ChallengeScreen/EmailText ann@example.com");
		Do("tap GUIContainer/24_ChallengeScreen/SearchBtn");
		Assert.Equal("YOU CANNOT SEARCH AN OPPONENT WITH YOUR EMAIL ID", Text("ErrorPopup/ErrorTxt"));
		Do("tap ErrorPopup/BackBtn");

		Do("type GUIContainer/24_ChallengeScreen/EmailText bob@example.com");
		Do("tap GUIContainer/24_ChallengeScreen/SearchBtn");
		Assert.Equal("Bob", Text("GUIContainer/26_NewChallengeScreen/ChosenOpponent"));
		foreach (string btn in new[] { "RandomBtn", "BuddiesBtn" })
		{
			Do("tap GUIContainer/26_NewChallengeScreen/BackBtn");
			Do("tap GUIContainer/24_ChallengeScreen/" + btn);
			Assert.Equal("Bob", Label(List + "Friend0"));
			CONTROLLER.RandomOppUsername = null;
			Do("tap " + List + "Friend0");
			Assert.Equal("Bob", Text("GUIContainer/26_NewChallengeScreen/ChosenOpponent"));
		}
		Assert.Equal(1, CONTROLLER.ChOpponentIsMyBuddy);
		Do("tap GUIContainer/26_NewChallengeScreen/BackBtn");
		Do("tap GUIContainer/24_ChallengeScreen/RecentBtn");
		Assert.Equal("You lost", Text(List + "Challenge0/ElapsedTime"));
		CONTROLLER.RandomOppUsername = null;
		Do("tap " + List + "Challenge0/ChallengeBtn");
		Assert.Equal("Bob", Text("GUIContainer/26_NewChallengeScreen/ChosenOpponent"));
		Assert.Equal("102", CONTROLLER.RandomOppUserid);
	}

	// Ann (email) opens the Facebook source: a Facebook login lists her friends who registered with Facebook (Cid, not
	// 300 who hasn't yet); the next tap asks the server again with the ids the login saved.
	[Fact]
	public void J48_AnEmailUserFindsHerFacebookFriends()
	{
		Begin(false);
		lock (Server.Gate) Server.Users.Add(new User { Id = 103, FbId = "200", Name = "Cid" });
		Home();
		Do("tap GUIContainer/23_ChallengeHome/NewGameBtn");
		Environment.SetEnvironmentVariable("FB_FRIEND_IDS", "300,200");
		try { Do("tap GUIContainer/24_ChallengeScreen/FacebookBtn"); }
		finally { Environment.SetEnvironmentVariable("FB_FRIEND_IDS", null); }
		Assert.Equal("300,200", PlayerPrefs.GetString("fbFriendsId"));
		Assert.Equal("Cid", Label(List + "Friend0"));
		Assert.Null(GameObject.Find(List + "Friend1"));
		Do("tap " + List + "Friend0");
		Assert.Equal(("Cid", "103"), (Text("GUIContainer/26_NewChallengeScreen/ChosenOpponent"), CONTROLLER.RandomOppUserid));
		lock (Server.Gate) Server.Users.Add(new User { Id = 104, FbId = "300", Name = "Dee" });
		Do("tap GUIContainer/26_NewChallengeScreen/BackBtn");
		Do("tap GUIContainer/24_ChallengeScreen/FacebookBtn");
		Assert.Equal("Dee", Label(List + "Friend1"));
		Assert.Equal("Email", CONTROLLER.ChallengeLoginData.LoginMode);
	}

	[Fact]
	public void J49_ConfiguresANewChallengeAndStartsTheMatch()
	{
		Begin(false);
		Do("tap GUIContainer/00_GameModeNew/challengeBtns[2]");
		Do("tap GUIContainer/29_SelectGame/GameBtns[1]");
		Do("type GUIContainer/24_ChallengeScreen/EmailText bob@example.com");
		Do("tap GUIContainer/24_ChallengeScreen/SearchBtn");
		const string S = "GUIContainer/26_NewChallengeScreen/";
		Assert.Equal("WPL CHALLENGE", Text(S + "GameMode"));
		Do("tap " + S + "OpponentTeamRightArrow");
		Do("tap " + S + "OversRightArrow");
		Do("tap " + S + "DifficultyRightArrow");
		Do("tap " + S + "DifficultyRightArrow");
		Do("tap " + S + "ChallengeModeRightArrow");
		Assert.Equal(new[] { CONTROLLER.TeamList[0].teamName.ToUpper(), CONTROLLER.TeamList[2].teamName.ToUpper(), "2", "BOWLING", "HARD" },
			new[] { Text(S + "YourTeamText"), Text(S + "OpponentTeamText"), Text(S + "OversText"), Text(S + "ChallengeModeText"), Text(S + "DifficultyText") });
		Do("tap " + S + "ContinueBtn");
		Assert.Equal("Ground", Scene);
		Assert.Equal("0|2|1|1|2", PlayerPrefs.GetString("challengeDetails"));
		Assert.Equal(new object[] { "WPL", 0, "hard", "102" }, new object[] { CONTROLLER.gameMode, CONTROLLER.meFirstBatting, CONTROLLER.difficultyMode, CONTROLLER.RandomOppUserid });
		Assert.Equal(CONTROLLER.WPLPlayingTeamB, CONTROLLER.WPLBattingTeamIndex);   // bowling first: the opponent bats
	}

	[Fact]
	public void J50_SendsTheChallengeAfterTheInningsToTheOtherUsersList()
	{
		InningsAgainstBob();
		Assert.Equal("You have scored 36 runs in 1 over(s) against your opponent.", Text("SendChallenge(Clone)/SendChallengeText"));
		Do("type SendChallenge(Clone)/AddCommentBox catch me");
		Do("tap SendChallenge(Clone)/SendBtn");
		Assert.Equal("Challenge sent successfully !", Text("ChallengeSent/ErrorTxt"));
		Assert.Null(GameObject.Find("SendChallenge(Clone)"));
		Do("tap ChallengeSent/OkBtn");
		Assert.Equal("MainMenu", Scene);
		Assert.Contains("Welcome, Ann", Do("show GUIContainer/23_ChallengeHome"));

		LogIn(B, true);
		Home();
		Do("tap GUIContainer/23_ChallengeHome/YourTurnBtn");
		Assert.Equal(new[] { "Ann", "catch me", "36 Runs in 1 Over(s)" },
			new[] { Text(List + "Challenge0/ChallengerName"), Text(List + "Challenge0/ChallengerComment"), Text(List + "Challenge0/ChallengerScore") });
	}

	// Ann picks Bob by email and bats her one over in sixes: the match end opens the send screen, not the points screen.
	void InningsAgainstBob()
	{
		Begin(false);
		Home();
		Do("tap GUIContainer/23_ChallengeHome/NewGameBtn");
		Do("type GUIContainer/24_ChallengeScreen/EmailText bob@example.com");
		Do("tap GUIContainer/24_ChallengeScreen/SearchBtn");
		Do("tap GUIContainer/26_NewChallengeScreen/ContinueBtn");
		Assert.Equal("Ground", Scene);
		string shown = PlayOut("6");
		Assert.Contains("SendChallenge(Clone)/SendBtn", shown);
		Assert.DoesNotContain("18_PointsEarned", shown);
	}

	[Fact]
	public void J50_CancellingTheChallengeAsksFirstThenReturnsToTheMenuUnsent()
	{
		InningsAgainstBob();
		Do("tap SendChallenge(Clone)/CancelBtn");
		Assert.Equal("Are you sure you want to cancel this challenge?", Text("ConfirmationPopup/ConfirmationText"));
		Do("tap ConfirmationPopup/noBtn");
		Assert.Equal("Ground", Scene);
		Assert.Null(GameObject.Find("ConfirmationPopup"));
		Do("tap SendChallenge(Clone)/CancelBtn");
		Do("tap ConfirmationPopup/yesBtn");
		Assert.Equal("MainMenu", Scene);
		lock (Server.Gate) Assert.Empty(Server.Challenges);
	}

	[Fact]
	public void J51_AcceptsPlaysAndReportsTheResultToBothLists()
	{
		Begin(true, Ch(7, 101, 102, mode: "WPL", type: "bowling"));
		Home();
		Do("tap GUIContainer/23_ChallengeHome/YourTurnBtn");
		Do("tap " + List + "Challenge0/ChallengeBtn");
		Assert.Equal("Continue to this Challenge ?", Text("GUIContainer/SendChallenge/ConfirmSendChallengeText"));
		Assert.Equal("You need to restrict your opponent to less than 57 runs in 2 over(s) to win this challenge", Text("GUIContainer/SendChallenge/SendChallengeText"));
		Assert.Equal(Server.Url + "img/101.png", CONTROLLER.RandomOppFbpic);
		Assert.Equal(CONTROLLER.WPLPlayingTeamB, CONTROLLER.WPLBattingTeamIndex);              // I bowl first, they bat
		string shown = Play("W");
		Assert.Contains("WonChallengeScreen(Clone)/menuBtn", shown);
		Assert.DoesNotContain("18_PointsEarned", shown);
		lock (Server.Gate) Assert.Equal("won", Server.Challenges[0].Result);
		Do("tap WonChallengeScreen(Clone)/menuBtn");
		Assert.Equal("MainMenu", Scene);
		Do("tap GUIContainer/23_ChallengeHome/NewGameBtn");
		Do("tap GUIContainer/24_ChallengeScreen/RecentBtn");
		Assert.Equal("You won", Text(List + "Challenge0/ElapsedTime"));

		LogIn(A, true);
		Home();
		Do("tap GUIContainer/23_ChallengeHome/TheirTurnBtn");
		Assert.Equal("You lost", Text(List + "Challenge0/ElapsedTime"));
	}

	// The accepted challenge's innings against the challenger's runs (2 overs): batting, more wins and equal ties; bowling,
	// the opponent kept below them wins and equal ties. The screen reports the result; a win or loss counts in Fame/Shame.
	[Theory]
	[InlineData("batting", 57, "6", "Won")]
	[InlineData("batting", 12, "1", "Tied")]
	[InlineData("batting", 57, "W", "Lost")]
	[InlineData("bowling", 12, "1", "Tied")]
	[InlineData("bowling", 57, "6", "Lost")]
	public void AcceptedChallengeIsDecidedByTheTwoScores(string type, int runs, string ball, string screen)
	{
		Begin(true, Ch(7, 101, 102, type: type, runs: runs));
		Home();
		Do("tap GUIContainer/23_ChallengeHome/YourTurnBtn");
		Do("tap " + List + "Challenge0/ChallengeBtn");
		Assert.Contains(screen + "ChallengeScreen(Clone)/menuBtn", Play(ball));
		lock (Server.Gate) Assert.Equal(screen.ToLower(), Server.Challenges[0].Result);
		Assert.Equal((screen == "Won" ? "1" : "0", screen == "Lost" ? "1" : "0"),
			(PlayerPrefs.GetString("NewSetFame").Split('|')[0], PlayerPrefs.GetString("NewSetShame").Split('|')[0]));
	}

	// Continues the challenge from its confirmation and plays it out; the result screen shows once the server has it.
	string Play(string ball)
	{
		Do("tap GUIContainer/SendChallenge/ContinueBtn");
		Assert.Equal("Ground", Scene);
		PlayOut(ball);
		Do("wait 3");
		return Do("show");
	}

	[Fact]
	public void J52_DismissesAFinishedChallengeAndClearsTheCompletedOnes()
	{
		Begin(false, Ch(1, 101, 102, "lost"), Ch(2, 101, 102, "won"), Ch(3, 101, 102));
		Home();
		Do("tap GUIContainer/23_ChallengeHome/TheirTurnBtn");
		Assert.Equal(new[] { true, true, false }, Array.ConvertAll(new[] { 0, 1, 2 }, i => GameObject.Find(List + "Challenge" + i + "/CloseBtn").GetComponent<UIButton>().controlIsEnabled));
		Do("tap " + List + "Challenge0/CloseBtn");
		Assert.Equal("won", CONTROLLER.challengeStatus);
		Do("tap WonChallengeScreen(Clone)/menuBtn");
		Assert.Equal("You lost", Text(List + "Challenge0/ElapsedTime"));
		Assert.Null(GameObject.Find(List + "Challenge2"));

		Do("tap GUIContainer/24_ChallengeScreen/ClearBtn");
		Assert.Null(GameObject.Find(List + "Challenge1"));
		Assert.Contains("6 days left", Text(List + "Challenge0/ElapsedTime"));
		lock (Server.Gate) Assert.Equal(new[] { true, true, false }, Array.ConvertAll(Server.Challenges.ToArray(), c => c.HiddenBy.Contains(A.Id)));
	}

	[Fact]
	public void J53_AddsAndRemovesABuddy()
	{
		Begin(true, Ch(1, 101, 102));
		Home();
		Do("tap GUIContainer/23_ChallengeHome/YourTurnBtn");
		Do("tap " + List + "Challenge0/ChallengeBtn");
		Assert.Equal("Set as Buddy", Text("GUIContainer/SendChallenge/BuddyTxt"));
		Do("tap GUIContainer/SendChallenge/BuddyBtn");
		Assert.Equal("ANN IS SUCCESSFULLY ADDED TO YOUR BUDDY LIST", Text("ErrorPopup/ErrorTxt"));
		lock (Server.Gate) Assert.Contains(A.Id, B.Buddies);
		Do("tap ErrorPopup/BackBtn");

		Do("tap GUIContainer/SendChallenge/BackBtn");
		Do("tap " + List + "Challenge0/ChallengeBtn");
		Assert.Equal("Remove as Buddy", Text("GUIContainer/SendChallenge/BuddyTxt"));
		Do("tap GUIContainer/SendChallenge/BuddyBtn");
		Assert.Equal("Do you want to remove Ann from your buddy list?", Text("ConfirmationPopup/ConfirmationText"));
		Do("tap ConfirmationPopup/yesBtn");
		Assert.Equal("ANN IS SUCCESSFULLY REMOVED FROM YOUR BUDDY LIST", Text("ErrorPopup/ErrorTxt"));
		lock (Server.Gate) Assert.Empty(B.Buddies);
		Assert.Equal(0, CONTROLLER.ChOpponentIsMyBuddy);
	}

	// Bob lost the challenge Ann sent him, and he is her buddy: Ann closes the "You won" row (the won screen) and opens her
	// buddies; the won challenge and the first buddy each move their fame and pay 50 points.
	[Fact]
	public void J34_ASentChallengeTheOpponentLostAndANewBuddyMoveTheirFames()
	{
		Begin(false, Ch(1, 101, 102, "lost"));
		lock (Server.Gate) A.Buddies.Add(B.Id);
		int before = CONTROLLER.PowerUpPoints;
		Home();
		Do("tap GUIContainer/23_ChallengeHome/TheirTurnBtn");
		Assert.Equal("You won", Text(List + "Challenge0/ElapsedTime"));
		Do("tap " + List + "Challenge0/CloseBtn");
		Do("tap WonChallengeScreen(Clone)/menuBtn");
		Do("tap GUIContainer/24_ChallengeScreen/BackBtn");
		Do("tap GUIContainer/23_ChallengeHome/NewGameBtn");
		Do("tap GUIContainer/24_ChallengeScreen/BuddiesBtn");
		Assert.Equal("Bob", Label(List + "Friend0"));
		Assert.Equal(before + 2 * 50, CONTROLLER.PowerUpPoints);
		Do("tap GUIContainer/24_ChallengeScreen/BackBtn");
		Do("back");
		Do("back");
		string fame = Hall("Fame");
		Assert.Equal(("", ""), (Text(fame + "countTxt[24]"), Text(fame + "countTxt[31]")));
	}

	[Fact]
	public void J54_LeaderboardForAllTimeThisMonthAndThisWeek()
	{
		Begin(false, Ch(1, 101, 102, "lost", reward: 2), Ch(2, 101, 102, "won", reward: 3, daysAgo: 20));
		Home();
		Do("tap GUIContainer/23_ChallengeHome/LeaderBoardBtn");
		const string S = "GUIContainer/28_Statistics/";
		Assert.Equal(new[] { "1", "1", "0", "2" }, new[] { Text(S + "WonText"), Text(S + "LostText"), Text(S + "TiedText"), Text(S + "RewardText") });
		Assert.Equal("Bob 3|Ann 2|No record 0|No record 0|No record 0|Ann 2", Board());
		Do("tap " + S + "LeaderBoardBtns[2]");
		Assert.Equal("Ann 2|No record 0|No record 0|No record 0|No record 0|Ann 2", Board());
		Do("tap " + S + "LeaderBoardBtns[1]");
		Assert.StartsWith("Bob 3|Ann 2|", Board());
		Do("tap " + S + "BackBtn");
		Assert.Contains("Welcome, Ann", Do("show GUIContainer/23_ChallengeHome"));
	}

	// Periods with no users at all are shown as empty rows, not read at index -1.
	[Fact]
	public void J54_LeaderboardOfAPeriodWithNoUsers()
	{
		Begin(false);
		Home();
		Do("tap GUIContainer/23_ChallengeHome/LeaderBoardBtn");
		XMLReader.StatisticsXML("<statistics><status>1</status><won>0</won><lost>0</lost><tied>0</tied><reward>0</reward>" +
			"<thisweek></thisweek><thismonth></thismonth><alltime></alltime></statistics>");
		Assert.Equal("No record 0|No record 0|No record 0|No record 0|No record 0|No record 0", Board());
	}

	string Board()
	{
		var rows = new string[6];
		for (int i = 0; i < 6; i++)
			rows[i] = Text("GUIContainer/28_Statistics/NameText[" + i + "]") + " " + Text("GUIContainer/28_Statistics/PointsText[" + i + "]");
		return string.Join("|", rows);
	}
}
