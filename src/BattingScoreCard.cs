using UnityEngine;

public class BattingScoreCard : MonoBehaviour {

	public bool BackKeyEnable;
	public SpriteText TeamTxt;
	public SpriteText ScoreTxt;
	public SpriteText[] PlayerName;
	public SpriteText[] PlayerScore;
	public UIButton ContinueBtn;

	private GameModel gameModelScript;

	protected void Awake()
	{
		gameModelScript = GameObject.Find("GUIContainer").GetComponent<GameModel>();
		transform.localPosition = CONTROLLER.HIDEPOS;
	}

	protected void Start()
	{
		ContinueBtn.SetValueChangedDelegate(ContinueSelected);
	}

	public void ShowMe()
	{
		TeamInfo team = CONTROLLER.TeamList[CONTROLLER.BattingTeamIndex];
		TeamTxt.Text = team.teamName.ToUpper();
		ScoreTxt.Text = gameModelScript.ScoreStr + "  " + gameModelScript.OversStr;
		for(int i = 0; i < PlayerName.Length; i++)
		{
			PlayerName[i].Text = team.PlayerList[i].PlayerName;
			PlayerScore[i].Text = team.PlayerList[i].BatsmanList.RunsScored + "(" + team.PlayerList[i].BatsmanList.BallsPlayed + ")";
		}
		transform.localPosition = CONTROLLER.SHOWPOS;
		BackKeyEnable = true;
	}

	private void ContinueSelected(IUIObject Control)
	{
		BackKeySelected();
	}

	public void BackKeySelected()
	{
		BackKeyEnable = false;
		transform.localPosition = CONTROLLER.HIDEPOS;
		gameModelScript.GamePaused(false);
	}
}
