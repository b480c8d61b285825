// Gang of Cricket and missions (J57-J61): the hub's tabs, campaign tracking and sync, gang members, invites and
// requests, and the missions' cloud copy, through the host and the in-process server stand-in.
using System.Linq;
using GameServer;
using UnityEngine;
using Xunit;

public class GangTests : GameTest
{
	const string Goc = "GUIContainer/00_GameModeNew/scrollList/02_Gangofcricket/";
	User A, B;

	// Boots into the menu logged in as Ann (Bob is another registered player), with the saved state given.
	void Begin(System.Action prefs = null)
	{
		Start(server: true, boot: false);
		lock (Server.Gate)
		{
			Server.Users.Add(A = new User { Id = 101, Email = "ann@example.com", Password = "pw", Name = "Ann", Verified = true });
			Server.Users.Add(B = new User { Id = 102, Email = "bob@example.com", Password = "pw", Name = "Bob", Verified = true });
		}
		LogInAs(A);
		prefs?.Invoke();
		GameHost.Boot();
		ToLanding(wait: 6);
	}

	// A quick-play match on the given difficulty (settings), batting or bowling first, to its first ball; all seven
	// campaign challenges active.
	GOCGameModel Match(string difficulty = "easy", bool batting = true)
	{
		Do("tap GUIContainer/00_GameModeNew/MenuBtns[0]");
		Do("tap GUIContainer/01_MainMenu/MenuBtns[3]");
		Do("tap 11_Settings/gameModeBtns[" + (difficulty == "easy" ? 0 : 1) + "]");
		Do("tap 11_Settings/backBtn");
		Do("tap GUIContainer/01_MainMenu/MenuBtns[0]");
		Do("tap GUIContainer/02_QuickPlay/MenuBtns[1]");
		Do("tap GUIContainer/03_Toss/MenuBtns[" + (batting ? 1 : 2) + "]");
		Do("tap GUIContainer/04_Squad/MenuBtns[1]");
		Do("wait 3");
		Do("tap GUIContainer/01_BattingScoreCard/ContinueBtn");
		var goc = GameObject.Find("GOCGameModel").GetComponent<GOCGameModel>();
		goc.yetToActiveChallenge = 0;
		return goc;
	}

	// The server's campaign: 0 sixes (5), 1 fours (10), 2 runs (100), 3 wickets (5), 4 boundaries (15), 5 matches, 6 streak.
	[Theory]
	[InlineData("easy", true, 6, 0, 0, "20")]
	[InlineData("easy", true, 6, 0, 4, "6.666667")]   // a six is a boundary
	[InlineData("easy", true, 4, 0, 1, "10")]
	[InlineData("easy", true, 3, 0, 2, "3")]
	[InlineData("easy", false, 0, 1, 3, "20")]
	[InlineData("easy", false, 6, 0, 0, "0")]          // runs conceded are not the player's
	[InlineData("medium", true, 6, 0, 0, "0")]         // another difficulty than the campaign's
	public void CampaignTargetsAdvanceByBall(string difficulty, bool batting, int runs, int wicket, int challenge, string progress)
	{
		Begin();
		var goc = Match(difficulty, batting);
		Do("ball " + (wicket > 0 ? "W" + wicket : "" + runs));
		Assert.Equal(progress, goc.progressTxt[challenge]);
	}

	[Fact]
	public void J57_HubShowsTheCampaignAndRecapTabs()
	{
		Begin();
		Assert.Contains("campaignCount  \"1\"", Do("show " + Goc));
		Do("tap " + Goc + "_gocButtons[0]");
		string tab = Do("show Campaign");
		Assert.Contains("CampaignList0/description  \"Hit 5 sixes\"", tab);
		Assert.Contains("CampaignList0/timer  \"6 Days left\"", tab);
		Assert.DoesNotContain("CampaignList1", tab);
		Do("back");
		Do("tap " + Goc + "_gocButtons[2]");
		Assert.Contains("You are yet to complete a campaign challenge.", Do("show Recap"));
	}

	[Fact]
	public void J58_CompletedChallengeIsSentWhenBackOnline()
	{
		Begin();
		var goc = Match();
		for (int i = 0; i < 5; i++) Do("ball 6");
		Assert.Equal("Completed", goc.status[0]);
		Server.Stop();
		PlayOut();
		Assert.StartsWith("1|1|1$", PlayerPrefs.GetString("offlinechallengeupdate"));   // the sixes; the wickets taken complete another
		Server.Start();
		Do("wait 61");
		lock (Server.Gate) Assert.Contains("101|1", Server.MissionsDone);
		Assert.False(PlayerPrefs.HasKey("offlinechallengeupdate"));
	}

	// A quit (GOCGameModel.OnApplicationQuit) after a power-up was picked marks the campaign unsynced; the next boot
	// restores it and sends it to the server (olduser) for the user who quit.
	[Fact]
	public void J58_QuitCampaignIsSyncedAtTheNextBoot()
	{
		Begin();
		Do("tap GUIContainer/00_GameModeNew/MenuBtns[2]");
		Do("tap GUIContainer/01_MainMenu/MenuBtns[5]");
		Do("tap InventoryPage/PurchaseBtn");
		Do("tap PurchasePage/BowlingPowerUpIcons[0]");
		Do("tap PowerupPopup/CancelBtn");
		Do("tap PurchasePage/BackBtn");
		Do("back");
		Do("back");
		Match();
		Do("ball 6");
		Do("ball 6");
		Do("quit");
		Assert.Equal(1, PlayerPrefs.GetInt("isSync"));
		string saved = PlayerPrefs.GetString("wholeChallengeData");
		Restart();
		ToLanding(wait: 6);
		Assert.False(PlayerPrefs.HasKey("isSync"));
		lock (Server.Gate) Assert.Equal(saved, A.GocData);
		Do("tap " + Goc + "_gocButtons[0]");
		Assert.Contains("CampaignList0/progress  \"40%\"", Do("show Campaign"));
	}

	// Ann's campaign as her other device sent it (olduser): 3 of "Hit 5 sixes". She logs in on a fresh install; the next
	// start's gangofcricket reply brings it into the hub, and that start's quit keeps it.
	[Fact]
	public void J58_ALoginOnAFreshInstallBringsTheServersCampaign()
	{
		Begin();
		string row = "|0|0|0|0|0|0|0|0|0||0|0|0|0|0|0|0|", others = string.Concat(Enumerable.Repeat("0" + row, 6)) + "$";
		lock (Server.Gate)
		{
			A.GocData = "3" + row + others + string.Concat(Enumerable.Repeat("0" + row + others, 3)) + "60.000004|0|0|0|0|0|0|$||||||$1$0|0|0|0|0|0|0|$";
			A.GocPowerups = "0|0|0|0$0|0|0|0|0";
			A.GocStats = "0|0|0|0|0|0|0|0|0|0|0|0";
		}
		PlayerPrefs.DeleteAll();
		Restart();
		ToLanding();
		LogIn();
		Do("quit");
		Restart();
		ToLanding(wait: 6);
		Do("tap " + Goc + "_gocButtons[0]");
		Assert.Contains("CampaignList0/progress  \"60.000004%\"", Do("show Campaign"));
		Do("quit");
		Assert.StartsWith("3|0|", PlayerPrefs.GetString("wholeChallengeData"));
	}

	// A completed challenge is kept by a restart, and the recap lists it.
	[Fact]
	public void J57_RecapListsAChallengeCompletedBeforeARestart()
	{
		Begin();
		Match();
		for (int i = 0; i < 5; i++) Do("ball 6");
		Do("quit");
		Restart();
		ToLanding(wait: 6);
		Do("tap " + Goc + "_gocButtons[2]");
		Assert.Contains("Hit 5 sixes : ", Do("show Recap"));
		Assert.Equal("Completed", GameObject.Find("GOCGameModel").GetComponent<GOCGameModel>().status[0]);   // counts no more
	}

	[Fact]
	public void J59_GangMembersListShowsEachMembersChallenges()
	{
		Begin();
		lock (Server.Gate) { A.GangId = B.GangId = 7; Server.MissionsDone.Add("102|1"); }
		Do("tap " + Goc + "_gocButtons[1]");
		Do("wait 1");
		string tab = Do("show GangMember");
		Assert.Contains("gangList0/Playername  \"You\"", tab);
		Assert.Contains("gangList1/Playername  \"Bob\"", tab);
		Assert.Contains("gangList1/Missionstatus[0]  [UIStateToggleBtn 1 disabled]", tab);
		Assert.Contains("gangList0/Missionstatus[0]  [UIStateToggleBtn 0 disabled]", tab);
		Assert.DoesNotContain("Counting gang members...", tab);
	}

	// The gang-size fames pay their 50 points once each: the members tab at six members pays "more than one" and
	// "five" (the tab counts the members it last listed), a seventh member pays nothing more.
	[Fact]
	public void GangSizeFamesPayOnce()
	{
		Begin();
		lock (Server.Gate) { A.GangId = B.GangId = 7; for (int i = 0; i < 5; i++) Server.Users.Add(new User { Id = 110 + i, Name = "M" + i, GangId = i < 4 ? 7 : 0 }); }
		int points = CONTROLLER.PowerUpPoints;
		for (int i = 0; i < 4; i++)
		{
			if (i == 2) lock (Server.Gate) Server.Users.Last().GangId = 7;
			Do("tap " + Goc + "_gocButtons[1]");
			Do("wait 1");
		}
		Assert.Equal(7, CONTROLLER.gangCount);
		Assert.Equal(points + 100, CONTROLLER.PowerUpPoints);
	}

	[Fact]
	public void J60_InviteByEmailAndJoinAnotherGang()
	{
		Begin();
		Do("tap " + Goc + "_gocButtons[3]");
		Do("wait 1");
		string invites = Do("show GangInvite");
		Assert.Contains("No gang request found!", invites);
		Assert.DoesNotContain("Please wait", invites);
		Do("type GangInvite/EmailText bob@example");
		Do("tap GangInvite/Invite");
		Assert.Contains("PLEASE ENTER VALID EMAIL ID", Do("show ErrorPopup"));
		Do("tap ErrorPopup/BackBtn");
		Do("type GangInvite/EmailText bob@example.com");
		Do("tap GangInvite/Invite");
		Do("wait 1");
		Assert.Contains("YOUR GANG INVITE HAS BEEN SENT.", Do("show ErrorPopup"));
		lock (Server.Gate)
		{
			Assert.Contains(Server.GangInvites, i => i.From == 101 && i.To == 102); A.GangId = 5; B.GangId = 9;
			Server.Users.Add(new User { Id = 103, Email = "carl@example.com", Name = "Carl", GangId = 11 });
			Server.GangInvites.Insert(0, new GangInvite { Id = 999, From = 103, To = 102 });
		}

		// Bob, already in gang 9, answers no to the switch-gang pop-up for Carl's invite, the first of two rows: Carl's
		// invite is rejected, Ann's stays. Then he accepts Ann's invite: the pop-up, then the accepted reply.
		CONTROLLER.ChallengeMyUid = "102";
		CONTROLLER.ChallengeLoginData.UserName = "Bob";
		Do("tap ErrorPopup/BackBtn");
		Do("tap GangInvite/closeBtn");
		Do("tap " + Goc + "_gocButtons[3]");
		Do("wait 1");
		Do("tap GangInvite/friendRequestscrollList/FriendReq-0/JoinBtn");
		Do("wait 1");
		Do("tap GangPopup/noBtn");
		Do("wait 1");
		lock (Server.Gate) Assert.Equal(new[] { true, false }, Server.GangInvites.Select(i => i.Done));
		Assert.Contains("FriendReq-0/Playername  \"Ann\"", Do("show GangInvite"));
		Do("tap GangInvite/friendRequestscrollList/FriendReq-0/JoinBtn");
		Do("wait 1");
		Assert.Contains("already in a gang", Do("show GangPopup"));
		Do("tap GangPopup/yesBtn");
		Do("wait 1");
		lock (Server.Gate) Assert.Equal(5, B.GangId);
		Assert.Equal(5, GOCCONTROLLER.gangID);
		Assert.Contains("YOU HAVE JOINED THE GANG.", Do("show ErrorPopup"));
	}

	// A gang of 24 may still invite its 25th member; at 25 the invite is hidden with the code's message.
	[Theory]
	[InlineData(24, true)]
	[InlineData(25, false)]
	public void InviteShownBelowTheGangLimit(int members, bool shown)
	{
		Begin();
		GOCCONTROLLER.gangCount = members;
		Do("tap " + Goc + "_gocButtons[3]");
		Assert.Equal(shown, GameObject.Find("GangInvite").GetComponent<GangRequestCheck>().InviteRequest.activeSelf);
		Assert.Equal(shown ? "" : "Your gang has reached 25 member limit. You can no more send invites.", Text("GangInvite/ErrorText1"));
	}

	// Ann's missions move with a match, go to the server with her cloud copy, and come back to her on a fresh install.
	[Fact]
	public void J61_AMatchMovesTheMissionsWhichAreSentAndRestoredForTheSameUser()
	{
		Begin();
		PlayerPrefs.DeleteAll();
		Restart();
		ToLanding();
		LogIn();
		Match();
		PlayOut();
		Do("tap GUIContainer/18_PointsEarned/ContinueBtn");
		Do("wait 2");
		Do("back");
		Assert.StartsWith("Play 3 matches (1/3)", Text(Goc.Replace("02_Gangofcricket", "03_Missions") + "missionText[0]"));
		Do("tap GUIContainer/00_GameModeNew/MenuBtns[0]");
		Do("wait 1");
		lock (Server.Gate) Assert.StartsWith("1|0|1000|0|2|3|", Server.MissionStates["101"]);

		// the same user logs in on a fresh install
		PlayerPrefs.DeleteAll();
		Restart();
		ToLanding();
		Assert.StartsWith("Play 3 matches (0/3)", Text(Goc.Replace("02_Gangofcricket", "03_Missions") + "missionText[0]"));
		LogIn();
		Assert.StartsWith("Play 3 matches (1/3)", Text(Goc.Replace("02_Gangofcricket", "03_Missions") + "missionText[0]"));
	}

	// Nine campaign challenges done, nine level-ups and nine missions before: a match that finishes "Play 3 matches" (its
	// XP a level up) and a campaign challenge makes each the tenth, whose fame pays 50 points.
	[Fact]
	public void J34_AMissionLevelUpAndACampaignChallengeMoveTheirFames()
	{
		Begin(() =>
		{
			PlayerPrefs.SetString("Achievements", string.Join("|", new int[27]));
			PlayerPrefs.SetString("AchievementsVar", "0|0");
			PlayerPrefs.SetString("NewSetFame", "0|0|0|0|0|0|0|0|0|0|9|0|0|9|9|0|0|0|0");
			PlayerPrefs.SetString("missionDetails", "0|1|3|100|1|2|2|150|2|10|10|200|3|4|5|6|7|Ann");
			PlayerPrefs.SetString("missionUserDetails", "950|1000|9|||1");
		});
		Match();
		int before = CONTROLLER.PowerUpPoints;
		for (int i = 0; i < 5; i++) Do("ball 6");
		PlayOut();
		Assert.Equal(before + CurrencyPoints.inMatchPoints + 3 * 50, CONTROLLER.PowerUpPoints);
		Do("tap GUIContainer/18_PointsEarned/ContinueBtn");
		Do("wait 2");
		Do("back");
		string fame = Hall("Fame");
		Assert.Equal(new[] { "", "", "" }, new[] { 49, 62, 65 }.Select(i => Text(fame + "countTxt[" + i + "]")));
	}

	void LogIn()
	{
		LogInByEmail("ann@example.com", "pw");
	}
}
