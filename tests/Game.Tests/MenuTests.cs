// Menu and single player (J12-J21, J30-J33) through the host's MainMenu scene and taps.
using System.IO;
using UnityEngine;
using Xunit;

public class MenuTests : BootTest
{
	const string G = "GUIContainer/";

	// A first start to the landing page; mode >= 0 picks WCC/WPL/FCL, then the mode menu's button when given.
	void Menu(int mode = -1, int button = -1)
	{
		Start();
		ToLanding();
		if (mode >= 0) Do("tap " + G + "00_GameModeNew/MenuBtns[" + mode + "]");
		if (button >= 0) Do("tap " + G + "01_MainMenu/MenuBtns[" + button + "]");
	}

	// The squad page of a quick play in the given mode, after the toss (bat).
	void Squad(int mode)
	{
		Menu(mode, 0);
		Do("tap " + G + "02_QuickPlay/MenuBtns[1]");
		Do("tap " + G + "03_Toss/MenuBtns[1]");
	}

	string State(string path) => GameObject.Find(path).GetComponent<UIStateToggleBtn>().StateName;

	[Fact]
	public void J12_ChosenModeBuildsItsGroundAndMenu()
	{
		Menu(1);
		Assert.Equal("WPL", CONTROLLER.gameMode);
		Assert.NotNull(GameObject.Find("WPL_Ground"));
		Assert.Null(GameObject.Find("WCC_Ground"));
		Assert.Equal("WPL", State(G + "01_MainMenu/Logo"));
		Assert.True(Visible(G + "01_MainMenu"));
		Assert.False(LandingPage.instance.BackKeyEnable);
		Assert.Equal(new[] { 5, 10, 15, 20, 25, 30 }, CONTROLLER.Overs);
	}

	[Fact]
	public void J13_ExitPopupDeclinesOrQuits()
	{
		Menu();
		Do("tap " + G + "00_GameModeNew/ExitBtn");
		Assert.True(Visible(G + "00_GameModeNew/Exit_Popup"));
		Do("tap " + G + "00_GameModeNew/Exit_Popup/Exit_DeclinationBtn");
		Assert.False(Visible(G + "00_GameModeNew/Exit_Popup"));
		Assert.False(Engine.QuitRequested);
		Do("tap " + G + "00_GameModeNew/ExitBtn");
		Do("tap " + G + "00_GameModeNew/Exit_Popup/Exit_ConfirmationBtn");
		Assert.True(Engine.QuitRequested);
	}

	[Fact]
	public void J14_HelpPanelsAndLinks()
	{
		Menu();
		Do("tap " + G + "00_GameModeNew/utilButtons[0]");
		Assert.True(Visible(G + "00_GameModeNew/Help/fullHelp"));
		Assert.False(Visible(G + "00_GameModeNew/Help/gocHelp"));
		Do("tap " + G + "00_GameModeNew/Help/closeBtn");
		Assert.False(Visible(G + "00_GameModeNew/Help"));
		Assert.True(LandingPage.instance.BackKeyEnable);
		Do("tap " + G + "00_GameModeNew/scrollList/02_Gangofcricket/_helpButton");
		Assert.True(Visible(G + "00_GameModeNew/Help/gocHelp"));
		Assert.False(Visible(G + "00_GameModeNew/Help/fullHelp"));
		Do("tap " + G + "00_GameModeNew/Help/closeBtn");
		Assert.Contains("OpenURL: https://www.sportsgame.example/html/faq.html", Printed(() => Do("tap " + G + "00_GameModeNew/utilButtons[1]")));
		Assert.Contains("[Email] to support@studio.example: WCC-Free-V5.6.1-Feedback", Printed(() => Do("tap " + G + "00_GameModeNew/utilButtons[2]")));
		Assert.Contains("OpenURL: ", Printed(() => { Do("tap " + G + "00_GameModeNew/MenuBtns[0]"); Do("tap " + G + "01_MainMenu/MenuBtns[8]"); }));
		Do("tap " + G + "01_MainMenu/MenuBtns[3]");
		Assert.Contains("[Review] Do you like this game?: Please rate and review the game!", Printed(() => Do("tap 11_Settings/rateApp")));
	}

	// Free WCC: Tournament is the locked entry (the landing page asks a player who is not logged in to log in for the
	// unlock-pro panel); the others open their pages.
	[Theory]
	[InlineData(11, "22_ChallengeLogin")]
	[InlineData(0, "02_QuickPlay")]
	[InlineData(3, "11_Settings")]
	[InlineData(4, "12_Help")]
	public void J15_ModeMenuButtonsReachTheirPages(int button, string page)
	{
		Menu(0);
		Assert.DoesNotContain("MenuBtns[1]", Do("show " + G + "01_MainMenu"));
		Do("tap " + G + "01_MainMenu/MenuBtns[" + button + "]");
		Assert.True(Visible(GameObject.Find(page) ? page : G + page));
		Assert.False(Visible(G + "01_MainMenu"));
		Assert.Equal(button == 11 ? "GameModeMenu" : "", CONTROLLER.UnlockingProFeaturesVistedFrom ?? "");
	}

	[Fact]
	public void J16_QuickPlayPicksTeamsAndOversAndSavesThem()
	{
		Menu(0, 0);
		Assert.Equal("AMBERLAND", Text(G + "02_QuickPlay/MyTeamName"));
		Assert.Equal("BLUEMOOR", Text(G + "02_QuickPlay/OppTeamName"));
		Do("tap " + G + "02_QuickPlay/OppTeamBG");
		Do("tap " + G + "13_DropDown/List/Item3");
		Assert.Equal("EASTVALE", Text(G + "02_QuickPlay/OppTeamName"));
		Assert.False(Visible(G + "13_DropDown"));
		Assert.Contains("disabled", Do("show " + G + "02_QuickPlay/paidOversHolder/OverRightArrow"));
		Assert.Equal("05", Text(G + "02_QuickPlay/paidOversHolder/OverTxt"));
		Assert.EndsWith("is hidden or disabled", Do("tap " + G + "02_QuickPlay/proOversHolder/proOverRightArrow"));
		Do("tap " + G + "02_QuickPlay/MenuBtns[1]");
		Assert.Equal("0|4|0", PlayerPrefs.GetString("QuickPlayTeams"));
		Assert.True(Visible(G + "03_Toss/MenuBtns[1]"));
	}

	// The opponent is never my team: the arrows skip it (from 0 v 1) and the drop-down leaves it out.
	[Theory]
	[InlineData("MyRightArrow", 2, 1)]
	[InlineData("OppRightArrow MyRightArrow OppLeftArrow", 1, 0)]
	[InlineData("MyRightArrow OppRightArrow", 2, 3)]
	public void OpponentIsNeverMyTeam(string arrows, int my, int opp)
	{
		Menu(0, 0);
		foreach (var a in arrows.Split(' ')) Do("tap " + G + "02_QuickPlay/" + a);
		Assert.Equal(my, CONTROLLER.myTeamIndex);
		Assert.Equal(opp, CONTROLLER.opponentTeamIndex);
		Do("tap " + G + "02_QuickPlay/OppTeamBG");
		string list = Do("show " + G + "13_DropDown");
		Assert.DoesNotContain("\"" + CONTROLLER.TeamList[my].teamName.ToUpper() + "\"", list);
		Assert.Contains("\"" + CONTROLLER.TeamList[opp].teamName.ToUpper() + "\"", list);
	}

	[Theory]
	[InlineData(1, 1)]
	[InlineData(2, 0)]
	public void J17_TossChoiceSetsWhoBatsFirst(int button, int meFirst)
	{
		Menu(0, 0);
		Do("tap " + G + "02_QuickPlay/MenuBtns[1]");
		Assert.Equal("You have won\nthe toss,\nchoose to...", Text(G + "03_Toss/ResultText"));
		Do("tap " + G + "03_Toss/MenuBtns[" + button + "]");
		Assert.Equal(meFirst, CONTROLLER.meFirstBatting);
		Assert.Equal("AMBERLAND", Text(G + "04_Squad/MyTeamName"));
		Do("tap " + G + "04_Squad/MenuBtns[1]");
		Do("wait 2");
		Assert.Equal("Ground", Scene);
		Assert.Equal(meFirst == 1 ? 0 : 1, CONTROLLER.BattingTeamIndex);
		Assert.Contains("ResultTxt  \"MATCH TIED\"", PlayOut());
	}

	// Squad validation: each edit of my XI (player, toggle taps) gives the error the code shows; the launch is refused.
	[Theory]
	[InlineData(1, "CaptainBtn", 1, "THERE SHOULD BE ONLY ONE CAPTAIN IN YOUR TEAM")]
	[InlineData(0, "CaptainBtn", 1, "PLEASE CHOOSE YOUR TEAM CAPTAIN")]
	[InlineData(0, "KeeperBtn", 1, "THERE SHOULD BE ONLY ONE WICKET KEEPER IN YOUR TEAM")]
	[InlineData(4, "KeeperBtn", 1, "PLEASE CHOOSE YOUR TEAM WICKET KEEPER")]
	[InlineData(5, "BowlingBtn", 2, "THERE SHOULD BE MINIMUM 5 AND MAXIMUM 8 BOWLERS IN YOUR TEAM")]
	public void J18_SquadValidationShowsTheError(int player, string toggle, int taps, string error)
	{
		Squad(0);
		if (toggle == "BowlingBtn")
		{
			Do("tap " + G + "04_Squad/MyTeamBtns[6]");
			Do("tap " + G + "05_EditPlayer/BowlingBtn");
			Do("tap " + G + "05_EditPlayer/SaveBtn");
		}
		Do("tap " + G + "04_Squad/MyTeamBtns[" + player + "]");
		for (int i = 0; i < taps; i++) Do("tap " + G + "05_EditPlayer/" + toggle);
		Do("tap " + G + "05_EditPlayer/SaveBtn");
		Do("tap " + G + "04_Squad/MenuBtns[1]");
		Assert.Equal(error, Text("ErrorPopup/ErrorTxt"));
		Do("wait 2");
		Assert.Equal("MainMenu", Scene);
	}

	[Fact]
	public void J18_EditedPlayerIsRenamedAndRefusesSpecialCharacters()
	{
		Squad(0);
		Do("tap " + G + "04_Squad/MyTeamBtns[2]");
		Do("type " + G + "05_EditPlayer/PlayerName Ja$ck");
		Do("tap " + G + "05_EditPlayer/SaveBtn");
		Assert.Equal("Special characters are not allowed", Text(G + "05_EditPlayer/ErrorTxt"));
		Do("type " + G + "05_EditPlayer/PlayerName  jack ross");
		Do("tap " + G + "05_EditPlayer/SaveBtn");
		Assert.Equal("JACK ROSS", Text(G + "04_Squad/MyTeam[2]"));
		Do("tap " + G + "04_Squad/MenuBtns[1]");
		Do("wait 2");
		Do("tap " + G + "01_BattingScoreCard/ContinueBtn");
		Do("ball W");
		Assert.Equal("Jack Ross", Text(G + "03_Scoreboard/StrikerName"));
		Assert.Contains("18_PointsEarned/ContinueBtn", PlayOut());
	}

	// WPL team rename: an empty name is refused; a saved one goes to PlayerPrefs at the match launch and survives a restart.
	[Fact]
	public void J19_TeamRenameIsCheckedAndSurvivesARestart()
	{
		Squad(1);
		Do("tap " + G + "04_Squad/MyTeamBG");
		Do("type " + G + "06_EditTeam/TeamName    ");
		Do("tap " + G + "06_EditTeam/SaveBtn");
		Assert.Equal("Please enter team name", Text(G + "06_EditTeam/ErrorTxt"));
		Do("type " + G + "06_EditTeam/TeamName river kings");
		Do("type " + G + "06_EditTeam/TeamAbb RVK");
		Do("tap " + G + "06_EditTeam/SaveBtn");
		Assert.Equal("RIVER KINGS", Text(G + "04_Squad/MyTeamName"));
		Do("tap " + G + "04_Squad/MenuBtns[1]");
		Do("wait 2");
		Assert.Equal("Ground", Scene);
		Restart();
		ToLanding();
		Do("tap " + G + "00_GameModeNew/MenuBtns[1]");
		Assert.Equal("River Kings", CONTROLLER.TeamList[0].teamName);
		Assert.Equal("RVK", CONTROLLER.TeamList[0].abbrevation);
	}

	// A match left after a ball and a quit: the next start offers it; continue resumes at the saved ball, no forfeits it.
	[Theory]
	[InlineData("YesBtn")]
	[InlineData("NoBtn")]
	[InlineData("CancelBtn")]
	public void J20_UnfinishedMatchIsContinuedOrForfeited(string answer)
	{
		Squad(0);
		Do("tap " + G + "04_Squad/MenuBtns[1]");
		Do("wait 2");
		Do("tap " + G + "01_BattingScoreCard/ContinueBtn");
		Do("ball 4");
		Do("ball 1");
		Do("quit");
		Restart();
		ToLanding();
		Do("tap " + G + "00_GameModeNew/MenuBtns[0]");
		Do("tap " + G + "01_MainMenu/MenuBtns[0]");
		Assert.Equal("It seems there is an unfinished game. Do you want to continue?", Text("SaveGamePopup/QuitText"));
		Do("tap SaveGamePopup/" + answer);
		Do("wait 2");
		if (answer == "YesBtn")
		{
			Assert.Equal("Ground", Scene);
			Do("tap " + G + "01_BattingScoreCard/ContinueBtn");
			string hud = Do("show " + G + "03_Scoreboard");
			Assert.Contains("ScoreTxt  \"5/0\"", hud);
			Assert.Contains("StrikerScore  \"0(0)\"", hud);
			Assert.Contains("NonStrikerScore  \"5(2)\"", hud);
			Assert.Contains("BallInfo[1]  \"1\"", hud);
			Do("ball 6");
			Assert.Contains("ScoreTxt  \"11/0\"", Do("show " + G + "03_Scoreboard"));
		}
		else if (answer == "NoBtn")
		{
			Assert.Equal("", AutoSave.ReadFile());
			Assert.True(Visible(G + "02_QuickPlay/MenuBtns[1]"));
		}
		else
		{
			Assert.NotEqual("", AutoSave.ReadFile());
			Assert.Null(GameObject.Find("SaveGamePopup"));
			Assert.True(Visible(G + "01_MainMenu"));
		}
	}

	// Paid build with the tournament unlocked (else Tournament goes to the unlock-pro panel): a saved stage offers continue
	// or new.
	[Theory]
	[InlineData(0, "09_League")]
	[InlineData(1, "08_TournamentPlay")]
	public void J21_SavedTournamentContinuesOrStartsAnew(int button, string page)
	{
		Start(boot: false);
		CONTROLLER.isFreeVersion = false;
		PlayerPrefs.SetString("TournamentPlay", "0|0|");
		PlayerPrefs.SetString("TournamentStageList", "0|1|1|Amberland won by 4 runs&");
		GameHost.Boot();
		ToLanding();
		CONTROLLER.wccTournamentUnlocked = 1;
		Do("tap " + G + "00_GameModeNew/MenuBtns[0]");
		Do("tap " + G + "01_MainMenu/MenuBtns[11]");
		Do("tap " + G + "07_TournamentMenu/MenuBtns[" + button + "]");
		Assert.True(Visible(G + page + "/MenuBtns[1]"));
		Assert.Equal(button == 0, PlayerPrefs.HasKey("TournamentStageList"));
	}

	// A first launch on a 512 MB device starts at the low graphics level; the graphics buttons take effect and the saved
	// level is restored.
	[Fact]
	public void J30_SettingsTakeEffectAndAreSaved()
	{
		SystemInfo.systemMemorySize = 512;
		try { Menu(0, 3); } finally { SystemInfo.systemMemorySize = 4096; }
		Assert.True(GameObject.Find("11_Settings/graphicsLevelBtns[0]").GetComponent<UIRadioBtn>().Value);
		Do("tap 11_Settings/graphicsLevelBtns[2]");
		Do("tap 11_Settings/soundBtns[0]");
		Do("tap 11_Settings/otherBtns[0]");
		Do("tap 11_Settings/gameModeBtns[2]");
		Do("tap 11_Settings/graphicsLevelBtns[0]");
		Assert.Equal(0, CONTROLLER.BGMusicVal);
		Assert.Equal("low", CONTROLLER.graphicsLevel);
		Do("tap 11_Settings/backBtn");
		Assert.True(Visible(G + "01_MainMenu/MenuBtns[0]"));
		Restart();
		ToLanding();
		Do("tap " + G + "00_GameModeNew/MenuBtns[0]");
		Do("tap " + G + "01_MainMenu/MenuBtns[3]");
		Assert.Equal("OFF", State("11_Settings/soundBtns[0]"));
		Assert.Equal("OFF", State("11_Settings/otherBtns[0]"));
		Assert.Equal("hard", CONTROLLER.difficultyMode);
		Assert.Equal("low", CONTROLLER.graphicsLevel);
		Assert.True(GameObject.Find("11_Settings/graphicsLevelBtns[0]").GetComponent<UIRadioBtn>().Value);
	}

	// Closing the controls page keeps the choice (it reset it to the mouse layout).
	[Fact]
	public void J31_ControlsChoiceIsKept()
	{
		Menu(0, 4);
		Do("tap 12_Help/ControlsBtn");
		Assert.Contains("[UIButton disabled]", Do("show 13_Controls/TouchBtn"));
		Do("tap 13_Controls/KeyboardBtn");
		Assert.Equal("keyboard", CONTROLLER.controlPageKeyOrTouch);
		Do("tap 13_Controls/BackBtn");
		Do("tap 12_Help/ControlsBtn");
		Assert.Contains("[UIButton disabled]", Do("show 13_Controls/KeyboardBtn"));
		Do("back");
		Do("back");
		Assert.True(Visible(G + "01_MainMenu/MenuBtns[0]"));
	}

	// A match won bowling first (the opponent all out, a wicket maiden among it, then one run) raises the statistics,
	// the profile and its fames: won, a hat-trick, six wickets, a wicket maiden and no wicket lost, 50 points each.
	[Fact]
	public void J32_J34_AWonMatchRaisesTheStatisticsAndItsFames()
	{
		Menu(0, 0);
		Do("tap " + G + "02_QuickPlay/MenuBtns[1]");
		Do("tap " + G + "03_Toss/MenuBtns[2]");
		Do("tap " + G + "04_Squad/MenuBtns[1]");
		Do("wait 2");
		Do("tap " + G + "01_BattingScoreCard/ContinueBtn");
		for (int i = 0; i < 10; i++) Do("ball W");
		Do("tap " + G + "01_BattingScoreCard/ContinueBtn");
		Do("ball 1");
		Assert.Equal("AMBERLAND won by 10 wickets", Text(G + "18_PointsEarned/ResultTxt"));
		Assert.Equal("POINTS EARNED 401", Text(G + "18_PointsEarned/PointsTxt"));
		Do("tap " + G + "18_PointsEarned/ContinueBtn");
		Do("wait 2");
		Do("back");
		Assert.Equal("1", Text(G + "00_GameModeNew/MatchesTxt"));
		Assert.Equal("1", Text(G + "00_GameModeNew/WonTxt"));
		Assert.Equal("10", Text(G + "00_GameModeNew/WicketsTxt"));
		Assert.Equal("You have unlocked 5 out of 76 fames", Text(G + "00_GameModeNew/scrollList/04_FameNew/remainingAchievementText"));
		Restart();
		ToLanding();
		var profile = UnityEngine.Object.Instantiate(Resources.Load("Prefabs/16_Profile") as GameObject);
		Do("wait 0.1");
		Assert.Equal("1", Text(profile.name + "/WonTxt"));
		Assert.Equal("1", Text(profile.name + "/RunsScoredTxt"));
	}

	[Fact]
	public void J33_FameViewerListsAchievedAndLocked()
	{
		Menu();
		AchievementList.RunMargin = 3;
		Do("tap " + G + "00_GameModeNew/scrollList/04_FameNew/clickMore");
		Do("wait 1.5");
		Assert.Equal("HALL OF FAME", Text(G + "30_Achievements/pageName"));
		Assert.Equal(AchievementList.fameCount + " / 76 unlocked", Text(G + "30_Achievements/achievementCountText"));
		Assert.Equal("unlocked", State(G + "30_Achievements/Fame/Tropies[0]"));
		Assert.Equal("3", Text(G + "30_Achievements/Fame/countTxt[0]"));
		Assert.Equal("locked", State(G + "30_Achievements/Fame/Tropies[1]"));
		Do("tap " + G + "30_Achievements/CloseBtn");
		Assert.True(Visible(G + "00_GameModeNew/MenuBtns[0]"));
	}
}
