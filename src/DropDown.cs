using UnityEngine;
using System.Collections.Generic;

public class DropDown : MonoBehaviour {

	public static DropDown instance;
	public UIScrollList List;
	public GameObject ListItem;
	public UIButton CloseBtn;
	private int listType;
	private List<int> values = new List<int>();

	protected void Awake()
	{
		instance = this;
		DisableDropDown(null);
	}

	public void addEventListener()
	{
		CloseBtn.SetValueChangedDelegate(DisableDropDown);
	}

	public void ShowMe(int listType)
	{
		this.listType = listType;
		gameObject.transform.localPosition = new Vector3(0, 0, -1);
		values.Clear();
		List.ClearList(true);
		bool quickPlay = CONTROLLER.unlockProFeatureCurrentlySelectedMode == "quickPlay";
		if(listType == 2)
		{
			List<int> overs = new List<int>(CONTROLLER.Overs);
			if(CONTROLLER.isFreeVersion)
				overs = quickPlay ? QuickPlay.instance.proOvers : CONTROLLER.gameMode == "WCC" ? TournamentPlay.instance.proOvers : WPLTournamentMenu.instance.proOvers;
			for(int i = 0; i < overs.Count; i++)
				AddItem(i, (overs[i] > 9 ? "" : "0") + overs[i]);
		}
		else if(quickPlay || CONTROLLER.gameMode == "WCC")
		{
			for(int i = 0; i < CONTROLLER.TeamList.Length; i++)
			{
				if(quickPlay && i == (listType == 0 ? CONTROLLER.opponentTeamIndex : CONTROLLER.myTeamIndex))
					continue;
				AddItem(i, CONTROLLER.TeamList[i].teamName.ToUpper());
			}
		}
		else
		{
			for(int i = 0; i < CONTROLLER.WPLTeamList.Length; i++)
				AddItem(i, CONTROLLER.TeamList[CONTROLLER.WPLTeamList[i]].teamName.ToUpper());
		}
	}

	void AddItem(int value, string text)
	{
		GameObject item = Instantiate(ListItem) as GameObject;
		item.name = "Item" + values.Count;
		UIButton btn = item.GetComponent<UIButton>();
		btn.Text = text;
		btn.Data = values.Count;
		btn.SetValueChangedDelegate(ItemSelected);
		values.Add(value);
		List.AddItem(item);
	}

	void ItemSelected(IUIObject Control)
	{
		int value = values[(int)(Control as UIButton).Data];
		bool quickPlay = CONTROLLER.unlockProFeatureCurrentlySelectedMode == "quickPlay";
		DisableDropDown(null);
		if(listType == 2 && CONTROLLER.isFreeVersion)
		{
			if(quickPlay)
				QuickPlay.instance.assignOverText(value);
			else if(CONTROLLER.gameMode == "WCC")
				TournamentPlay.instance.assignOverText(value);
			else
				WPLTournamentMenu.instance.assignOverText(value);
			return;
		}
		if(listType == 2)
			CONTROLLER.oversSelectedIndex = value;
		else if(listType == 1)
			CONTROLLER.opponentTeamIndex = value;
		else if(quickPlay || CONTROLLER.gameMode == "WCC")
			CONTROLLER.myTeamIndex = value;
		if(quickPlay)
			QuickPlay.instance.SetQuickPlay();
		else if(CONTROLLER.gameMode == "WCC")
			TournamentPlay.instance.SetTournamentPlay();
		else if(listType == 2)
			WPLTournamentMenu.instance.SetTournamentPlay();
		else
			WPLTournamentMenu.instance.SetTournamentTeams(value);
	}

	public void DisableDropDown(IUIObject Control)
	{
		gameObject.transform.localPosition = CONTROLLER.HIDEPOS;
	}
}
