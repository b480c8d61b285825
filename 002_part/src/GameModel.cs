using UnityEngine;

public class GameModel : MonoBehaviour {

	public GreedyFloatUnitLoader GreedyFloatUnitLoaderScript;
	public string ScoreStr = string.Empty;
	public string OversStr = string.Empty;
	public bool SkipUpdate;
	public int rewardedShown;
	public int currentBall;
	public int runsScoredInOver;
	public int WicketsInOver;
	public int transferRunScore;
	public int transferWicketType;
	public int transferExtraRun;

	public Camera GUICamera;

	private int action = -1;
	private Scoreboard scoreboardScript;
	private PauseGameScreen pauseGameScreenScript;
	private BattingScoreCard battingScoreCardScript;
	private GroundController groundControllerScript;

	protected void Awake()
	{
		scoreboardScript = GameObject.Find("GUIContainer/03_Scoreboard").GetComponent<Scoreboard>();
		pauseGameScreenScript = GameObject.Find("GUIContainer/09_GamePause").GetComponent<PauseGameScreen>();
		battingScoreCardScript = GameObject.Find("GUIContainer/01_BattingScoreCard").GetComponent<BattingScoreCard>();
		groundControllerScript = GameObject.Find("GroundController").GetComponent<GroundController>();
	}

	protected void Start()
	{
		if(!CONTROLLER.GameStartsFromSave)
		{
			NewMatch();
		}
		foreach(int index in new int[] { CONTROLLER.BattingTeamIndex, CONTROLLER.BowlingTeamIndex })
		{
			foreach(PlayerInfo player in CONTROLLER.TeamList[index].PlayerList)
			{
				player.ScoreboardName = player.PlayerName;
			}
		}
		scoreboardScript.addEventListener();
		scoreboardScript.HideStrip(false);
		scoreboardScript.ShowTargetScreen(CONTROLLER.currentInnings == 1);
		scoreboardScript.ShowChallengeOpponent();
		HideRewardedPopup(null);
		if(CONTROLLER.gameMode == "FCL")
		{
			GameObject powerUpPage = Instantiate(Resources.Load("Prefabs/19_ShowPowerUpPage") as GameObject) as GameObject;
			powerUpPage.name = "ShowPowerUpPage";
			powerUpPage.transform.localPosition = CONTROLLER.SHOWPOS;
		}
		else
		{
			ShowBattingScoreCard();
		}
	}

	protected void Update()
	{
		if(action == 0 && !SkipUpdate)
		{
			UpdateScoreStr();
			scoreboardScript.UpdateScoreCard();
			if(CONTROLLER.currentInnings == 1)
			{
				scoreboardScript.TargetToWin();
			}
		}
	}

	private void NewMatch()
	{
		if(CONTROLLER.gameMode != "WCC")
		{
			CONTROLLER.BattingTeamIndex = CONTROLLER.WPLBattingTeamIndex;
			CONTROLLER.BowlingTeamIndex = CONTROLLER.WPLBowlingTeamIndex;
		}
		foreach(int index in new int[] { CONTROLLER.BattingTeamIndex, CONTROLLER.BowlingTeamIndex })
		{
			TeamInfo team = CONTROLLER.TeamList[index];
			team.currentMatchScores = team.currentMatchWickets = team.currentMatchBalls = team.currentMatchExtras = 0;
		}
		scoreboardScript.NewOver();
	}

	private void UpdateScoreStr()
	{
		TeamInfo team = CONTROLLER.TeamList[CONTROLLER.BattingTeamIndex];
		ScoreStr = team.currentMatchScores + "/" + team.currentMatchWickets;
		OversStr = (team.currentMatchBalls / 6) + "." + (team.currentMatchBalls % 6) + " (" + CONTROLLER.Overs[CONTROLLER.oversSelectedIndex] + ")";
	}

	public int GetAction()
	{
		return action;
	}

	public void UpdateAction(int newAction)
	{
		action = newAction;
	}

	public Vector3 GetScreenPoint(Vector3 point)
	{
		return GUICamera.WorldToScreenPoint(point);
	}

	public void GamePaused(bool isPaused)
	{
		groundControllerScript.gamePaused = isPaused;
		Time.timeScale = isPaused ? 0f : 1f;
		pauseGameScreenScript.Hide(!isPaused);
		scoreboardScript.Hide(isPaused);
		scoreboardScript.HidePowerUps(isPaused);
		UpdateAction(isPaused ? -1 : 0);
	}

	public void AgainToGamePauseScreen()
	{
		pauseGameScreenScript.Hide(false);
	}

	public void GameQuitted()
	{
		Time.timeScale = 1f;
		AutoSave.DeleteFile();
		if(CONTROLLER.PlayModeSelected == 1)
		{
			string[] pages = CONTROLLER.gameMode == "WCC" ? new string[] { "League", "Quater", "Semi", "Final" } : new string[] { "WPLLeaguePage", "WPLPlayOff", "WPLFinal" };
			CONTROLLER.CurrentMenu = pages[CONTROLLER.TournamentStage];
		}
		else
		{
			CONTROLLER.CurrentMenu = CONTROLLER.PlayModeSelected == 2 ? "ChallengeHome" : "MainMenu";
		}
		CONTROLLER.currentInnings = 0;
		GameObject loadScene = Instantiate(Resources.Load("Prefabs/LoadScene") as GameObject) as GameObject;
		loadScene.name = "LoadScene";
	}

	public void ShowBattingScoreCard()
	{
		UpdateScoreStr();
		battingScoreCardScript.ShowMe();
	}

	public void HideRewardedPopup(UIButton item)
	{
		GameObject.Find("GUIContainer/RewardedVideo").transform.localPosition = CONTROLLER.HIDEPOS;
	}

	public void PlayCollectionSound(string path)
	{
		Debug.Log("Sound: " + path);
	}

	public void PlayCommentarySound(string path)
	{
		Debug.Log("Commentary: " + path);
	}
}
