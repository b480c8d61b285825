/*
 * Shows the player's group-stage fixtures, taking each opponent from the MatchList of
 * CONTROLLER.TeamList[myTeamIndex]. CONTROLLER.GroupMatchID splits them into played matches with
 * stored results, the match to play now and later matches. Continue opens the toss page at
 * tournament stage 0. Back goes to the tournament play screen or the tournament menu depending on
 * saved progress, or to a settings prefab on the facebook store.
 */
using UnityEngine;

public class LeaguePage : MonoBehaviour
{
	public static LeaguePage instance;
	
	private LoadPlayerPrefs loadPlayerPrefsScript;
	private ButtonSource ButtonSoundScript;
	
	/// <summary>
	/// MyTeamName and MyTeamFlag show the player's team, while the Opp and ResultTxt arrays are
	/// parallel and indexed by match position.
	/// </summary>
	public SpriteText		MyTeamName;
	public UIStateToggleBtn	MyTeamFlag;
	
	public UIStateToggleBtn[]	OppTeam;
	public SpriteText[]			OppTeamName;
	public UIStateToggleBtn[]	OppTeamFlag;
	public SpriteText[]			ResultTxt;
	
	public	UIButton[] 					MenuBtns;
	
	public bool		ContinueKeyEnable		= false;
	public bool 	BackKeyEnable 			= false;
	
	protected void Awake()
	{
		instance 				= this;
		loadPlayerPrefsScript 	= GameObject.Find("LoadPlayerPrefs").GetComponent<LoadPlayerPrefs>();
		ButtonSoundScript		= GameObject.Find("ButtonSource").GetComponent<ButtonSource>();
		HideMe();
	}
	
	public void addEventListener()
	{
		for(int i=0;i<MenuBtns.Length;i++)
		{
			MenuBtns[i].Data = i;
			MenuBtns[i].SetValueChangedDelegate(MenuSelected);
			MenuBtns[i].soundOnClick = ButtonSoundScript.audioSource;
		}
		
		// Flags are display-only, so their input is turned off once here.
		MyTeamFlag.controlIsEnabled = false;
		
		for(int i=0;i<OppTeamFlag.Length;i++)
		{
			OppTeamFlag[i].controlIsEnabled = false;
		}
	}
	
	public void ShowMe()
	{
		ContinueKeyEnable		= true;
		BackKeyEnable 			= true;

		SetLeaguePage();
		gameObject.transform.localPosition = CONTROLLER.SHOWPOS;
	}
	
	public void HideMe()
	{
		ContinueKeyEnable		= false;
		BackKeyEnable 			= false;
		gameObject.transform.localPosition = CONTROLLER.HIDEPOS;
	}
	
	private void SetLeaguePage()
	{
		if(CONTROLLER.STORE != "facebook")
			loadPlayerPrefsScript.GetTournamentList();
		
		// Here myTeamIndex and teamID serve directly as 0-based TeamList indices and as the number
		// in the "R" toggle state names.
		string	stateName			= 'R' + (CONTROLLER.myTeamIndex).ToString();
		MyTeamFlag.SetToggleState(stateName);
		MyTeamName.Text				= CONTROLLER.TeamList[CONTROLLER.myTeamIndex].teamName.ToUpper();
		
		string[]	tempArray		= new string[10];
		// storedLeagueResult holds one '&'-separated result text per played match, read by match
		// position.
		tempArray					= CONTROLLER.storedLeagueResult.Split("&"[0]);
		
		for(int i=0; i<OppTeamFlag.Length; i++)
		{
			int teamInd				= CONTROLLER.TeamList[CONTROLLER.myTeamIndex].MatchList[i].teamID;
			OppTeam[i].controlIsEnabled	= false;
			
			string stateName1	= 'R' + (teamInd).ToString();
			OppTeamFlag[i].SetToggleState(stateName1);
			OppTeamName[i].Text = CONTROLLER.TeamList[teamInd].teamName.ToUpper();
			ResultTxt[i].Text	= string.Empty;
			
			// With GroupMatchID 2, slots 0 and 1 show results, slot 2 shows PlayNow and sets the
			// opponent and logo and uniform indices for the coming match, and later slots stay
			// blank.
			if(i<CONTROLLER.GroupMatchID)
			{
				string	matchResult	= tempArray[i];
				OppTeam[i].SetToggleState("Result");
				ResultTxt[i].Text	= matchResult;
			}else if (i==CONTROLLER.GroupMatchID){
				OppTeam[i].SetToggleState("PlayNow");
				ResultTxt[i].Text					= string.Empty;
				CONTROLLER.opponentTeamIndex		= teamInd ;
				
				CONTROLLER.fbMyTeamLogo				= CONTROLLER.myTeamIndex;
				CONTROLLER.fbMyTeamUniform			= CONTROLLER.myTeamIndex;
				CONTROLLER.fbOppTeamLogo			= CONTROLLER.opponentTeamIndex;
				CONTROLLER.fbOppTeamUniform			= CONTROLLER.opponentTeamIndex;
			}else if (i>CONTROLLER.GroupMatchID){
				ResultTxt[i].Text					= string.Empty;
			}
		}

	}

	public void MenuSelected(IUIObject Control)
	{
		UIButton TargetControl = (Control as UIButton);
		if (TargetControl.Data != null)
		{
			string	tempStr	=string.Empty;
			
			if((int)TargetControl.Data==0)
			{
				HideMe();
				
				if(CONTROLLER.STORE == "facebook")
				{
					GameObject	 MenuPrefab		= Resources.Load("Prefabs/11_Settings") as GameObject;	// Getting Prefab
					GameObject	 MenuPrefabGO	= Instantiate(MenuPrefab)		as GameObject;			// Instatiate Prefab
					MenuPrefabGO.name			= "11_Settings";										// Name
					MenuPrefabGO.transform.localPosition = new Vector3(0f,0f,1f);						// Position
				}else{
					tempStr = AutoSave.ReadFile();

					// With no group match played and no autosave text, back returns to
					// TournamentPlay; otherwise the saved stage is reloaded when the
					// TournamentStageList key exists, and TournamentMenu opens.
					if(CONTROLLER.GroupMatchID == 0 && (tempStr == string.Empty || tempStr ==null)) {
						TournamentPlay.instance.ShowMe();
					}else{
						if(PlayerPrefs.HasKey("TournamentStageList"))
							loadPlayerPrefsScript.GetTournamentStage();
						
						TournamentMenu.instance.ShowMe();
					}
				}
				
			}else if((int)TargetControl.Data==1){
				
				CONTROLLER.TournamentStage	= 0;
				TossPage.instance.ShowMe();
			}
		}
	}
	
	public void KeySSelected()
	{
		if (ContinueKeyEnable)
			MenuSelected(MenuBtns[1]);
	}

	public void BackKeySelected()
	{
		MenuSelected(MenuBtns[0]);
	}
}
