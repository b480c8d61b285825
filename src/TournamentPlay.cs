using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TournamentPlay : MonoBehaviour 
{	
	public static TournamentPlay instance;
	public bool BackKeyEnable;
	public bool ContinueKeyEnable;
	
	public SpriteText MyTeamName;
	public SpriteText OverTxt;
	public UIButton MyLeftArrow;
	public UIButton OverLeftArrow;
	public UIButton MyRightArrow;
	public UIButton OverRightArrow;
	public UIButton[] MenuBtns;
	private LoadPlayerPrefs loadPlayerPrefsScript;
    public UIStateToggleBtn oversBG;
    public GameObject proOversHolder;
    public GameObject paidOversHolder;
    public UIButton proOverRightArrow;
    public UIButton proOverLeftArrow;
    public UIStateToggleBtn proOverBG;
    public UIStateToggleBtn MyTeamBG;
    public SpriteText proOverTxt;
    public SpriteText timeLeftTxt;
    public List<int> proOvers;
    /// <summary>
    /// Position in proOvers of the pro over count now shown; setProOvers copies it into
    /// CONTROLLER.oversSelectedIndex.
    /// </summary>
    private int _buttonIndex;
    /// <summary>
    /// Seconds between updateTime passes, so the validity text refreshes five times a second.
    /// </summary>
    private float refreshTime = 0.2f;

	private ButtonSource ButtonSoundScript;
	
	void Awake()
	{	
		// Awake hides the panel and picks which overs selector to show before any ShowMe call.
		instance = this;			
		loadPlayerPrefsScript = GameObject.Find("LoadPlayerPrefs").GetComponent<LoadPlayerPrefs>();
		HideMe();
        showProOvers();
	}

    public void lockOversAfterValidityExpired()
    {
        // Index 0 always holds 5 overs, so after expiry the selection falls back to the one option
        // that is never locked.
        _buttonIndex = 0;
        unLockedOvers();
        setProOvers();
        DropDown.instance.DisableDropDown(null);
    }

    private void unLockedOvers()
    {
        
        // Built fresh each call with 5 first and then each unlocked value in rising order; with 10
        // and 20 unlocked it becomes [5, 10, 20].
        proOvers = new List<int>();
        proOvers.Add(5);

        if (CONTROLLER.overs10Unlocked == 1)
            proOvers.Add(10);

        if (CONTROLLER.overs15Unlocked == 1)
            proOvers.Add(15);

        if (CONTROLLER.overs20Unlocked == 1)
            proOvers.Add(20);

        if (CONTROLLER.overs25Unlocked == 1)
            proOvers.Add(25);

        if (CONTROLLER.overs30Unlocked == 1)
            proOvers.Add(30);
    }

    private void displayOverTimeRemaining()
    {
       
        // Cleared first, so the 5 over option, which has no status string, shows nothing.
        timeLeftTxt.Text = string.Empty;

        if (CONTROLLER.overs10Unlocked == 1 && proOvers[_buttonIndex] == 10)
        {
            timeLeftTxt.Text = CONTROLLER.overs10TimeValidityStatus;
        }
        else if (CONTROLLER.overs15Unlocked == 1 && proOvers[_buttonIndex] == 15)
        {
            timeLeftTxt.Text = CONTROLLER.overs15TimeValidityStatus;
        }
        else if (CONTROLLER.overs20Unlocked == 1 && proOvers[_buttonIndex] == 20)
        {
            timeLeftTxt.Text = CONTROLLER.overs20TimeValidityStatus;
        }
        else if (CONTROLLER.overs25Unlocked == 1 && proOvers[_buttonIndex] == 25)
        {
            timeLeftTxt.Text = CONTROLLER.overs25TimeValidityStatus;
        }
        else if (CONTROLLER.overs30Unlocked == 1 && proOvers[_buttonIndex] == 30)
        {
            timeLeftTxt.Text = CONTROLLER.overs30TimeValidityStatus;
        }
    }

    IEnumerator updateTime()
    {
        yield return new WaitForSeconds(refreshTime);
        // The loop ends and clears the text once the game is not the free version, nothing is
        // unlocked, or the panel has moved off its shown x of 0.
        if (!CONTROLLER.isFreeVersion || (CONTROLLER.overs10Unlocked == 0 && CONTROLLER.overs15Unlocked == 0 && CONTROLLER.overs20Unlocked == 0 && CONTROLLER.overs25Unlocked == 0 && CONTROLLER.overs30Unlocked == 0) || this.gameObject.transform.localPosition.x != 0)
        {
            timeLeftTxt.Text = string.Empty;
            yield break;
        }
        displayOverTimeRemaining();
        // Each pass starts the next, so the refresh repeats until the check above stops it.
        StartCoroutine(updateTime());
    }

    private void showProOvers()
    {
        // Free version with at least one unlock shows the pro selector filled from proOvers.
        if (CONTROLLER.isFreeVersion && (CONTROLLER.overs10Unlocked == 1 ||  CONTROLLER.overs15Unlocked == 1 || CONTROLLER.overs20Unlocked == 1 || CONTROLLER.overs25Unlocked == 1 || CONTROLLER.overs30Unlocked == 1))
        {
            unLockedOvers();
            setProOvers();
            
            proOversHolder.transform.localPosition = new Vector3(0, -159, -0.01f);
            paidOversHolder.transform.localPosition = CONTROLLER.HIDEPOS;
        }
        else if (CONTROLLER.isFreeVersion && CONTROLLER.overs10Unlocked == 0 && CONTROLLER.overs15Unlocked == 0 && CONTROLLER.overs20Unlocked == 0 && CONTROLLER.overs25Unlocked == 0 && CONTROLLER.overs30Unlocked == 0)
        {
            // Free version with nothing unlocked still shows the pro selector, but both arrows are
            // off so only the first value can be seen.
            proOversHolder.transform.localPosition = new Vector3(0, -159, -0.01f);
            paidOversHolder.transform.localPosition = CONTROLLER.HIDEPOS;
            proOverRightArrow.controlIsEnabled = false;
            proOverLeftArrow.controlIsEnabled = false;
        }
        else
        {
            // Other builds use the paid selector driven by CONTROLLER.Overs.
            paidOversHolder.transform.localPosition = new Vector3(0, -159, -0.01f);
            proOversHolder.transform.localPosition = CONTROLLER.HIDEPOS;
        }
    }
	
	public void addEventListener()
	{
		ButtonSoundScript = GameObject.Find("ButtonSource").GetComponent<ButtonSource>();
		for(int i=0;i<MenuBtns.Length;i++)
		{
			// Data holds the button's index: 0 goes back to the main menu and 1 continues to the
			// league page, as MenuSelected reads it.
			MenuBtns[i].Data = i;
			MenuBtns[i].SetValueChangedDelegate(MenuSelected);
			MenuBtns[i].soundOnClick = ButtonSoundScript.audioSource;
		}
		
		// For arrows, Data 0 steps the team and Data 1 steps the overs in LeftMenuSelected and
		// RightMenuSelected.
		MyLeftArrow. Data = 0;
		MyLeftArrow.SetValueChangedDelegate(LeftMenuSelected);
		MyLeftArrow.soundOnClick = ButtonSoundScript.audioSource;

		OverLeftArrow.Data = 1;
		OverLeftArrow.SetValueChangedDelegate(LeftMenuSelected);
		OverLeftArrow.soundOnClick = ButtonSoundScript.audioSource;

		MyRightArrow.Data = 0;
		MyRightArrow.SetValueChangedDelegate(RightMenuSelected);
		MyRightArrow.soundOnClick = ButtonSoundScript.audioSource;
		
		OverRightArrow.Data = 1;
		OverRightArrow.SetValueChangedDelegate(RightMenuSelected);
		OverRightArrow.soundOnClick = ButtonSoundScript.audioSource;
        // The right arrow moves forward through proOvers by way of proLeftSelected, and the left
        // arrow moves back by way of proRightSelected.
        proOverRightArrow.SetValueChangedDelegate(proLeftSelected);
        proOverLeftArrow.SetValueChangedDelegate(proRightSelected);
        // Data is passed to DropDown.ShowMe as its argument: 0 for the team background and 2 for
        // both overs backgrounds.
        MyTeamBG.Data = 0;
        MyTeamBG.SetValueChangedDelegate(ScrollDownTeam);
        proOverBG.Data = 2;
        proOverBG.SetValueChangedDelegate(ScrollDown);
        oversBG.Data = 2;
        oversBG.SetValueChangedDelegate(ScrollDown);
	}
	
	public void ShowMe()
	{
        CONTROLLER.unlockProFeatureCurrentlySelectedMode = "tournament";
		// Reloads the saved team and overs selection before the labels are drawn from it.
		loadPlayerPrefsScript.GetTournamentList();
        showProOvers();
		SetTournamentPlay();
		gameObject.transform.localPosition = CONTROLLER.SHOWPOS;
		BackKeyEnable = true;
		ContinueKeyEnable = true;
        // Started here because updateTime ends itself whenever the panel is hidden.
        StartCoroutine(updateTime());
	}
	
	public void HideMe()
	{
		BackKeyEnable = false;
		ContinueKeyEnable = false;
        // Closes any open dropdown so it does not stay on screen after the panel leaves.
        DropDown.instance.DisableDropDown(null);
		gameObject.transform.localPosition = CONTROLLER.HIDEPOS;
	}
	
	public void SetTournamentPlay()
	{
		if(CONTROLLER.myTeamIndex >= 0 && CONTROLLER.myTeamIndex < CONTROLLER.TeamList.Length)
		{
			MyTeamName.Text = CONTROLLER.TeamList[CONTROLLER.myTeamIndex].teamName.ToUpper();
		}
		if(CONTROLLER.oversSelectedIndex >= 0 && CONTROLLER.oversSelectedIndex < CONTROLLER.TeamList.Length)
		{
			// Values under 10 get a leading zero, so 5 shows as "05" and 20 as "20".
			if(CONTROLLER.Overs[CONTROLLER.oversSelectedIndex] > 9)
				OverTxt.Text = "" + CONTROLLER.Overs[CONTROLLER.oversSelectedIndex];
			else
				OverTxt.Text = "0" + CONTROLLER.Overs[CONTROLLER.oversSelectedIndex];
		}	
		// Refreshes arrow states after every change, which keeps the arrow handlers from stepping
		// out of range.
		DisableBtns();
	}
	
	private void DisableBtns()
	{	
		//My Team
		if(CONTROLLER.myTeamIndex <= 0)
		{
			// At the first team the left arrow is off; at the last team, TeamList.Length - 1, the
			// right arrow is off below.
			MyLeftArrow.controlIsEnabled = false;
		}
		else if(CONTROLLER.myTeamIndex > 0)
		{
			MyLeftArrow.controlIsEnabled = true;
		}

		//Overs
		if(CONTROLLER.oversSelectedIndex <= 0)
		{
			OverLeftArrow.controlIsEnabled = false;
		}
		else 
		{
			OverLeftArrow.controlIsEnabled = true;
		}
		
		//My Team
		if(CONTROLLER.myTeamIndex >= CONTROLLER.TeamList.Length-1)
		{
			MyRightArrow.controlIsEnabled = false;
		}
		else if(CONTROLLER.myTeamIndex < CONTROLLER.TeamList.Length-1)
		{
			MyRightArrow.controlIsEnabled = true;
		}

		//Overs
		if(CONTROLLER.oversSelectedIndex >= CONTROLLER.Overs.Length-1)
		{
			OverRightArrow.controlIsEnabled = false;
		}
		else 
		{
			OverRightArrow.controlIsEnabled = true;
		}
	}
	
	public void MenuSelected(IUIObject Control)
	{
		UIButton item = Control as UIButton;
		if(item.Data != null)
		{
			// Hides before the next page shows, which also turns off this panel's key flags.
			HideMe();
			if((int)item.Data == 0)
			{
				MainMenu.instance.ShowMe();
            }
			else if((int)item.Data == 1)
			{
                // Must run before the save, so the stored index refers to the fixed ladder and not
                // the list of unlocked values.
                setOversSelectedIndex();
				SavePlayerPrefs.SetTournamentList();				
				LeaguePage.instance.ShowMe();
			}
		}
	}
	
	public void LeftMenuSelected(IUIObject Control)
	{
		UIButton btn = Control as UIButton;
		if(btn != null)
		{			
			// No bounds check here; the range is kept by DisableBtns turning off the arrow at each
			// end.
			if((int)btn.Data == 0)
			{
				CONTROLLER.myTeamIndex --;				
			}
			else if((int)btn.Data == 1)
			{
				CONTROLLER.oversSelectedIndex --;			
			}
			SetTournamentPlay();
		}
	}
	
	public void RightMenuSelected(IUIObject Control)
	{
		UIButton btn = Control as UIButton;
		if(btn != null)
		{
			if((int)btn.Data == 0)
			{
				CONTROLLER.myTeamIndex ++;		
			}			
			else if((int)btn.Data == 1)
			{
				CONTROLLER.oversSelectedIndex ++;		
			}
			SetTournamentPlay();
		}
	}

    private void proLeftSelected(IUIObject Control)
    {
        UIButton btn = Control as UIButton;
        if (btn != null)
        {
            _buttonIndex++;
            setProOvers();
        }
    }

    private void proRightSelected(IUIObject Control)
    {
        UIButton btn = Control as UIButton;
        if (btn != null)
        {
            _buttonIndex--;
            setProOvers();
        }
    }

    public void assignOverText(int _btnInd)
    {
        _buttonIndex = _btnInd;
        setProOvers();
    }

    private void setProOvers()
    {
        // Counts the unlocked options; with 5 always present the last valid index in proOvers
        // equals this sum.
        int proOverSize = CONTROLLER.overs10Unlocked + CONTROLLER.overs15Unlocked + CONTROLLER.overs20Unlocked + CONTROLLER.overs25Unlocked + CONTROLLER.overs30Unlocked;
        // Skips the label when the index is negative or the list is empty, leaving the old text.
        if (_buttonIndex >= 0 && proOvers.Count > 0)
        {
            if (proOvers[_buttonIndex] > 9)
                proOverTxt.Text = "" + proOvers[_buttonIndex];
            else
                proOverTxt.Text = "0" + proOvers[_buttonIndex];

        }

        if (_buttonIndex <= 0)
        {
            proOverLeftArrow.controlIsEnabled = false;
        }
        else
        {
            proOverLeftArrow.controlIsEnabled = true;
        }


        // With 10 and 20 unlocked, proOverSize is 2, so the right arrow turns off at index 2,
        // which is 20.
        if (_buttonIndex >= proOverSize)
        {
            proOverRightArrow.controlIsEnabled = false;
        }
        else
        {
            proOverRightArrow.controlIsEnabled = true;
        }

        // While the pro selector is in use, the shared index holds a position in proOvers until
        // setOversSelectedIndex converts it.
        CONTROLLER.oversSelectedIndex = _buttonIndex;
    }

    private void setOversSelectedIndex()
    {
        // Maps the value at the proOvers position onto the fixed ladder 5, 10, 15, 20, 25, 30;
        // with [5, 10, 20] and index 2 the value is 20, so the index becomes 3.
        if (CONTROLLER.isFreeVersion && (CONTROLLER.overs10Unlocked == 1 || CONTROLLER.overs15Unlocked == 1 || CONTROLLER.overs20Unlocked == 1 || CONTROLLER.overs25Unlocked == 1 || CONTROLLER.overs30Unlocked == 1))
        {
            if (proOvers[CONTROLLER.oversSelectedIndex] == 5)
                CONTROLLER.oversSelectedIndex = 0;
            else if (proOvers[CONTROLLER.oversSelectedIndex] == 10)
                CONTROLLER.oversSelectedIndex = 1;
            else if (proOvers[CONTROLLER.oversSelectedIndex] == 15)
                CONTROLLER.oversSelectedIndex = 2;
            else if (proOvers[CONTROLLER.oversSelectedIndex] == 20)
                CONTROLLER.oversSelectedIndex = 3;
            else if (proOvers[CONTROLLER.oversSelectedIndex] == 25)
                CONTROLLER.oversSelectedIndex = 4;
            else if (proOvers[CONTROLLER.oversSelectedIndex] == 30)
                CONTROLLER.oversSelectedIndex = 5;
        }
    }

    public void ScrollDown(IUIObject Control)
    {
        UIStateToggleBtn btnToggle = Control as UIStateToggleBtn;
        if (btnToggle != null)
        {
            // With nothing unlocked in the free version, the overs dropdown does not open, since 5
            // is the only choice.
            if (CONTROLLER.isFreeVersion && CONTROLLER.overs10Unlocked == 0 && CONTROLLER.overs15Unlocked == 0 && CONTROLLER.overs20Unlocked == 0 && CONTROLLER.overs25Unlocked == 0 && CONTROLLER.overs30Unlocked == 0)
            {

                return;
            }
            DropDown.instance.ShowMe((int)btnToggle.Data);
        }
    }
    public void ScrollDownTeam(IUIObject Control)
    {
        UIStateToggleBtn btnToggle = Control as UIStateToggleBtn;
        if (btnToggle != null)
        {
            DropDown.instance.ShowMe((int)btnToggle.Data);
        }
    }

	public void BackKeySelected()
	{
		// The flags are false while the panel is hidden, so key presses then have no effect;
		// otherwise they act as the first menu button.
		if(BackKeyEnable)
			MenuSelected(MenuBtns[0]);
	}
	
	public void KeySSelected()
	{
		// Acts as the second menu button, which saves the selection and opens the league page.
		if(ContinueKeyEnable)
			MenuSelected(MenuBtns[1]);
	}
}
