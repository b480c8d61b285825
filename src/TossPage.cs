/*
 * Toss screen that stays in the scene and is shown or hidden by moving it between
 * CONTROLLER.SHOWPOS and CONTROLLER.HIDEPOS. ShowMe fills in team names and flags from CONTROLLER,
 * or opens a confirm popup instead when the autosave file has content. Button 0 returns to a page
 * picked by play mode, game mode and tournament stage. Buttons 1 and 2 record who bats first and
 * open the squad page, optionally after an interstitial ad.
 */
using UnityEngine;
using System.Collections;

public class TossPage : MonoBehaviour
{
	public static TossPage instance;
	public SpriteText MyTeamName;
	public SpriteText OppTeamName;
	public SpriteText ResultText;
	public UIStateToggleBtn MyTeamFlag;
	public UIStateToggleBtn OppTeamFlag;
	public UIButton[] MenuBtns;	
	public bool BackKeyEnable;

	
	protected void Awake()
	{
		instance = this;
		// Awake moves the page off-screen at once, so it stays hidden until ShowMe is called.
		HideMe();
	}
	public void addEventListener()
	{
		for (int i = 0; i < MenuBtns.Length; i++)
		{
			// Each button's Data holds its index, which MenuSelected uses to route: 0 back, 1 bat
			// first, 2 bowl first.
			MenuBtns[i].Data = i;
			MenuBtns[i].SetValueChangedDelegate(MenuSelected);
		}
		// The flags only display team state, so taps on them are disabled.
		MyTeamFlag.controlIsEnabled = false;
		OppTeamFlag.controlIsEnabled = false;
	}
	public void ShowMe()
	{
		string tempStr = string.Empty;
		tempStr = AutoSave.ReadFile();
		
		// Only an empty or null read counts as no saved game; only then are the four tournament
		// stage pages hidden and the toss shown.
		if(tempStr == string.Empty || tempStr == null)
		{
			LeaguePage.instance.HideMe();
			QuaterFinal.instance.HideMe();
			SemiFinal.instance.HideMe();	
			Final.instance.HideMe();	
			
			SetTossPage();
			
			this.gameObject.transform.localPosition = CONTROLLER.SHOWPOS;
			BackKeyEnable = true; 
		}
		else
			ShowSaveGamePopup();
	}
	public void ShowSaveGamePopup()
	{
		GameObject loadObj = Resources.Load("Prefabs/GameQuitConfirm") as GameObject;
		GameObject temp = GameObject.Instantiate(loadObj) as GameObject;
		temp.name = "SaveGamePopup";
		temp.transform.localPosition = new Vector3(0, 0, 1);	
		
		// The popup is tagged with where it was opened from only if QuitConfirm.instance is
		// non-null at this point.
		if(QuitConfirm.instance != null)
			QuitConfirm.instance.calledFrom = "toss";
	}
	public void HideMe()
	{
		BackKeyEnable = false; 
		this.gameObject.transform.localPosition = CONTROLLER.HIDEPOS;
	}
	
	void SetTossPage()
	{
		// ResultText is changed only when tossWonBy is 0; otherwise it keeps its current text.
		if(CONTROLLER.tossWonBy == 0)
			ResultText.Text = "You have won\nthe toss,\nchoose to...";
		
		MyTeamName.Text = CONTROLLER.TeamList[CONTROLLER.myTeamIndex].teamName.ToUpper();
		OppTeamName.Text = CONTROLLER.TeamList[CONTROLLER.opponentTeamIndex].teamName.ToUpper();
		
		// Flag states are named from the team index, e.g. myTeamIndex 3 gives "State 3".
		string tempStr = "State " + CONTROLLER.myTeamIndex;
	 	MyTeamFlag.SetToggleState(tempStr);
		
		tempStr = "State " + CONTROLLER.opponentTeamIndex;
	 	OppTeamFlag.SetToggleState(tempStr);
		
		// In WPL or FCL mode the flags are overwritten with the mode name, and the team names are
		// squeezed to half width.
		if(CONTROLLER.gameMode == "WPL" || CONTROLLER.gameMode == "FCL"){
			MyTeamFlag.SetToggleState(CONTROLLER.gameMode);
			OppTeamFlag.SetToggleState(CONTROLLER.gameMode);
			
			MyTeamName.gameObject.transform.localScale = new Vector3 (0.5f, 1, 1);
			OppTeamName.gameObject.transform.localScale = new Vector3 (0.5f, 1, 1);			
		}
		else
		{
			MyTeamName.gameObject.transform.localScale = Vector3.one;
			OppTeamName.gameObject.transform.localScale = Vector3.one;
		}

		// For the facebook store the flags are set once more, and this last call wins: "State "
		// plus the logo in WCC mode, "Custom " plus the logo otherwise.
		if(CONTROLLER.STORE == "facebook")
		{
			if(CONTROLLER.gameMode == "WCC")
				tempStr = "State " + CONTROLLER.fbMyTeamLogo;
			else
				tempStr = "Custom " + CONTROLLER.fbMyTeamLogo;
		 	MyTeamFlag.SetToggleState(tempStr);
			
			if(CONTROLLER.gameMode == "WCC")
				tempStr = "State " + CONTROLLER.fbOppTeamLogo;
			else
				tempStr = "Custom " + CONTROLLER.fbOppTeamLogo;
			
		 	OppTeamFlag.SetToggleState(tempStr);
		}
	}
	
	public void MenuSelected(IUIObject Control)	
	{
		UIButton selectedButton = Control as UIButton;
		if (selectedButton.Data != null)
		{
			HideMe();
			if ((int)selectedButton.Data == 0)
			{
				// PlayModeSelected 0 is the quick-play path; if CurrentMenu is "Controls" the
				// settings prefab opens instead of QuickPlay.
				if(CONTROLLER.PlayModeSelected == 0)
				{
					if(CONTROLLER.CurrentMenu != "Controls")
					{
						QuickPlay.instance.ShowMe();	
					}
					else
					{
						GameObject loadObj = Resources.Load("Prefabs/11_Settings") as GameObject;
						GameObject temp = GameObject.Instantiate(loadObj) as GameObject;
						temp.name = "11_Settings";
						temp.transform.localPosition = new Vector3(0, 0, 1);	
					}
				}
				else
				{
					if(CONTROLLER.gameMode == "WCC")
					{
						if(CONTROLLER.TournamentStage == 0)
							LeaguePage.instance.ShowMe();
						else if(CONTROLLER.TournamentStage == 1)
							QuaterFinal.instance.ShowMe();
						else if(CONTROLLER.TournamentStage == 2)
							SemiFinal.instance.ShowMe();
						else if(CONTROLLER.TournamentStage == 3)
							Final.instance.ShowMe();
					}
					else if(CONTROLLER.gameMode == "WPL" || CONTROLLER.gameMode == "FCL")
					{
						if(CONTROLLER.TournamentStage == 0)
						{
							// At WPL or FCL stage 0, differing team indices start the league round
							// coroutine; equal ones show the league page directly.
							if(CONTROLLER.myTeamIndex != CONTROLLER.WPLMyTeamIndex)
								StartCoroutine(WPLLeagueRound.instance.ShowMe());
							else
								WPLLeaguePage.instance.ShowMe();
						}
						else if(CONTROLLER.TournamentStage == 1)
							WPLPlayOff.instance.ShowMe();
						else if(CONTROLLER.TournamentStage == 2)
							WPLFinal.instance.ShowMe();
					}
				}
			}
			else if ((int)selectedButton.Data == 1)
			{
				if(CONTROLLER.showInterstitialAtStart == 1)
					ShowInterstitialAd();
				
				// Button 1 sets meFirstBatting to 1 and button 2 sets it to 0, whether or not an
				// ad is shown.
				CONTROLLER.meFirstBatting = 1;
				SquadPage.instance.ShowMe();
			}
			else if ((int)selectedButton.Data == 2)
			{
				if(CONTROLLER.showInterstitialAtStart == 1)
					ShowInterstitialAd();
				
				CONTROLLER.meFirstBatting = 0;
				SquadPage.instance.ShowMe();
			}
		}
	}
	void ShowInterstitialAd()
	{
		// The ad path runs only when an interstitial is ready; otherwise nothing is shown here.
		if(AdIntegrate.instance.IsInterstialReady())
			StartCoroutine(showLoadingScreen());
	}
    IEnumerator showLoadingScreen()
    {
        GameObject prefabGO = Resources.Load("Prefabs/23_LoadingPage") as GameObject;
        GameObject tempGO = GameObject.Instantiate(prefabGO) as GameObject;
        tempGO.name = "23_LoadingPage";
        tempGO.transform.localPosition = new Vector3(0, 0, 1); 
		tempGO.SendMessage("UpdateText", "Loading ad...");

        // The loading page stays up for 1.5 seconds before the ad is requested. HideMe only moves
        // this object, so the coroutine keeps running.
        yield return new WaitForSeconds(1.5f);
		
        AdIntegrate.instance.showTheInterstitialAd();
		
        if (prefabGO != null)
        {
            Destroy(tempGO);
            tempGO = null;
        }
    }	
	public void BackKeySelected()
	{
		// The back key acts exactly like button 0.
		MenuSelected(MenuBtns[0]);
	}
}
