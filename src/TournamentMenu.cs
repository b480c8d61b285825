/*
 * Runs the tournament hub screen with resume, new-tournament and main-menu buttons. ShowMe
 * displays the logo that matches CONTROLLER.gameMode. MenuSelected hides the menu, then acts on
 * the button index. Resume opens the page for the current TournamentStage; in the free version it
 * first checks that the chosen overs option is still unlocked. New deletes the autosave and the
 * mode's stored PlayerPrefs keys, resets the stage counters and opens team setup. The key handlers
 * forward to the matching buttons when their flags allow.
 */
using UnityEngine;

public class TournamentMenu : MonoBehaviour 
{	
	public static TournamentMenu instance;
	
	/// <summary>
	/// These flags gate BackKeySelected and KeySSelected, and they are true only while the menu is
	/// shown.
	/// </summary>
	public bool BackKeyEnable;
	public bool ContinueKeyEnable;

    /// <summary>
    /// ShowMe maps index 0 to WCC, 1 to WPL and 2 to FCL.
    /// </summary>
    public UIButton[] gameLogo;
    public UIButton[] MenuBtns;
	
	private LoadPlayerPrefs loadPlayerPrefsScript;
	private ButtonSource ButtonSoundScript;
	
	void Awake()
	{		
		instance = this;			
		loadPlayerPrefsScript = GameObject.Find("LoadPlayerPrefs").GetComponent<LoadPlayerPrefs>();
		ButtonSoundScript = GameObject.Find("ButtonSource").GetComponent<ButtonSource>();
		HideMe();
	}
	
	public void addEventListener()
	{
		for(int i=0;i<MenuBtns.Length;i++)
		{
			// The Data index decides the action in MenuSelected: 0 resumes, 1 starts a new
			// tournament, 2 returns to the main menu.
			MenuBtns[i].Data = i;
			MenuBtns[i].SetValueChangedDelegate(MenuSelected);
			MenuBtns[i].soundOnClick = ButtonSoundScript.audioSource;
		}
	}
	
	public void ShowMe()
	{	
		// All three logos are hidden first so that only the current mode's logo is visible
		// afterwards; a mode matching none of the three leaves every logo hidden.
		gameLogo[0].Hide(true);
		gameLogo[1].Hide(true);
        gameLogo[2].Hide(true);

        if (CONTROLLER.gameMode == "WCC")
        {
            gameLogo[0].Hide(false);
        }
        else if (CONTROLLER.gameMode == "WPL")
        {
            gameLogo[1].Hide(false);
        }
        else if (CONTROLLER.gameMode == "FCL")
        {
            gameLogo[2].Hide(false);
        }

		gameObject.transform.localPosition = CONTROLLER.SHOWPOS;
		BackKeyEnable = true;
		ContinueKeyEnable = true;
	}
	
	public void HideMe()
	{
		BackKeyEnable = false;
		ContinueKeyEnable = false;
		gameObject.transform.localPosition = CONTROLLER.HIDEPOS;
	}
	
	public void MenuSelected(IUIObject Control)
	{
		UIButton item = Control as UIButton;
		if(item.Data != null)
		{
			// The menu is hidden before any branch runs; the expired-unlock path calls ShowMe to
			// bring it back.
			HideMe();
			
			if((int)item.Data == 0)
			{
                if (CONTROLLER.isFreeVersion)
                {
                    // The tournament data is reloaded before the overs checks below read
                    // CONTROLLER's fields.
                    loadPlayerPrefsScript.GetTournamentList();

                    string message = string.Empty;
                    // Indices 1 to 5 stand for 10, 15, 20, 25 and 30 overs, and an unlock value of
                    // 0 produces a message. For example, index 3 with overs20Unlocked at 0 blocks
                    // resuming. Any other index leaves the message empty, so no check applies.
                    if (CONTROLLER.oversSelectedIndex == 1)
                    {
                        if (CONTROLLER.overs10Unlocked == 0)
                            message = "Previously unlocked 10 Overs has expired, you have to unlock it again to continue this tournament.";
                    }
                    else if (CONTROLLER.oversSelectedIndex == 2)
                    {
                        if (CONTROLLER.overs15Unlocked == 0)
                            message = "Previously unlocked 15 Overs has expired, you have to unlock it again to continue this tournament.";
                    }
                    else if (CONTROLLER.oversSelectedIndex == 3)
                    {
                        if (CONTROLLER.overs20Unlocked == 0)
                            message = "Previously unlocked 20 Overs has expired, you have to unlock it again to continue this tournament.";
                    }
                    else if (CONTROLLER.oversSelectedIndex == 4)
                    {
                        if (CONTROLLER.overs25Unlocked == 0)
                            message = "Previously unlocked 25 Overs has expired, you have to unlock it again to continue this tournament.";
                    }
                    else if (CONTROLLER.oversSelectedIndex == 5)
                    {
                        if (CONTROLLER.overs30Unlocked == 0)
                            message = "Previously unlocked 30 Overs has expired, you have to unlock it again to continue this tournament.";
                    }

                    if (message != string.Empty)
                    {
                        // The menu is shown again so the player stays on it behind the popup,
                        // which sits at z 0.9.
                        ShowMe();

                        GameObject notePopUp = Resources.Load("Prefabs/ErrorPopup") as GameObject;
                        GameObject notePop = GameObject.Instantiate(notePopUp) as GameObject;
                        notePop.name = "ErrorPopup";
                        notePop.transform.localPosition = new Vector3(0, 0, 0.9f);
                        ErrorMsg errorPopup = notePop.GetComponent("ErrorMsg") as ErrorMsg;
                        if (errorPopup != null)
                        {
                            errorPopup.DisplayError(message);
                            // The return happens only when the popup has an ErrorMsg component;
                            // without one, execution continues to the stage dispatch below.
                            return;
                        }
                    }

                    // WCC has four stages, 0 to 3: league, quarter-final, semi-final and final.
                    // Other modes use three WPL-prefixed pages for stages 0 to 2.
                    if (CONTROLLER.gameMode == "WCC")
                    {
                        if (CONTROLLER.TournamentStage == 0)
                        {
                            LeaguePage.instance.ShowMe();
                        }
                        else if (CONTROLLER.TournamentStage == 1)
                        {
                            QuaterFinal.instance.ShowMe();
                        }
                        else if (CONTROLLER.TournamentStage == 2)
                        {
                            SemiFinal.instance.ShowMe();
                        }
                        else if (CONTROLLER.TournamentStage == 3)
                        {
                            Final.instance.ShowMe();
                        }
                    }
                    else
                    {
                        if (CONTROLLER.TournamentStage == 0)
                        {
                            WPLLeaguePage.instance.ShowMe();
                        }
                        else if (CONTROLLER.TournamentStage == 1)
                        {
                            WPLPlayOff.instance.ShowMe();
                        }
                        else if (CONTROLLER.TournamentStage == 2)
                        {
                            WPLFinal.instance.ShowMe();
                        }
                    }
                }
                else
                {
                    // Paid versions resume through the same stage dispatch with no unlock check.
                    if (CONTROLLER.gameMode == "WCC")
                    {
                        if (CONTROLLER.TournamentStage == 0)
                        {
                            LeaguePage.instance.ShowMe();
                        }
                        else if (CONTROLLER.TournamentStage == 1)
                        {
                            QuaterFinal.instance.ShowMe();
                        }
                        else if (CONTROLLER.TournamentStage == 2)
                        {
                            SemiFinal.instance.ShowMe();
                        }
                        else if (CONTROLLER.TournamentStage == 3)
                        {
                            Final.instance.ShowMe();
                        }
                    }
                    else
                    {
                        if (CONTROLLER.TournamentStage == 0)
                        {
                            WPLLeaguePage.instance.ShowMe();
                        }
                        else if (CONTROLLER.TournamentStage == 1)
                        {
                            WPLPlayOff.instance.ShowMe();
                        }
                        else if (CONTROLLER.TournamentStage == 2)
                        {
                            WPLFinal.instance.ShowMe();
                        }
                    }
                }
			}
			else if((int)item.Data == 1)
			{
				// A new tournament removes the autosave file before clearing any stored progress.
				AutoSave.DeleteFile();
                if (CONTROLLER.gameMode == "WCC")
                {
                    // For WCC only the stage list key is removed. The other modes below also
                    // remove their points table and sixes keys, and WPL's sixes key has no mode
                    // prefix.
                    PlayerPrefs.DeleteKey("TournamentStageList");
                    CONTROLLER.TournamentStage = 0;
                    CONTROLLER.previousWinCount = 0;
                    CONTROLLER.GroupMatchID = 0;
                    CONTROLLER.storedLeagueResult = string.Empty;

                    TournamentPlay.instance.ShowMe();
                }
                else 
                {
                    if (CONTROLLER.gameMode == "WPL")
                    {
                        PlayerPrefs.DeleteKey("WPLTournamentStageList");
                        PlayerPrefs.DeleteKey("WPLPointsTable");                        
                        PlayerPrefs.DeleteKey("TournamentSixes");
                    }
                    else
                    {
                        PlayerPrefs.DeleteKey("FCLTournamentStageList");
                        PlayerPrefs.DeleteKey("FCLPointsTable");
                        PlayerPrefs.DeleteKey("FCLTournamentSixes");
                    }
                    CONTROLLER.TournamentStage = 0;
                    CONTROLLER.previousWinCount = 0;
                    CONTROLLER.GroupMatchID = 0;
                    CONTROLLER.storedLeagueResult = string.Empty;
                    // Sixes and the other counters are reset, and the points are reloaded after
                    // their keys are deleted, before the team selection page opens.
                    CONTROLLER.TournamentSixes = 0;
                    loadPlayerPrefsScript.GetWPLPoints();

					ChooseTeams.instance.ShowMe();
				}
			}
			else if((int)item.Data == 2)
			{
				MainMenu.instance.ShowMe();
			}
		}
	}
	
	public void BackKeySelected()
	{	
		// The back key is the same as pressing button 2, which goes to the main menu.
		if(BackKeyEnable)
			MenuSelected(MenuBtns[2]);
	}
	
	public void KeySSelected()
	{
		// The continue key is the same as pressing button 0, which resumes the tournament.
		if(ContinueKeyEnable)
			MenuSelected(MenuBtns[0]);
	}
}
