using UnityEngine;

public class EditPlayer : MonoBehaviour {

	public static EditPlayer instance;
	public bool BackKeyEnable;
	public UIButton SaveBtn;
	public UIButton CancelBtn;
	public SpriteText ErrorTxt;
	public UITextField PlayerName;
	public UIStateToggleBtn CaptainBtn;
	public UIStateToggleBtn KeeperBtn;
	public UIStateToggleBtn BowlingBtn;
	private static string[] bowlingTypes = { "", "fast", "medium", "spin" };

	protected void Awake()
	{
		instance = this;
		HideMe();
	}

	public void addEventListener()
	{
		SaveBtn.SetValueChangedDelegate(SavePlayerInfo);
		CancelBtn.SetValueChangedDelegate(CancelEdit);
	}

	private void HideMe()
	{
		BackKeyEnable = false;
		gameObject.transform.localPosition = CONTROLLER.HIDEPOS;
	}

	public void EditPlayerInfo()
	{
		gameObject.transform.localPosition = new Vector3(0, 0, 1);
		BackKeyEnable = true;
		PlayerInfo player = CONTROLLER.TeamList[CONTROLLER.EditTeamIndex].PlayerList[CONTROLLER.EditPlayerIndex];
		ErrorTxt.Text = string.Empty;
		PlayerName.Text = player.PlayerName.ToUpper();
		CaptainBtn.SetToggleState(player.isCaptain ? 1 : 0);
		KeeperBtn.SetToggleState(player.isKeeper ? 1 : 0);
		BowlingBtn.SetToggleState(System.Array.IndexOf(bowlingTypes, player.BowlerList.bowlingRank));
	}

	public void SavePlayerInfo(IUIObject Control)
	{
		string name = PlayerName.Text.Trim();
		for(int i = 0; i < name.Length; i++)
		{
			if(!char.IsLetterOrDigit(name[i]) && name[i] != ' ')
			{
				ErrorTxt.Text = "Special characters are not allowed";
				return;
			}
		}
		if(name == string.Empty)
		{
			ErrorTxt.Text = "Please enter player name";
			return;
		}
		PlayerInfo player = CONTROLLER.TeamList[CONTROLLER.EditTeamIndex].PlayerList[CONTROLLER.EditPlayerIndex];
		player.PlayerName = CONTROLLER.FirstLetterCaps(name);
		player.isCaptain = CaptainBtn.StateNum == 1;
		player.isKeeper = KeeperBtn.StateNum == 1;
		player.BowlerList.bowlingRank = bowlingTypes[BowlingBtn.StateNum];
		player.BowlerList.Style = player.BowlerList.bowlingRank;
		CONTROLLER.TeamEdited = true;
		CancelEdit(Control);
	}

	public void CancelEdit(IUIObject Control)
	{
		HideMe();
		SquadPage.instance.ShowMe();
	}

	public void BackKeySelected()
	{
		CancelEdit(CancelBtn);
	}
}
