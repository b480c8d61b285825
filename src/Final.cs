/*
 * Shows the tournament final: it reads the finalists from CONTROLLER.FinalList, fills their flags
 * and names, and records the player's and opponent's team indices in CONTROLLER. Continue starts
 * the match at tournament stage 3 through the toss page. Back returns to the tournament menu, or
 * opens a settings prefab on the facebook store.
 */
using UnityEngine;

public class Final : MonoBehaviour
{
	public static Final instance;
	
	private LoadPlayerPrefs 	loadPlayerPrefsScript;
	private ButtonSource 		ButtonSoundScript;
		
	public	SpriteText[]		TeamName;
	public	UIStateToggleBtn[]	TeamFlag;
	public	UIButton[] 			MenuBtns;
	
	public bool 	ContinueKeyEnable	= false;
	public bool 	BackKeyEnable 		= false;

	
	protected void Awake()
	{
		instance 				= this;
		loadPlayerPrefsScript 	= GameObject.Find("LoadPlayerPrefs").GetComponent<LoadPlayerPrefs>();
		// Awake must run before addEventListener, which reads this sound source for every button.
		ButtonSoundScript		= GameObject.Find("ButtonSource").GetComponent<ButtonSource>();
		HideMe();
	}
	
	public void addEventListener()
	{
		for(int i=0; i<MenuBtns.Length; i++)
		{
			MenuBtns[i].Data = i;
			MenuBtns[i].SetValueChangedDelegate(MenuSelected);
			MenuBtns[i].soundOnClick = ButtonSoundScript.audioSource;
		}
	}
	
	public	void ShowMe()
	{	
		SetFinalPage();		
		if (GoogleAnalyticsBinder.instance != null)
			GoogleAnalyticsBinder.instance.PostEvent("Tournament_final");
		
		ContinueKeyEnable		= true;
		BackKeyEnable 			= true;
		gameObject.transform.localPosition = CONTROLLER.SHOWPOS;
	}
	
	public void HideMe()
	{
		ContinueKeyEnable		= false;
		BackKeyEnable 			= false;
		gameObject.transform.localPosition = CONTROLLER.HIDEPOS;
	}
	
	private void SetFinalPage()
	{
		if(CONTROLLER.STORE != "facebook")
			loadPlayerPrefsScript.GetTournamentList();
				
		string[] tempArray = new string[15];
		// FinalList holds '&'-separated 1-based team numbers, so each is reduced by one: an entry
		// "5" selects TeamList[4] and toggle state "R4".
		tempArray 		= CONTROLLER.FinalList.Split("&"[0]);
		
		for(int i=0; i<TeamFlag.Length; i++)
		{
			// Flags only display a team, so their input is turned off.
			TeamFlag[i].controlIsEnabled	= false;
			int	teamInd						= int.Parse(tempArray[i]);

			string	stateName				= 'R' + (teamInd-1).ToString();
			TeamFlag[i].SetToggleState(stateName);
			TeamName[i].Text				= CONTROLLER.TeamList[teamInd-1].teamName.ToUpper();
		}
		
		// myTeamPosition and oppTeamPosition pick the two finalists' slots in the same list; the
		// logo and uniform fields below copy these indices.
		CONTROLLER.myTeamIndex			= (int.Parse(tempArray[CONTROLLER.myTeamPosition]))-1;
		CONTROLLER.opponentTeamIndex 	= (int.Parse(tempArray[CONTROLLER.oppTeamPosition]))-1;
		
		CONTROLLER.fbMyTeamLogo	  		= CONTROLLER.myTeamIndex;
		CONTROLLER.fbMyTeamUniform		= CONTROLLER.myTeamIndex;
		CONTROLLER.fbOppTeamLogo		= CONTROLLER.opponentTeamIndex;
		CONTROLLER.fbOppTeamUniform		= CONTROLLER.opponentTeamIndex;
	}
	
	public void MenuSelected(IUIObject Control)
	{
		UIButton TargetControl = (Control as UIButton);
		if (TargetControl.Data != null)
		{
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
					loadPlayerPrefsScript.GetTournamentStage();
					TournamentMenu.instance.ShowMe();
				}
				
			}else if((int)TargetControl.Data==1){
				
				// This screen stores stage 3 before opening the toss page, where QuaterFinal
				// stores 1 and LeaguePage 0.
				CONTROLLER.TournamentStage	= 3;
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
