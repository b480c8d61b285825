/*
 * Builds and edits the WPL team-selection screen. It makes one row per team, placing teams listed
 * in CONTROLLER.WPLTeamList in a fixed stack and the rest in a scroll list. Adding or removing a
 * team edits that shared list, destroys every row and calls CreateTeams again. Moving a team up or
 * down swaps list entries and label texts in place. Continuing saves the list, but only once it
 * holds at least CONTROLLER.PlayingWPLTeams teams.
 */
using UnityEngine;

public class ChooseTeams : MonoBehaviour
{
	public static ChooseTeams instance;
	private LoadPlayerPrefs loadPlayerPrefsScript;
	
	public bool BackKeyEnable		= false;
	public bool ContinueKeyEnable	= false;
	
	private GameObject[]		ParticipatingTeamsGO,OtherTeamsGO;
	public	GameObject			WPLTeamHolder,OtherTeamHolder;
	public	UIScrollList		OtherTeamScroll;
	public	GameObject			Team;
	
	public	UIButton[]			Btns;
	/// <summary>
	/// CreateTeams fills ParticipatingTeams, ParticipatingTeamsGO and ParticipatingTeamNames in
	/// WPLTeamList order, so index k in each refers to WPLTeamList[k]; OtherTeamsIndex maps each
	/// scroll row to the TeamList index it shows.
	/// </summary>
	private UIRadioBtn[]		ParticipatingTeams,OtherTeams;
	private int[]				OtherTeamsIndex;
	private SpriteText[]		ParticipatingTeamNames;
	private UIStateToggleBtn	CurrentSelection;
	/// <summary>
	/// Records which button was pressed (2 remove, 3 up, 4 down, 1 add) so TakeAction knows what to
	/// do with the selected row.
	/// </summary>
	private int					action = 0;
	
	protected void Awake()
	{
		instance = this;
		loadPlayerPrefsScript = GameObject.Find("LoadPlayerPrefs").GetComponent<LoadPlayerPrefs>();	
		HideMe();
	}

	public void addEventListener()
	{
		for(int i=0; i<Btns.Length; i++)
		{
			// Data holds the array position, so the order of Btns fixes each button's meaning in
			// MenuSelected: 0 add, 1 remove, 2 up, 3 down, 4 back, 5 continue.
			Btns[i].Data = i;
			Btns[i].SetValueChangedDelegate(MenuSelected);
		}
	}

	public void ShowMe()
	{
		// Reloads the saved WPL team list except on the facebook store, then builds the rows from
		// whatever list is current.
		if(CONTROLLER.STORE != "facebook")
			loadPlayerPrefsScript.GetWPLTeams();
		
		CreateTeams();
		gameObject.transform.localPosition = CONTROLLER.SHOWPOS;
		BackKeyEnable		= true;
		ContinueKeyEnable	= true;
	}
	
	public void HideMe()
	{
		BackKeyEnable		= false;
		ContinueKeyEnable	= false;
		gameObject.transform.localPosition = CONTROLLER.HIDEPOS;
	}
	
	
	public void MenuSelected(IUIObject Control)
	{
		UIButton TargetControl = (Control as UIButton);
		if (TargetControl != null) 
		{
			TargetControl.controlIsEnabled = false;
			TargetControl.controlIsEnabled = true;
			
			if((int)TargetControl.Data==0){	
				
				action = 1;
				AddTeam();
				
			}else if((int)TargetControl.Data==1){
				
				action = 2;
				TakeAction();
				
			}else if((int)TargetControl.Data==2){
				
				action = 3;
				TakeAction();
				
			}else if((int)TargetControl.Data==3){
			
				action = 4;
				TakeAction();
				
			}else if((int)TargetControl.Data==4){
				
				HideMe();
				for(int i=0;i<ParticipatingTeamsGO.Length;i++)
					Destroy(ParticipatingTeamsGO[i]);
				
				OtherTeamScroll.ClearList(true);	
				MainMenu.instance.ShowMe();
				
			}else if((int)TargetControl.Data==5){
				ValidateParticipatingTeams();	
			}
		}
	}
	
	public void CreateTeams()
	{
		GameObject TempGO;
		// Participating rows stack downward from y 0 in steps of 34, so the third row sits at y
		// -68.
		int BtnY	= 34, posY=0;
		SpriteText cSpriteText = null;

		ParticipatingTeams				= new UIRadioBtn[CONTROLLER.WPLTeamList.Length];
		ParticipatingTeamsGO			= new GameObject[CONTROLLER.WPLTeamList.Length];
		ParticipatingTeamNames			= new SpriteText[CONTROLLER.WPLTeamList.Length];
		
		OtherTeams						= new UIRadioBtn[CONTROLLER.TeamList.Length - CONTROLLER.WPLTeamList.Length];
		OtherTeamsGO					= new GameObject[CONTROLLER.TeamList.Length - CONTROLLER.WPLTeamList.Length];
		OtherTeamsIndex					= new int[CONTROLLER.TeamList.Length - CONTROLLER.WPLTeamList.Length];

		int	a = 0,			b = 0;
		UIRadioBtn cUIRadioBtn;

		OtherTeamScroll.ClearList(true);	
		// Creates one row per index below TotalWPLTeams; the inner loop decides whether index i
		// appears in WPLTeamList.
		for(int i=0; i < CONTROLLER.TotalWPLTeams; i++)
		{
			TempGO = Instantiate(Team) as GameObject;
			TempGO.name = "Team_" + i;
			
			bool match=false;
			for(int j=0; j < CONTROLLER.WPLTeamList.Length; j++)
			{
				if(i==CONTROLLER.WPLTeamList[j])
				{
					match=true;
					break;
				}
			}
			
			if(match)
			{
				TempGO.transform.parent  	  = WPLTeamHolder.transform;
				TempGO.transform.localPosition= new Vector3(0f,posY,0f);
				posY -= BtnY;
				
				foreach(Transform child in TempGO.transform)
				{
					if(child.name == "00_TeamName")
					{
						cSpriteText = child.GetComponent("SpriteText") as SpriteText;
						if ( cSpriteText != null ) 
						{
							// The name comes from WPLTeamList[a], not i, so rows follow list
							// order: with WPLTeamList {3,1}, i=1 labels the first row with team 3
							// and i=3 labels the second with team 1.
							cSpriteText.Text = CONTROLLER.TeamList[CONTROLLER.WPLTeamList[a]].teamName;
						}
					}
					
					if(child.name == "01_TeamBG")
					{
						cUIRadioBtn = child.GetComponent("UIRadioBtn") as UIRadioBtn;
						
						if(cUIRadioBtn != null)
						{
							// cSpriteText is the label found earlier in this loop, so 00_TeamName
							// must precede 01_TeamBG among the children for the stored label to
							// belong to this row.
							ParticipatingTeams[a] 		= cUIRadioBtn;
							ParticipatingTeamsGO[a] 	= TempGO;
							ParticipatingTeamNames[a] 	= cSpriteText;
							
							a++;
							cUIRadioBtn.SetGroup(5);
						}
					}
				}
			}else{
				
				// Scroll List
				OtherTeamScroll.AddItem(TempGO);
				TempGO.transform.localPosition= new Vector3(TempGO.transform.localPosition.x,TempGO.transform.localPosition.y,0f);

				foreach(Transform child in TempGO.transform)
				{
					if(child.name == "00_TeamName")
					{
						cSpriteText = child.GetComponent("SpriteText") as SpriteText;
						if ( cSpriteText != null ) 
						{
							cSpriteText.Text = CONTROLLER.TeamList[i].teamName;
						}
					}
					
					if(child.name == "01_TeamBG")
					{
						cUIRadioBtn = child.GetComponent("UIRadioBtn") as UIRadioBtn;
						
						if(cUIRadioBtn != null)
						{
							OtherTeams[b] 		= cUIRadioBtn;
							OtherTeamsGO[b] 	= TempGO;
							OtherTeamsIndex[b]	= i;
							
							b++;
							cUIRadioBtn.SetGroup(5);
						}
					}
				}
			}
		}
	}
	
	private void AddTeam()
	{
		// Once the list already holds PlayingWPLTeams entries, an error popup is shown instead of
		// adding.
		if(CONTROLLER.WPLTeamList.Length >= CONTROLLER.PlayingWPLTeams)
		{
			GameObject		NotifyPopup		= Resources.Load("Prefabs/ErrorPopup") as GameObject;			// Getting Notitfy Prefab
			GameObject		NotifyPopupGO	= Instantiate(NotifyPopup) as GameObject;						// Instatiate Notify Popup
			NotifyPopupGO.name 				= "ErrorPopup";													// Name
			NotifyPopupGO.transform.localPosition	= new Vector3(0f,0f,1f);									// Position
			
			ErrorMsg	cMsg 	= NotifyPopupGO.GetComponent("ErrorMsg") as ErrorMsg;
			cMsg.DisplayError("You already have 10 teams to play. Please remove any team to choose");
			
		}else{
		
			int[]	AtmPlayingTeams 	= new int[CONTROLLER.WPLTeamList.Length];
			int		i 					= 0,j;
		
			for(; i<CONTROLLER.WPLTeamList.Length;i++)
				AtmPlayingTeams[i] = CONTROLLER.WPLTeamList[i];
						
			for(i=0; i<OtherTeams.Length;i++)
			{
				// Only the first selected scroll-list team is added, and nothing changes if none
				// is selected; list {3,1} with selected index 5 becomes {3,1,5} before the rows
				// are rebuilt.
				if(OtherTeams[i].Value == true)
				{
					CONTROLLER.WPLTeamList = new int[CONTROLLER.WPLTeamList.Length+1];
					for(j=0;j<AtmPlayingTeams.Length;j++)
						CONTROLLER.WPLTeamList[j] = AtmPlayingTeams[j];

					CONTROLLER.WPLTeamList[CONTROLLER.WPLTeamList.Length-1] = OtherTeamsIndex[i];
					for(j=0; j < ParticipatingTeamsGO.Length; j++)
						Destroy(ParticipatingTeamsGO[j]);
				
					OtherTeamScroll.ClearList(true);
					
					CreateTeams();
					break;
				}
			}
		}
	}
	
	private void TakeAction()
	{
		for(int i=0; i < CONTROLLER.WPLTeamList.Length ;i++)
		{
			// Acts on the first selected participating row only; with no row selected nothing
			// happens.
			if(ParticipatingTeams[i].Value == true)
			{
				if(action==1)
				{
				}else if(action==2){
					RemoveTeam(i);
				}else if(action==3){
					MoveTeamUp(i);
				}else if(action==4){
					MoveTeamDown(i);
				}
				break;
			}
		}
	}
	
	/// <summary>
	/// Destroys all rows, rebuilds WPLTeamList without the entry at index while keeping the others
	/// in order, then recreates the rows; removing index 1 from {4,2,7} gives {4,7}.
	/// </summary>
	private void RemoveTeam(int index)
	{
		for(int j=0; j < ParticipatingTeamsGO.Length; j++)
			Destroy(ParticipatingTeamsGO[j]);
		
		OtherTeamScroll.ClearList(true);	
		
		int[] 	AtmPlayingTeams	= new int[CONTROLLER.WPLTeamList.Length-1];
		int	a 					= 0;
		
		for(int j=0;j < CONTROLLER.WPLTeamList.Length;j++)
		{
			if(j!=index)
			{
				AtmPlayingTeams[a] = CONTROLLER.WPLTeamList[j];
				a++;
			}
		}
		
		CONTROLLER.WPLTeamList = new int[AtmPlayingTeams.Length];
		for(int i=0; i<AtmPlayingTeams.Length;i++)
			CONTROLLER.WPLTeamList[i] = AtmPlayingTeams[i];
		
		CreateTeams();
	}
	
	/// <summary>
	/// Swaps the selected team with the one above it and swaps the two labels instead of rebuilding
	/// rows; index 0 is left alone, and {4,2,7} with index 2 becomes {4,7,2}.
	/// </summary>
	private void MoveTeamUp(int index)
	{
		if(index > 0)
		{
			int 	nIndex 				= CONTROLLER.WPLTeamList[index-1];
			CONTROLLER.WPLTeamList[index-1] 	= CONTROLLER.WPLTeamList[index];
			CONTROLLER.WPLTeamList[index] 		= nIndex;

			// Moves the radio selection along with the team so a further press keeps moving the
			// same team.
			ParticipatingTeams[index-1].Value	= true;
			string	sName 						= ParticipatingTeamNames[index-1].Text;
			ParticipatingTeamNames[index-1].Text= ParticipatingTeamNames[index].Text;
			ParticipatingTeamNames[index].Text	= sName;
		}
	}
	
	/// <summary>
	/// Mirrors MoveTeamUp toward the end of the list; the last index is left alone.
	/// </summary>
	private void MoveTeamDown(int index)
	{
		if(index < CONTROLLER.WPLTeamList.Length-1)
		{
			int 	nIndex 				= CONTROLLER.WPLTeamList[index+1];
			CONTROLLER.WPLTeamList[index+1] 	= CONTROLLER.WPLTeamList[index];
			CONTROLLER.WPLTeamList[index] 		= nIndex;

			ParticipatingTeams[index+1].Value	= true;
			string	sName 						= ParticipatingTeamNames[index+1].Text;
			ParticipatingTeamNames[index+1].Text= ParticipatingTeamNames[index].Text;
			ParticipatingTeamNames[index].Text	= sName;
		}
	}
	
	/// <summary>
	/// On success, resets myTeamIndex and oversSelectedIndex to 0, saves the tournament list and
	/// WPL teams, removes the participating rows and opens the WPL tournament menu.
	/// </summary>
	private void ValidateParticipatingTeams()
	{
		if(CONTROLLER.WPLTeamList.Length < CONTROLLER.PlayingWPLTeams)
		{
			GameObject		NotifyPopup		= Resources.Load("Prefabs/ErrorPopup") as GameObject;			// Getting Notitfy Prefab
			GameObject		NotifyPopupGO	= Instantiate(NotifyPopup) as GameObject;						// Instatiate Notify Popup
			NotifyPopupGO.name 				= "ErrorPopup";													// Name
			NotifyPopupGO.transform.localPosition	= new Vector3(0f,0f,1f);									// Position
			
			ErrorMsg	cMsg 	= NotifyPopupGO.GetComponent("ErrorMsg") as ErrorMsg;
			cMsg.DisplayError("You have to choose 10 teams to play tournament");
		}else{	
			
			CONTROLLER.myTeamIndex		= 0;
			CONTROLLER.oversSelectedIndex	= 0;
			
			SavePlayerPrefs.SetTournamentList();
			SavePlayerPrefs.SetWPLTeams();
			HideMe();
				
			for(int i=0; i < ParticipatingTeamsGO.Length; i++)
				Destroy(ParticipatingTeamsGO[i]);
			
			WPLTournamentMenu.instance.ShowMe();
		}
	}
	
	public void BackKeySelected()
	{
		if (BackKeyEnable)
			MenuSelected(Btns[4]);
	}
	
	public void KeySSelected()
	{
		if (ContinueKeyEnable)
			MenuSelected(Btns[5]);
	}
}
