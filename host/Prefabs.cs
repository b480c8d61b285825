// The Resources prefabs the scripts load and the row prefabs their fields hold, as builder specs.
using System.Collections.Generic;
using System.Linq;

public static partial class GameHost
{
	static class Prefabs
	{
		const string Ground = @"HideableObjects/DigitalBoard/DigitalScreen: Renderer
{0}/BottomAdBanner: Renderer
{0}/TopAdBanner: Renderer
{0}/FrontStumpSlot1Banner: Renderer
{0}/FrontStumpSlot2Banner: Renderer
{0}/BackStumpSlot1Banner: Renderer
{0}/BackStumpSlot2Banner: Renderer
{0}/RightOutfieldBanner: Renderer
{0}/LeftOutfieldBanner: Renderer";

		static string Grounds(string name, bool board) =>
			name + "\n" + string.Format(Ground, name).Replace("HideableObjects/DigitalBoard/", name + "/HideableObjects/" + (board ? "DigitalBoard/" : ""));

		// A list row: texts read by index (GetComponentsInChildren<SpriteText>), a picture toggle, the row's button.
		static string Row(string name, string texts, bool pic)
		{
			string s = name + ": UIListItemContainer\n";
			foreach (var t in texts.Split(' ')) s += name + "/" + t + ": SpriteText\n";
			return s + (pic ? name + "/Picture: UIStateToggleBtn Renderer\n" : "") + name + "/Button: UIListButton";
		}

		// The reward pop-up's power-up icons (PowerUpPage.EnablePopupIcon shows "<power>_Icon"), hidden at first.
		static readonly string PowerIcons = string.Concat("AstroBat Zombielders JokersCall VeteransCall FireBall GooglyBall PsychOut Ballophobia Super11"
			.Split(' ').Select(n => "\n!22_PopupHolder/BG/PowerIcon/" + n + "_Icon"));

		public static readonly Dictionary<string, string> All = new Dictionary<string, string>
		{
			["Prefabs/ErrorPopup"] = "ErrorPopup: ErrorMsg",
			["Prefabs/22_PopupHolder"] = "22_PopupHolder: PopupPage" + PowerIcons,
			["Prefabs/22_PopupHolder1"] = "22_PopupHolder1: PopupPage",
			["Prefabs/23_LoadingPage"] = "23_LoadingPage: LoadingPage",
			["Prefabs/26_WaitTime"] = "26_WaitTime: WaitTime",
			["Prefabs/19_Preload"] = "19_Preload: PreloaderScreen",
			["Prefabs/LoadScene"] = "LoadScene: LoadScene",
			["Prefabs/GameQuitConfirm"] = "GameQuitConfirm: QuitConfirm",
			["Prefabs/11_Settings"] = "11_Settings: SettingsPage; tabs=3 holderGO=3 soundBtns=2+ soundBtns.states=ON|OFF gameBtns=1+BoxCollider gameBtns.states=ON|OFF gameModeBtns=3 graphicsLevelBtns=3+ graphicsLevelBtns.radioGroup=1 otherBtns=5+ otherBtns.states=ON|OFF",
			["Prefabs/12_Help"] = "12_Help: HelpPage",
			["Prefabs/13_Controls"] = "13_Controls: ControlPage",
			["Prefabs/13_MobileControls"] = "13_MobileControls: ControlPage",
			["Prefabs/13_MouseControls"] = "13_MouseControls: ControlPage",
			["Prefabs/16_Profile"] = "16_Profile: ProfilePage; MenuBtns=1",
			["Prefabs/19_ShowPowerUpPage"] = "19_ShowPowerUpPage: ShowPowerUpPage; BattingPowerUpIcons=4 BowlingPowerUpIcons=5 PuchasedBattingPowerUp=4 PuchasedBowlingPowerUp=5",
			["Prefabs/20_PowerUpPage"] = "20_PowerUpPage: PowerUpPage; BattingPowerUpIcons=4 BowlingPowerUpIcons=5",
			["Prefabs/21_PurchasePage"] = "21_PurchasePage: PurchasePage; PriceText=5 PointsText=5 DollarText=5 BuyButton=5 BuyToggleButton=5",
			["Prefabs/InventoryPage"] = "InventoryPage: InventoryPage; BattingPowerUpIcons=4+ BattingPowerUpIcons.states=UnSelect|Select BowlingPowerUpIcons=5+ BowlingPowerUpIcons.states=UnSelect|Select PuchasedBattingPowerUp=4 PuchasedBowlingPowerUp=5",
			["Prefabs/PowerupPopup"] = "PowerupPopup: PowerupPopup",
			["Prefabs/PowerupPopup2"] = "PowerupPopup2: PowerupPopup2",
			["Prefabs/ChoosePowerupPage2"] = "ChoosePowerupPage2: ChoosePowerup; PowerBtns=9 CountTxt=9",
			["Prefabs/PromptForPhoto"] = "PromptForPhoto: PromptForPhoto",
			["Prefabs/UpdatePopup"] = "UpdatePopup: UpdatePopup",
			["Prefabs/28_EmailVerify"] = "28_EmailVerify: EmailVerify",
			["Prefabs/ConfirmationPopup"] = "ConfirmationPopup: ConfirmationPopup",
			["Prefabs/ChallengePopup"] = "ChallengePopup",
			["Prefabs/FBProfile"] = "FBProfile\nFBProfile/ProfileImage: Renderer\nFBProfile/ProfileName: SpriteText",
			["Challenge/ChallengeSent"] = "ChallengeSent: ChallengeSent",
			["Achievement/Fame"] = "Fame: FamePage PPBox; Tropies=76 countTxt=76 Achieved=59 Btns=76 Trophies=76 TrophiesBox=76 stripBgBtn=76",
			["Achievement/Shame"] = "Shame: ShamePage PPBox; Tropies=25 countTxt=25 Achieved=16 Btns=25 Trophies=25 TrophiesBox=25 stripBgBtn=25",
			["GOC/Campaign_Tab"] = "Campaign_Tab: Campaign; CampaignListPrefab=pf:Rows/Campaign",
			["GOC/GangPopup"] = "GangPopup: GangPopup",
			["GOC/GangMember_Tab"] = "GangMember_Tab: GangMembers; GangListPrefab=pf:Rows/Gang Loader=@GangMember_Tab/Loader LoaderText=@GangMember_Tab/Loader/LoaderText\nGangMember_Tab/Loader/LoaderText: SpriteText",
			["GOC/Recap_Tab"] = "Recap_Tab: Recap",
			["GOC/GangInvite"] = "GangInvite: GangRequestCheck; FriendRequestPrefab=pf:Rows/GangRequest popupGO=@GangInvite/popupGO displayTxt=@GangInvite/popupGO/displayTxt yesBtn=@GangInvite/popupGO/yesBtn noBtn=@GangInvite/popupGO/noBtn Loader=@GangInvite/Loader LoaderText=@GangInvite/Loader/LoaderText\nGangInvite/Loader/LoaderText: SpriteText\nGangInvite/popupGO; pos=1300,1100,-10\nGangInvite/popupGO/displayTxt: SpriteText\nGangInvite/popupGO/yesBtn: UIButton\nGangInvite/popupGO/noBtn: UIButton",
			["Ground/WCC_Ground"] = Grounds("WCC_Ground", true),
			["Ground/WPL_Ground"] = Grounds("WPL_Ground", false),
			["Ground/FCL_Ground"] = Grounds("FCL_Ground", true),
			["PowerUps/glow"] = "glow: SmoothLookAt",
			["PowerUps/white stick"] = "white stick",
			["PowerUps/PowerWave-II"] = "PowerWave-II\nPowerWave-II/plane",
			["ShoutBoardSharePoints/ChatMessage"] = Row("ChatMessage", "Name Message Time Buddy", true),
			["ShoutBoardSharePoints/ChatMessage2"] = Row("ChatMessage2", "Name Message Time Buddy", true),
			["ShoutBoardSharePoints/SharePointsPrefab"] = Row("SharePointsPrefab", "Name Points", false),
			["ShoutBoardSharePoints/LogList"] = Row("LogList", "Name Got Sent", false),
			["ShoutBoardSharePoints/Buddies"] = Row("Buddies", "Name", true),
			// rows held by script fields (not Resources paths of the game)
			["Rows/Goodie"] = "Goodie: UIListItemContainer GoodieList",
			["Rows/Team"] = "Team: UIListItemContainer\nTeam/00_TeamName: SpriteText\nTeam/01_TeamBG: UIRadioBtn",
			["Rows/Gang"] = "Gang: UIListItemContainer GangList; Missionstatus=7",
			["Rows/Campaign"] = "Campaign: UIListItemContainer CampaignList",
			["Rows/GangRequest"] = "GangRequest: UIListItemContainer GangRequest",
			["Rows/ChallengeBox"] = "ChallengeBox: UIListItemContainer ChallengeBoxScript; WonChallengeScreen=pf:Rows/WonChallengeScreen LostChallengeScreen=pf:Rows/LostChallengeScreen TiedChallengeScreen=pf:Rows/TiedChallengeScreen",
			["Rows/FriendBox"] = "FriendBox: UIListButton",
			["Rows/DropItem"] = "DropItem: UIListButton",
			// the match-end screens the Ground's GameModel holds (and the challenge rows, for dismissed challenges)
			["Rows/SendChallenge"] = "SendChallenge: SendChallengeScript",
			["Rows/WonChallengeScreen"] = "WonChallengeScreen: WonChallengeScript",
			["Rows/TiedChallengeScreen"] = "TiedChallengeScreen: WonChallengeScript",
			["Rows/LostChallengeScreen"] = "LostChallengeScreen: WonChallengeScript",
		};
	}
}
