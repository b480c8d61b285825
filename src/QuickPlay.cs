/*
 * Drives the quick-play setup panel, where the player picks two teams and an overs count kept in
 * CONTROLLER. Arrow buttons and drop-downs change CONTROLLER indices, and SetQuickPlay redraws
 * each change and enables or disables the arrows. In the free version with any pro overs option
 * unlocked, a separate pro overs holder replaces the regular one: proOvers lists the offered
 * overs, _buttonIndex walks it, and setOversSelectedIndex turns the chosen value back into a fixed
 * index before the match starts. While shown, a coroutine refreshes the validity text of the
 * selected pro option.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class QuickPlay : MonoBehaviour
{
    public static QuickPlay instance;
    private LoadPlayerPrefs loadPlayerPrefsScript;

    public bool BackKeyEnable;
    public bool ContinueKeyEnable;
    public SpriteText MyTeamName, OppTeamName, OverTxt;
    public UIStateToggleBtn MyTeamBG, OppTeamBG, OverBG;
 
    public UIButton MyLeftArrow, OppLeftArrow, OverLeftArrow, MyRightArrow, OppRightArrow, OverRightArrow;
    public UIButton[] MenuBtns;

    public GameObject proOversHolder, paidOversHolder;
    public UIButton proOverRightArrow, proOverLeftArrow;
    public UIStateToggleBtn proOverBG;
    public SpriteText proOverTxt;
    public SpriteText timeLeftTxt;
  	/// <summary>
  	/// Overs offered in the pro holder: a base entry followed by each unlocked option in ascending
  	/// order, rebuilt by unLockedOvers.
  	/// </summary>
  	public List<int> proOvers;
	/// <summary>
	/// Position in proOvers currently shown; setProOvers also copies it into
	/// CONTROLLER.oversSelectedIndex.
	/// </summary>
	private int _buttonIndex ;



    /// <summary>
    /// Seconds between validity-text refreshes in updateTime.
    /// </summary>
    private float refreshTime = 0.2f;

    protected void Awake()
    {
        instance = this;

        loadPlayerPrefsScript = GameObject.Find("LoadPlayerPrefs").GetComponent<LoadPlayerPrefs>();
        // Starts hidden; ShowMe later moves it on screen.
        HideMe();
		showProOvers ();
    }

	public void lockOversAfterValidityExpired(){
		
		// Back to the first entry, then the list is rebuilt from the current unlock flags before
		// setProOvers reads it, and any open drop-down is closed.
		_buttonIndex = 0;
		unLockedOvers ();
		setProOvers ();
		DropDown.instance.DisableDropDown (null);
	}

	void unLockedOvers(){
		
		proOvers = new List<int> ();
		// Base entry: 1 over in the editor, 5 on a device.
		if (Application.isEditor) {
			proOvers.Add (1);
		} else {
			proOvers.Add (5);
		}

		// Only a flag equal to 1 adds an option; setProOvers sums these same flags to find the
		// last index of the list.
		if (CONTROLLER.overs10Unlocked == 1) {
			proOvers.Add (10);
		}
		if (CONTROLLER.overs15Unlocked == 1) {
			proOvers.Add (15);
		}
		if (CONTROLLER.overs20Unlocked == 1) {
			proOvers.Add (20);
		}
		if (CONTROLLER.overs25Unlocked == 1) {
			proOvers.Add (25);
		}
		if (CONTROLLER.overs30Unlocked == 1) {
			proOvers.Add (30);
		}
	}
		

	void displayOverTimeRemaining()
	{
		// Cleared first so the base entry, or an option whose flag is off, shows no text.
		timeLeftTxt.Text = string.Empty;

		if (CONTROLLER.overs10Unlocked == 1 && proOvers[_buttonIndex] == 10) {
			timeLeftTxt.Text = CONTROLLER.overs10TimeValidityStatus;
		} else if (CONTROLLER.overs15Unlocked == 1 && proOvers[_buttonIndex] == 15) {
			timeLeftTxt.Text = CONTROLLER.overs15TimeValidityStatus;
		} else if (CONTROLLER.overs20Unlocked == 1 && proOvers[_buttonIndex] == 20) {
			timeLeftTxt.Text = CONTROLLER.overs20TimeValidityStatus;
		} else if (CONTROLLER.overs25Unlocked == 1 && proOvers[_buttonIndex] == 25) {
			timeLeftTxt.Text = CONTROLLER.overs25TimeValidityStatus;
		} else if (CONTROLLER.overs30Unlocked == 1 && proOvers[_buttonIndex] == 30) {
			timeLeftTxt.Text = CONTROLLER.overs30TimeValidityStatus;
		}

	}

	IEnumerator updateTime(){
		
		yield return new WaitForSeconds (refreshTime);

		// Stops without rescheduling outside the free version, when no pro option is unlocked, or
		// once the panel has been moved off x = 0; the text is cleared in each case.
		if(!CONTROLLER.isFreeVersion || 
			CONTROLLER.overs10Unlocked == 0 && CONTROLLER.overs15Unlocked == 0 && CONTROLLER.overs20Unlocked == 0 &&
			CONTROLLER.overs25Unlocked == 0 &&	CONTROLLER.overs30Unlocked == 0 ||
		    this.gameObject.transform.localPosition.x != 0){
			timeLeftTxt.Text = string.Empty;
			yield break;
		}

		displayOverTimeRemaining();
		// Each pass starts a fresh coroutine instead of looping, so one chain runs every
		// refreshTime seconds until the check above ends it; each ShowMe call starts another
		// chain.
		StartCoroutine (updateTime ());
	}
	void showProOvers(){

		// Only the free version with at least one pro option unlocked uses the pro holder; every
		// other case resets the selection to index 0 and shows the paid holder.
		if(CONTROLLER.isFreeVersion){
			if (CONTROLLER.overs10Unlocked == 1 || CONTROLLER.overs15Unlocked == 1 || CONTROLLER.overs20Unlocked == 1 || CONTROLLER.overs25Unlocked == 1 ||
				CONTROLLER.overs30Unlocked == 1)
			{

				// unLockedOvers runs first because setProOvers indexes proOvers.
				unLockedOvers ();
				setProOvers ();
				proOversHolder.transform.localPosition = new Vector3 (0f, -159f, -0.01f);
				paidOversHolder.transform.localPosition = CONTROLLER.HIDEPOS;


				} else {
					CONTROLLER.oversSelectedIndex = 0;
					paidOversHolder.transform.localPosition = new Vector3 (0f, -159f, -0.01f);
					proOversHolder.transform.localPosition = CONTROLLER.HIDEPOS;
				}                
			} 
			else {
				CONTROLLER.oversSelectedIndex = 0;
				paidOversHolder.transform.localPosition = new Vector3 (0f, -159f, -0.01f);
				proOversHolder.transform.localPosition = CONTROLLER.HIDEPOS;
			}
	}

    public void addEventListener()
    {
        // Each menu button's Data is its array index; MenuSelected treats 0 as back and 1 as
        // continue.
        for (int i = 0; i < MenuBtns.Length; i++)
        {
            MenuBtns[i].Data = i;
            MenuBtns[i].SetValueChangedDelegate(MenuSelected);
        }

        // Data 0, 1 and 2 mean my team, opponent team and overs in the shared arrow handlers.
        MyLeftArrow.Data = 0;
        MyLeftArrow.SetValueChangedDelegate(LeftMenuSelected);

        OppLeftArrow.Data = 1;
        OppLeftArrow.SetValueChangedDelegate(LeftMenuSelected);

		 OverLeftArrow.Data = 2;
		 OverLeftArrow.SetValueChangedDelegate(LeftMenuSelected);
		
        MyRightArrow.Data = 0;
        MyRightArrow.SetValueChangedDelegate(RightMenuSelected);

        OppRightArrow.Data = 1;
        OppRightArrow.SetValueChangedDelegate(RightMenuSelected);

        OverRightArrow.Data = 2;
        OverRightArrow.SetValueChangedDelegate(RightMenuSelected);

		 // The pro right arrow is bound to proLeftSelected, which increments _buttonIndex, and the
		 // pro left arrow to proRightSelected, which decrements it.
		 proOverRightArrow.SetValueChangedDelegate(proLeftSelected);
		 proOverLeftArrow.SetValueChangedDelegate(proRightSelected);
        MyTeamBG.Data = 0;
        MyTeamBG.SetValueChangedDelegate(ScrollDownTeam);

        OppTeamBG.Data = 1;
        OppTeamBG.SetValueChangedDelegate(ScrollDownTeam);

		// The regular overs field is wired only outside the free version; both it and the pro
		// field pass Data 2 to DropDown.ShowMe.
		if (!CONTROLLER.isFreeVersion) {
			OverBG.Data = 2;
			OverBG.SetValueChangedDelegate (ScrollDown);
		}


		proOverBG.Data = 2;
		proOverBG.SetValueChangedDelegate (ScrollDown);
		
    }

    public void ShowMe()
    {
		// Saved selections are loaded before showProOvers and SetQuickPlay read CONTROLLER, so the
		// panel opens on the stored teams and overs.
		CONTROLLER.unlockProFeatureCurrentlySelectedMode="quickPlay";
        loadPlayerPrefsScript.GetQuickPlayList();
		showProOvers ();
        SetQuickPlay();
        this.gameObject.transform.localPosition = CONTROLLER.SHOWPOS;
		BackKeyEnable=true;
		ContinueKeyEnable=true;
		StartCoroutine (updateTime ());
    }

    public void HideMe()
    {
        BackKeyEnable = false;
        ContinueKeyEnable = false;
        // Closes any open drop-down as the panel moves away.
        DropDown.instance.DisableDropDown(null);
        this.gameObject.transform.localPosition = CONTROLLER.HIDEPOS;
    }

    public void SetQuickPlay()
    {
        if (CONTROLLER.myTeamIndex >= 0 && CONTROLLER.myTeamIndex < CONTROLLER.TeamList.Length)
        {
            MyTeamName.Text = CONTROLLER.TeamList[CONTROLLER.myTeamIndex].teamName.ToUpper();
        }

        if (CONTROLLER.opponentTeamIndex >= 0 && CONTROLLER.opponentTeamIndex < CONTROLLER.TeamList.Length)
        {
            OppTeamName.Text = CONTROLLER.TeamList[CONTROLLER.opponentTeamIndex].teamName.ToUpper();
        }

        if(CONTROLLER.oversSelectedIndex >=0 && CONTROLLER.oversSelectedIndex < CONTROLLER.TeamList.Length)
        {
            // Pads single digits to two characters, e.g. 5 becomes "05" and 20 stays "20".
            if (CONTROLLER.Overs[CONTROLLER.oversSelectedIndex] > 9)
            {
                OverTxt.Text = "" + CONTROLLER.Overs[CONTROLLER.oversSelectedIndex];
            }
            else
            {
                OverTxt.Text = "0" + CONTROLLER.Overs[CONTROLLER.oversSelectedIndex];
            }
        }

        // Team names are squeezed to half width in these two game modes.
        if(CONTROLLER.gameMode == "WPL" || CONTROLLER.gameMode == "FCL")
        {
            MyTeamName.gameObject.transform.localScale = new Vector3(0.5f, 1.0f, 1.0f);
            OppTeamName.gameObject.transform.localScale = new Vector3(0.5f, 1.0f, 1.0f);
        }
        else
        {
            MyTeamName.gameObject.transform.localScale = Vector3.one;
            OppTeamName.gameObject.transform.localScale = Vector3.one;
        }

        DisableBtns();
    }

    void DisableBtns()
    {
        // Left is blocked at index 0, and also at 1 when the opponent holds 0, because
        // LeftMenuSelected would skip over the opponent to -1.
        if (CONTROLLER.myTeamIndex < 1 || (CONTROLLER.myTeamIndex == 1 && CONTROLLER.opponentTeamIndex == 0))
        {
            MyLeftArrow.controlIsEnabled = false;
        }
        else if (CONTROLLER.myTeamIndex > 0)
        {
            MyLeftArrow.controlIsEnabled = true;
        }

        if (CONTROLLER.opponentTeamIndex < 1 || (CONTROLLER.opponentTeamIndex == 1 && CONTROLLER.myTeamIndex == 0))
        {
            OppLeftArrow.controlIsEnabled = false;
        }
        else if (CONTROLLER.opponentTeamIndex > 0)
        {
            OppLeftArrow.controlIsEnabled = true;
        }

        if(CONTROLLER.oversSelectedIndex <= 0)
        {
            OverLeftArrow.controlIsEnabled = false;
        }
        else
        {
            OverLeftArrow.controlIsEnabled = true;
        }

        // Mirror of the left rule: blocked at the last team, or one before it when the opponent
        // holds the last one.
        if (CONTROLLER.myTeamIndex >= CONTROLLER.TeamList.Length - 1 || (CONTROLLER.myTeamIndex == CONTROLLER.TeamList.Length - 2 && CONTROLLER.opponentTeamIndex >= CONTROLLER.TeamList.Length - 1))
        {
            MyRightArrow.controlIsEnabled = false;
        }
        else if (CONTROLLER.myTeamIndex < CONTROLLER.TeamList.Length - 1)
        {
            MyRightArrow.controlIsEnabled = true;
        }

        if (CONTROLLER.opponentTeamIndex >= CONTROLLER.TeamList.Length - 1 || (CONTROLLER.opponentTeamIndex == CONTROLLER.TeamList.Length - 2 && CONTROLLER.myTeamIndex >= CONTROLLER.TeamList.Length - 1))
        {
            OppRightArrow.controlIsEnabled = false;
        }
        else if (CONTROLLER.opponentTeamIndex < CONTROLLER.TeamList.Length - 1)
        {
            OppRightArrow.controlIsEnabled = true;
        }

        if(CONTROLLER.oversSelectedIndex >= CONTROLLER.Overs.Length - 1)
        {
            OverRightArrow.controlIsEnabled = false;
        }
        else
        {
            OverRightArrow.controlIsEnabled = true;
        }

		// In the free version the regular overs arrows stay disabled whatever the index.
		if(CONTROLLER.isFreeVersion)
		{
			OverLeftArrow.controlIsEnabled =false;
			OverRightArrow.controlIsEnabled = false;
		}
    }

    public void MenuSelected(IUIObject Control)
    {

        UIButton Target = (Control as UIButton);
        if (Target.Data != null)
        {
            HideMe();

            if ((int)Target.Data == 0)
            {
                MainMenu.instance.ShowMe();
            }
            else if ((int)Target.Data == 1)
            {
				// Converts a pro list position into the fixed overs index before it is saved.
				setOversSelectedIndex ();
				SavePlayerPrefs.SetQuickPlayList ();
                CONTROLLER.WPLTeamIndexA = CONTROLLER.myTeamIndex;
                CONTROLLER.WPLTeamIndexB = CONTROLLER.opponentTeamIndex;

                // Team indices are folded into the 0 to 9 range by dropping a 20 or 10 offset,
                // e.g. 23 becomes 3 and 13 becomes 3.
                if(CONTROLLER.WPLTeamIndexA >= 20)
                {
                    CONTROLLER.WPLPlayingTeamA = CONTROLLER.WPLTeamIndexA - 20;
                }
                else if (CONTROLLER.WPLTeamIndexA >= 10)
                {
                    CONTROLLER.WPLPlayingTeamA = CONTROLLER.WPLTeamIndexA - 10;
                }
                else
                {
                    CONTROLLER.WPLPlayingTeamA = CONTROLLER.WPLTeamIndexA;
                }

                if (CONTROLLER.WPLTeamIndexB >= 20)
                {
                    CONTROLLER.WPLPlayingTeamB = CONTROLLER.WPLTeamIndexB - 20;
                }
                else if (CONTROLLER.WPLTeamIndexB >= 10)
                {
                    CONTROLLER.WPLPlayingTeamB = CONTROLLER.WPLTeamIndexB - 10;
                }
                else
                {
                    CONTROLLER.WPLPlayingTeamB = CONTROLLER.WPLTeamIndexB;
                }

                // Indices from different bands can fold to the same value, e.g. 13 and 3 both give
                // 3; B then moves up to 4, or down by one when it is 9 or more.
                if (CONTROLLER.WPLPlayingTeamA == CONTROLLER.WPLPlayingTeamB)
                {
                    if (CONTROLLER.WPLPlayingTeamB >= 9)
                    {
                        CONTROLLER.WPLPlayingTeamB--;
                    }
                    else
                    {
                        CONTROLLER.WPLPlayingTeamB++;
                    }
                } 

                TossPage.instance.ShowMe();
            }
        }
    }

    public void LeftMenuSelected(IUIObject Control)
    {

        UIButton Target = (Control as UIButton);
        if (Target != null)
        {

            if ((int)Target.Data == 0)
            {
                // Landing on the opponent's index steps once more, e.g. my 3 with opponent 2 gives
                // my 1; DisableBtns keeps this from going below 0.
                CONTROLLER.myTeamIndex--;
                if (CONTROLLER.myTeamIndex == CONTROLLER.opponentTeamIndex)
                {
                    CONTROLLER.myTeamIndex--;
                }
            }
            else if ((int)Target.Data == 1)
            {
                CONTROLLER.opponentTeamIndex--;
                if (CONTROLLER.myTeamIndex == CONTROLLER.opponentTeamIndex)
                {
                    CONTROLLER.opponentTeamIndex--;
                }
            }
            else if ((int)Target.Data == 2)
            {
                CONTROLLER.oversSelectedIndex--;
            }

            SetQuickPlay();
        }
    }

    public void RightMenuSelected(IUIObject Control)
    {

        UIButton Target = (Control as UIButton);
        if (Target != null)
        {

            if ((int)Target.Data == 0)
            {
                // Same skip going right: my 2 with opponent 3 gives my 4.
                CONTROLLER.myTeamIndex++;
                if (CONTROLLER.myTeamIndex == CONTROLLER.opponentTeamIndex)
                {
                    CONTROLLER.myTeamIndex++;
                }
            }
            else if ((int)Target.Data == 1)
            {
                CONTROLLER.opponentTeamIndex++;
                if (CONTROLLER.myTeamIndex == CONTROLLER.opponentTeamIndex)
                {
                    CONTROLLER.opponentTeamIndex++;
                }
            }
            else if ((int)Target.Data == 2)
            {
                CONTROLLER.oversSelectedIndex++;
            }

            SetQuickPlay();
        }
    }

	void proLeftSelected(IUIObject Control)
	{
		UIButton Target = (Control as UIButton);
		if (Target != null) {
			_buttonIndex++;

			setProOvers ();
		}
	}

	void proRightSelected(IUIObject Control)
	{
		UIButton Target = (Control as UIButton);
		if (Target != null) {
			_buttonIndex--;

			setProOvers ();
		}
	}

	public void assignOverText(int _btnInd){
		_buttonIndex = _btnInd;
		setProOvers ();
	}

	void setProOvers(){
		// Number of unlocked pro options, which is the last valid index of proOvers because the
		// list also holds a base entry; e.g. two unlocked gives three entries and the right arrow
		// stops at index 2.
		int _proOverlen = CONTROLLER.overs10Unlocked + CONTROLLER.overs15Unlocked +
			CONTROLLER.overs20Unlocked + CONTROLLER.overs25Unlocked + CONTROLLER.overs30Unlocked;

		// The text is written only for a non-negative index on a non-empty list, but the arrow
		// states and oversSelectedIndex are updated in every case.
		if (_buttonIndex >= 0 && proOvers.Count >0) {
			if (proOvers [_buttonIndex] > 9) {
				proOverTxt.Text = "" + proOvers [_buttonIndex];
			} else {
				proOverTxt.Text = "0" + proOvers [_buttonIndex];
			}
		}

		if (_buttonIndex <= 0)
		{
			proOverLeftArrow.controlIsEnabled = false;
		}
		else
		{
			proOverLeftArrow.controlIsEnabled = true;
		}

		if (_buttonIndex >= _proOverlen)
		{
			proOverRightArrow.controlIsEnabled = false;
		}
		else
		{
			proOverRightArrow.controlIsEnabled = true;
		}
		// Here oversSelectedIndex holds a proOvers position, not a CONTROLLER.Overs index, until
		// setOversSelectedIndex converts it.
		CONTROLLER.oversSelectedIndex = _buttonIndex;
	}

	void setOversSelectedIndex(){
		if (CONTROLLER.isFreeVersion) {
			if (CONTROLLER.overs10Unlocked == 1 || CONTROLLER.overs15Unlocked == 1 || CONTROLLER.overs20Unlocked == 1 || CONTROLLER.overs25Unlocked == 1 ||
				CONTROLLER.overs30Unlocked == 1)
			{
				// Maps the chosen overs value to the fixed index 0 to 5 (5 to 0, 10 to 1, up to 30
				// to 5), e.g. with only 20 unlocked, position 1 holds 20 and becomes index 3; a
				// value matching none leaves the index as is.
				if (proOvers [CONTROLLER.oversSelectedIndex] == 5) {
					CONTROLLER.oversSelectedIndex = 0;
				} else if (proOvers [CONTROLLER.oversSelectedIndex] == 10) {
					CONTROLLER.oversSelectedIndex = 1;
				} else if (proOvers [CONTROLLER.oversSelectedIndex] == 15) {
					CONTROLLER.oversSelectedIndex = 2;
				} else if (proOvers [CONTROLLER.oversSelectedIndex] == 20) {
					CONTROLLER.oversSelectedIndex = 3;
				} else if (proOvers [CONTROLLER.oversSelectedIndex] == 25) {
					CONTROLLER.oversSelectedIndex = 4;
				} else if (proOvers [CONTROLLER.oversSelectedIndex] == 30) {
					CONTROLLER.oversSelectedIndex = 5;
				}
			}
		} 
	}

	public void ScrollDown(IUIObject Control)
	{
		var Target = Control as UIStateToggleBtn;
		if (Target != null)
		{
			// In the free version with nothing unlocked, tapping the overs field opens no
			// drop-down.
			if (CONTROLLER.isFreeVersion) {
				if (CONTROLLER.overs10Unlocked == 0 && CONTROLLER.overs15Unlocked == 0 && CONTROLLER.overs20Unlocked == 0 &&
					CONTROLLER.overs25Unlocked == 0 && CONTROLLER.overs30Unlocked == 0) {
					return;
				}

			} 
			DropDown.instance.ShowMe ((int)Target.Data);
		}
	}

	public void ScrollDownTeam(IUIObject Control)
	{
		var Target = Control as UIStateToggleBtn;
		if (Target != null)
		{
			DropDown.instance.ShowMe((int)Target.Data);
		}
	}

    public void BackKeySelected()
    {
        // HideMe clears BackKeyEnable and ContinueKeyEnable, so these keys act only while the
        // panel is shown.
        if (BackKeyEnable)
        {
            MenuSelected(MenuBtns[0]);
        }
    }

    public void KeySSelected()
    {
        if (ContinueKeyEnable)
        {
            MenuSelected(MenuBtns[1]);
        }
    }
}
