/*
 * Shows the semi-final pairing screen. It reads '&'-separated team indices from
 * CONTROLLER.SemiFinalList, sets each flag's toggle state and team name, and stores the player's
 * and opponent's team indices for logos and uniforms. Awake sets the singleton and hides the
 * screen. addEventListener routes button presses to MenuSelected: button 0 backs out and button 1
 * moves to the toss page.
 */
using UnityEngine;

public class SemiFinal : MonoBehaviour
{
	public static SemiFinal instance;
	private	LoadPlayerPrefs loadPlayerPrefsScript;
	private ButtonSource ButtonSoundScript;
    public SpriteText[] TeamName;
	public UIStateToggleBtn[] TeamFlag;
	public UIButton[] MenuBtns;
	/// <summary>
	/// Both key flags are true only between ShowMe and HideMe, and KeySSelected checks
	/// ContinueKeyEnable before acting.
	/// </summary>
	public bool ContinueKeyEnable;
	public bool BackKeyEnable;
	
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
			// Data holds the array index, so MenuBtns must be ordered with back at 0 and continue
			// at 1.
			MenuBtns[i].Data = i;
			MenuBtns[i].SetValueChangedDelegate(MenuSelected);
			MenuBtns[i].soundOnClick = ButtonSoundScript.audioSource;
		}
	}
	
	public void ShowMe()
	{
		SetSemiPage();
		gameObject.transform.localPosition = CONTROLLER.SHOWPOS;
		ContinueKeyEnable = true;
		BackKeyEnable = true;
	}
	
	public void HideMe()
	{
		ContinueKeyEnable = false;
		BackKeyEnable = false;
		gameObject.transform.localPosition = CONTROLLER.HIDEPOS;
	}
	
    private void SetSemiPage()
    {
		if(CONTROLLER.STORE != "facebook")
		{
			// Outside the facebook store, the tournament list is reloaded before SemiFinalList is
			// read below.
			loadPlayerPrefsScript.GetTournamentList();
		}

        string[] ArrayCollect = new string[10];
        // Split replaces the 10-element array. The list needs at least TeamFlag.Length integer
        // entries, or int.Parse or the indexing throws. For example, "3&7&1&5" gives flag 0 the
        // toggle state "State 3" and the name of TeamList[3].
        ArrayCollect = CONTROLLER.SemiFinalList.Split("&"[0]);
        for (int i = 0; i < TeamFlag.Length; i++)
        {
            TeamFlag[i].controlIsEnabled = false;
            int RandVal = int.Parse(ArrayCollect[i]);
            string stateVal = "State " + RandVal;
            TeamFlag[i].SetToggleState(stateVal);
            TeamName[i].Text = CONTROLLER.TeamList[RandVal].teamName.ToUpper();
        }
		
		// The two position fields are slot numbers in the list and are turned into team indices
		// here. With "3&7&1&5", position 1 gives team 7.
		CONTROLLER.myTeamIndex = int.Parse(ArrayCollect[CONTROLLER.myTeamPosition]);
		CONTROLLER.opponentTeamIndex = int.Parse(ArrayCollect[CONTROLLER.oppTeamPosition]);
		
		CONTROLLER.fbMyTeamLogo = CONTROLLER.myTeamIndex;
		CONTROLLER.fbMyTeamUniform = CONTROLLER.myTeamIndex;
		CONTROLLER.fbOppTeamLogo = CONTROLLER.opponentTeamIndex;
		CONTROLLER.fbOppTeamUniform = CONTROLLER.opponentTeamIndex;
    }
	
	public void MenuSelected(IUIObject Control)
	{
		UIButton item = Control as UIButton;
		if(item.Data != null)
		{	
			if((int)item.Data == 0)
			{
				HideMe();
				
				if(CONTROLLER.STORE == "facebook")
				{
					GameObject notePopUp = Resources.Load("Prefabs/11_Settings") as GameObject;
					GameObject notePop = GameObject.Instantiate(notePopUp) as GameObject;
					notePop.name = "11_Settings";
					notePop.transform.localPosition = new Vector3(0,0,1);
				}
				else
				{
					loadPlayerPrefsScript.GetTournamentStage();
					TournamentMenu.instance.ShowMe();
				}
			}
			else if((int)item.Data == 1)
			{
				// The stage is set to 2 before the toss page opens.
				CONTROLLER.TournamentStage = 2;
				TossPage.instance.ShowMe();
			}
		}
	}
	
	public void KeySSelected()
	{
		if(ContinueKeyEnable)
			MenuSelected(MenuBtns[1]);
	}
	
	public void BackKeySelected()
	{
		MenuSelected(MenuBtns[0]);
	}
}
