/*
 * Shows the playoff bracket stored in CONTROLLER.PlayOffMode and moves the player on from it.
 * ShowMe reads each '|'-separated match record into one PlayOffDetails row and picks the first
 * undecided match as the current one, storing its teams in CONTROLLER. Continue uses those values
 * in CheckForTeam: it opens the toss, hands an unplayed match to WPLLeagueRound, or, once the
 * third match has a result, builds the finalist pair, awards points, saves the new stage and opens
 * WPLFinal. The back and continue keys call MenuSelected with the matching button.
 */
using System;
using UnityEngine;

#pragma warning disable 618

public class WPLPlayOff : MonoBehaviour
{
	public static WPLPlayOff instance;
	private ButtonSource ButtonSoundScript;
	private LoadPlayerPrefs loadPlayerPrefsScript;
	/// <summary>
	/// Key flags are true only between ShowMe and HideMe, so BackKeySelected and KeySSelected do
	/// nothing while the panel is hidden.
	/// </summary>
	public bool ContinueKeyEnable = false;
	public bool BackKeyEnable = false;
				/// <summary>
				/// Index 0 is back and index 1 is continue; addEventListener stores each index in
				/// Data, which MenuSelected branches on.
				/// </summary>
				public UIButton[] MenuBtns;
				/// <summary>
				/// One row per match record in PlayOffMode, in the same order; SetPlayOff indexes
				/// this array by record position.
				/// </summary>
				public PlayOffDetails[] PlayOffMatches;
	/// <summary>
	/// Set by CheckForTeam when the player's team is one of the two finalists, to decide whether
	/// the reward popup is shown.
	/// </summary>
	private bool userQualified;
	protected void Awake()
	{
		HideMe();
		loadPlayerPrefsScript = GameObject.Find("LoadPlayerPrefs").GetComponent<LoadPlayerPrefs>();
		ButtonSoundScript = GameObject.Find("ButtonSource").GetComponent<ButtonSource>();
		
		instance = this;
	}

	public void addEventListener()
	{
				// Run this before the buttons are used, since MenuSelected reads the Data index
				// set here.
				for(int i=0;i<MenuBtns.Length;i++){
						MenuBtns[i].Data = i;
						MenuBtns[i].SetValueChangedDelegate(MenuSelected);
						MenuBtns[i].soundOnClick = ButtonSoundScript.audioSource;
				}
	}
	
	public void ShowMe()
	{		
		SetPlayOff();
		BackKeyEnable = true;
		ContinueKeyEnable = true;
		gameObject.transform.localPosition = CONTROLLER.SHOWPOS;
	}
	
	public void HideMe()
	{
		gameObject.transform.localPosition = CONTROLLER.HIDEPOS;
		BackKeyEnable = false;
		ContinueKeyEnable = false;
	}
		
	
	public void MenuSelected(IUIObject Control)
	{	
		UIButton btn=Control as UIButton;
		// Buttons without a Data index are ignored.
		if(btn.Data!=null){
				if((int)btn.Data==0){
						HideMe();
						// The facebook store opens the settings prefab instead of reloading the
						// tournament stage from PlayerPrefs.
						if(CONTROLLER.STORE=="facebook"){
							GameObject _prefab = Resources.Load("Prefabs/11_Settings") as GameObject;
							GameObject refGameObject = (GameObject)UnityEngine.MonoBehaviour.Instantiate(_prefab);
							refGameObject.name = "11_Settings";
							refGameObject.transform.localPosition = new Vector3(0,0,1);
						}else{
								if(CONTROLLER.gameMode=="WPL"){
										if(PlayerPrefs.HasKey("WPLTournamentStageList")){
												loadPlayerPrefsScript.GetWPLTournamentStage();
										}	
								}else if(CONTROLLER.gameMode=="FCL"){
										if(PlayerPrefs.HasKey("FCLTournamentStageList")){
												loadPlayerPrefsScript.GetWPLTournamentStage();
										}
								}
								
								TournamentMenu.instance.ShowMe();
						}
				}else if((int)btn.Data==1){
						// A non-empty autosave asks the player first through the popup and leaves
						// this panel shown; only an empty one proceeds straight to the match.
						string fileContent = AutoSave.ReadFile();
						if(fileContent!= string.Empty && fileContent!=null){
								ShowSaveGamePopup();
						}else{
								HideMe();
								CheckForTeam();
						}
				}
		}
		
	}

	public void ShowSaveGamePopup(){
			GameObject refGameObject;
				GameObject _prefab = Resources.Load("Prefabs/GameQuitConfirm") as GameObject;
				refGameObject = (GameObject)UnityEngine.MonoBehaviour.Instantiate(_prefab);
				refGameObject.name = "SaveGamePopup";
				refGameObject.transform.localPosition = new Vector3(0,0,1);

				// The null check skips tagging the popup's caller when no QuitConfirm instance
				// exists.
				if(QuitConfirm.instance!=null){
						QuitConfirm.instance.calledFrom = "WPLPlayOff";
				}	
	}
		
		private void SetPlayOff(){
				if(CONTROLLER.STORE!="facebook"){
						loadPlayerPrefsScript.GetTournamentList();
						loadPlayerPrefsScript.GetWPLTournamentStage();
				}
				int flg=-1;
				string[] _str = new string[10];
				// Each record is '&'-separated: team A index, team B index, winner index (-1 while
				// undecided) and result text. For example "3&5&-1&" gives teams 3 and 5, no winner
				// and an empty result, so that match counts as unplayed.
				_str = CONTROLLER.PlayOffMode.Split('|');
				for(int i=0;i<_str.Length;i++){
						string str = _str[i];
						string[] _playOffHistory = new string[3];
						_playOffHistory = str.Split('&');
						
						// -1 stands for a team not yet known and is shown as "TBD".
						if(int.Parse(_playOffHistory[0])!=-1){
								PlayOffMatches[i].TeamA.Text = CONTROLLER.TeamList[int.Parse(_playOffHistory[0])].teamName;
						}else{
							PlayOffMatches[i].TeamA.Text = "TBD";
						}
						
						if(int.Parse(_playOffHistory[1])!=-1){
								PlayOffMatches[i].TeamB.Text = CONTROLLER.TeamList[int.Parse(_playOffHistory[1])].teamName;
						}else{
							PlayOffMatches[i].TeamB.Text = "TBD";
						}
						
						// A decided match hides its team labels and backgrounds and shows only the
						// result text.
						if((_playOffHistory[3]!=string.Empty) || int.Parse(_playOffHistory[2])!=-1){
								PlayOffMatches[i].TeamA.Text = string.Empty;
								PlayOffMatches[i].TeamB.Text = string.Empty;
								PlayOffMatches[i].TeamABG.Hide(true);
								PlayOffMatches[i].TeamBBG.Hide(true);
								PlayOffMatches[i].VsText.Text = string.Empty;
								PlayOffMatches[i].ResultText.Text = _playOffHistory[3];
								if(i==2){
										// A result on the third match sets PlayOffMatchID to 3,
										// which sends CheckForTeam to the final stage.
										CONTROLLER.PlayOffMatchID = 3;
								}
						}else if(_playOffHistory[3]==string.Empty && int.Parse(_playOffHistory[2])==-1){
								// flg keeps only the first undecided match as the current one;
								// later undecided matches are shown with their buttons disabled.
								if(flg==-1){
										flg=i;
										CONTROLLER.PlayOffMatchID = i;
										CONTROLLER.WPLTeamIndexA = int.Parse(_playOffHistory[0]);
										CONTROLLER.WPLTeamIndexB = int.Parse(_playOffHistory[1]);
										PlayOffMatches[i].TeamABG.controlIsEnabled =  true;
										PlayOffMatches[i].TeamBBG.controlIsEnabled =  true;
										PlayOffMatches[i].VsText.Text = "Vs";
										PlayOffMatches[i].ResultText.Text = string.Empty;
										CheckForPlayingTeam();
								}else{
										PlayOffMatches[i].TeamABG.controlIsEnabled =  false;
										PlayOffMatches[i].TeamBBG.controlIsEnabled =  false;
										PlayOffMatches[i].VsText.Text = "Vs";
										PlayOffMatches[i].ResultText.Text = string.Empty;
								}
						}else{
								PlayOffMatches[i].TeamABG.controlIsEnabled =  false;
								PlayOffMatches[i].TeamBBG.controlIsEnabled =  false;
								PlayOffMatches[i].VsText.Text = "Vs";
								PlayOffMatches[i].ResultText.Text = string.Empty;
						}
				}
		}
		
		private void CheckForPlayingTeam(){
				// Converts the team indices of the current match into positions within
				// WPLTeamList. A team not found leaves the previous WPLPlayingTeam value, and with
				// duplicates the last position wins.
				for(int i=0;i<CONTROLLER.WPLTeamList.Length;i++){
						if(CONTROLLER.WPLTeamIndexA==CONTROLLER.WPLTeamList[i]){
								CONTROLLER.WPLPlayingTeamA = i;
						}
						if(CONTROLLER.WPLTeamIndexB==CONTROLLER.WPLTeamList[i]){
								CONTROLLER.WPLPlayingTeamB = i;
						}
				}
		}
		
		public void CheckForTeam(){
				// IDs 0, 1 and 2 map to qualifier match IDs 45, 46 and 47. If the player's team is
				// in the match, it opens the toss with my/opponent set; otherwise WPLLeagueRound
				// takes over.
				if(CONTROLLER.PlayOffMatchID<3){
						if(CONTROLLER.PlayOffMatchID==0){
								CONTROLLER.QualifierMatchID = 45;
						}else if(CONTROLLER.PlayOffMatchID==1){
								CONTROLLER.QualifierMatchID = 46;
						}else if(CONTROLLER.PlayOffMatchID==2){
								CONTROLLER.QualifierMatchID = 47;
						}
						if(CONTROLLER.WPLTeamIndexA==CONTROLLER.WPLMyTeamIndex){
								CONTROLLER.myTeamIndex = CONTROLLER.WPLTeamIndexA;
								CONTROLLER.opponentTeamIndex = CONTROLLER.WPLTeamIndexB;
								TossPage.instance.ShowMe();
						}else if(CONTROLLER.WPLTeamIndexB==CONTROLLER.WPLMyTeamIndex){
								CONTROLLER.myTeamIndex = CONTROLLER.WPLTeamIndexB;
								CONTROLLER.opponentTeamIndex = CONTROLLER.WPLTeamIndexA;
								TossPage.instance.ShowMe();
						}else{
								StartCoroutine(WPLLeagueRound.instance.ShowMe());
						}
				}else{
						CONTROLLER.QualifierMatchID = 48;
						CONTROLLER.TournamentStage = 2;
						userQualified = false;
						string[] _str = new string[10];
						_str = CONTROLLER.PlayOffMode.Split('|');
						string str1 = string.Empty;
						// Only the winners of matches 0 and 2 are kept as finalists. Each one
						// equal to the player's team adds 500 points and saves them.
						for(int i=0;i<_str.Length;i++){
								string str = _str[i];
								string[] _playOffHistory = new string[2];
								_playOffHistory = str.Split('&');
								if(i==0){
										str1+=_playOffHistory[2];
										if(int.Parse(_playOffHistory[2])==CONTROLLER.WPLMyTeamIndex){
												CONTROLLER.PowerUpPoints+=500;
												CONTROLLER.earnedPoints+=500;
												SavePlayerPrefs.SetPowerUpPoints();
												userQualified = true;
										}
								}else if(i==2){
										str1+="&"+_playOffHistory[2];
										if(int.Parse(_playOffHistory[2])==CONTROLLER.WPLMyTeamIndex){
												CONTROLLER.PowerUpPoints+=500;
												CONTROLLER.earnedPoints+=500;
												SavePlayerPrefs.SetPowerUpPoints();
												userQualified = true;
										}
								}
						}
						// With winners 4 and 2, str1 becomes "4&2" and str2 becomes "2|4&2", the
						// stage followed by the finalists.
						string str2 = string.Empty + CONTROLLER.TournamentStage+"|"+str1;
						if(userQualified){
								UserStarCaps.inMatchCaps = 5;
								CONTROLLER.PopupText = "Congratulations! For Entering into final, you earn "+500+" points and "+5+" caps.";
								GameObject _prefab = Resources.Load("Prefabs/22_PopupHolder") as GameObject;
								GameObject refGameObject = (GameObject)UnityEngine.MonoBehaviour.Instantiate(_prefab);
								refGameObject.name = "PopupHolder";
								refGameObject.transform.localPosition = CONTROLLER.SHOWPOS;
								// z is pushed to 0.5 so the popup sits in front of this panel's z
								// of SHOWPOS.
								refGameObject.transform.localPosition = new Vector3(refGameObject.transform.localPosition.x,refGameObject.transform.localPosition.y,0.5f);
						}
						CONTROLLER.TournamentStage = 2;
						// PlayOffMode is replaced by the finalist pair, so the playoff records are
						// gone once the final opens.
						CONTROLLER.PlayOffMode = str1;
						if(CONTROLLER.STORE=="facebook"){
								StartCoroutine(PHPIntegrator.instance.SendAutoGenerateDetails(string.Empty,str2,string.Empty));
						}else{
								SavePlayerPrefs.SetTournamentStage(str2);
						}
						WPLFinal.instance.ShowMe();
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
/// <summary>
/// Inspector-assigned labels and buttons for one bracket row that SetPlayOff fills.
/// </summary>
[Serializable]
public class PlayOffDetails{
		public SpriteText TeamA;
		public UIStateToggleBtn TeamABG;
		public SpriteText TeamB;
		public UIStateToggleBtn TeamBBG;
		public SpriteText VsText;
		public SpriteText ResultText;
}
