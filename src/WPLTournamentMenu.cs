/*
 * Drives the tournament setup screen, where the player picks a team and an overs count before
 * entering the league. The team is a position in CONTROLLER.WPLTeamList that the arrows step
 * through. The overs count comes in two forms: paid builds step CONTROLLER.oversSelectedIndex over
 * CONTROLLER.Overs, while free builds step through proOvers, a list of unlocked overs values.
 * Because setProOvers writes a proOvers position into CONTROLLER.oversSelectedIndex, continue
 * turns it back into a tier index before saving and opening WPLLeaguePage. While the panel is at x
 * 0, a repeating coroutine shows the validity text for the selected unlocked tier.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

#pragma warning disable 618

public class WPLTournamentMenu : MonoBehaviour
{
	public static WPLTournamentMenu instance;
	private LoadPlayerPrefs loadPlayerPrefsScript;
	private ButtonSource ButtonSoundScript;
	public bool BackKeyEnable = false;
	public bool ContinueKeyEnable = false;
	public SpriteText MyTeamName;
	public SpriteText OverTxt;
	public UIButton MyLeftArrow;
	public UIButton OverLeftArrow;
	public UIButton MyRightArrow;
	public UIButton OverRightArrow;
	public UIStateToggleBtn OverBG;
	public UIButton[] MenuBtns;
	/// <summary>
	/// Position within CONTROLLER.WPLTeamList, not a team index; MenuSelected resolves it on
	/// continue.
	/// </summary>
	private int CurrentTeam = 0;
	public GameObject proOversHolder;
	public GameObject paidOversHolder;		
	public UIButton proOverRightArrow;
	public UIButton proOverLeftArrow;	
	public UIStateToggleBtn proOverBG;
	public UIStateToggleBtn MyTeamBG;
	public SpriteText proOverTxt;
	public SpriteText timeLeftTxt;
	/// <summary>
	/// Overs values available in free builds: 5 first, then each unlocked tier in ascending order.
	/// </summary>
	public List<int> proOvers;
	/// <summary>
	/// Position within proOvers for the free-build overs selector.
	/// </summary>
	private int _buttonIndex = 0;
	/// <summary>
	/// Seconds between refreshes of the validity text in updateTime.
	/// </summary>
	private float refreshTime = .2f;
	protected void Awake()
	{
		instance = this;
		loadPlayerPrefsScript = GameObject.Find("LoadPlayerPrefs").GetComponent<LoadPlayerPrefs>();
		ButtonSoundScript = GameObject.Find("ButtonSource").GetComponent<ButtonSource>();
		HideMe();
		showProOvers ();
	}
		
		/// <summary>
		/// Resets both selections to the first entry and rebuilds proOvers, so a tier that is no
		/// longer unlocked cannot stay selected.
		/// </summary>
		public void lockOversAfterValidityExpired(){
				_buttonIndex=0;
				CurrentTeam = 0;
				unLockedOvers ();
				setProOvers ();
				DropDown.instance.DisableDropDown(null);
		}

		private void unLockedOvers(){
				// For example, with only 10 and 20 unlocked the list is [5, 10, 20].
				proOvers = new List<int> ();
				proOvers.Add (5);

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

		private void displayOverTimeRemaining(){
				timeLeftTxt.Text = string.Empty;
				// Shows the validity status of the selected value only if its tier is still
				// unlocked; 5 overs has none and leaves the text empty.
				if(CONTROLLER.overs10Unlocked==1 && proOvers[_buttonIndex]==10){
						timeLeftTxt.Text = CONTROLLER.overs10TimeValidityStatus;
				}else if(CONTROLLER.overs15Unlocked==1 && proOvers[_buttonIndex]==15){
						timeLeftTxt.Text = CONTROLLER.overs15TimeValidityStatus;
				}else if(CONTROLLER.overs20Unlocked==1 && proOvers[_buttonIndex]==20){
						timeLeftTxt.Text = CONTROLLER.overs20TimeValidityStatus;
				}else if(CONTROLLER.overs25Unlocked==1 && proOvers[_buttonIndex]==25){
						timeLeftTxt.Text = CONTROLLER.overs25TimeValidityStatus;
				}else if(CONTROLLER.overs30Unlocked==1 && proOvers[_buttonIndex]==30){
						timeLeftTxt.Text = CONTROLLER.overs30TimeValidityStatus;
				}
		}

		IEnumerator updateTime() {
				yield return new WaitForSeconds(refreshTime);
				// Reschedules itself every refreshTime seconds while the panel's x is 0 and a tier
				// is unlocked. Any other case clears the text and ends the loop, so ShowMe starts
				// it again.
				if(CONTROLLER.isFreeVersion && (CONTROLLER.overs10Unlocked==1 || CONTROLLER.overs15Unlocked==1 || CONTROLLER.overs20Unlocked==1 || CONTROLLER.overs25Unlocked==1 || CONTROLLER.overs30Unlocked==1) && gameObject.transform.localPosition.x==0){
						displayOverTimeRemaining();
						StartCoroutine(updateTime());
				}else{
						timeLeftTxt.Text = string.Empty;
				}
		}
		
		void showProOvers(){
				if(CONTROLLER.isFreeVersion){
						if(CONTROLLER.overs10Unlocked==1 || CONTROLLER.overs15Unlocked==1 || CONTROLLER.overs20Unlocked==1 || CONTROLLER.overs25Unlocked==1 || CONTROLLER.overs30Unlocked==1){
								unLockedOvers();
								setProOvers();
								proOversHolder.transform.localPosition=new Vector3(0,-159,-0.01f);
								paidOversHolder.transform.localPosition=CONTROLLER.HIDEPOS;
						} else if(CONTROLLER.overs10Unlocked==0 && CONTROLLER.overs15Unlocked==0 && CONTROLLER.overs20Unlocked==0 && CONTROLLER.overs25Unlocked==0 && CONTROLLER.overs30Unlocked==0){
								proOversHolder.transform.localPosition=new Vector3(0,-159,-0.01f);
								paidOversHolder.transform.localPosition=CONTROLLER.HIDEPOS;
								proOverRightArrow.controlIsEnabled = false;
								proOverLeftArrow.controlIsEnabled = false;
						}
				}
				else{
						paidOversHolder.transform.localPosition=new Vector3(0,-159,-0.01f);
						proOversHolder.transform.localPosition=CONTROLLER.HIDEPOS;
				}
		}
		
	public void addEventListener()
	{
		for(int i=0;i<MenuBtns.Length;i++)
		{
			MenuBtns[i].Data = i;
			MenuBtns[i].SetValueChangedDelegate(MenuSelected);
			MenuBtns[i].soundOnClick = ButtonSoundScript.audioSource;
		}
		MyLeftArrow.Data = 0;
		MyLeftArrow.SetValueChangedDelegate(LeftMenuSelected);
		OverLeftArrow.Data = 1;
		OverLeftArrow.SetValueChangedDelegate(LeftMenuSelected);
		
		// Data 0 steps the team and Data 1 steps the overs index, in both arrow handlers.
		MyRightArrow.Data = 0;
		MyRightArrow.SetValueChangedDelegate(RightMenuSelected);
		OverRightArrow.Data = 1;
		OverRightArrow.SetValueChangedDelegate(RightMenuSelected);
		
		// The right arrow goes to proLeftSelected, which increments _buttonIndex, and the left
		// arrow to proRightSelected, which decrements it.
		proOverRightArrow.SetValueChangedDelegate(proLeftSelected);
		proOverLeftArrow.SetValueChangedDelegate(proRightSelected);
		
		MyTeamBG.Data=0;
		MyTeamBG.SetValueChangedDelegate(ScrollDownTeam);
		// Free builds open the overs drop-down only from proOverBG.
		if(!CONTROLLER.isFreeVersion){
				OverBG.Data=2;
				OverBG.SetValueChangedDelegate(ScrollDown);
		}
		proOverBG.Data=2;
		proOverBG.SetValueChangedDelegate(ScrollDown);
	}
	
	public void ShowMe()
	{
		CONTROLLER.unlockProFeatureCurrentlySelectedMode = "tournament";
		loadPlayerPrefsScript.GetTournamentList();
		// Each showing starts back at the first team in WPLTeamList.
		CurrentTeam = 0;
		showProOvers();
		SetTournamentPlay();
		gameObject.transform.localPosition = CONTROLLER.SHOWPOS;
		BackKeyEnable = true;
		ContinueKeyEnable = true;
		StartCoroutine (updateTime());
	}
	
	public void HideMe()
	{
		BackKeyEnable = false;
		ContinueKeyEnable = false;
		DropDown.instance.DisableDropDown(null);
		gameObject.transform.localPosition = CONTROLLER.HIDEPOS;
	}
			
	public void SetTournamentPlay()
	{	
		if(CurrentTeam>=0 && CurrentTeam<CONTROLLER.WPLTeamList.Length)
		{	
				
			int _currentTeam = CONTROLLER.WPLTeamList[CurrentTeam];			
			MyTeamName.Text = CONTROLLER.TeamList[_currentTeam].teamName.ToUpper();
			MyTeamName.gameObject.transform.localScale = new Vector3(0.5f,1,1);
			// Stores the list position here; MenuSelected replaces it with the resolved team index
			// on continue.
			CONTROLLER.myTeamIndex = CurrentTeam;			
		}
		
		if(CONTROLLER.oversSelectedIndex>=0 && CONTROLLER.oversSelectedIndex<CONTROLLER.Overs.Length)
		{	
				
			// Pads to two digits: 5 shows "05" and 20 shows "20".
			if(CONTROLLER.Overs[CONTROLLER.oversSelectedIndex]>9)
			{
				OverTxt.Text = string.Empty+CONTROLLER.Overs[CONTROLLER.oversSelectedIndex];
			}
			else
			{
				OverTxt.Text = "0"+CONTROLLER.Overs[CONTROLLER.oversSelectedIndex];
			}
			
		}
		DisableBtns();	
	}
		
		/// <summary>
		/// Sets the team from outside, for example from a drop-down; unlike SetTournamentPlay it
		/// leaves CONTROLLER.myTeamIndex and the overs text alone.
		/// </summary>
		public void SetTournamentTeams(int _currentTeam){
				CurrentTeam = _currentTeam;
				if(CurrentTeam>=0 && CurrentTeam<CONTROLLER.WPLTeamList.Length)
				{	
						
						int currentTeam = CONTROLLER.WPLTeamList[CurrentTeam];
						MyTeamName.Text = CONTROLLER.TeamList[currentTeam].teamName.ToUpper();
						MyTeamName.gameObject.transform.localScale = new Vector3(0.5f,1,1);
						
				}				
				DisableBtns();
		}
		
		/// <summary>
		/// The left and right arrow handlers do no bounds checks themselves; this method disables
		/// each arrow at its end. For example, with 8 teams and CurrentTeam 7 the right team arrow
		/// is disabled.
		/// </summary>
		private void DisableBtns(){
				if(CurrentTeam<=0){
						MyLeftArrow.controlIsEnabled = false;
				}else if(CurrentTeam>0){
						MyLeftArrow.controlIsEnabled = true;
				}
				
				if(CONTROLLER.oversSelectedIndex<=0){
						OverLeftArrow.controlIsEnabled = false;
				}else{
						OverLeftArrow.controlIsEnabled = true;
				}
				
				if(CurrentTeam>=CONTROLLER.WPLTeamList.Length-1){
						MyRightArrow.controlIsEnabled = false;
				}else if(CurrentTeam<CONTROLLER.WPLTeamList.Length-1){
						MyRightArrow.controlIsEnabled = true;
				}
				
				if(CONTROLLER.oversSelectedIndex>=CONTROLLER.Overs.Length-1){
						OverRightArrow.controlIsEnabled = false;
				}else{
						OverRightArrow.controlIsEnabled = true;
				}
		}
		
		public void MenuSelected(IUIObject Control)
		{
				UIButton btn=Control as UIButton;
				if(btn.Data!=null){
						
						// Hidden before either branch, so the key flags are off before the next
						// screen shows.
						HideMe();
						if((int)btn.Data==0){
								ChooseTeams.instance.ShowMe();
						}else if((int)btn.Data==1){
								CONTROLLER.myTeamIndex = CONTROLLER.WPLTeamList[CurrentTeam];
								// Converts the free-build selection to a tier index before the
								// tournament list is saved.
								setOversSelectedIndex ();
								SavePlayerPrefs.SetTournamentList();
								loadPlayerPrefsScript.GetWPLPoints();
						
								WPLLeaguePage.instance.ShowMe();
						}
				}
		}
		
		public void LeftMenuSelected(IUIObject Control){
				
				UIButton btn=Control as UIButton;
				if(btn!=null){
						if((int)btn.Data==0){
								CurrentTeam--;
						}else if((int)btn.Data==1){
								CONTROLLER.oversSelectedIndex--;				
						}
						SetTournamentPlay ();
				}
		}
		
		public void RightMenuSelected(IUIObject Control){
				UIButton btn=Control as UIButton;
				if(btn!=null){
						if((int)btn.Data==0){
								CurrentTeam++;
						}else if((int)btn.Data==1){
								CONTROLLER.oversSelectedIndex++;					
						}
						SetTournamentPlay ();
				}
		}
		
		void proLeftSelected(IUIObject Control){
				UIButton btn=Control as UIButton;
				if(btn!=null){
						_buttonIndex++;
						setProOvers ();
				}
		}
		
		void proRightSelected(IUIObject Control){
				UIButton btn=Control as UIButton;
				if(btn!=null){
						_buttonIndex--;
						setProOvers ();
				}
		}
		
		public void assignOverText(int _btnInd){
				_buttonIndex=_btnInd;
				setProOvers();
		}
		
		void setProOvers(){
				// Counts the unlocked tiers. proOvers holds one entry more than that count, so its
				// last valid position equals maxProOvers; with 10 and 20 unlocked, max is 2 and
				// position 2 (20 overs) disables the right arrow.
				int maxProOvers = (CONTROLLER.overs10Unlocked+CONTROLLER.overs15Unlocked+CONTROLLER.overs20Unlocked+CONTROLLER.overs25Unlocked+CONTROLLER.overs30Unlocked);
				
				if(_buttonIndex>=0 && proOvers.Count>0){
						if(proOvers[_buttonIndex]>9){
								proOverTxt.Text = string.Empty+proOvers[_buttonIndex];
						}
						else{
								proOverTxt.Text = "0"+proOvers[_buttonIndex];
						}
				}
				
				if(_buttonIndex<=0){
						proOverLeftArrow.controlIsEnabled = false;
				}else{
						proOverLeftArrow.controlIsEnabled = true;
				}
				
				if(_buttonIndex>=maxProOvers){
						proOverRightArrow.controlIsEnabled = false;
				}else{
						proOverRightArrow.controlIsEnabled = true;
				}
		
				// This is a proOvers position, not a tier index; setOversSelectedIndex converts it
				// on continue.
				CONTROLLER.oversSelectedIndex = _buttonIndex;
		}
		
		void setOversSelectedIndex(){
				if(CONTROLLER.isFreeVersion){
						if(CONTROLLER.overs10Unlocked==1 || CONTROLLER.overs15Unlocked==1 || CONTROLLER.overs20Unlocked==1 || CONTROLLER.overs25Unlocked==1 || CONTROLLER.overs30Unlocked==1){
								// Maps the selected value to its tier index: 5 to 0, 10 to 1 and
								// so on up to 30 to 5. With [5, 10, 20] and position 2 the value
								// is 20, which gives index 3.
								if(proOvers[CONTROLLER.oversSelectedIndex]==5){
										CONTROLLER.oversSelectedIndex=0;
								}else if(proOvers[CONTROLLER.oversSelectedIndex]==10){
										CONTROLLER.oversSelectedIndex=1;
								}else if(proOvers[CONTROLLER.oversSelectedIndex]==15){
										CONTROLLER.oversSelectedIndex=2;
								}else if(proOvers[CONTROLLER.oversSelectedIndex]==20){
										CONTROLLER.oversSelectedIndex=3;
								}else if(proOvers[CONTROLLER.oversSelectedIndex]==25){
										CONTROLLER.oversSelectedIndex=4;
								}else if(proOvers[CONTROLLER.oversSelectedIndex]==30){
										CONTROLLER.oversSelectedIndex=5;
								}
						}
				}
		}
		
		public void ScrollDown(IUIObject Control)
		{
				UIStateToggleBtn btn=Control as UIStateToggleBtn;
				if(btn!=null)
				{
						if(CONTROLLER.isFreeVersion){
								// In a free build with no tier unlocked, the overs drop-down is
								// not opened.
								if(CONTROLLER.overs10Unlocked==0 && CONTROLLER.overs15Unlocked==0 && CONTROLLER.overs20Unlocked==0 && CONTROLLER.overs25Unlocked==0 && CONTROLLER.overs30Unlocked==0){
										return;
								}
						}
						DropDown.instance.ShowMe((int)btn.Data);
				}
		}
		
	public void ScrollDownTeam(IUIObject Control)
	{
		UIStateToggleBtn btn=Control as UIStateToggleBtn;
		if(btn!=null)
		{
			// Data 0, set in addEventListener, opens the team drop-down.
			DropDown.instance.ShowMe((int)btn.Data);
		}
	}
			
	/// <summary>
	/// Works like pressing the back button while the panel is shown.
	/// </summary>
	public void BackKeySelected()
	{
		if(BackKeyEnable)//Back Key Enable
		{
			MenuSelected(MenuBtns[0]);
		}
	}
	
	/// <summary>
	/// Works like pressing continue while the panel is shown.
	/// </summary>
	public void KeySSelected()
	{
		if(ContinueKeyEnable)//Continue Key Enable
		{
			MenuSelected(MenuBtns[1]);
		}
	}
}
