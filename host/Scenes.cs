// The three scenes as builder specs (see GameHost.Build for the line format). Names are the ones the scripts find.
public static partial class GameHost
{
	static class Scenes
	{
		// In every scene (found by name in each, not kept across loads); LoadGroundBanners keeps its first copy itself.
		// LoadPlayerPrefs hides the welcome (GDPR) and permission screens on Awake and shows one in the Preloader; the
		// permission screen's button hands on to LoadPlayerPrefs.gotoMainMenu (an EZ GUI button's method to invoke).
		public const string Services = @"
LoadPlayerPrefs: LoadPlayerPrefs; xmlAsset=res:Teams/WCC WPLTeams=res:Teams/WPL appVersionXML=res:AppVersion
LoadPlayerPrefs/welcomScreen/closeButton: UIButton
LoadPlayerPrefs/welcomScreen/privacy_policy: UIButton
LoadPlayerPrefs/marshMallowPermission/continue: UIButton; scriptWithMethodToInvoke=@LoadPlayerPrefs methodToInvoke=gotoMainMenu
LoadPlayerPrefs; welcomScreen=@LoadPlayerPrefs/welcomScreen marshMallowPermission=@LoadPlayerPrefs/marshMallowPermission closeButton=@LoadPlayerPrefs/welcomScreen/closeButton privacy_policy=@LoadPlayerPrefs/welcomScreen/privacy_policy
PHPChallengeIntegrator: PHPChallengeIntegrator
PHPGangIntegrator: PHPGangIntegrator
AdIntegrate: AdIntegrate
ButtonSource: ButtonSource
LoadGroundBanners: LoadGroundBanners
Missions: Missions
";

		// First scene: the logo page and the services kept across scenes.
		public const string Preloader = @"
PreloadPage: PreloadPage
GoogleAnalytics: GoogleAnalyticsBinder GoogleAnalytics
FacebookIntegrator: FacebookIntegrator
PHPIntegrator: PHPIntegrator
GOCGameModel: GOCGameModel
FireBase: FireBaseAnalyticsBinder FireBaseBindScript
GreedyGames: GreedyGames
";

		public const string MainMenu = @"
GUIContainer: GUIModel; gocPopup=@GUIContainer/gocPopup gocPopupclose=@GUIContainer/gocPopup/close
GUIContainer/gocPopup/close: UIButton
GUIContainer/gocPopup; pos=0,4000,0.5
GUIContainer/13_DropDown: DropDown; ListItem=pf:Rows/DropItem
GUIContainer/00_GameModeNew: LandingPage; MenuBtns=3 featureButtons=5 featureIconButtons=5 utilButtons=3 challengeBtns=3 shinstance=@GUIContainer/00_GameModeNew/ShoutBoard ChallengeHomeScript=@GUIContainer/23_ChallengeHome helpInstance=@GUIContainer/00_GameModeNew/Help goodiesHolder=@GUIContainer/00_GameModeNew/Goodies Exit_Popup=@GUIContainer/00_GameModeNew/Exit_Popup Exit_ConfirmationBtn=@GUIContainer/00_GameModeNew/Exit_Popup/Exit_ConfirmationBtn Exit_DeclinationBtn=@GUIContainer/00_GameModeNew/Exit_Popup/Exit_DeclinationBtn
GUIContainer/00_GameModeNew/Exit_Popup/Exit_ConfirmationBtn: UIButton
GUIContainer/00_GameModeNew/Exit_Popup/Exit_DeclinationBtn: UIButton
!GUIContainer/00_GameModeNew/Exit_Popup
GUIContainer/00_GameModeNew/UIList/LandingPageButtons: UIListItemContainer
GUIContainer/00_GameModeNew/UIList/ContestUI: UIListItemContainer
GUIContainer/00_GameModeNew/UIList/01_ChallengeFriend: UIListItemContainer
GUIContainer/00_GameModeNew/UIList/02_Gangofcricket: UIListItemContainer GOCPage; _gocButtons=4 _gocIconButtons=4
GUIContainer/00_GameModeNew/UIList/03_Missions: UIListItemContainer MissionsPage; _confirmPopUpObject=@GUIContainer/00_GameModeNew/UIList/03_Missions/Confirm _insufficientPopUpGO=@GUIContainer/00_GameModeNew/UIList/03_Missions/Insufficient
GUIContainer/00_GameModeNew/UIList/03_Missions/Confirm; pos=hide
GUIContainer/00_GameModeNew/UIList/03_Missions/Insufficient; pos=hide
GUIContainer/00_GameModeNew/UIList/04_FameNew: UIListItemContainer NewFameEventTrigger; Btns=3 TileBtns=3 count=3
GUIContainer/00_GameModeNew/UIList/05_ShameNew: UIListItemContainer NewShameEventTrigger; Btns=3 tileBtns=3 count=3
GUIContainer/00_GameModeNew/UIList/06_StatisticsHolder: UIListItemContainer
GUIContainer/00_GameModeNew/UIList/07_FeedBack: UIListItemContainer
GUIContainer/00_GameModeNew/Goodies: Goodies; LandingPageScript=@GUIContainer/00_GameModeNew GoodiesInfoBox=pf:Rows/Goodie LoaderGO=@GUIContainer/00_GameModeNew/Goodies/LoaderGO loadingText=@GUIContainer/00_GameModeNew/Goodies/LoaderGO/loadingText InternetConnectGO=@GUIContainer/00_GameModeNew/Goodies/InternetConnectGO internetText=@GUIContainer/00_GameModeNew/Goodies/InternetConnectGO/internetText
GUIContainer/00_GameModeNew/Goodies/LoaderGO/loadingText: SpriteText
GUIContainer/00_GameModeNew/Goodies/InternetConnectGO/internetText: SpriteText
# the sponsor banner, a button wired to its method in the inspector
GUIContainer/00_GameModeNew/Goodies/AdBannerGO: UIButton Renderer; scriptWithMethodToInvoke=@GUIContainer/00_GameModeNew/Goodies methodToInvoke=OpenAdBannerLink
GUIContainer/00_GameModeNew/Goodies; AdBannerGO=@GUIContainer/00_GameModeNew/Goodies/AdBannerGO
GUIContainer/00_GameModeNew/Help: HelpPageScript; mainPanel=@GUIContainer/00_GameModeNew/Help fullHelp=@GUIContainer/00_GameModeNew/Help/fullHelp gocHelp=@GUIContainer/00_GameModeNew/Help/gocHelp pos=hide
GUIContainer/00_GameModeNew/Help/fullHelp: SpriteText; text=GAME_HELP
GUIContainer/00_GameModeNew/Help/gocHelp: SpriteText; text=GANG_OF_CRICKET_HELP
GUIContainer/00_GameModeNew/ShoutBoard: ShoutBoardSharePointsController; mainPanel=@GUIContainer/00_GameModeNew/ShoutBoard _instance=@GUIContainer/00_GameModeNew/ShoutBoard/SharePoints PHPChallengeIntegratorScript=@PHPChallengeIntegrator landingPage=@GUIContainer/00_GameModeNew
GUIContainer/00_GameModeNew/ShoutBoard/sendButton: UIButton BoxCollider
GUIContainer/00_GameModeNew/ShoutBoard/topBar/shoutBoard: UIRadioBtn
GUIContainer/00_GameModeNew/ShoutBoard/topBar/sharePoints: UIRadioBtn
GUIContainer/00_GameModeNew/ShoutBoard/shareTabs/buddies: UIRadioBtn
GUIContainer/00_GameModeNew/ShoutBoard/shareTabs/pointsForYou: UIRadioBtn
GUIContainer/00_GameModeNew/ShoutBoard/shareTabs/pointsWanted: UIRadioBtn
GUIContainer/00_GameModeNew/ShoutBoard/shareTabs/pointsLog: UIRadioBtn
GUIContainer/00_GameModeNew/ShoutBoard; sendButton=@GUIContainer/00_GameModeNew/ShoutBoard/sendButton topBar=@GUIContainer/00_GameModeNew/ShoutBoard/topBar shoutBoard=@GUIContainer/00_GameModeNew/ShoutBoard/topBar/shoutBoard sharePoints=@GUIContainer/00_GameModeNew/ShoutBoard/topBar/sharePoints shareTabs=@GUIContainer/00_GameModeNew/ShoutBoard/shareTabs buddies=@GUIContainer/00_GameModeNew/ShoutBoard/shareTabs/buddies pointsForYou=@GUIContainer/00_GameModeNew/ShoutBoard/shareTabs/pointsForYou pointsWanted=@GUIContainer/00_GameModeNew/ShoutBoard/shareTabs/pointsWanted pointsLog=@GUIContainer/00_GameModeNew/ShoutBoard/shareTabs/pointsLog
GUIContainer/00_GameModeNew/ShoutBoard/SharePoints: SharePoints; instance=@GUIContainer/00_GameModeNew/ShoutBoard _instance=@GUIContainer/00_GameModeNew/ShoutBoard/SharePoints buddies=@GUIContainer/00_GameModeNew/ShoutBoard/shareTabs/buddies pointsForYou=@GUIContainer/00_GameModeNew/ShoutBoard/shareTabs/pointsForYou pointsWanted=@GUIContainer/00_GameModeNew/ShoutBoard/shareTabs/pointsWanted pointsLogtb=@GUIContainer/00_GameModeNew/ShoutBoard/shareTabs/pointsLog
GUIContainer/01_MainMenu: MainMenu; MenuBtns=15 PromoIcons=2
GUIContainer/01_MainMenu/RewardIcon: RewardIcon
GUIContainer/02_QuickPlay: QuickPlay; MenuBtns=2
GUIContainer/02_QuickPlay/proOversHolder/proOverTxt: SpriteText; text=05
GUIContainer/02_QuickPlay/proOversHolder/proOverLeftArrow: UIButton
GUIContainer/02_QuickPlay/proOversHolder/proOverRightArrow: UIButton
GUIContainer/02_QuickPlay/proOversHolder/proOverBG: UIStateToggleBtn
GUIContainer/02_QuickPlay/paidOversHolder/OverTxt: SpriteText
GUIContainer/02_QuickPlay/paidOversHolder/OverLeftArrow: UIButton
GUIContainer/02_QuickPlay/paidOversHolder/OverRightArrow: UIButton
GUIContainer/02_QuickPlay/paidOversHolder/OverBG: UIStateToggleBtn
GUIContainer/02_QuickPlay; proOversHolder=@GUIContainer/02_QuickPlay/proOversHolder paidOversHolder=@GUIContainer/02_QuickPlay/paidOversHolder proOverTxt=@GUIContainer/02_QuickPlay/proOversHolder/proOverTxt proOverLeftArrow=@GUIContainer/02_QuickPlay/proOversHolder/proOverLeftArrow proOverRightArrow=@GUIContainer/02_QuickPlay/proOversHolder/proOverRightArrow proOverBG=@GUIContainer/02_QuickPlay/proOversHolder/proOverBG OverTxt=@GUIContainer/02_QuickPlay/paidOversHolder/OverTxt OverLeftArrow=@GUIContainer/02_QuickPlay/paidOversHolder/OverLeftArrow OverRightArrow=@GUIContainer/02_QuickPlay/paidOversHolder/OverRightArrow OverBG=@GUIContainer/02_QuickPlay/paidOversHolder/OverBG
GUIContainer/03_Toss: TossPage; MenuBtns=3
GUIContainer/04_Squad: SquadPage; MenuBtns=2 MyTeam=11 OppTeam=11 MyTeamBtns=11 OppTeamBtns=11 MyTeamProp=11 OppTeamProp=11
GUIContainer/05_EditPlayer: EditPlayer; CaptainBtn=@GUIContainer/05_EditPlayer/CaptainBtn KeeperBtn=@GUIContainer/05_EditPlayer/KeeperBtn BowlingBtn=@GUIContainer/05_EditPlayer/BowlingBtn
GUIContainer/05_EditPlayer/CaptainBtn: UIStateToggleBtn; states=No|Yes
GUIContainer/05_EditPlayer/KeeperBtn: UIStateToggleBtn; states=No|Yes
GUIContainer/05_EditPlayer/BowlingBtn: UIStateToggleBtn; states=None|Fast|Medium|Spin
GUIContainer/06_EditTeam: EditTeam
GUIContainer/07_TournamentMenu: TournamentMenu; gameLogo=3 MenuBtns=3
GUIContainer/08_TournamentPlay: TournamentPlay; MenuBtns=2
GUIContainer/08_TournamentPlay/paidOversHolder/OverTxt: SpriteText
GUIContainer/08_TournamentPlay/paidOversHolder/OverLeftArrow: UIButton
GUIContainer/08_TournamentPlay/paidOversHolder/OverRightArrow: UIButton
GUIContainer/08_TournamentPlay/paidOversHolder/oversBG: UIStateToggleBtn
GUIContainer/08_TournamentPlay/proOversHolder/proOverTxt: SpriteText; text=05
GUIContainer/08_TournamentPlay/proOversHolder/proOverLeftArrow: UIButton
GUIContainer/08_TournamentPlay/proOversHolder/proOverRightArrow: UIButton
GUIContainer/08_TournamentPlay/proOversHolder/proOverBG: UIStateToggleBtn
GUIContainer/08_TournamentPlay; paidOversHolder=@GUIContainer/08_TournamentPlay/paidOversHolder OverTxt=@GUIContainer/08_TournamentPlay/paidOversHolder/OverTxt OverLeftArrow=@GUIContainer/08_TournamentPlay/paidOversHolder/OverLeftArrow OverRightArrow=@GUIContainer/08_TournamentPlay/paidOversHolder/OverRightArrow oversBG=@GUIContainer/08_TournamentPlay/paidOversHolder/oversBG proOversHolder=@GUIContainer/08_TournamentPlay/proOversHolder proOverTxt=@GUIContainer/08_TournamentPlay/proOversHolder/proOverTxt proOverLeftArrow=@GUIContainer/08_TournamentPlay/proOversHolder/proOverLeftArrow proOverRightArrow=@GUIContainer/08_TournamentPlay/proOversHolder/proOverRightArrow proOverBG=@GUIContainer/08_TournamentPlay/proOversHolder/proOverBG
GUIContainer/09_League: LeaguePage; OppTeam=5 OppTeamName=5 OppTeamFlag=5 ResultTxt=5 MenuBtns=2
GUIContainer/10_QuarterFinal: QuaterFinal; TeamName=8 TeamFlag=8 MenuBtns=2
GUIContainer/11_SemiFinal: SemiFinal; TeamName=4 TeamFlag=4 MenuBtns=2
GUIContainer/12_Final: Final; TeamName=2 TeamFlag=2 MenuBtns=2
GUIContainer/14_ChooseTeams: ChooseTeams; Btns=6 Team=pf:Rows/Team
GUIContainer/15_WPLTournamentMenu: WPLTournamentMenu; MenuBtns=2
GUIContainer/15_WPLTournamentMenu/paidOversHolder/OverTxt: SpriteText
GUIContainer/15_WPLTournamentMenu/paidOversHolder/OverLeftArrow: UIButton
GUIContainer/15_WPLTournamentMenu/paidOversHolder/OverRightArrow: UIButton
GUIContainer/15_WPLTournamentMenu/paidOversHolder/OverBG: UIStateToggleBtn
GUIContainer/15_WPLTournamentMenu/proOversHolder/proOverTxt: SpriteText; text=05
GUIContainer/15_WPLTournamentMenu/proOversHolder/proOverLeftArrow: UIButton
GUIContainer/15_WPLTournamentMenu/proOversHolder/proOverRightArrow: UIButton
GUIContainer/15_WPLTournamentMenu/proOversHolder/proOverBG: UIStateToggleBtn
GUIContainer/15_WPLTournamentMenu; paidOversHolder=@GUIContainer/15_WPLTournamentMenu/paidOversHolder OverTxt=@GUIContainer/15_WPLTournamentMenu/paidOversHolder/OverTxt OverLeftArrow=@GUIContainer/15_WPLTournamentMenu/paidOversHolder/OverLeftArrow OverRightArrow=@GUIContainer/15_WPLTournamentMenu/paidOversHolder/OverRightArrow OverBG=@GUIContainer/15_WPLTournamentMenu/paidOversHolder/OverBG proOversHolder=@GUIContainer/15_WPLTournamentMenu/proOversHolder proOverTxt=@GUIContainer/15_WPLTournamentMenu/proOversHolder/proOverTxt proOverLeftArrow=@GUIContainer/15_WPLTournamentMenu/proOversHolder/proOverLeftArrow proOverRightArrow=@GUIContainer/15_WPLTournamentMenu/proOversHolder/proOverRightArrow proOverBG=@GUIContainer/15_WPLTournamentMenu/proOversHolder/proOverBG
GUIContainer/16_WPLLeague: WPLLeaguePage; HighlightBtn=4 MenuBtns=3 LeagueMatches=45 Dots=4
GUIContainer/17_WPLLeagueRound: WPLLeagueRound; MenuBtns=1
GUIContainer/18_AutoGenerate: AutoGenerate
GUIContainer/19_PointsTable: PointsTable; MenuBtns=1 PointDetails=10
GUIContainer/20_WPLPlayOff: WPLPlayOff; MenuBtns=2 PlayOffMatches=3
GUIContainer/21_WPLFinal: WPLFinal; MenuBtns=2 TeamNames=2
GUIContainer/22_ChallengeLogin: ChallengeLogin
GUIContainer/23_ChallengeHome: ChallengeHome
GUIContainer/24_ChallengeScreen: ChallengeScreenScript; ChallengeBox=pf:Rows/ChallengeBox FriendBox=pf:Rows/FriendBox
GUIContainer/25_AccountSettings: AccountSettings
GUIContainer/26_NewChallengeScreen: NewChallengeScreen
GUIContainer/27_FBFriendSelection: FBFriendSelectionScreen
GUIContainer/28_Statistics: ChallengeStatistics; LeaderBoardBtns=3 NameText=6 PointsText=6
GUIContainer/SendChallenge: SendChallengeScript
GUIContainer/29_SelectGame: SelectGame; GameBtns=4
GUIContainer/30_Achievements: GUIAchievements
GUIContainer/31_FullAdBanner: FullAdBanner; pos=hide
GUIContainer/33_Achievement: AchievementsSynch AchievementsCalculation
GUIContainer/UnlockProFeatures: UnlockProFeatures; pos=-3500,225,1.25 UnlockProductBtn=8 TopupProductBtn=8 UnlockButtonText=8 productDescriptionText=8 productPointsText=8 productPurchaseStatusText=8 InsufficientPointsAlertButtons=2 ConfirmPurchaseAlertButtons=2
ContestManager: ContestManager
PushNotification: PushNotification
GUIContainer/EarnPoints: EarnPoints
";

		// Only what the menu-side scripts find in the match scene; the match itself (GameModel ...) is the missing code's.
		public const string Ground = @"
GUIContainer: GameModel; GreedyFloatUnitLoaderScript=@GUIContainer/GreedyFloatUnitLoader SendChallenge=pf:Rows/SendChallenge WonChallengeScreen=pf:Rows/WonChallengeScreen TiedChallengeScreen=pf:Rows/TiedChallengeScreen LostChallengeScreen=pf:Rows/LostChallengeScreen
GUIContainer/GreedyFloatUnitLoader: GreedyFloatUnitLoader
GUIContainer/01_BattingScoreCard: BattingScoreCard; PlayerName=11 PlayerScore=11
GUIContainer/02_BowlingScoreCard: BowlingScoreCard
GUIContainer/03_Scoreboard: Scoreboard; BallInfo=6
GUIContainer/04_PreviewScreen: PreviewScreen
GUIContainer/09_GamePause: PauseGameScreen
GUIContainer/18_PointsEarned: MatchEarnings
GUIContainer/18_AutoGenerate: AutoGenerate
GUIContainer/21_FreehitValidation: FreeHitValidation
GUIContainer/RewardedVideo: RewardedVideo
13_AchievementPopup: AchivementHolder
AchievementsCalculation: AchievementsCalculation
GroundController: GroundController
PlayerProfile: ProfileDisplayer
# the players' reference points the Facebook build's name tags follow (ProfileDisplayer)
Batsman/Armature/BatsmanRefPoint
Runner/Armature/BatsmanRefPoint
WicketKeeper
Fielders/Fielder1/Ref
Fielders/Fielder2/Ref
Fielders/Fielder3/Ref
Fielders/Fielder4/Ref
Fielders/Fielder5/Ref
Fielders/Fielder6/Ref
Fielders/Fielder7/Ref
Fielders/Fielder8/Ref
Fielders/Fielder9/Ref
Fielders/Fielder10/Ref
";
	}
}
