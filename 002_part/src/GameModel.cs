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

	private int action;

	public int GetAction()
	{
		return action;
	}

	public void UpdateAction(int newAction)
	{
		action = newAction;
		// what each action does in the match: filled by the issue for J65
	}

	public Vector3 GetScreenPoint(Vector3 point)
	{
		return Vector3.zero; // filled by the issue for J65
	}

	public void GamePaused(bool isPaused)
	{
		// filled by the issue for J67
	}

	public void AgainToGamePauseScreen()
	{
		// filled by the issue for J67
	}

	public void GameQuitted()
	{
		// filled by the issue for J67
	}

	public void ShowBattingScoreCard()
	{
		// filled by the issue for J66
	}

	public void HideRewardedPopup(UIButton item)
	{
		// filled by the issue for J38
	}

	public void PlayCollectionSound(string path)
	{
		// filled by the issue for J65
	}

	public void PlayCommentarySound(string path)
	{
		// filled by the issue for J51
	}
}
