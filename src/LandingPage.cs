/*
 * Drives the game's landing menu: it finds its collaborator scripts in Awake, fills the statistics
 * and the scroll list in Start, and wires button presses to handlers through addEventListener.
 * ShowMe and HideMe move the page between CONTROLLER.SHOWPOS and CONTROLLER.HIDEPOS, swap which
 * camera renders, and start or stop the repeating coroutines that poll campaigns, refresh ads,
 * keep the banner hidden and update the notification badge. Overlay panels (shoutboard, share
 * points, help) call hideUI to clear the landing widgets away and showUI to bring them back. Login
 * state comes from CONTROLLER.ChallengeLoginData.InitialLogin; features that need a login send the
 * user to ChallengeLogin and record the origin in pageFrom, eventName and CONTROLLER.loginFrom.
 * Choosing a game mode rebuilds the ground prefab, and GroundAdRequest reads server flags that
 * decide which ground banners load and stores them in the "grad" preference.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LandingPage : MonoBehaviour
{
    /// <summary>
    /// Single live instance, assigned in Awake so other scripts can reach this page without a scene
    /// search.
    /// </summary>
    public static LandingPage instance;
    private LoadPlayerPrefs loadPlayerPrefsScript;    
    private FacebookIntegrator FacebookIntegratorScript;
	private PHPChallengeIntegrator PHPChallengeIntegratorScript;

	public ShoutBoardSharePointsController shinstance;
    public ChallengeLogin ChallengeLoginScript;
    private ChallengeScreenScript ChallengeScreenClass;
    PHPGangIntegrator PHPGangIntegratorScript;
    GOCGameModel GOCGameModelScript;   
    private AdIntegrate AdIntegrateScript;
    public NewFameEventTrigger fameEvent;
    public NewShameEventTrigger shameEvent;
    private UnlockProFeatures UnlockProFeaturesScript;
    private LoadGroundBanners LoadGroundBannerScript;
    public ChallengeHome ChallengeHomeScript;
    public HelpPageScript helpInstance;

    /// <summary>
    /// Not read or written anywhere in this class.
    /// </summary>
    public int scrollItemIndex;
    /// <summary>
    /// Set while the landing page itself is on screen and cleared whenever it or its widgets are
    /// hidden, so the back-key handler can tell whether the landing page is the one in front.
    /// </summary>
    public bool BackKeyEnable = false;
    public UIButton ExitBtn;
    public GameObject Exit_Popup;
    public UIButton Exit_ConfirmationBtn;
    public UIButton Exit_DeclinationBtn;
    /// <summary>
    /// Indexes are stored in each button's Data by addEventListener, and _btnSelected dispatches on
    /// them: 0 shoutboard, 1 share points, 2 purchase, 3 unlock pro, 4 like page.
    /// </summary>
    public UIButton[] featureButtons;
    /// <summary>
    /// Icon twins of featureButtons; they share the _btnSelected handler, so an icon at index i
    /// triggers the same action as featureButtons[i].
    /// </summary>
    public UIButton[] featureIconButtons;
    public UIButton LoginBtn;
    public UIStateToggleBtn notificationIcon;
    public UIStateToggleBtn downArrow;
    public UIStateToggleBtn blackStrip;
    public UIButton[] utilButtons;
    /// <summary>
    /// Game-mode buttons; index 0, 1 and 2 map to the WCC, WPL and FCL modes in ModeSelected.
    /// </summary>
    public UIButton[] MenuBtns;
    /// <summary>
    /// Challenge buttons; index 0 opens your-turn matches, 1 their-turn matches, 2 the
    /// create-challenge flow.
    /// </summary>
    public UIButton[] challengeBtns;
    public Camera renderCamera;
    public Camera mainCamera;
    public int totalAchievedAchievements = 0;
    public SpriteText PointsTxt;
    public SpriteText LoginTxt;
    
	public SpriteText UserNameText;
    public SpriteText YourTurnCountText;
    public SpriteText FBLikeText;
    public SpriteText _blinkText;
    public SpriteText MatchesTxt;
    public SpriteText WonTxt;
    public SpriteText LostTxt;

    public SpriteText RunsScoredTxt;
    public SpriteText BallsFacedTxt;
    public SpriteText SixesTxt;
    public SpriteText FoursTxt;

    public SpriteText RunsGivenTxt;
    public SpriteText BallsBowledTxt;
    public SpriteText WicketsTxt;
    public SpriteText ExtrasTxt;
    public SpriteText VersionTxt;
    public UIScrollList scrollList;
    public GameObject statsHolder;
    public GameObject pointsHolder;
    public GameObject goodiesHolder;
    private Goodies goodiesHolderScript;
    private GameObject Ground;
    private GameObject listHolder;
    private UIListItemContainer LandingPageListItemContainer;
    private UIListItemContainer ContestListItemContainer;
    private UIListItemContainer fameListItemContainer;
    private UIListItemContainer shameListItemContainer;
    private UIListItemContainer statsListItemContainer;
    private UIListItemContainer feedbackListItemContainer;
    private UIListItemContainer gocListItemContainer;
    private UIListItemContainer challengeFriendListItemContainer;
    private UIListItemContainer missionsListItemContainer;

    private GameObject digitalScreen;
    private String defaultDisplayContent;
    
    public GameObject newShareNotification;
    public GameObject newShoutNotification;
    public SpriteText shoutBoardUIText;

    /// <summary>
    /// Gate for the hideTheAd loop: true while the landing page is showing, false once hideUI or
    /// HideMe runs, and the loop ends at its next check.
    /// </summary>
    private bool canHideAd = true;

    public GameObject _topPanel;
    public GameObject _uiScroll;

    /// <summary>
    /// Scroll list's starting local position, saved in Awake so showUI can put the list back after
    /// hideUI has moved it to HIDEPOS.
    /// </summary>
    private Vector3 _uiScrollInitPos;

    /// <summary>
    /// Notification icon's on-screen x, saved in Start before setStatistics moves the icon to
    /// HIDEPOS.x; showNotification restores it from here.
    /// </summary>
    private float initX;
    /// <summary>
    /// Counts blink cycles of _blinkText within one showing; HideMe resets it to 0.
    /// </summary>
    private int tempBlinkCount = 0;
    /// <summary>
    /// Records which page opened a follow-up screen such as login or purchase; set to "landingpage"
    /// before leaving and cleared in ShowMe and on logout.
    /// </summary>
    public string pageFrom = string.Empty;
    /// <summary>
    /// Names the challenge action that was interrupted by the login screen ("yourturn",
    /// "theirturn", "createchallenge"); cleared in ShowMe.
    /// </summary>
    public string eventName = string.Empty;

    void Awake()
    {
        // Assigned first so any script reached during the rest of Awake can already use
        // LandingPage.instance.
        instance = this;
        FacebookIntegratorScript = GameObject.Find("FacebookIntegrator").GetComponent<FacebookIntegrator>();
        loadPlayerPrefsScript = GameObject.Find("LoadPlayerPrefs").GetComponent<LoadPlayerPrefs>();
        ChallengeLoginScript = GameObject.Find("GUIContainer/22_ChallengeLogin").GetComponent<ChallengeLogin>();
        ChallengeScreenClass = GameObject.Find("GUIContainer/24_ChallengeScreen").GetComponent<ChallengeScreenScript>();
        AdIntegrateScript = GameObject.Find("AdIntegrate").GetComponent<AdIntegrate>();
        fameEvent = GameObject.Find("04_FameNew").GetComponent<NewFameEventTrigger>();
        shameEvent = GameObject.Find("05_ShameNew").GetComponent<NewShameEventTrigger>();
        goodiesHolderScript = goodiesHolder.GetComponent<Goodies>();
        // The pro-feature unlocker is looked up only in the free version; elsewhere the field
        // stays null, and ShowUnlockingProFeaturesPopup and BackKeySelected test it for null.
        if (CONTROLLER.isFreeVersion)
            UnlockProFeaturesScript = GameObject.Find("UnlockProFeatures").GetComponent<UnlockProFeatures>();
        LoadGroundBannerScript = GameObject.Find("LoadGroundBanners").GetComponent<LoadGroundBanners>();
        PHPChallengeIntegratorScript = GameObject.Find("PHPChallengeIntegrator").GetComponent<PHPChallengeIntegrator>();
        PHPGangIntegratorScript = GameObject.Find("PHPGangIntegrator").GetComponent<PHPGangIntegrator>();
        GOCGameModelScript = GameObject.Find("GOCGameModel").GetComponent<GOCGameModel>();
        listHolder = GameObject.Find("00_GameModeNew/UIList");
        // Restores the ground-ad mode saved by GroundAdRequest: 1 enables greedy banners, a
        // negative value selects the default banner, and any other value turns both off. Without
        // the key the CONTROLLER flags keep their current values.
        if (PlayerPrefs.HasKey("grad"))
        {
            int tempGA = PlayerPrefs.GetInt("grad");
            if (tempGA == 1)
                CONTROLLER.isgreedyEnbaled = true;
            else if (tempGA < 0)
            {
                CONTROLLER.loadDefaultBanner = true;
                CONTROLLER.isgreedyEnbaled = false;
            }
            else
            {
                CONTROLLER.isgreedyEnbaled = false;
                CONTROLLER.loadDefaultBanner = false;
            }
        }
        // Page starts hidden, with the main camera enabled, until something calls ShowMe.
        HideMe();
        LoadGround();
        // A stored like flag of 1 clears the like prompt text.
        if (CONTROLLER.fbLike == 1)
        {
            FBLikeText.Text = string.Empty;
        }

        if (PlayerPrefs.HasKey("previousChallengeMyUid"))
            CONTROLLER.previousChallengeMyUid = PlayerPrefs.GetString("previousChallengeMyUid");
        
        // Must run before any hideUI call, since hideUI moves _uiScroll away and only this saved
        // value lets showUI restore it.
        _uiScrollInitPos = _uiScroll.transform.localPosition;
    }
    // Use this for initialization
    IEnumerator Start()
    {
        // Start runs as a coroutine; the order matters because setStatistics looks up the list
        // containers that insertAchievementsToScrollList later inserts, and initX must be read
        // before setStatistics moves the notification icon off screen.
        ShowGoodies();
        initX = notificationIcon.gameObject.transform.localPosition.x;
        blackStrip.gameObject.GetComponent<Renderer>().material.color = new Color(0, 0, 0, 0.6f);
        setStatistics();
        // A zero-second wait still suspends the coroutine until a later frame, so the list
        // insertion and sync calls happen after the first frame.
        yield return new WaitForSeconds(0.0f);
        insertAchievementsToScrollList();
        SharePointsInstance();
        SavePlayerPrefs.SetAchievementList();
        // Logged-in users sync shared-point achievements. If the local fame or shame totals are
        // above the temp counts, offline achievements are also uploaded for the current challenge
        // uid.
        if (CONTROLLER.ChallengeLoginData.InitialLogin)
        {
            StartCoroutine(PHPChallengeIntegratorScript.SharedPointsAchievments());
			if ((AchievementList.tempFameCount < AchievementList.fameCount || AchievementList.tempShameCount < AchievementList.shameCount))
            {
                StartCoroutine(PHPChallengeIntegratorScript.UpdateOfflineAchievementsUnity2PHP(CONTROLLER.ChallengeMyUid));
            }
        }
        // Runs outside the login check; sharePointsCheck does nothing when the user is not logged
        // in.
        sharePointsCheck();
    }

    private void closeCoinsPopup()
    {
    }

    void ShowGoodies()
    {
        // Only the free version outside the "ipad" store shows the goodies holder; the three menu
        // buttons are resized and stacked at fixed positions to make room, and the blink text is
        // moved below them.
        if (CONTROLLER.STORE != "ipad" && CONTROLLER.isFreeVersion)
        {
            MenuBtns[0].SetSize(274, 127);
            MenuBtns[1].SetSize(274, 118);
            MenuBtns[2].SetSize(273, 102);
            goodiesHolder.SetActive(true);
            _blinkText.transform.localPosition = new Vector3(0, -285, 0);
            MenuBtns[0].gameObject.transform.localPosition = new Vector3(-220, 170, 0);
            MenuBtns[1].gameObject.transform.localPosition = new Vector3(-220, 0, 0);
            MenuBtns[2].gameObject.transform.localPosition = new Vector3(-220, -150, 0);
        }
    }

    /// <summary>
    /// Resets the shoutboard/share controller to a hidden, cleared state and then starts the
    /// connectivity and login checks on both the controller and its inner _instance.
    /// </summary>
    void SharePointsInstance()
    {
        HideShoutboardSharePointsPanel();
        shinstance.isNotification = false;
        shinstance.Clear();
        StartCoroutine(shinstance.CheckInternetAndLoginStatus());
        StartCoroutine(shinstance._instance.CheckInternetAndLoginStatus());
    }
    /// <summary>
    /// Hides both notification badges, moves the main panel off screen and deactivates every popup
    /// and sub-panel of the shoutboard and share views, so none of them appears until a panel is
    /// opened on purpose.
    /// </summary>
    void HideShoutboardSharePointsPanel()
    {
        newShareNotification.GetComponent<Renderer>().enabled = false;
        newShoutNotification.GetComponent<Renderer>().enabled = false;
        shinstance.Clear();
        shinstance.mainPanel.transform.localPosition = new Vector3(1000, 1000, 0);
        shinstance._instance.LoadingScreen.SetActive(false);
        shinstance._instance.NoMessage.SetActive(false);
        shinstance._instance.buddyPopup.SetActive(false);
        shinstance.mainPanelBlocker.SetActive(false);
        shinstance.bottomBar.SetActive(false);
        shinstance.loginError.SetActive(false);
        shinstance.popup.SetActive(false);
        shinstance.popupConfirm.SetActive(false);
        shinstance.popupMessageBox.SetActive(false);
        shinstance._instance.sharePopup.SetActive(false);
        shinstance._instance.acceptoffer.gameObject.SetActive(false);
    }

    /// <summary>
    /// Logged in: syncs points if needed, hides the landing widgets and places the shoutboard panel
    /// on screen with the share panel hidden. Not logged in: records "shoutboard" as the login
    /// origin and opens the login screen.
    /// </summary>
    public void openShoutBoardPanel()
    {
        if (CONTROLLER.ChallengeLoginData.InitialLogin)
        {		
			//For Point's Sync 
			if(CONTROLLER.isPointSyncing == 0)
			{
				if(CONTROLLER.earnedPoints !=0 || CONTROLLER.spentPoints !=0)
				{
					PHPChallengeIntegratorScript.syncMyPoints();
				}
			}
			
			shinstance._instance.points.Text = "Points : " + CONTROLLER.NumberSystem( CONTROLLER.PowerUpPoints );
			
            hideUI();
            shoutBoardUIText.Text = "SHOUTBOARD";
            newShoutNotification.GetComponent<Renderer>().enabled = false;
            shinstance.shoutBoard.Value = true;
            shinstance.scrollList.ClearList(true);
            // Messages are requested only when the controller's _instance reports isCheck, the
            // status set by the checks started in SharePointsInstance.
            if (shinstance.shoutBoard.Value && shinstance._instance.isCheck && CONTROLLER.ChallengeLoginData.InitialLogin)
            {
                StartCoroutine(shinstance.PHPRequest("getmessages"));
            }
            // The shoutboard is shown by moving its panels to fixed on-screen positions and the
            // share panel to HIDEPOS; visibility here depends on position, not on active state.
            shinstance.mainPanel.transform.localPosition = new Vector3(0, -52, 0);
            shinstance.shoutPanel.transform.localPosition = new Vector3(0, -4, 0);
            shinstance.sharePanel.transform.localPosition = CONTROLLER.HIDEPOS;
            shinstance.shoutBoard.Value = true;
            shinstance.loginError.SetActive(!CONTROLLER.ChallengeLoginData.InitialLogin);
            shinstance.bottomBar.SetActive(CONTROLLER.ChallengeLoginData.InitialLogin);
            shinstance.messageBox.Text = "Enter your message here ...";
            shinstance.isOpen = true;
            shinstance.isNotification = false;
            newShoutNotification.GetComponent<Renderer>().enabled = false;
        }
        else
        {
            CONTROLLER.loginFrom = "shoutboard";
            CONTROLLER.loginAttemptFrom = "shoutboard";
            ShowLoginScreen();
        }
    }

    /// <summary>
    /// Share/request-points counterpart of openShoutBoardPanel: same sync and login handling, but
    /// it loads the buddy list and shows the share panel with the first tab message active.
    /// </summary>
    public void openSharePanel()
    {
        if (CONTROLLER.ChallengeLoginData.InitialLogin)
        {		
			 // The offer countdown and its background are hidden once the remaining time parses to
			 // zero or less; an empty string leaves them as they are.
			 if(CONTROLLER.timetillnextoffer != string.Empty && int.Parse(CONTROLLER.timetillnextoffer) <= 0)
            {
                shinstance._instance.time.gameObject.SetActive(false);
                shinstance._instance.timeBG.SetActive(false);
            }
			//For Point's Sync 
			if(CONTROLLER.isPointSyncing == 0)
			{
				if(CONTROLLER.earnedPoints !=0 || CONTROLLER.spentPoints !=0)
				{
					PHPChallengeIntegratorScript.syncMyPoints();
				}
			}
			
			shinstance._instance.points.Text = "Points : " + CONTROLLER.NumberSystem( CONTROLLER.PowerUpPoints );
			
            hideUI();
            shoutBoardUIText.Text = "SHARE/REQUEST POINTS";
            newShareNotification.GetComponent<Renderer>().enabled = false;
            shinstance.sharePoints.Value = true;
            shinstance._instance.scrollList.ClearList(true);
            if (shinstance.sharePoints.Value && shinstance._instance.isCheck && CONTROLLER.ChallengeLoginData.InitialLogin)
            {
                // Buddy-list request goes through the controller's _instance, the object that also
                // holds the share lists.
                StartCoroutine(shinstance._instance.PHPRequest("buddylist"));
            }
            shinstance.mainPanel.transform.localPosition = new Vector3(0, -52, 0);
            shinstance.sharePanel.transform.localPosition = new Vector3(1, -4, 0);
            shinstance.shoutPanel.transform.localPosition = CONTROLLER.HIDEPOS;
            if (CONTROLLER.ChallengeLoginData.InitialLogin)
            {
                shinstance._instance.tab1message.SetActive(true);
                shinstance._instance.tab2message.SetActive(false);
                shinstance._instance.tab3message.SetActive(false);
                shinstance._instance.tab4message.SetActive(false);
            }
            shinstance._instance.acceptoffer.gameObject.SetActive(false);
            shinstance._instance.NoMessage.SetActive(false);
            shinstance.sharePoints.Value = true;
            shinstance._instance.buddies.Value = true;
            shinstance.loginError.SetActive(!CONTROLLER.ChallengeLoginData.InitialLogin);
            shinstance.bottomBar.SetActive(CONTROLLER.ChallengeLoginData.InitialLogin);
            shinstance._instance.isOpen = true;
            shinstance._instance.isNotification = false;
            newShareNotification.GetComponent<Renderer>().enabled = false;
        }
        else
        {
            CONTROLLER.loginFrom = "sharepoints";
            CONTROLLER.loginAttemptFrom = "sharepoints";
            ShowLoginScreen();
        }
    }

    /// <summary>
    /// Polls every 5 seconds for CONTROLLER.isCampaignupdate and runs updateChallenge once per
    /// raised flag. It is started by name so HideMe can stop it with
    /// StopCoroutine("Recursivetotalmember"); each pass restarts itself by the same name for that
    /// reason.
    /// </summary>
    IEnumerator Recursivetotalmember()
    {
        yield return new WaitForSeconds(5.0f);
        if (CONTROLLER.isCampaignupdate)
        {
            CONTROLLER.isCampaignupdate = false;
            updateChallenge();
        }
        StartCoroutine("Recursivetotalmember");
    }

    /// <summary>
    /// Refreshes campaign ads every 60 seconds but exits at once while the current menu is
    /// MainMenu, GameMode, Logo or NewGame. It restarts itself by name so HideMe can stop it.
    /// </summary>
    IEnumerator refreshGreedyAd()
    {
        if (CONTROLLER.CurrentMenu == "MainMenu" || CONTROLLER.CurrentMenu == "GameMode" || CONTROLLER.CurrentMenu == "Logo" || CONTROLLER.CurrentMenu == "NewGame")
            yield break;
        yield return new WaitForSeconds(60.0f);
		GreedyGame.Runtime.SingletoneBase<GreedyCampaignLoader>.Instance.RefreshAds();
        StartCoroutine("refreshGreedyAd");
    }

    /// <summary>
    /// Reverses hideUI: hides the banner ad, re-enables the back key, restarts the hideTheAd loop,
    /// refreshes the fame and shame pages and restores the top panel and scroll list.
    /// </summary>
    public void showUI()
    {
        if (AdIntegrateScript != null)
        {
            AdIntegrateScript.hideTheBannerAd();
        }
        BackKeyEnable = true;
        canHideAd = true;
        StartCoroutine(hideTheAd());
        fameEvent.SetFamePage();
        shameEvent.SetShamePage();
        _topPanel.transform.localPosition = new Vector3(0, 0, -1.6f);
        _uiScroll.transform.localPosition = _uiScrollInitPos;
        // Down arrow reappears only when the list is scrolled near its top (ScrollPosition at or
        // below 0.1).
        if (scrollList.ScrollPosition <= 0.1f)
            downArrow.Hide(false);
    }

    /// <summary>
    /// Called before an overlay panel opens: shows the banner ad, stops the hideTheAd loop through
    /// canHideAd, disables the landing back key and parks the top panel and scroll list at HIDEPOS.
    /// </summary>
    public void hideUI()
    {
        if (AdIntegrateScript != null)
        {
            AdIntegrateScript.showTheBannerAd();
        }
        canHideAd = false;
        BackKeyEnable = false;
        _topPanel.transform.localPosition = CONTROLLER.HIDEPOS;
        _uiScroll.transform.localPosition = CONTROLLER.HIDEPOS;
        downArrow.Hide(true);
    }

    /// <summary>
    /// Fills the stat labels from UserProfileList and caches the list-item containers by scene
    /// name; insertAchievementsToScrollList relies on those cached references, so this must run
    /// first.
    /// </summary>
    void setStatistics()
    {
        Debug.Log("setStatistics called====");
        // Notification icon starts off screen on x only, keeping y and z so showNotification can
        // bring it back at initX.
        notificationIcon.gameObject.transform.localPosition = new Vector3(CONTROLLER.HIDEPOS.x, notificationIcon.gameObject.transform.localPosition.y, notificationIcon.gameObject.transform.localPosition.z);
        // Prefixing string.Empty turns each numeric stat into its text form.
        MatchesTxt.Text = string.Empty + UserProfileList.MatchesPlayed;
        WonTxt.Text = string.Empty + UserProfileList.MatchesWon;
        LostTxt.Text = string.Empty + UserProfileList.MatchesLost;

        RunsScoredTxt.Text = string.Empty + UserProfileList.RunsScored;
        BallsFacedTxt.Text = string.Empty + UserProfileList.BallsFaced;
        SixesTxt.Text = string.Empty + UserProfileList.Sixes;
        FoursTxt.Text = string.Empty + UserProfileList.Fours;

        RunsGivenTxt.Text = string.Empty + UserProfileList.RunsGiven;
        BallsBowledTxt.Text = string.Empty + UserProfileList.BallsBowled;
        WicketsTxt.Text = string.Empty + UserProfileList.WicketsTaken;
        ExtrasTxt.Text = string.Empty + UserProfileList.ExtrasBowled;
        LandingPageListItemContainer = GameObject.Find("LandingPageButtons").GetComponent("UIListItemContainer") as UIListItemContainer;
        ContestListItemContainer = GameObject.Find("ContestUI").GetComponent("UIListItemContainer") as UIListItemContainer;
        challengeFriendListItemContainer = GameObject.Find("01_ChallengeFriend").GetComponent("UIListItemContainer") as UIListItemContainer;
        gocListItemContainer = GameObject.Find("02_Gangofcricket").GetComponent("UIListItemContainer") as UIListItemContainer;
        missionsListItemContainer = GameObject.Find("03_Missions").GetComponent("UIListItemContainer") as UIListItemContainer;
        fameListItemContainer = GameObject.Find("04_FameNew").GetComponent("UIListItemContainer") as UIListItemContainer;
        shameListItemContainer = GameObject.Find("05_ShameNew").GetComponent("UIListItemContainer") as UIListItemContainer;
        statsListItemContainer = GameObject.Find("06_StatisticsHolder").GetComponent("UIListItemContainer") as UIListItemContainer;
        feedbackListItemContainer = GameObject.Find("07_FeedBack").GetComponent("UIListItemContainer") as UIListItemContainer;
        // In the paid version the unlock-pro button (index 3) is disabled and moved far to the
        // right, out of view, and buttons 2 and 4 are moved to fill its place.
        if (!CONTROLLER.isFreeVersion)
        {            
            featureButtons[2].gameObject.transform.localPosition = new Vector3(185, 75, 0);
            featureButtons[4].gameObject.transform.localPosition = new Vector3(210, -54, 0);
            featureButtons[3].controlIsEnabled = false;
            featureButtons[3].gameObject.transform.localPosition = new Vector3(9000, featureButtons[3].gameObject.transform.localPosition.y, -10);
        }
    }

    /// <summary>
    /// Refreshes the stat labels from UserProfileList without changing any values; the same text as
    /// setStatistics, minus the container lookups.
    /// </summary>
    public void saveStatistics()
    {
        MatchesTxt.Text = string.Empty + UserProfileList.MatchesPlayed;
        WonTxt.Text = string.Empty + UserProfileList.MatchesWon;
        LostTxt.Text = string.Empty + UserProfileList.MatchesLost;

        RunsScoredTxt.Text = string.Empty + UserProfileList.RunsScored;
        BallsFacedTxt.Text = string.Empty + UserProfileList.BallsFaced;
        SixesTxt.Text = string.Empty + UserProfileList.Sixes;
        FoursTxt.Text = string.Empty + UserProfileList.Fours;

        RunsGivenTxt.Text = string.Empty + UserProfileList.RunsGiven;
        BallsBowledTxt.Text = string.Empty + UserProfileList.BallsBowled;
        WicketsTxt.Text = string.Empty + UserProfileList.WicketsTaken;
        ExtrasTxt.Text = string.Empty + UserProfileList.ExtrasBowled;
    }

    /// <summary>
    /// Moves the contest container below view and inserts the eight cached containers at list
    /// positions 1 to 8 in that order; a null container here means setStatistics did not run first.
    /// </summary>
    private void insertAchievementsToScrollList()
    {
        ContestListItemContainer.gameObject.transform.localPosition = new Vector3(0, -1000, 0);
        RepositionContestUI();
        scrollList.InsertItem(LandingPageListItemContainer, 1);
        scrollList.InsertItem(challengeFriendListItemContainer, 2);
        scrollList.InsertItem(gocListItemContainer, 3);
        scrollList.InsertItem(missionsListItemContainer, 4);
        scrollList.InsertItem(fameListItemContainer, 5);
        scrollList.InsertItem(shameListItemContainer, 6);
        scrollList.InsertItem(statsListItemContainer, 7);
        scrollList.InsertItem(feedbackListItemContainer, 8);
        VersionTxt.Text = "VERSION: 5.6.1";
    }

    /// <summary>
    /// In the "ipad" store or the paid version the contest row is pushed down to y = -1000, keeping
    /// its x and z.
    /// </summary>
    private void RepositionContestUI()
    {
        if (CONTROLLER.STORE == "ipad" || !CONTROLLER.isFreeVersion)
        {
            Vector3 contestPos = ContestListItemContainer.gameObject.transform.localPosition;
            contestPos.y = -1000;
            ContestListItemContainer.gameObject.transform.localPosition = contestPos;
        }
    }

    /// <summary>
    /// Stores each button's array index in its Data and attaches the handler; the handlers cast
    /// Data back to int, so Data must stay an integer index.
    /// </summary>
    public void addEventListener()
    {
        for (int z = 0; z < MenuBtns.Length; z++)
        {
            MenuBtns[z].Data = z;
            MenuBtns[z].SetValueChangedDelegate(GameModeSelected);
        }
        for (int z = 0; z < challengeBtns.Length; z++)
        {
            challengeBtns[z].Data = z;
            challengeBtns[z].SetValueChangedDelegate(challengeSelected);
        }
        for (int z = 0; z < featureButtons.Length; z++)
        {
            featureButtons[z].Data = z;
            featureButtons[z].SetValueChangedDelegate(_btnSelected);
        }
        for (int z = 0; z < featureIconButtons.Length; z++)
        {
            featureIconButtons[z].Data = z;
            featureIconButtons[z].SetValueChangedDelegate(_btnSelected);
        }
        ExitBtn.SetValueChangedDelegate(ExitGamePopup);
        Exit_ConfirmationBtn.SetValueChangedDelegate(ExitGame);
        Exit_DeclinationBtn.SetValueChangedDelegate(Exit_Decline);
        LoginBtn.SetValueChangedDelegate(loginDetail);
        for (int z = 0; z < utilButtons.Length; z++)
        {
            utilButtons[z].Data = z;
            utilButtons[z].SetValueChangedDelegate(utilSelected);
        }
    }
    /// <summary>
    /// Logged in: flags the request as user-initiated and asks the server for pro details, but only
    /// when the unlocker exists (free version). Not logged in: records "unlockprofeature" as the
    /// login origin and opens login.
    /// </summary>
    public void ShowUnlockingProFeaturesPopup()
    {
        if (CONTROLLER.ChallengeLoginData.InitialLogin)
        {
            if (UnlockProFeaturesScript != null)
            {
                CONTROLLER.proFeatureRequestByUser = true;
                UnlockProFeaturesScript.GetProDetailsFromServer();
            }
        }
        else
        {
            CONTROLLER.loginFrom = "unlockprofeature";
            CONTROLLER.loginAttemptFrom = "unlockprofeature";
            ShowLoginScreen();
        }
    }
    /// <summary>
    /// Marks the landing page as the origin, hides it and shows the challenge login screen.
    /// </summary>
    private void ShowLoginScreen()
    {
        Debug.Log("ShowLoginScreen");
        pageFrom = "landingpage";
        HideMe();
        ChallengeLoginScript.ShowMe();
    }

    /// <summary>
    /// Login/logout button. Logged out, it opens login; logged in, it logs out and hides the
    /// notification icon. toggleLogin then runs against the state after that step, so a logout
    /// turns the label back to "LOGIN".
    /// </summary>
    private void loginDetail(IUIObject Control)
    {
        UIButton _btn = Control as UIButton;
        if (_btn != null)
        {
            CONTROLLER.UnlockingProFeaturesVistedFrom = string.Empty;
            if (!CONTROLLER.ChallengeLoginData.InitialLogin)
            {
                ShowLoginScreen();
            }
            else
            {
                pageFrom = string.Empty;
                loadPlayerPrefsScript.LogoutUserFromChallenge();                
                notificationIcon.gameObject.transform.localPosition = new Vector3(CONTROLLER.HIDEPOS.x, notificationIcon.gameObject.transform.localPosition.y, notificationIcon.gameObject.transform.localPosition.z);
            }
            toggleLogin();
        }
    }

	/// <summary>
	/// For logged-in users, clears both notification flags and asks the controller and its
	/// _instance to check for new items again.
	/// </summary>
	public void sharePointsCheck()
    {
        if (CONTROLLER.ChallengeLoginData.InitialLogin)
        {
			shinstance.isNotification = false;			
			shinstance._instance.isNotification = false;  
			shinstance.CheckNotification();						
            shinstance._instance.CheckNotification();
        }
    }

    /// <summary>
    /// Logged out: shows "LOGIN", resets the gang request count to "00", resets the offer countdown
    /// to "0", flags notifications and empties the share lists. Logged in: shows "LOGOUT" and the
    /// upper-cased user name.
    /// </summary>
    void toggleLogin()
    {
        if (!CONTROLLER.ChallengeLoginData.InitialLogin)
        {
            LoginTxt.Text = "LOGIN";
            UserNameText.Text = string.Empty;
            GOCPage.instance.requestCount.Text = "00";
            blackStrip.Hide(true);
            CONTROLLER.timetillnextoffer = "0";
            shinstance.isNotification = true;
            shinstance._instance.isNotification = true;
            shinstance.scrollList.ClearList(true);
            shinstance._instance.ClearShareLists();
            shinstance._instance.isRunning = false;
        }
        else
        {
            LoginTxt.Text = "LOGOUT";
            UserNameText.Text = "HI " + CONTROLLER.ChallengeLoginData.UserName.ToUpper();
            blackStrip.Hide(false);
        }
    }

    /// <summary>
    /// Sets every stored statistic in UserProfileList to zero and then writes the zeroed values to
    /// the labels.
    /// </summary>
    void clearStatistics()
    {
        UserProfileList.MatchesPlayed = 0;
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
        MatchesTxt.Text = string.Empty + UserProfileList.MatchesPlayed;
        WonTxt.Text = string.Empty + UserProfileList.MatchesWon;
        LostTxt.Text = string.Empty + UserProfileList.MatchesLost;

        RunsScoredTxt.Text = string.Empty + UserProfileList.RunsScored;
        BallsFacedTxt.Text = string.Empty + UserProfileList.BallsFaced;
        SixesTxt.Text = string.Empty + UserProfileList.Sixes;
        FoursTxt.Text = string.Empty + UserProfileList.Fours;

        RunsGivenTxt.Text = string.Empty + UserProfileList.RunsGiven;
        BallsBowledTxt.Text = string.Empty + UserProfileList.BallsBowled;
        WicketsTxt.Text = string.Empty + UserProfileList.WicketsTaken;
        ExtrasTxt.Text = string.Empty + UserProfileList.ExtrasBowled;
    }


    /// <summary>
    /// Dispatches a feature button by the index stored in Data; ids outside 0 to 4 do nothing.
    /// </summary>
    private void _btnSelected(IUIObject Control)
    {
        UIButton _btn = Control as UIButton;
        if (_btn != null)
        {
            int id = (int)_btn.Data;
            if (id == 0)
            {
                openShoutBoardPanel();
            }
            else if (id == 1)
            {
                openSharePanel();
            }
            else if (id == 2)
            {
                HideMe();
                pageFrom = "landingpage";
                // purchasePoints calls HideMe again, which has no further effect on a page already
                // hidden.
                purchasePoints();
            }
            else if (id == 3)
            {
                CONTROLLER.UnlockingProFeaturesVistedFrom = "LandingPage";
                ShowUnlockingProFeaturesPopup();
            }
            else if (id == 4)
            {
                FBLikeText.Text = string.Empty;
                LikeFacebookPage();
            }
        }
    }

    /// <summary>
    /// Hides the landing page and creates the purchase page from its Resources prefab, placed at
    /// SHOWPOS; nothing else keeps a reference to it here.
    /// </summary>
    public void purchasePoints()
    {
        HideMe();
        GameObject prefabGO = Resources.Load("Prefabs/21_PurchasePage") as GameObject;
        GameObject tempGO = Instantiate(prefabGO) as GameObject;
        tempGO.name = "PurchasePage";
        tempGO.transform.localPosition = CONTROLLER.SHOWPOS;

        if (tempGO.activeSelf)
        {
            Debug.Log("Purchase Page enabled");

        }
        else
        {
            Debug.Log("Purchase Page disabled");
        }
    }

    /// <summary>
    /// Every challenge button hides the landing page and switches the overs list to the challenge
    /// options before branching. When logged out, the chosen action is saved in eventName and
    /// loginAttemptFrom and the login screen opens instead.
    /// </summary>
    public void challengeSelected(IUIObject Control)
    {
        UIButton _btn = Control as UIButton;
        if (_btn != null)
        {
            HideMe();
            pageFrom = "landingpage";
            SetChallengeOvers();
            if ((int)_btn.Data == 0)
            {
                // Your-turn path: when logged in, resets confidence, lays out the challenge screen
                // in mode 1, stops the main menu's user-detail polling and starts a "refresh"
                // user-details request.
                CONTROLLER.PrefabCallingType = 1;
                CONTROLLER.PlayModeSelected = 2;
                if (!CONTROLLER.ChallengeLoginData.InitialLogin)
                {
                    eventName = "yourturn";
                    CONTROLLER.loginAttemptFrom = "yourturn";
                    ChallengeLoginScript.ShowMe();
                }
                else
                {
                    CONTROLLER.ConfidenceVal = 0;
                    ChallengeScreenClass.ResetSizeandPosition();
                    ChallengeScreenClass.SetSizeandPosition(1);
                    ChallengeScreenClass.ShowMe();
                    MainMenu.instance.stopGettingUserDetails();
                    StartCoroutine(PHPChallengeIntegratorScript.UserDetails("refresh"));
                }
            }
            else if ((int)_btn.Data == 1)
            {
                // Their-turn path: the same challenge screen laid out in mode 2, without the
                // refresh request.
                CONTROLLER.PlayModeSelected = 2;
                if (!CONTROLLER.ChallengeLoginData.InitialLogin)
                {
                    eventName = "theirturn";
                    CONTROLLER.loginAttemptFrom = "theirturn";
                    ChallengeLoginScript.ShowMe();
                }
                else
                {
                    CONTROLLER.ConfidenceVal = 0;
                    ChallengeScreenClass.ResetSizeandPosition();
                    ChallengeScreenClass.SetSizeandPosition(2);
                    ChallengeScreenClass.ShowMe();
                }
            }
            else if ((int)_btn.Data == 2)
            {
                // Create path: PrefabCallingType 0 and, when logged in, the game selection screen.
                CONTROLLER.PrefabCallingType = 0;
                if (!CONTROLLER.ChallengeLoginData.InitialLogin)
                {
                    eventName = "createchallenge";
                    CONTROLLER.loginAttemptFrom = "createchallenge";
                    ChallengeLoginScript.ShowMe();
                }
                else
                {
                    SelectGame.instance.ShowMe();
                }
            }
        }
    }

    /// <summary>
    /// Badge shows the your-turn count only when a challenge uid exists, the user is logged in and
    /// the list is non-empty; otherwise the icon goes to HIDEPOS.x. For example, three pending
    /// turns show "3" at initX.
    /// </summary>
    void showNotification()
    {
        if (CONTROLLER.ChallengeMyUid == null)
        {
            notificationIcon.gameObject.transform.localPosition = new Vector3(CONTROLLER.HIDEPOS.x, notificationIcon.gameObject.transform.localPosition.y, notificationIcon.gameObject.transform.localPosition.z);
            return;
        }
        if (CONTROLLER.ChallengeYourTurnList.Length > 0 && CONTROLLER.ChallengeLoginData.InitialLogin && CONTROLLER.ChallengeMyUid != null)
        {
            YourTurnCountText.Text = string.Empty + CONTROLLER.ChallengeYourTurnList.Length;

            notificationIcon.gameObject.transform.localPosition = new Vector3(initX, notificationIcon.gameObject.transform.localPosition.y, notificationIcon.gameObject.transform.localPosition.z);

            YourTurnCountText.ignoreClipping = false;
        }
        else
        {
            notificationIcon.gameObject.transform.localPosition = new Vector3(CONTROLLER.HIDEPOS.x, notificationIcon.gameObject.transform.localPosition.y, notificationIcon.gameObject.transform.localPosition.z);
        }
    }


    /// <summary>
    /// Runs every 0.1 seconds only while the page sits at x = 0; started without a name, it stops
    /// by itself on the first pass after HideMe moves the page away. The arrow hides when the list
    /// is scrolled or the top panel is away, and shows again at scroll position 0.
    /// </summary>
    private IEnumerator updateNotificationAndArrow()
    {
        if (gameObject.transform.localPosition.x != 0)
            yield break;
        yield return new WaitForSeconds(0.1f);
        if ((scrollList.ScrollPosition != 0f && gameObject.transform.localPosition.x == 0f) || _topPanel.transform.localPosition.x != 0)
            downArrow.Hide(true);
        else if (scrollList.ScrollPosition <= 0f)
            downArrow.Hide(false);
        if (gameObject.transform.localPosition.x == 0f)
            showNotification();
        StartCoroutine(updateNotificationAndArrow());
    }

    /// <summary>
    /// Re-hides the banner ad every second while canHideAd stays true. It is started without a
    /// name, so StopCoroutine cannot end it; setting canHideAd to false does, at the next check.
    /// </summary>
    private IEnumerator hideTheAd()
    {
        if (!canHideAd)
            yield break;
        yield return new WaitForSeconds(1.0f);
        if (canHideAd)
        {
            if (AdIntegrateScript != null)
            {
                AdIntegrateScript.hideTheBannerAd();
            }
            StartCoroutine(hideTheAd());
        }

    }

    /// <summary>
    /// Shows the landing page: runs any pending campaign update, clears the navigation markers,
    /// starts the ad, campaign and notification loops, places the page at SHOWPOS and lays out the
    /// corner widgets from the render camera's screen size.
    /// </summary>
    public void ShowMe()
    {
        if (CONTROLLER.isCampaignupdate)
        {
            CONTROLLER.isCampaignupdate = false;
            updateChallenge();
        }
        pageFrom = string.Empty;
        eventName = string.Empty;
        BackKeyEnable = true;
        canHideAd = true;
        StartCoroutine(hideTheAd());
        CONTROLLER.ChallengeRecursion = true;
        // Main camera is disabled while the landing page shows; HideMe enables it again.
        mainCamera.enabled = false;
        StartCoroutine("Recursivetotalmember");
        StartCoroutine("refreshGreedyAd");
        fameEvent.SetFamePage();
        shameEvent.SetShamePage();
        StartCoroutine(HideChallengeHome());
        gameObject.transform.localPosition = CONTROLLER.SHOWPOS;
        // Only the x of this pair is used: the screen's right edge at y = 0 is converted to world
        // space. For a right edge at x = 480, Exit sits at 470 and Login at 270, or 375 on ios and
        // web.
        Vector2 bottomLeft = new Vector2(renderCamera.pixelWidth, renderCamera.pixelHeight);
        Vector3 actualSize = renderCamera.ScreenToWorldPoint(new Vector3(bottomLeft.x, 0, 0));
        StartCoroutine(updateNotificationAndArrow());

        // Bottom-row items use -actualSize.y - 35, the bottom edge's y mirrored and shifted by 35
        // units.
        ExitBtn.gameObject.transform.localPosition = new Vector3(actualSize.x - 10f, -actualSize.y - 35f, ExitBtn.gameObject.transform.localPosition.z);
        LoginBtn.gameObject.transform.localPosition = new Vector3(actualSize.x - 210f, LoginBtn.gameObject.transform.localPosition.y, LoginBtn.gameObject.transform.localPosition.z);
        if (CONTROLLER.TargetPlatform == "ios" || CONTROLLER.TargetPlatform == "web")
        {
            LoginBtn.gameObject.transform.localPosition = new Vector3(actualSize.x - 105f, LoginBtn.gameObject.transform.localPosition.y, LoginBtn.gameObject.transform.localPosition.z);
        }
        LoginBtn.gameObject.transform.localPosition = new Vector3(LoginBtn.gameObject.transform.localPosition.x, -actualSize.y - 35f, LoginBtn.gameObject.transform.localPosition.z);
        pointsHolder.gameObject.transform.localPosition = new Vector3(-actualSize.x + 105f, -actualSize.y - 35f, pointsHolder.gameObject.transform.localPosition.z);
        UserNameText.gameObject.transform.localPosition = new Vector3(-actualSize.x + 205f, UserNameText.gameObject.transform.localPosition.y, UserNameText.gameObject.transform.localPosition.z);
        // Label and name text must match the current login state each time the page appears.
        toggleLogin();
        if (CONTROLLER.TargetPlatform == "ios" || CONTROLLER.TargetPlatform == "web")
        {
            ExitBtn.gameObject.transform.localPosition = CONTROLLER.HIDEPOS;
        }
        MissionsPage.instance.UpdateMissionsUI();
        MissionsPage.instance.SetTheMissionDetails();
        updatePoints();
        GOCGameModelScript.activeChallenge();
        _blinkText.Hide(false);
        // The blink only runs while the saved count "tbc" is below 11; each showing adds one and
        // saves it, so starting from 0 the text blinks on the first 11 showings.
        if (PlayerPrefs.HasKey("tbc"))
            CONTROLLER.blinkCount = PlayerPrefs.GetInt("tbc");
        if (CONTROLLER.blinkCount < 11)
        {
            CONTROLLER.blinkCount++;
            PlayerPrefs.SetInt("tbc", CONTROLLER.blinkCount);
            StartCoroutine("offText");
        }
    }

    /// <summary>
    /// Waits two end-of-frame points before hiding the challenge home, so the hide happens after
    /// anything that frame does to it.
    /// </summary>
    private IEnumerator HideChallengeHome()
    {
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();
        ChallengeHomeScript.HideMe();
    }

    /// <summary>
    /// Posts action "getGreedAds" to the challenge server and parses the XML reply. A network error
    /// falls back to the default ground texture and still fetches goodies; a missing "getGreedAds"
    /// node or status "0" disables greedy ads and returns before the goodies request.
    /// </summary>
    public IEnumerator GroundAdRequest()
    {
        WWWForm form = new WWWForm();
        form.AddField("action", "getGreedAds");
        WWW download = new WWW(CONTROLLER.PHPChallengeURL, form);
        yield return download;
        if (!string.IsNullOrEmpty(download.error))
        {
            LoadGroundBannerScript.AssignDefaultTexture();
        }
        else
        {
            XMLParser _xmlParser = new XMLParser();
            XMLNode _node = _xmlParser.Parse(download.text);
            if (!_node.ContainsKey("getGreedAds"))
            {
                CONTROLLER.isgreedyEnbaled = false;
                yield break;
            }
            XMLNodeList _nodeLists = _node["getGreedAds"] as XMLNodeList;
            XMLNode _nodeValues = _nodeLists[0] as XMLNode;

            //getting base status
            XMLNodeList _bstatus = _nodeValues["status"] as XMLNodeList;
            XMLNode _bstatusValue = _bstatus[0] as XMLNode;
            string _status = _bstatusValue["_text"] as string;
            // Status arrives as text; only the exact string "0" counts as disabled.
            if (_status == "0")
            {
                CONTROLLER.isgreedyEnbaled = false;
                yield break;
            }

            //getting ground ads type
            if (_nodeValues.ContainsKey("groundAdType"))
            {
                CONTROLLER.loadDefaultBanner = false;
                XMLNodeList groundAdTypeList = _nodeValues["groundAdType"] as XMLNodeList;
                XMLNode groundAdTypeValue = groundAdTypeList[0] as XMLNode;
                int loadGreedyGameBanners = 0;
                if (PlayerPrefs.HasKey("grad"))
                    loadGreedyGameBanners = PlayerPrefs.GetInt("grad");
                // The server value is the one used; it replaces whatever was read from "grad" just
                // above.
                loadGreedyGameBanners = int.Parse(groundAdTypeValue["_text"] as string);

                //getting ground float ad
                XMLNodeList gfaList = _nodeValues["gfa"] as XMLNodeList;
                XMLNode gfaValue = gfaList[0] as XMLNode;
                CONTROLLER.canShowGreedyFloatAd = int.Parse(gfaValue["_text"] as string);

                if (loadGreedyGameBanners == 1)
                {
                    CONTROLLER.isgreedyEnbaled = true;
                    goodiesHolderScript.loadGreedyGameFloatAd();
                    // Both the greedy and the default-banner branches clear the cached ground
                    // banners; the "off" branch keeps them.
                    deleteSavedImages();
                }
                else if (loadGreedyGameBanners < 0)
                {
                    CONTROLLER.loadDefaultBanner = true;
                    CONTROLLER.isgreedyEnbaled = false;
                    deleteSavedImages();
                }
                else
                {
                    CONTROLLER.isgreedyEnbaled = false;
                    CONTROLLER.loadDefaultBanner = false;
                }
                PlayerPrefs.SetInt("grad", loadGreedyGameBanners);
            }

            //getting interstirials on Game Start
            if (_nodeValues.ContainsKey("IABGS"))
            {
                XMLNodeList IABGSList = _nodeValues["IABGS"] as XMLNodeList;
                XMLNode IABGSValue = IABGSList[0] as XMLNode;
                CONTROLLER.showInterstitialAtStart = int.Parse(IABGSValue["_text"] as string);
            }

        }
        // Reached on a network error and on a full reply, but not after either early yield break.
        goodiesHolderScript.getGoodiesFromServer();
    }

    /// <summary>
    /// Removes the cached boundary, behind-stump and outfield banner textures and their saved
    /// banner ids and slot codes; each delete runs only if the item exists, so repeated calls are
    /// harmless.
    /// </summary>
    void deleteSavedImages()
    {
        //delete saved images if already exits
        if (ImageSaver.FileExists("BoundaryAdsBannerImage"))
        {
            ImageSaver.DeleteSavedTexture("BoundaryAdsBannerImage");
        }
        if (ImageSaver.FileExists("BehindStumpAdsBannerImage"))
        {
            ImageSaver.DeleteSavedTexture("BehindStumpAdsBannerImage");
        }
        if (ImageSaver.FileExists("OutfieldAdsBannerImage"))
        {
            ImageSaver.DeleteSavedTexture("OutfieldAdsBannerImage");
        }
        if (PlayerPrefs.HasKey("boundaryBannerId"))
        {
            PlayerPrefs.DeleteKey("boundaryBannerId");
        }
        if (PlayerPrefs.HasKey("behindStumpBannerId"))
        {
            PlayerPrefs.DeleteKey("behindStumpBannerId");
        }
        if (PlayerPrefs.HasKey("outfieldBannerId"))
        {
            PlayerPrefs.DeleteKey("outfieldBannerId");
        }

        if (PlayerPrefs.HasKey("bannerSlot1Code"))
        {
            PlayerPrefs.DeleteKey("bannerSlot1Code");
        }
        if (PlayerPrefs.HasKey("bannerSlot2Code"))
        {
            PlayerPrefs.DeleteKey("bannerSlot2Code");
        }
        if (PlayerPrefs.HasKey("bannerSlot3Code"))
        {
            PlayerPrefs.DeleteKey("bannerSlot3Code");
        }
        if (PlayerPrefs.HasKey("bannerSlot4Code"))
        {
            PlayerPrefs.DeleteKey("bannerSlot4Code");
        }
        if (PlayerPrefs.HasKey("behindSlot1Code"))
        {
            PlayerPrefs.DeleteKey("behindSlot1Code");
        }
        if (PlayerPrefs.HasKey("behindSlot2Code"))
        {
            PlayerPrefs.DeleteKey("behindSlot2Code");
        }
        if (PlayerPrefs.HasKey("outfieldSlot1Code"))
        {
            PlayerPrefs.DeleteKey("outfieldSlot1Code");
        }
        if (PlayerPrefs.HasKey("outfieldSlot2Code"))
        {
            PlayerPrefs.DeleteKey("outfieldSlot2Code");
        }
    }
    /// <summary>
    /// Reverse of ShowMe: re-enables the main camera, stops the named coroutines (campaign poll, ad
    /// refresh, blink), ends the hideTheAd loop through canHideAd, leaves the blink text visible,
    /// parks the page at HIDEPOS and shows the banner ad.
    /// </summary>
    public void HideMe()
    {
        mainCamera.enabled = true;
        BackKeyEnable = false;
        canHideAd = false;
        // StopCoroutine with a string only stops coroutines started with that same string, which
        // is why these are always started by name.
        StopCoroutine("Recursivetotalmember");
        StopCoroutine("refreshGreedyAd");
        CONTROLLER.ChallengeRecursion = false;
        tempBlinkCount = 0;
        _blinkText.Hide(false);
        StopCoroutine("offText");
        StopCoroutine("onText");
        gameObject.transform.localPosition = CONTROLLER.HIDEPOS;
        if (AdIntegrateScript != null)
        {
            AdIntegrateScript.showTheBannerAd();
        }
    }

    /// <summary>
    /// Points are shown through CONTROLLER.NumberSystem formatting and reset to white.
    /// </summary>
    public void updatePoints()
    {
        PointsTxt.Text = string.Empty + CONTROLLER.NumberSystem(CONTROLLER.PowerUpPoints);
        PointsTxt.SetColor(Color.white);
    }

    /// <summary>
    /// offText and onText call each other every 0.4 s. offText hides and counts; once
    /// tempBlinkCount passes 3 (the fourth hide) it shows the text and stops, giving three full
    /// blinks before it stays visible.
    /// </summary>
    IEnumerator offText()
    {
        yield return new WaitForSeconds(0.4f);
        _blinkText.Hide(true);
        tempBlinkCount++;
        if (tempBlinkCount > 3)
        {
            _blinkText.Hide(false);
            yield break;
        }
        StartCoroutine("onText");
    }

    /// <summary>
    /// Shows the text again; the count check is repeated so the chain stops here too.
    /// </summary>
    IEnumerator onText()
    {
        yield return new WaitForSeconds(0.4f);
        _blinkText.Hide(false);
        if (tempBlinkCount > 3)
        {
            _blinkText.Hide(false);
            yield break;
        }
        StartCoroutine("offText");
    }


    /// <summary>
    /// Resets the gang game model for a new user, loads the campaign id from "campID" when present,
    /// saves it as "PreviousCampId" and then requests campaign data from the server.
    /// </summary>
    void updateChallenge()
    {

        GOCGameModelScript.forNewUser();
        if (PlayerPrefs.HasKey("campID"))
        {
            GOCCONTROLLER.campaignID = PlayerPrefs.GetInt("campID");
        }
        PlayerPrefs.SetInt("PreviousCampId", GOCCONTROLLER.campaignID);
        if (PlayerPrefs.GetInt("PreviousCampId") == GOCCONTROLLER.campaignID)
        {
            StartCoroutine(PHPGangIntegratorScript.CampaignRequest());
        }
    }

    /// <summary>
    /// Passes the button's stored index to ModeSelected as a coroutine so the loading page can show
    /// before the mode switch.
    /// </summary>
    public void GameModeSelected(IUIObject Control)
    {
        UIButton _btn = Control as UIButton;
        if (_btn != null)
        {

            StartCoroutine(ModeSelected((int)_btn.Data));
        }
    }
    /// <summary>
    /// Removes any current ground, then builds the one named after CONTROLLER.gameMode; a mode
    /// other than WCC, WPL or FCL builds none.
    /// </summary>
    public void LoadGround()
    {
        unLoadGround();
        if (CONTROLLER.gameMode == "WCC")
        {
            Ground = Instantiate(Resources.Load("Ground/WCC_Ground") as GameObject) as GameObject;
            Ground.name = "WCC_Ground";
        }
        else if (CONTROLLER.gameMode == "WPL")
        {
            Ground = Instantiate(Resources.Load("Ground/WPL_Ground") as GameObject) as GameObject;
            Ground.name = "WPL_Ground";
        }
        else if (CONTROLLER.gameMode == "FCL")
        {
            Ground = Instantiate(Resources.Load("Ground/FCL_Ground") as GameObject) as GameObject;
            Ground.name = "FCL_Ground";
        }
        // Digital screen setup runs 0.25 s later and finds the screen by a path under the instance
        // name given above, so the names here and in loadDigitalScreen must match.
        Invoke("loadDigitalScreen", 0.25f);
    }

    /// <summary>
    /// Finds the ground's digital screen (WPL uses a shorter path than WCC and FCL), puts the
    /// mode's logo texture on it and then applies the ground banner images.
    /// </summary>
    private void loadDigitalScreen()
    {
        if (CONTROLLER.gameMode == "WCC")
        {
            digitalScreen = GameObject.Find(CONTROLLER.gameMode + "_Ground/HideableObjects/DigitalBoard/DigitalScreen");
            defaultDisplayContent = "DisplayContent/WCClogo";
        }
        else if (CONTROLLER.gameMode == "WPL")
        {
            digitalScreen = GameObject.Find(CONTROLLER.gameMode + "_Ground/HideableObjects/DigitalScreen");
            defaultDisplayContent = "DisplayContent/WPLlogo";
        }
        else if (CONTROLLER.gameMode == "FCL")
        {
            digitalScreen = GameObject.Find(CONTROLLER.gameMode + "_Ground/HideableObjects/DigitalBoard/DigitalScreen");
            defaultDisplayContent = "DisplayContent/FCLlogo";
        }

        digitalScreen.GetComponent<Renderer>().material.mainTexture = Resources.Load(defaultDisplayContent) as Texture;
        LoadGroundBannerScript.ApplyBannerImages();
    }

    /// <summary>
    /// Destroys the current ground, clears the reference so the next LoadGround starts fresh, and
    /// frees assets that are no longer used.
    /// </summary>
    public void unLoadGround()
    {
        if (Ground != null)
        {
            Destroy(Ground);
            Ground = null;
            Resources.UnloadUnusedAssets();
        }
    }

    /// <summary>
    /// Shows a loading page with "Building ground...", sets the standard overs, waits 0.2 s, then
    /// sets the mode for index 0, 1 or 2 and posts a matching analytics event when the binder
    /// exists.
    /// </summary>
    IEnumerator ModeSelected(int id)

    {
        string previousMode = CONTROLLER.gameMode;

        GameObject prefabGO = Resources.Load("Prefabs/23_LoadingPage") as GameObject;
        GameObject tempGO = Instantiate(prefabGO) as GameObject;
        tempGO.name = "23_LoadingPage";
        tempGO.transform.localPosition = new Vector3(0, 0, 1);
        tempGO.SendMessage("UpdateText", "Building ground...");
        SetOvers();
        yield return new WaitForSeconds(0.2f);
        if (id == 0)
        {
            CONTROLLER.gameMode = "WCC";
            if (GoogleAnalyticsBinder.instance != null)
            {
                GoogleAnalyticsBinder.instance.PostEvent("Chose_WCC");
            }
        }
        else if (id == 1)
        {
            CONTROLLER.gameMode = "WPL";
            if (GoogleAnalyticsBinder.instance != null)
            {
                GoogleAnalyticsBinder.instance.PostEvent("Chose_WPL");
            }
        }
        else if (id == 2)
        {
            CONTROLLER.gameMode = "FCL";
            if (GoogleAnalyticsBinder.instance != null)
            {
                GoogleAnalyticsBinder.instance.PostEvent("Chose_FCL");
            }
        }
        // Ground is rebuilt only if one exists at this point; LoadGround then picks the prefab for
        // the new mode.
        if (Ground != null)
        {
            Destroy(Ground);
            Ground = null;
            LoadGround();
        }
        SetOvers();
        // After the mode changes, the team list is loaded again, the loading page is destroyed and
        // control passes to the main menu.
        loadPlayerPrefsScript.GetTeamList();
        if (prefabGO != null)
        {
            Destroy(tempGO);
            tempGO = null;
        }
        HideMe();
        MainMenu.instance.ShowMe();
    }

    /// <summary>
    /// Over options for normal matches: 5, 10, 15, 20, 25 and 30, as a fresh six-entry array.
    /// </summary>
    void SetOvers()
    {
        CONTROLLER.Overs = new int[6];
        CONTROLLER.Overs[0] = 5;
        CONTROLLER.Overs[1] = 10;
        CONTROLLER.Overs[2] = 15;
        CONTROLLER.Overs[3] = 20;
        CONTROLLER.Overs[4] = 25;
        CONTROLLER.Overs[5] = 30;
    }

    /// <summary>
    /// Over options for challenges: 1, 2, 5, 10, 20 and 30. challengeSelected installs these, and
    /// ModeSelected puts the normal set back.
    /// </summary>
    void SetChallengeOvers()
    {
        CONTROLLER.Overs = new int[6];
        CONTROLLER.Overs[0] = 1;
        CONTROLLER.Overs[1] = 2;
        CONTROLLER.Overs[2] = 5;
        CONTROLLER.Overs[3] = 10;
        CONTROLLER.Overs[4] = 20;
        CONTROLLER.Overs[5] = 30;
    }
    /// <summary>
    /// Exit confirmation only appears outside the editor; in the editor the call just logs.
    /// </summary>
    public void ExitGamePopup(IUIObject Control)
    {
        Debug.Log("ExitGamePopup");
        if (Application.isEditor == false)
        {
            Debug.Log("ExitGamePopup::::::::::::");
            Exit_Popup.SetActive(true);
        }
    }

    /// <summary>
    /// Quits through CONTROLLER.QuitApp outside the editor and clears the back key first; in the
    /// editor it only logs.
    /// </summary>
    public void ExitGame(IUIObject Control)
    {
        if (Application.isEditor == false)
        {
            Debug.Log("key 1111111");
            BackKeyEnable = false;
            CONTROLLER.QuitApp();
        }
        else
        {
            Debug.Log("key 222222");
        }
    }

    public void Exit_Decline(IUIObject Control)
    {
        if (Application.isEditor == false)
        {
            Debug.Log("ExitGamedeclined");
            Exit_Popup.SetActive(false);
        }
    }

    private void LikeFacebookPage()
    {
        if (FacebookIntegratorScript != null)
        {
            FacebookIntegratorScript.LikeFacebookPage();
        }
    }
    /// <summary>
    /// Clears the landing widgets away, moves the help panel on screen and fills it for the given
    /// topic.
    /// </summary>
    public void populateHelp(string helpFrom)
    {
        hideUI();
        helpInstance.mainPanel.transform.localPosition = new Vector3(0, -50, 0);
        helpInstance.PopulateHelpContent(helpFrom);
    }

    /// <summary>
    /// Util buttons: index 0 opens the full help, 1 opens the FAQ page in the system browser, 2
    /// sends feedback when the integrator exists.
    /// </summary>
    private void utilSelected(IUIObject Control)
    {
        UIButton _btn = Control as UIButton;
        if (_btn != null)
        {
            if ((int)_btn.Data == 0)
            {
                //these help tips should work in all game modes
                populateHelp("full");
            }
            else if ((int)_btn.Data == 1)
            {
                //webview could be added here, but app won't be accepted/approved with this added.
                //use this for now:
                Application.OpenURL("https://www.sportsgame.example/html/faq.html");
            }
            else if ((int)_btn.Data == 2 && FacebookIntegratorScript != null)
            {
                FacebookIntegratorScript.sendFeedback();
            }
        }
    }

    public void sendFeedback(IUIObject _control)
    {
        if (FacebookIntegratorScript != null)
        {
            FacebookIntegratorScript.sendFeedback();
        }
    }

    /// <summary>
    /// Back key closes the frontmost layer in a fixed order: exit popup, shoutboard/share panel,
    /// help, then (free version only) the unlock-pro page, then a missions popup, and otherwise
    /// asks to exit. A panel counts as open when its local x is 0.
    /// </summary>
    public void BackKeySelected()
    {
        if (Exit_Popup.activeSelf)
        {
            Exit_Popup.SetActive(false);
        }
        else
        {
            // In the free version the missions check and the exit prompt are reached only when
            // UnlockProFeaturesScript is not null.
            if (CONTROLLER.isFreeVersion)
            {
                if (ShoutBoardSharePointsController.instance.mainPanel.transform.localPosition.x == 0)
                {
                    ShoutBoardSharePointsController.instance.panelClose(null);
                }
                else if (helpInstance.mainPanel.transform.localPosition.x == 0)
                {
                    helpInstance.CloseHelp(null);
                }
                else if (UnlockProFeaturesScript != null)
                {
                    if (UnlockProFeaturesScript.gameObject.transform.localPosition.x == 0)
                    {
                        UnlockProFeaturesScript.HideMe(null);
                    }
                    else if (MissionsPage.instance._confirmPopUpObject.transform.localPosition.x == 0 || (MissionsPage.instance._insufficientPopUpGO != null && MissionsPage.instance._insufficientPopUpGO.transform.localPosition.x == 0))
                    {
                        MissionsPage.instance.hidePopUp(null);
                    }
                    else
                    {
                        Debug.Log("key 000000");
                        ExitGamePopup(ExitBtn);
                    }
                }
            }
            else
            {
                if (ShoutBoardSharePointsController.instance.mainPanel.transform.localPosition.x == 0)
                {
                    ShoutBoardSharePointsController.instance.panelClose(null);
                }
                else if (helpInstance.mainPanel.transform.localPosition.x == 0)
                {
                    helpInstance.CloseHelp(null);
                }
                else if (MissionsPage.instance._confirmPopUpObject.transform.localPosition.x == 0 || (MissionsPage.instance._insufficientPopUpGO != null && MissionsPage.instance._insufficientPopUpGO.transform.localPosition.x == 0))
                {
                    MissionsPage.instance.hidePopUp(null);
                }
                else
                {
                    ExitGamePopup(ExitBtn);
                }
            }
        }
    }

    /// <summary>
    /// Puts the email-verification message into CONTROLLER.PopupText, then creates the popup holder
    /// at SHOWPOS.
    /// </summary>
    private void ShowErrorPopup()
    {
        CONTROLLER.PopupText = "Hey! Have you verified your email id? If no, please verify your email id in the account settings page and get bonus points!!!";

        GameObject prefabGO = null;
        prefabGO = Resources.Load("Prefabs/22_PopupHolder") as GameObject;

        GameObject tempGO = Instantiate(prefabGO) as GameObject;
        tempGO.name = "PopupHolder";
        tempGO.transform.localPosition = CONTROLLER.SHOWPOS;
        // Only z changes here, to 0.5, keeping the x and y from SHOWPOS.
        tempGO.transform.localPosition = new Vector3(tempGO.transform.localPosition.x, tempGO.transform.localPosition.y, 0.5f);
    }
}
