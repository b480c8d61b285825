/*
 * Shows one tournament match with its title, its match number and both team names. From it the
 * player can auto-generate the result or pick a side to play, which leads to the toss page. ShowMe
 * is a coroutine: it hides and clears the two side buttons with canToggle off, waits briefly, then
 * shows them and turns canToggle on. The back button returns to the page for the current
 * CONTROLLER.TournamentStage by moving that page on screen and setting its key flags.
 */
using UnityEngine;
using System.Collections;

public class WPLLeagueRound : MonoBehaviour
{
	public static WPLLeagueRound instance;
	
	ButtonSource ButtonSoundScript;

	public SpriteText MatchNumber;
	public SpriteText MatchTeams;
	public SpriteText TeamAName;
	public SpriteText TeamBName;
	
	public SpriteText titleText;

	public UIButton AutoGenerateBtn;
	public UIRadioBtn TeamABtn;
	public UIRadioBtn TeamBBtn;

	public bool BackKeyEnable;
	
	public UIButton[] MenuBtns;
	
	/// <summary>
	/// Stays false while ShowMe resets the side buttons, so ParticipateGame ignores any change that
	/// the reset raises.
	/// </summary>
	bool canToggle;

	// Use this for initialization
	void Awake ()
	{
		instance = this;		
		ButtonSoundScript = GameObject.Find ("ButtonSource").GetComponent<ButtonSource> ();
		
		
		HideMe ();
	}
	
	void Start ()
	{
		// Sets the initial title from the stage; ShowMe sets it again each time the screen opens.
		if(CONTROLLER.TournamentStage == 0)
		{
			titleText.Text = "LEAGUE ROUND";
		}
		else
		{
			titleText.Text = "QUALIFIER";
		}
	}
	public void addEventListener ()
	{
		for (int i=0; i<MenuBtns.Length; i++) {
			MenuBtns [i].Data = i;
			MenuBtns [i].SetValueChangedDelegate (MenuSelected);
			MenuBtns [i].soundOnClick = ButtonSoundScript.audioSource;
		}
		AutoGenerateBtn.SetValueChangedDelegate(AutoGenerateGame);
		TeamABtn.SetValueChangedDelegate(ParticipateGame);
		TeamBBtn.SetValueChangedDelegate(ParticipateGame);
	}
	
	string CheckforTitle()
	{
		string str = " ";

		// Only IDs 45 to 48 have a title; any other value returns a single space.
		if(CONTROLLER.QualifierMatchID == 45)
		{
			str = "QUALIFIER 1";
		}
		else if(CONTROLLER.QualifierMatchID == 46)
		{
			str = "ELIMINATOR";
		}
		else if(CONTROLLER.QualifierMatchID == 47)
		{
			str = "QUALIFIER 2";
		}
		else if(CONTROLLER.QualifierMatchID == 48)
		{
			str = "FINAL";
		}
		return str;
	}
	
	public IEnumerator ShowMe ()
	{
		// A group match ID below 45 counts as a league match, and any other ID takes its title
		// from the qualifier ID.
		if(CONTROLLER.GroupMatchID < 45)
		{
			titleText.Text = "LEAGUE ROUND";
		}
		else
		{
			titleText.Text = CheckforTitle();
		}
	
		canToggle = false;
		TeamABtn.Hide(true);
		TeamBBtn.Hide(true);
		SetLeagueRound ();
		gameObject.transform.localPosition = CONTROLLER.SHOWPOS;
		BackKeyEnable = true;
		TeamABtn.Value = false;
		TeamBBtn.Value = false;
		// The side buttons reappear only after this delay, once their Value has been reset to
		// false.
		yield return new WaitForSeconds(0.001f);
		TeamABtn.Hide(false);
		TeamBBtn.Hide(false);
		canToggle = true;
	}
	
	public void HideMe ()
	{
		BackKeyEnable = false;
		gameObject.transform.localPosition = CONTROLLER.HIDEPOS;
	}
	
	private void SetLeagueRound ()
	{
		// Each team name is preceded by a white Color and " Vs " by a cyan one (0,1,1), all
		// concatenated into one string.
		string vsText = new Color (1, 1, 1) + CONTROLLER.TeamList [CONTROLLER.WPLTeamIndexA].teamName;

		vsText = vsText + new Color (0, 1, 1) + " Vs ";
		vsText = vsText + new Color (1, 1, 1) + CONTROLLER.TeamList [CONTROLLER.WPLTeamIndexB].teamName;
		if (CONTROLLER.GroupMatchID < 45) {
			// Numbers are shown one-based: group ID 0 shows "MATCH #1", and qualifier ID 45 shows
			// "MATCH #46".
			MatchNumber.Text = "MATCH #" + (CONTROLLER.GroupMatchID + 1);
		} else {
			MatchNumber.Text = "MATCH #" + (CONTROLLER.QualifierMatchID +1);
		}		
		MatchTeams.Text = vsText;
		
		
		TeamAName.Text = CONTROLLER.TeamList [CONTROLLER.WPLTeamIndexA].teamName;
		TeamBName.Text = CONTROLLER.TeamList [CONTROLLER.WPLTeamIndexB].teamName;

	}
	
	public void MenuSelected (IUIObject Control)
	{
		UIButton btn = (UIButton)Control as UIButton;
		if (btn != null) {
			// The screen hides for any tagged button, but only Data 0 shows another page.
			HideMe ();
			if ((int)btn.Data == 0) {
				if(CONTROLLER.TournamentStage == 0)
				{
					// The page is restored by position and flags alone, without its ShowMe, so its
					// contents are not rebuilt.
					WPLLeaguePage.instance.gameObject.transform.localPosition = CONTROLLER.SHOWPOS;
					WPLLeaguePage.instance.BackKeyEnable = true;
					WPLLeaguePage.instance.ContinueKeyEnable = true;
				}
				else if (CONTROLLER.TournamentStage == 1)
				{
					WPLPlayOff.instance.gameObject.transform.localPosition = CONTROLLER.SHOWPOS;
					WPLPlayOff.instance.BackKeyEnable = true;
					WPLPlayOff.instance.ContinueKeyEnable = true;
				}
				else if (CONTROLLER.TournamentStage == 2)
				{
					WPLFinal.instance.gameObject.transform.localPosition = CONTROLLER.SHOWPOS;
					WPLFinal.instance.BackKeyEnable = true;
					WPLFinal.instance.ContinueKeyEnable = true;
				}
			}
		}
	}
	
	public void AutoGenerateGame (IUIObject Control)
	{
		UIButton btn = (UIButton)Control as UIButton;
		if (btn != null) {
			HideMe ();
			// The auto-generate screen takes over; this screen stays hidden.
			AutoGenerate.instance.ShowMe();
		}
	}

	public void ParticipateGame (IUIObject Control)
	{
		UIRadioBtn btn = (UIRadioBtn)Control as UIRadioBtn;
		if (btn != null && canToggle) {
			
			HideMe ();
			
			// Both side buttons share this handler, so any accepted change decides the side from
			// TeamABtn alone: if it is on, the user plays team A, otherwise team B.
			if (TeamABtn.Value) {
				
				CONTROLLER.myTeamIndex = CONTROLLER.WPLTeamIndexA;
				CONTROLLER.opponentTeamIndex = CONTROLLER.WPLTeamIndexB;
			} else {
				CONTROLLER.myTeamIndex = CONTROLLER.WPLTeamIndexB;
				CONTROLLER.opponentTeamIndex = CONTROLLER.WPLTeamIndexA;
			}
			
			TossPage.instance.ShowMe ();
		}
	}
	
	public void BackKeySelected ()
	{
		if (BackKeyEnable)
			MenuSelected (MenuBtns [0]);
	}
	

}
