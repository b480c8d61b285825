/*
 * Runs the game-mode main menu. Awake finds the scene components it works with, then hides and
 * places the menu buttons according to the CONTROLLER flags: free version, game mode, platform and
 * stored login state. addEventListener stores each button's array index in its Data, and
 * MenuSelected switches on that index to open pages, start modes or show ads. ShowMe and HideMe
 * move the whole menu between CONTROLLER.SHOWPOS and CONTROLLER.HIDEPOS. In the free version a
 * promo icon loop is driven by iTween completion callbacks and PromoIconStatus, and a
 * tournament-time loop keeps running only while the menu's local x is 0.
 */
using System.Collections;
using UnityEngine;

public class MainMenu : MonoBehaviour
{
    /// <summary>
    /// Public, yet Awake overwrites any inspector value with the AdIntegrate component on the scene
    /// object named AdIntegrate.
    /// </summary>
    public AdIntegrate AdIntegrateScript;
    /// <summary>
    /// Set in Awake, so the most recently awakened menu is the one other code reaches through this
    /// field.
    /// </summary>
    public static MainMenu instance;
    private ChallengeLogin ChallengeLoginScript;
    private ChallengeHome ChallengeHomeScript;
    private ButtonSource ButtonSoundScript;
    private PHPChallengeIntegrator PHPChallengeIntegratorScript;
    private LoadPlayerPrefs loadPlayerPrefsScript;
    public UIStateToggleBtn Logo;
    public SpriteText TournamentTxt;
    public SpriteText tournamentModeTxt;
    public SpriteText moreOverText;
    public SpriteText FreeVersionAdText;
    public SpriteText timeValidTxt;
    public UIStateToggleBtn Popup;
    public SpriteText PopupCountText;
    public bool BackKeyEnable;
    public bool achievementsEnabled;
    /// <summary>
    /// Each button's index here is its command number, because addEventListener copies it into
    /// Data. The code indexes up to 11 directly, so the array needs at least twelve entries.
    /// </summary>
    public UIButton[] MenuBtns;
    /// <summary>
    /// PromoIconsRenderer has only two slots, so Awake's copy loop throws if more than two icons
    /// are assigned. ShowMoreApps indexes [1], so fewer than two also throws.
    /// </summary>
    public UIButton[] PromoIcons;
    public UIButton RCIcon;
    public GameObject unLockTournamentGO;
    /// <summary>
    /// Index of the promo icon currently being animated. HideMe stops the tween on this icon, and
    /// FadeOutCompleted advances it with wraparound.
    /// </summary>
    private int PromoIconStatus;
    private AccountSettings AccountSettingsScript;
    /// <summary>
    /// Local position of MenuBtns[9], captured in Awake before AlignButtons moves anything.
    /// </summary>
    private Vector3 challengeAFriendBtnPos;
    private Renderer PopupCountRenderer;
    private Renderer PopupGORenderer;
    /// <summary>
    /// Delay in seconds between refreshes of the tournament validity text in updateTime.
    /// </summary>
    private float refreshTime = 0.1f;
    /// <summary>
    /// Filled in parallel with PromoIcons so that fades can set material colour directly.
    /// </summary>
    private Renderer[] PromoIconsRenderer = new Renderer[2];

    void Awake()
    {
        Debug.Log("MainMenu Awake");
        // GameObject.Find returns null when no object has that name, so a missing scene object
        // makes this line throw during Awake.
        AdIntegrateScript = GameObject.Find("AdIntegrate").GetComponent("AdIntegrate") as AdIntegrate;
        // Restores normal time flow, because a previous scene may have left Time.timeScale at 0.
        Time.timeScale = 1;
        instance = this;
        // The lookups use hierarchy paths under GUIContainer, so renaming or moving those panels
        // breaks Awake.
        AccountSettingsScript = (AccountSettings)GameObject.Find("GUIContainer/25_AccountSettings").GetComponent("AccountSettings");
        ChallengeLoginScript = (ChallengeLogin)GameObject.Find("GUIContainer/22_ChallengeLogin").GetComponent("ChallengeLogin");
        ChallengeHomeScript = (ChallengeHome)GameObject.Find("GUIContainer/23_ChallengeHome").GetComponent("ChallengeHome");
        ButtonSoundScript = (ButtonSource)GameObject.Find("ButtonSource").GetComponent("ButtonSource");
        PHPChallengeIntegratorScript = (PHPChallengeIntegrator)GameObject.Find("PHPChallengeIntegrator").GetComponent("PHPChallengeIntegrator");
        loadPlayerPrefsScript = (LoadPlayerPrefs)GameObject.Find("LoadPlayerPrefs").GetComponent("LoadPlayerPrefs");

        for (int i = 0; i < PromoIcons.Length; i++)
        {
            PromoIconsRenderer[i] = PromoIcons[i].gameObject.GetComponent<Renderer>();
        }
        // Starts the menu off screen. PromoIconStatus is still 0 here, so HideMe stops any tween
        // on PromoIcons[0], which must therefore exist.
        HideMe();
        if (CONTROLLER.WCCBuilt)
        {
            // In WCCBuilt builds button 2 is hidden. AlignButtons still sets its position, but it
            // stays invisible.
            MenuBtns[2].Hide(true);
        }
        PopupCountRenderer = PopupCountText.gameObject.GetComponent<Renderer>();
        PopupGORenderer = Popup.gameObject.GetComponent<Renderer>();

        challengeAFriendBtnPos = MenuBtns[9].gameObject.transform.localPosition;
        // AlignButtons calls checkForFreeVersion again as its first step, so the free-version
        // hiding is applied before the positions are set.
        checkForFreeVersion();
        AlignButtons();
    }

    void checkForFreeVersion()
    {
        // Buttons 6 and 7 are hidden on every pass, whatever the version or mode.
        MenuBtns[6].Hide(true);
        MenuBtns[7].Hide(true);
        
        if (CONTROLLER.isFreeVersion)
        {
            if (CONTROLLER.gameMode == "WCC")
            {
                MenuBtns[1].Hide(true);
                // A hidden button is also pushed to z -10, and a shown one is brought back to z 0,
                // so these two steps stay paired.
                MenuBtns[1].gameObject.transform.localPosition = new Vector3(MenuBtns[1].gameObject.transform.localPosition.x, MenuBtns[1].gameObject.transform.localPosition.y, -10);
                MenuBtns[8].Hide(false);
                MenuBtns[8].gameObject.transform.localPosition = new Vector3(MenuBtns[8].gameObject.transform.localPosition.x, MenuBtns[8].gameObject.transform.localPosition.y, 0);
                unLockTournamentGO.SetActive(true);

            }
            else
            {
                MenuBtns[1].Hide(false);
                MenuBtns[1].gameObject.transform.localPosition = new Vector3(MenuBtns[1].gameObject.transform.localPosition.x, MenuBtns[1].gameObject.transform.localPosition.y, 0);
                unLockTournamentGO.SetActive(false);
            }

            // On web and standalone targets the ad text is blanked, and the two tournament texts
            // are moved to fixed spots to fill its place.
            if (CONTROLLER.TargetPlatform == "web" || CONTROLLER.TargetPlatform == "standalone")
            {
                FreeVersionAdText.Text = string.Empty;
                tournamentModeTxt.gameObject.transform.localPosition = new Vector3(0, -6, 0);
                moreOverText.gameObject.transform.localPosition = new Vector3(0, -40, 0);
            }
        }
        else
        {
            unLockTournamentGO.SetActive(false);
            // In the paid version button 11 is centred horizontally, keeping its y and z.
            MenuBtns[11].transform.localPosition = new Vector3(0, MenuBtns[11].transform.localPosition.y, MenuBtns[11].transform.localPosition.z);
            MenuBtns[8].Hide(true);
            MenuBtns[8].gameObject.transform.localPosition = new Vector3(MenuBtns[8].gameObject.transform.localPosition.x, MenuBtns[8].gameObject.transform.localPosition.y, -10);
            TournamentTxt.Text = "TOURNAMENT";
        }
    }
    void RealCarrom(IUIObject Control)
    {
        Debug.Log("RealCarrom");
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.realcarrom");
    }
    void AlignButtons()
    {
        checkForFreeVersion();
        // GetInt returns 0 for a missing key, so a player who never logged in gets the same layout
        // as one who logged out.
        int loginDone = PlayerPrefs.GetInt("LoginDone");

        // Only FCL shows button 5, which opens InventoryPage. Every other mode hides it and
        // spreads the remaining buttons wider.
        if (CONTROLLER.gameMode == "FCL")
        {
            MenuBtns[5].Hide(false);
            if (loginDone == 0)
            {
                MenuBtns[2].transform.localPosition = new Vector3(-210, MenuBtns[2].transform.localPosition.y, MenuBtns[2].transform.localPosition.z);
                MenuBtns[3].transform.localPosition = new Vector3(-60, MenuBtns[3].transform.localPosition.y, MenuBtns[3].transform.localPosition.z);
                MenuBtns[4].transform.localPosition = new Vector3(80, MenuBtns[4].transform.localPosition.y, MenuBtns[4].transform.localPosition.z);
                MenuBtns[5].transform.localPosition = new Vector3(210, MenuBtns[5].transform.localPosition.y, MenuBtns[5].transform.localPosition.z);
                // Without a login, button 10 (account settings) is moved to x 15000, far outside
                // the other positions, instead of being hidden. For example, FCL with a login
                // lines up five buttons at -280, -130, 0, 130 and 280.
                MenuBtns[10].transform.localPosition = new Vector3(15000, MenuBtns[10].transform.localPosition.y, MenuBtns[10].transform.localPosition.z);
            }
            else
            {
                MenuBtns[2].transform.localPosition = new Vector3(-280, MenuBtns[2].transform.localPosition.y, MenuBtns[2].transform.localPosition.z);
                MenuBtns[3].transform.localPosition = new Vector3(-130, MenuBtns[3].transform.localPosition.y, MenuBtns[3].transform.localPosition.z);
                MenuBtns[4].transform.localPosition = new Vector3(0, MenuBtns[4].transform.localPosition.y, MenuBtns[4].transform.localPosition.z);
                MenuBtns[5].transform.localPosition = new Vector3(130, MenuBtns[5].transform.localPosition.y, MenuBtns[5].transform.localPosition.z);
                MenuBtns[10].transform.localPosition = new Vector3(280, MenuBtns[10].transform.localPosition.y, MenuBtns[10].transform.localPosition.z);
            }
        }
        else
        {
            MenuBtns[5].Hide(true);
            if (loginDone == 0)
            {
                MenuBtns[2].transform.localPosition = new Vector3(-150, MenuBtns[2].transform.localPosition.y, MenuBtns[2].transform.localPosition.z);
                MenuBtns[3].transform.localPosition = new Vector3(0, MenuBtns[3].transform.localPosition.y, MenuBtns[3].transform.localPosition.z);
                MenuBtns[4].transform.localPosition = new Vector3(135, MenuBtns[4].transform.localPosition.y, MenuBtns[4].transform.localPosition.z);
                MenuBtns[10].transform.localPosition = new Vector3(15000, MenuBtns[10].transform.localPosition.y, MenuBtns[10].transform.localPosition.z);
            }
            else
            {
                MenuBtns[2].transform.localPosition = new Vector3(-210, MenuBtns[2].transform.localPosition.y, MenuBtns[2].transform.localPosition.z);
                MenuBtns[3].transform.localPosition = new Vector3(-60, MenuBtns[3].transform.localPosition.y, MenuBtns[3].transform.localPosition.z);
                MenuBtns[4].transform.localPosition = new Vector3(80, MenuBtns[4].transform.localPosition.y, MenuBtns[4].transform.localPosition.z);
                MenuBtns[10].transform.localPosition = new Vector3(210, MenuBtns[10].transform.localPosition.y, MenuBtns[10].transform.localPosition.z);
            }
        }

		// WCCBuilt overrides the x of buttons 3, 4 and 6 after the mode layout. ios and web space
		// them 200 apart from -300, and other targets space them 140 apart.
		if (CONTROLLER.WCCBuilt)
        {
            if (CONTROLLER.TargetPlatform == "ios" || CONTROLLER.TargetPlatform == "web")
            {
                MenuBtns[3].transform.localPosition = new Vector3(-300, MenuBtns[3].transform.localPosition.y, MenuBtns[3].transform.localPosition.z);
                MenuBtns[4].transform.localPosition = new Vector3(-100, MenuBtns[4].transform.localPosition.y, MenuBtns[4].transform.localPosition.z);
                MenuBtns[6].transform.localPosition = new Vector3(100, MenuBtns[6].transform.localPosition.y, MenuBtns[6].transform.localPosition.z);
            }
            else
            {
                MenuBtns[3].transform.localPosition = new Vector3(-300, MenuBtns[3].transform.localPosition.y, MenuBtns[3].transform.localPosition.z);
                MenuBtns[4].transform.localPosition = new Vector3(-160, MenuBtns[4].transform.localPosition.y, MenuBtns[4].transform.localPosition.z);
                MenuBtns[6].transform.localPosition = new Vector3(-20, MenuBtns[6].transform.localPosition.y, MenuBtns[6].transform.localPosition.z);
            }
        }
        if (!CONTROLLER.isFreeVersion || (CONTROLLER.isFreeVersion && ((CONTROLLER.gameMode == "WPL" && CONTROLLER.wplTournamentUnlocked == 1) || (CONTROLLER.gameMode == "FCL" && CONTROLLER.fclTournamentUnlocked == 1))))
        {
            MenuBtns[9].gameObject.transform.localPosition = new Vector3(0, MenuBtns[9].gameObject.transform.localPosition.y, MenuBtns[9].gameObject.transform.localPosition.z);
        }
        else
        {
            MenuBtns[9].gameObject.transform.localPosition = new Vector3(0, MenuBtns[9].gameObject.transform.localPosition.y, MenuBtns[9].gameObject.transform.localPosition.z);
        }
    }

    public void addEventListener()
    {
        for (int i = 0; i < MenuBtns.Length; i++)
        {
            // MenuSelected and PromoSelected rely on Data being the array index. Reordering the
            // inspector arrays changes which action each button triggers.
            MenuBtns[i].Data = i;
            MenuBtns[i].SetValueChangedDelegate(MenuSelected);
            // Needs ButtonSoundScript, so this must run after Awake has found ButtonSource.
            MenuBtns[i].soundOnClick = ButtonSoundScript.audioSource;
        }
        RCIcon.SetValueChangedDelegate(RealCarrom);
        // Promo icons get click handlers only in the free version, which is also the only version
        // where ShowMoreApps shows them.
        if (CONTROLLER.isFreeVersion)
        {
            for (int i = 0; i < PromoIcons.Length; i++)
            {
                PromoIcons[i].Data = i;
                PromoIcons[i].SetValueChangedDelegate(PromoSelected);
            }
        }
    }

    public void ChallengePopup()
    {
        // With no challenge uid, the your-turn badge and its count are both hidden.
        if (CONTROLLER.ChallengeMyUid == null)
        {
            PopupCountRenderer.enabled = false;
            PopupGORenderer.enabled = false;
        }
        else
        {

            // The badge shows the length of ChallengeYourTurnList: three entries show "3". This
            // needs the list to be non-null and the initial challenge login to have finished.
            if (CONTROLLER.ChallengeYourTurnList.Length > 0 && CONTROLLER.ChallengeLoginData.InitialLogin && CONTROLLER.ChallengeMyUid != null)
            {
                PopupCountRenderer.enabled = true;
                PopupCountText.Text = "" + CONTROLLER.ChallengeYourTurnList.Length;
                PopupGORenderer.enabled = true;
            }
            else
            {
                PopupCountRenderer.enabled = false;
                PopupGORenderer.enabled = false;
            }
        }
    }
    IEnumerator getUserDetails()
    {
		
		Debug.Log("=======getUserDetails============" + CONTROLLER.ChallengeMyUid);
		// The uid is checked first, so without a login the loop stops at once.
		if(CONTROLLER.ChallengeMyUid == null){
			stopGettingUserDetails();
		}else{
	        // Waits five minutes. The uid is checked again after the wait, because it may have
	        // been cleared in the meantime.
	        yield return new WaitForSeconds(300);
	        if (CONTROLLER.ChallengeMyUid != null)
	        {
	            StartCoroutine(PHPChallengeIntegratorScript.UserDetails("auto"));
	            // Restarts itself by name rather than looping, so the string-based StopCoroutine
	            // in stopGettingUserDetails can end the chain.
	            StartCoroutine("getUserDetails");
	        }
		}
    }
    public void startGettingUserDetails()
    {
        // Started by name so that StopCoroutine("getUserDetails") can stop it. Unity stops a
        // coroutine by name only if it was started by name.
        StartCoroutine("getUserDetails");
    }
    public void stopGettingUserDetails()
    {
        StopCoroutine("getUserDetails");
    }

    public void ShowMe()
    {
        // Showing the menu resets the play mode to 0 (quick play) until a button picks another.
        CONTROLLER.PlayModeSelected = 0;
        if (CONTROLLER.isChallengeOn)
        {
            CONTROLLER.ChallengeRecursion = true;
            ChallengePopup();
        }
        // Layout is rebuilt on every show, because login state and unlock flags may have changed
        // while the menu was hidden.
        AlignButtons();
        // The logo is display-only here. Its toggle state is picked by the current gameMode
        // string.
        Logo.controlIsEnabled = false;
        Logo.SetToggleState(CONTROLLER.gameMode);
        this.gameObject.transform.localPosition = CONTROLLER.SHOWPOS;

        BackKeyEnable = true;
        achievementsEnabled = false;
        if (CONTROLLER.isFreeVersion)
        {
            // Only the free version runs the tournament validity refresh. updateTime keeps
            // rescheduling itself while the conditions there hold.
            StartCoroutine(updateTime());
        }
        ShowMoreApps();

		// Mission details are sent only when the cloud string has changed since the last show.
		// tempCloudDetails is updated even without a login, so a later login alone does not resend
		// unchanged details.
		if(MissionControl.cloudDetailsString != MissionControl.tempCloudDetails){
			MissionControl.tempCloudDetails = MissionControl.cloudDetailsString;
			if(MissionControl.hasLoggedIn == 1){
					StartCoroutine(PHPChallengeIntegratorScript.SetMissionDetails(false));
			}	
		}
    }

    public void HideMe()
    {
        BackKeyEnable = false;
        achievementsEnabled = false;
        // Clearing ChallengeRecursion here undoes the flag that ShowMe sets when challenge mode is
        // on.
        CONTROLLER.ChallengeRecursion = false;
        this.gameObject.transform.localPosition = CONTROLLER.HIDEPOS;

        // Stops the running promo fade. The chain of oncomplete callbacks ends with it, so the
        // cycle stays idle until ShowMoreApps starts it again.
        iTween.Stop(PromoIcons[PromoIconStatus].gameObject);
    }

    void hideTournamentUnlockBtn()
    {
        // Only the flag for the current gameMode matters. When it is 0, button 11 is disabled and
        // the validity text reads Expired.
        if (CONTROLLER.wccTournamentUnlocked == 0 && CONTROLLER.gameMode == "WCC")
        {
            MenuBtns[11].controlIsEnabled = false;
            timeValidTxt.Text = "Expired";
        }
        else if (CONTROLLER.wplTournamentUnlocked == 0 && CONTROLLER.gameMode == "WPL")
        {
            MenuBtns[11].controlIsEnabled = false;
            timeValidTxt.Text = "Expired";
        }

        else if (CONTROLLER.fclTournamentUnlocked == 0 && CONTROLLER.gameMode == "FCL")
        {
            MenuBtns[11].controlIsEnabled = false;
            timeValidTxt.Text = "Expired";
        }
    }

    void displayTournamentTimeRemaining()
    {
        // Copies the current mode's validity status into the text. An unknown gameMode leaves the
        // previous text unchanged.
        if (CONTROLLER.gameMode == "WCC")
        {
            timeValidTxt.Text = CONTROLLER.wccTournamentTimeValidityStatus;
        }
        else if (CONTROLLER.gameMode == "WPL")
        {
            timeValidTxt.Text = CONTROLLER.wplTournamentTimeValidityStatus;
        }
        else if (CONTROLLER.gameMode == "FCL")
        {
            timeValidTxt.Text = CONTROLLER.fclTournamentTimeValidityStatus;
        }
    }

    IEnumerator updateTime()
    {        
        // With refreshTime at 0.1 the text refreshes about ten times a second.
        yield return new WaitForSeconds(refreshTime);        
        displayTournamentTimeRemaining();
        // Reschedules only while the free version is active, the current mode's tournament is
        // unlocked and the menu's local x is 0. A gameMode other than WCC, WPL or FCL passes all
        // three unlock checks.
        if (CONTROLLER.isFreeVersion && !(CONTROLLER.gameMode == "WCC" && CONTROLLER.wccTournamentUnlocked == 0) && !(CONTROLLER.gameMode == "WPL" && CONTROLLER.wplTournamentUnlocked == 0) && !(CONTROLLER.gameMode == "FCL" && CONTROLLER.fclTournamentUnlocked == 0) && this.gameObject.transform.localPosition.x == 0)
        {
            StartCoroutine(updateTime());
        }
    }

    IEnumerator ShowRewardedButton()
    {
        if (AdIntegrateScript.hasRewardedVideoAdLoaded())
        {
        }
        yield return new WaitForSeconds(0.5f);
        StartCoroutine("ShowRewardedButton");
    }
    public void MenuSelected(IUIObject Control)
    {
        // Control must be a UIButton. The cast throws for any other IUIObject.
        UIButton Btn = (UIButton)Control;
        // Buttons 9 and 10, challenge and account settings, do nothing unless challenge mode is
        // on.
        if ((int)Btn.Data == 9 || (int)Btn.Data == 10)
        {
            if (!CONTROLLER.isChallengeOn)
            {
                return;
            }
        }
        if ((int)Btn.Data == 11)
        {
            // When the current mode's tournament is locked, button 11 leads to the unlock popup on
            // the landing page and does not start a tournament.
            if ((CONTROLLER.gameMode == "WCC" && CONTROLLER.wccTournamentUnlocked == 0) || (CONTROLLER.gameMode == "WPL" && CONTROLLER.wplTournamentUnlocked == 0) || (CONTROLLER.gameMode == "FCL" && CONTROLLER.fclTournamentUnlocked == 0))
            {
                HideMe();
                LandingPage.instance.ShowMe();
                LandingPage.instance.hideUI();
                CONTROLLER.UnlockingProFeaturesVistedFrom = "GameModeMenu";
                LandingPage.instance.ShowUnlockingProFeaturesPopup();
                return;
            }
            // The editor gets a one-over first option so that tests run fast. Builds use 5, and
            // the other options are 10 to 30 in steps of 5.
            if (Application.isEditor)
            {
                CONTROLLER.Overs[0] = 1;
            }
            else
            {
                CONTROLLER.Overs[0] = 5;
            }
            CONTROLLER.Overs[1] = 10;
            CONTROLLER.Overs[2] = 15;
            CONTROLLER.Overs[3] = 20;
            CONTROLLER.Overs[4] = 25;
            CONTROLLER.Overs[5] = 30;

            CONTROLLER.UnlockingProFeaturesVistedFrom = "";
        }
        // Button 12 always leads to the unlock popup, whatever the unlock flags.
        if ((int)Btn.Data == 12)
        {
            HideMe();
            LandingPage.instance.ShowMe();
            LandingPage.instance.hideUI();
            CONTROLLER.UnlockingProFeaturesVistedFrom = "GameModeMenu";
            LandingPage.instance.ShowUnlockingProFeaturesPopup();
            return;
        }
        if (Btn.Data != null)
        {
            Btn.controlIsEnabled = false;
            Btn.controlIsEnabled = true;
            int Data = (int)Btn.Data;
            string isSaveGame = "";
            // Quick play shows the save-game popup when an autosave exists. It opens QuickPlay
            // only when ReadFile returns empty or null.
            if (Data == 0)
            {
                if (UnityEngine.Application.isEditor)
                {
                    CONTROLLER.Overs[0] = 1;
                }
                else
                {
                    CONTROLLER.Overs[0] = 5;
                }
                CONTROLLER.Overs[1] = 10;
                CONTROLLER.Overs[2] = 15;
                CONTROLLER.Overs[3] = 20;
                CONTROLLER.Overs[4] = 25;
                CONTROLLER.Overs[5] = 30;
                CONTROLLER.PlayModeSelected = 0;
                isSaveGame = AutoSave.ReadFile();
                CONTROLLER.UnlockingProFeaturesVistedFrom = "";
                if (isSaveGame == "" || isSaveGame == null)
                {
                    HideMe();
                    QuickPlay.instance.ShowMe();
                }
                else
                {
                    ShowSaveGamePopup();
                }
            }
            else if (Data == 1)
            {
                if (UnityEngine.Application.isEditor)
                {
                    CONTROLLER.Overs[0] = 1;
                }
                else
                {
                    CONTROLLER.Overs[0] = 5;
                }
                CONTROLLER.Overs[1] = 10;
                CONTROLLER.Overs[2] = 15;
                CONTROLLER.Overs[3] = 20;
                CONTROLLER.Overs[4] = 25;
                CONTROLLER.Overs[5] = 30;
                Debug.Log(CONTROLLER.isFreeVersion);
                Debug.Log(CONTROLLER.gameMode);
                Debug.Log(CONTROLLER.wccTournamentUnlocked);
                // A free version passes only for WPL or FCL with that tournament unlocked. Free
                // WCC never gets past here, which matches checkForFreeVersion hiding button 1 in
                // that case.
                if (!CONTROLLER.isFreeVersion || (CONTROLLER.isFreeVersion && ((CONTROLLER.gameMode == "WPL" && CONTROLLER.wplTournamentUnlocked == 1) || 	(CONTROLLER.gameMode == "FCL" && CONTROLLER.fclTournamentUnlocked == 1))))
                {
                    CONTROLLER.PlayModeSelected = 1;
                    isSaveGame = AutoSave.ReadFile();
                    if (CONTROLLER.gameMode == "WCC")
                    {
                        // Each mode has its own PlayerPrefs key. Without it, the autosave is
                        // deleted and treated as empty, so a fresh tournament starts.
                        if (!PlayerPrefs.HasKey("TournamentPlay"))
                        {
                            AutoSave.DeleteFile();
                            isSaveGame = string.Empty;
                        }
                    }
                    else if (CONTROLLER.gameMode == "WPL")
                    {
                        if (!PlayerPrefs.HasKey("WPLTournamentPlay"))
                        {
                            AutoSave.DeleteFile();
                            isSaveGame = string.Empty;
                        }
                    }
                    else if (CONTROLLER.gameMode == "FCL")
                    {
                        if (!PlayerPrefs.HasKey("FCLTournamentPlay"))
                        {
                            AutoSave.DeleteFile();
                            isSaveGame = string.Empty;
                        }
                    }

                    if (isSaveGame == "" || isSaveGame == null)
                    {
                        HideMe();
                        GUIModel.instance.TournamentSelected();
                    }
                    else
                    {

                        // A saved match is marked for continuation before the popup lets the
                        // player choose.
                        GUIModel.instance.ContinueFromSavedMatch();
                        ShowSaveGamePopup();
                    }
                }
            }
            else if (Data == 2)
            {
                // Also the back-key action, because BackKeySelected routes to button 2 while the
                // menu is shown.
                HideMe();
                CONTROLLER.UnlockingProFeaturesVistedFrom = "";
                LandingPage.instance.ShowMe();
                loadPlayerPrefsScript.showEmailVerifyPopup();
            }
            else if (Data == 3)
            {
                HideMe();
                // Pages 3 to 6 are prefabs loaded from Resources and instantiated fresh on each
                // press, named without the (Clone) suffix.
                GameObject obj = Resources.Load("Prefabs/11_Settings") as GameObject;
                GameObject tempShow = (GameObject)Instantiate(obj);
                tempShow.name = "11_Settings";
                tempShow.transform.localPosition = new Vector3(0, 0, 1);
            }
            else if (Data == 4)
            {
                HideMe();
                GameObject obj = Resources.Load("Prefabs/12_Help") as GameObject;
                GameObject tempShow = (GameObject)Instantiate(obj);
                tempShow.name = "12_Help";
                tempShow.transform.localPosition = new Vector3(0, 0, 1);
            }
            else if (Data == 5)
            {
                HideMe();
                GameObject obj = Resources.Load("Prefabs/InventoryPage") as GameObject;
                GameObject tempShow = (GameObject)Instantiate(obj);
                tempShow.name = "InventoryPage";
                tempShow.transform.localPosition = new Vector3(0, -32, 1);
            }
            else if (Data == 6)
            {
                HideMe();
                // The stats event is sent only when the analytics binder exists. The profile page
                // opens either way.
                if (GoogleAnalyticsBinder.instance != null)
                {
                    GoogleAnalyticsBinder.instance.PostEvent("Stats");
                }
				GameObject obj;
                obj = Resources.Load("Prefabs/16_Profile") as GameObject;
				GameObject tempShow = (GameObject)Instantiate(obj);
				tempShow.name = "16_Profile";
				tempShow.transform.localPosition = new Vector3(0, 0, 1);
            }
            else if (Data == 7)
            {
                HideMe();
                GUIAchievements.instance.pageFrom = "submenu";
                GUIAchievements.instance.ShowMe();
            }
            else if (Data == 8)
            {
                GUIModel.instance.OpenLink();
            }
            else if (Data == 9)
            {
                HideMe();
                CONTROLLER.UnlockingProFeaturesVistedFrom = "";
                // Challenge play uses its own overs table (1, 2, 5, 10, 20, 30) and resets
                // ConfidenceVal before the challenge screens open.
                CONTROLLER.ConfidenceVal = 0;
                CONTROLLER.Overs[0] = 1;
                CONTROLLER.Overs[1] = 2;
                CONTROLLER.Overs[2] = 5;
                CONTROLLER.Overs[3] = 10;
                CONTROLLER.Overs[4] = 20;
                CONTROLLER.Overs[5] = 30;
                CONTROLLER.PlayModeSelected = 2;
                // Without a finished initial challenge login, the login screen opens with
                // loginAttemptFrom set, so the login flow knows it came from here. Otherwise
                // challenge home opens directly.
                if (!CONTROLLER.ChallengeLoginData.InitialLogin)
                {
                    HideMe();
                    CONTROLLER.loginAttemptFrom = "challengefriend";
                    ChallengeLoginScript.ShowMe();
                }
                else
                {
                    HideMe();
					Debug.LogError("Its here");
                    ChallengeHomeScript.ShowMe();
                }
            }
            else if (Data == 10)
            {
                HideMe();
                // Account settings open while a fresh user-details request runs in parallel.
                StartCoroutine(PHPChallengeIntegratorScript.UserDetails("auto"));
                AccountSettingsScript.ShowMe();
            }
            else if (Data == 11)
            {
                // The same tournament start as button 1, but without its unlock gate. Locked modes
                // were already redirected by the check for Data 11 above.
                CONTROLLER.PlayModeSelected = 1;
                isSaveGame = AutoSave.ReadFile();
                if (CONTROLLER.gameMode == "WCC")
                {
                    if (!PlayerPrefs.HasKey("TournamentPlay"))
                    {
                        AutoSave.DeleteFile();
                        isSaveGame = string.Empty;
                    }
                }
                else if (CONTROLLER.gameMode == "WPL")
                {
                    if (!PlayerPrefs.HasKey("WPLTournamentPlay"))
                    {
                        AutoSave.DeleteFile();
                        isSaveGame = string.Empty;
                    }
                }
                else if (CONTROLLER.gameMode == "FCL")
                {
                    if (!PlayerPrefs.HasKey("FCLTournamentPlay"))
                    {
                        AutoSave.DeleteFile();
                        isSaveGame = string.Empty;
                    }
                }
                if (isSaveGame == "" || isSaveGame == null)
                {
                    HideMe();
                    GUIModel.instance.TournamentSelected();
                }
                else
                {
                    GUIModel.instance.ContinueFromSavedMatch();
                    ShowSaveGamePopup();
                }
            }
            else if (Data == 13)
            {
                Debug.Log("Rewarded video " + CONTROLLER.RewardedType);
                // Sets the reward to coins before the ad is shown. When no ad is loaded, the press
                // only requests one, and the player must press again.
                CONTROLLER.RewardedType = "Coins";
                if (AdIntegrateScript.hasRewardedVideoAdLoaded())
                {
                    AdIntegrateScript.showTheRewardedVideoAd();
                }
                else
                {
                    AdIntegrateScript.requestTheRewardedVideoAd();
                }
            }
            else if (Data == 14)
            {
                // Only preloads a rewarded ad when none is ready, without showing it.
                if (!AdIntegrateScript.hasRewardedVideoAdLoaded())
                {
                    AdIntegrateScript.requestTheRewardedVideoAd();
                }
            }
        }
    }
    public void PromoSelected(IUIObject Control)
    {
        UIButton Btn = (UIButton)Control;
        if (Btn.Data != null)
        {
            // Icon 0 and icon 1 each open their own link through GUIModel.
            if ((int)Btn.Data == 0)
            {
                GUIModel.instance.OpenBCLink();
            }
            if ((int)Btn.Data == 1)
            {
                GUIModel.instance.OpenSCLink();
            }
        }
    }

    private void ShowMoreApps()
    {
        //Hide All Icons
        for (int i = 0; i < PromoIcons.Length; i++)
        {
            // Every icon is hidden first, so a non-free build or an excluded store shows none.
            PromoIcons[i].Hide(true);
        }

        if (CONTROLLER.isFreeVersion)
        {
            if (CONTROLLER.TargetPlatform != "web" && CONTROLLER.STORE != "intelappup")
            {
                // The cycle starts at icon 1 with its material opaque black. The samsung store
                // shows icon 1 without the fade cycle.
                if (CONTROLLER.TargetPlatform == "ios" || CONTROLLER.STORE == "android" || CONTROLLER.STORE == "kindle")
                {
                    PromoIconStatus = 1;
                    PromoIconsRenderer[1].material.color = new Color(0f, 0f, 0f, 1f);
                    PromoIcons[1].Hide(false);
                    StartAnimating();
                }
                else if (CONTROLLER.STORE == "samsung")
                {
                    PromoIcons[1].Hide(false);
                }
            }
        }
    }

    void StartAnimating()
    {
        FadeOut();
    }

    void FadeOut()
    {
        // Keeps the icon visible for 6 seconds, then fades it to alpha 0 over 0.5 seconds and
        // calls FadeOutCompleted on this object.
        iTween.FadeTo(PromoIcons[PromoIconStatus].gameObject, iTween.Hash(
            "alpha", 0,
            "time", 0.5f,
            "islocal", true,
            "delay", 6,
            "oncomplete", "FadeOutCompleted",
            "oncompletetarget", this.gameObject
        ));
    }

    public void FadeOutCompleted()
    {
        PromoIcons[PromoIconStatus].Hide(true);
        // Advances to the next icon and wraps to 0 at the end: with two icons, 1 becomes 0 and 0
        // becomes 1.
        PromoIconStatus++;
        if (PromoIconStatus >= PromoIcons.Length)
        {
            PromoIconStatus = 0;
        }
        PromoIcons[PromoIconStatus].Hide(false);
        // Alpha is set to 0 before the fade-in so the next icon starts invisible. Each icon then
        // takes about 7 seconds: a 0.5 s fade-in, a 6 s hold and a 0.5 s fade-out.
        PromoIconsRenderer[PromoIconStatus].material.color = new Color(0f, 0f, 0f, 0f);
        iTween.FadeTo(PromoIcons[PromoIconStatus].gameObject, iTween.Hash(
            "alpha", 1,
            "time", 0.5f,
            "islocal", true,
            "oncomplete", "FadeInCompleted",
            "oncompletetarget", this.gameObject
        ));
    }

    public void FadeInCompleted()
    {
        // Closes the loop. Fade-out and fade-in keep calling each other until HideMe stops the
        // current tween.
        FadeOut();
    }


    public void BackKeySelected()
    {
        // While the menu is shown, the back key acts like button 2. Otherwise, when achievements
        // are enabled, it acts like button 7.
        if (BackKeyEnable)
        {
            MenuSelected(MenuBtns[2]);
        }
        else if (achievementsEnabled)
        {
            MenuSelected(MenuBtns[7]);
        }

    }
    public void ShowSaveGamePopup()
    {
        // The popup is the GameQuitConfirm prefab, renamed to SaveGamePopup and placed at z 1 like
        // the other pages.
        GameObject tempObj = (GameObject)Resources.Load("Prefabs/GameQuitConfirm");
        GameObject tempShow = (GameObject)Instantiate(tempObj);
        tempShow.name = "SaveGamePopup";
        tempShow.transform.localPosition = new Vector3(0, 0, 1);

    }
}
