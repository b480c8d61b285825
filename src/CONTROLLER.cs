using UnityEngine;
using System;
using System.Globalization;

public class CONTROLLER {

	public static string STORE = Environment.GetEnvironmentVariable("GAME_STORE") ?? "android", TargetPlatform = "android", CURRENT_VERSION = "VERSION 5.6.1";
	public static bool isFreeVersion = true, isChallengeOn = true, WCCBuilt, ReplayShowing, unsyncForcequit;

	public static string PHPChallengeURL = Url("challenge.php"), PHPBaseURL = Url("unity.php"), UploadImagePHP = Url("uploadimage.php"),
		SharePointsUrl = Url("sharepoints.xml"), updateAppXMLLink = Url("appversionxml/androidfree.xml"), fullAdBannerURL = Url("img/fullad.png"),
		defaultBannerAdLink = Url("banner.html"), fullAdAppURL = string.Empty, updateAppLink = string.Empty;

	public static Vector3 SHOWPOS = Vector3.zero, HIDEPOS = new Vector3(10000, 10000, 0);

	public static int overs10Unlocked, overs15Unlocked, overs20Unlocked, overs25Unlocked, overs30Unlocked,
		wccTournamentUnlocked, wplTournamentUnlocked, fclTournamentUnlocked;
	public static string overs10TimeValidityStatus = Locked, overs15TimeValidityStatus = Locked, overs20TimeValidityStatus = Locked,
		overs25TimeValidityStatus = Locked, overs30TimeValidityStatus = Locked, wccTournamentTimeValidityStatus = Locked,
		wplTournamentTimeValidityStatus = Locked, fclTournamentTimeValidityStatus = Locked;
	public static int[] pointsToUnlockProduct = new int[8], unlockingProductValidity = new int[8],
		unlockedProductRemainingTime = new int[] { -1, -1, -1, -1, -1, -1, -1, -1 };

	public static int[] Overs = new int[] { 5, 10, 15, 20, 25, 30 }, barChartDisplayOver = new int[3],
		FielderArray = new int[] { 0, 1, 2, 3, 4, 5, 6, 7, 8, 9, 10 }, WPLTeamList = new int[10], SortedPointsTable = new int[10];
	public static string[] WPLPointsTable = new string[10], WPLLeagueMatches, FbFriendsID, FbFriendsName;
	public static string[,] ChallengeStatThisWeek = new string[2, 6], ChallengeStatThisMonth = new string[2, 6], ChallengeStatAllTime = new string[2, 6];

	public static int PlayingWPLTeams = 10, TotalWPLTeams = 12, TotalBattingPowerUps = 4, totalWickets = 10,
		StrikerIndex, NonStrikerIndex = 1, CurrentBowlerIndex = 10, wickerKeeperIndex = 4, currentInnings, tossWonBy, firstTimeInTheGame, powerUp9;
	public static string StrikerHand = "right";

	public static SoundController sndController = new SoundController();
	public static long PointsAwardTimeDiff = SinceStamp("pointsinaday"), UpdateWizardTimeDiff = SinceStamp("newupdate");

	public static TeamInfo[] TeamList;
	public static ChallengeLoginInfo ChallengeLoginData = new ChallengeLoginInfo();
	public static ChallengeData[] ChallengeYourTurnList = new ChallengeData[0], ChallengeTheirTurnList = new ChallengeData[0],
		RecentlyPlayedList = new ChallengeData[0];
	public static FriendData[] PlayFriendList = new FriendData[0];
	public static HelpInfo[] HelpText;
	public static StatusDetailsUpdate[] statusupdate;
	public static Texture2D DefaultFbpic, MyProfileImage, behindStumpAdsTexture2D, boundaryAdsTexture2D, outfieldAdsTexture2D;
	public static float timeToRefresh = 30f, xOffSet;

	public static int BGMusicVal = 1, CommentaryVal = 1, BallSimulationToggle = 1, tutorialToggle = 1, wagonWheelToggle = 1,
		infographicToggle = 1, difficultyIndex = 1, meFirstBatting = 1, opponentTeamIndex = 1, maxShareLimit = 5000, adRefreshTime = 30,
		actualPoint, behindStumpBannerId, blinkCount, boundaryBannerId, BattingTeamIndex, BowlingTeamIndex, buddyList, canShowGreedyFloatAd,
		challengeModeIndex, ChallengeRecursionStart, ChallengeStatRewards, ChallengeStatsLoss, ChallengeStatsTie, ChallengeStatsWins,
		ChOpponentIsMyBuddy, ConfidenceVal, decryptKeyValue, earnedPoints, EditPlayerIndex, EditTeamIndex, faceBookBallsFaced,
		faceBookDifficulty, faceBookGameMode, faceBookGameType, faceBookOvers, faceBookTargetToChase, FacebookVal, fbChallengeStatus,
		fbLike, fbLoggedIn, fbMyTeamLogo, fbMyTeamUniform, fbOppTeamLogo, fbOppTeamUniform, fullScreenAdDisplayOver, gangCount,
		GroupMatchID, isEmailVerified, isEmailVerifyPopupShown, isPointSyncing, lastChatMessageID, myTeamIndex, myTeamPosition,
		onDiscount, oppTeamPosition, outfieldBannerId, oversSelectedIndex, PlayModeSelected, PlayOffMatchID, powerUp1, powerUp2,
		powerUp3, powerUp4, powerUp5, powerUp6, powerUp7, powerUp8, PowerUpPoints, PrefabCallingType, previousWinCount,
		QualifierMatchID, RequiredRun, savedBuddyList, savedGangCount, savedTheirCount, SelectedPowerup, sharePoints,
		showInterstitialAtStart, spentPoints, TargetToChase, totalCampaignCompleted, totalFCLTournamentsLoss, totalFCLTournamentsWon,
		totalLostTheirTurnChallenge, totalLostYourTurnChallenge, totalMissionCompleted, totalMissionLevel, totalWCCTournamentsLoss,
		totalWCCTournamentsWon, totalWonTheirTurnChallenge, totalWonYourTurnChallenge, totalWPLTournamentsLoss, totalWPLTournamentsWon,
		TournamentSixes, TournamentStage, TournamentWonCount, unSyncedPoints, updatedVersion, WPLBattingTeamIndex,
		WPLBowlingTeamIndex, WPLMyTeamIndex, WPLPlayingTeamA, WPLPlayingTeamB, WPLTeamIndexA, WPLTeamIndexB, _challengeIndex;

	public static bool canShowReplay = true, canShowProfiler = true, alertFromCampaign, canSendPushNotification, canShowManualInst,
		canShowPartnerShip, canSyncPoints, ChallengeRecursion, fbLogout, fbTesting, gameCompleted, GameStartsFromSave, GoodMatch,
		groundBannerController, HOFCompleted, HOSCompleted, isCampaignupdate, isCampupdated, isConfidenceLevel, isFreeHitBall,
		isFullScreen, isgreedyEnbaled, isLineFreeHitBallCompleted, isMoveLogin, isPayTMInstalled, isSenddetails, isSync, isTimedOut,
		isTimedOutDuringLogin, loadDefaultBanner, LowEndMobile, matchLoss, matchWon, onUnlockingProFeatures, postToFB,
		powerUpIntroIsPlaying, preloaderSceneLoader, proFeatureRequestByUser, SceneIsLoading, TeamEdited, TournamentStart, unsyncPowerup;

	public static string gameMode = "WCC", difficultyMode = "medium", graphicsLevel = "high", controlPageKeyOrTouch = "touch",
		CurrentMenu = "Logo", PHPData = string.Empty, timetillnextoffer = string.Empty, storedLeagueResult = string.Empty,
		PlayOffMode = string.Empty, FinalList = string.Empty, SemiFinalList = string.Empty, QuaterFinalList = string.Empty,
		previousChallengeMyUid = string.Empty, achievements = string.Empty, deviceRegistrationID = string.Empty,
		facebookGameStatus = string.Empty, fullAdBannerCName = string.Empty, fullAdBannerGATrackingID = string.Empty,
		fullAdID = string.Empty, accessToken, canShowReview, ChallengeCurrentMatchid, ChallengeMyPic, ChallengeMyUid,
		challengeOppUserid, challengeStatus, DeviceID = string.Empty, discountDisplayTextFromServer, facebookMatchID, facebookUserID, fbChallengeFunc,
		FbFriendIDStr, fbPointTable, fbSettings, fbTournamentPlay, fbTournamentSixes, fbTournamentStage, loginAttemptFrom = string.Empty, loginFrom = string.Empty,
		PopupText, RandomOppFbpic, RandomOppUserid, RandomOppUsername, RewardedType, tempAchievement, tempNewFame, tempNewShame,
		UnlockingProFeaturesVistedFrom, unlockProFeatureCurrentlySelectedMode, updateDescription, username;

	const string Locked = "Not yet unlocked";

	public static string Url(string path)
	{
		string b = Environment.GetEnvironmentVariable("GAME_SERVER_URL");
		if(string.IsNullOrEmpty(b))
			b = "http://127.0.0.1:8089/";
		return (b.EndsWith("/") ? b : b + "/") + path;
	}

	static long SinceStamp(string key)
	{
		long now = DateTime.Now.Ticks / 10000000L;
		long saved;
		return PlayerPrefs.HasKey(key) && long.TryParse(PlayerPrefs.GetString(key), out saved) ? now - saved : now;
	}

	public static string FirstLetterCaps(string s)
	{
		if(string.IsNullOrEmpty(s))
			return s;
		char[] c = s.ToLower().ToCharArray();
		for(int i = 0; i < c.Length; i++)
		{
			if(i == 0 || c[i - 1] == ' ')
				c[i] = char.ToUpper(c[i]);
		}
		return new string(c);
	}

	public static string NumberSystem(int v)
	{
		return v.ToString("#,0", CultureInfo.InvariantCulture);
	}

	public static string ReplaceStr(string s, string a, string b)
	{
		if(string.IsNullOrEmpty(s) || string.IsNullOrEmpty(a))
			return s;
		return s.Replace(a, b);
	}

	public static void XMLLog(string msg)
	{
		Debug.Log(msg);
	}

	public static void QuitApp()
	{
		Application.Quit();
	}
}
