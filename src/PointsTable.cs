/*
 * Fills the league points table. After GUIModel sorts CONTROLLER.SortedPointsTable, each ranked
 * entry takes a team from CONTROLLER.WPLTeamList and its statistics from CONTROLLER.WPLPointsTable
 * at the same index, and writes them into one PointSystem row. The player's own team gets a yellow
 * Color prefix. The back button returns to the WPL league page.
 */
using UnityEngine;

/// <summary>
/// Holds one on-screen table row of text fields, which the Serializable attribute lets Unity assign
/// in the Inspector.
/// </summary>
[System.Serializable]
public class PointSystem{
	
	public	SpriteText	TeamName;
	public	SpriteText	PlayedNum;
	public	SpriteText	WonNum;
	public	SpriteText	LostNum;
	public	SpriteText	TieNum;
	
	public	SpriteText	PtsNum;
	public	SpriteText	NRR;
}

public class PointsTable : MonoBehaviour
{

	public static PointsTable instance;
	
	public bool		BackKeyEnable			= false;
	
	public	UIButton[]		MenuBtns;
	public	PointSystem[]	PointDetails;
	
	protected void Awake()
	{
		HideMe();
		instance = this;
	}
	
	public void addEventListener()
	{
		for(int i=0;i<MenuBtns.Length;i++)
		{
			MenuBtns[i].Data = i;
			MenuBtns[i].SetValueChangedDelegate(MenuSelected);
		}
	}

	public	void ShowMe()
	{	
		SetPointsTable();
		gameObject.transform.localPosition	= CONTROLLER.SHOWPOS;
		BackKeyEnable						= true;
	}
	
	public void HideMe()
	{
		BackKeyEnable						= false;
		gameObject.transform.localPosition = CONTROLLER.HIDEPOS;
	}
	
	public void MenuSelected(IUIObject Control){
		UIButton TargetControl = (Control as UIButton);
		if (TargetControl.Data != null)
		{
			HideMe();
			
			if((int)TargetControl.Data==0)
			{
				// Back restores the league page by moving it to SHOWPOS and re-enabling its keys
				// directly, then hides the ad.
				WPLLeaguePage.instance.gameObject.transform.localPosition	= CONTROLLER.SHOWPOS;
				WPLLeaguePage.instance.BackKeyEnable						= true;
				WPLLeaguePage.instance.ContinueKeyEnable					= true;
				GUIModel.instance.showHideAd(false);
			}
		}
	}
	
	private void SetPointsTable()
	{		
		GUIModel.instance.SortPointsTable();
		
		int			teamIndex;
		string		teamName, pointsStr;
		string[]	tempArray	= new string[5];

		for(int i=0;i < CONTROLLER.SortedPointsTable.Length ; i++)
		{
			int sortedIndex		= CONTROLLER.SortedPointsTable[i];
			// SortedPointsTable holds indices into both WPLTeamList and WPLPointsTable, so rank i
			// shows entry sortedIndex of each; PointDetails needs a row for every ranked entry.
			teamIndex			= CONTROLLER.WPLTeamList[sortedIndex];
			
			if(teamIndex == CONTROLLER.WPLMyTeamIndex)
				teamName		= string.Empty + new Color(1f,1f,0f) + CONTROLLER.TeamList[teamIndex].teamName;
			else
				teamName		= CONTROLLER.TeamList[teamIndex].teamName;
			
			PointDetails[i].TeamName.Text		= teamName;
			
			pointsStr			= CONTROLLER.WPLPointsTable[sortedIndex];
			// Each stats string is '&'-separated as played, won, lost, tied and points, with net
			// run rate at position 5.
			tempArray			= pointsStr.Split("&"[0]);
			
			if(teamIndex == CONTROLLER.WPLMyTeamIndex)
			{
				PointDetails[i].PlayedNum.Text		= string.Empty + new Color(1f,1f,0f) + tempArray[0];
				PointDetails[i].WonNum.Text			= string.Empty + new Color(1f,1f,0f) + tempArray[1];
				PointDetails[i].LostNum.Text		= string.Empty + new Color(1f,1f,0f) + tempArray[2];
				PointDetails[i].TieNum.Text			= string.Empty + new Color(1f,1f,0f) + tempArray[3];
				PointDetails[i].PtsNum.Text			= string.Empty + new Color(1f,1f,0f) + tempArray[4];
				PointDetails[i].NRR.Text			= string.Empty + new Color(1f,1f,0f) + GetNRR(tempArray);
			}else{
				PointDetails[i].PlayedNum.Text		= string.Empty + tempArray[0];
				PointDetails[i].WonNum.Text			= string.Empty + tempArray[1];
				PointDetails[i].LostNum.Text		= string.Empty + tempArray[2];
				PointDetails[i].TieNum.Text			= string.Empty + tempArray[3];
				PointDetails[i].PtsNum.Text			= string.Empty + tempArray[4];
				PointDetails[i].NRR.Text			= string.Empty + GetNRR(tempArray);
			}
		}

	}
	
	/// <summary>
	/// Rounds the net run rate to two decimals: 0.4567 becomes Round(45.67)/100, which is 0.46.
	/// </summary>
	private string GetNRR(string[] tempArray){
		string	nrr;
		float	tempfloat	= float.Parse(tempArray[5]);
		
		tempfloat		= Mathf.Round(tempfloat*100f)/100f;

		nrr			= string.Empty + tempfloat;
		
		return nrr;
	}
	
	public void BackKeySelected()
	{
		if (BackKeyEnable)
			MenuSelected(MenuBtns[0]);
	}
}
