using UnityEngine;

public class ChallengeStatistics : MonoBehaviour {

	public bool BackKeyEnable;

	public UIButton BackBtn;
	public UIButton[] LeaderBoardBtns;
	public SpriteText WonText;
	public SpriteText LostText;
	public SpriteText TiedText;
	public SpriteText RewardText;
	public SpriteText[] NameText;
	public SpriteText[] PointsText;

	private ChallengeHome ChallengeHomeScript;
	private PHPChallengeIntegrator PHPChallengeIntegratorScript;
	private int selectedBoard;

	protected void Awake()
	{
		ChallengeHomeScript = GameObject.Find("GUIContainer/23_ChallengeHome").GetComponent<ChallengeHome>();
		PHPChallengeIntegratorScript = GameObject.Find("PHPChallengeIntegrator").GetComponent<PHPChallengeIntegrator>();
		HideMe();
	}

	public void addEventListener()
	{
		BackBtn.SetValueChangedDelegate(BackPage);
		for(int i = 0; i < LeaderBoardBtns.Length; i++) {
			LeaderBoardBtns[i].Data = i;
			LeaderBoardBtns[i].SetValueChangedDelegate(LeaderBoardSelected);
		}
	}

	public void ShowMe()
	{
		gameObject.transform.localPosition = CONTROLLER.SHOWPOS;
		StartCoroutine(PHPChallengeIntegratorScript.Statistics());
	}

	public void HideMe()
	{
		BackKeyEnable = false;
		gameObject.transform.localPosition = CONTROLLER.HIDEPOS;
	}

	public void FormatStatisticsScreen()
	{
		WonText.Text = "" + CONTROLLER.ChallengeStatsWins;
		LostText.Text = "" + CONTROLLER.ChallengeStatsLoss;
		TiedText.Text = "" + CONTROLLER.ChallengeStatsTie;
		RewardText.Text = "" + CONTROLLER.ChallengeStatRewards;
		ShowLeaderBoard();
	}

	// 0 all time, 1 this month, 2 this week
	private void LeaderBoardSelected(IUIObject Control)
	{
		selectedBoard = (int)((UIButton)Control).Data;
		ShowLeaderBoard();
	}

	private void ShowLeaderBoard()
	{
		string[,] board = CONTROLLER.ChallengeStatAllTime;
		if(selectedBoard == 1) {
			board = CONTROLLER.ChallengeStatThisMonth;
		}
		else if(selectedBoard == 2) {
			board = CONTROLLER.ChallengeStatThisWeek;
		}
		for(int i = 0; i < NameText.Length; i++) {
			NameText[i].Text = board[0, i];
			PointsText[i].Text = board[1, i];
		}
	}

	public void BackPage(IUIObject Control)
	{
		BackKeySelected();
	}

	public void BackKeySelected()
	{
		HideMe();
		ChallengeHomeScript.ShowMe();
	}
}
