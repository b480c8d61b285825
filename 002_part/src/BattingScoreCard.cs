using UnityEngine;

public class BattingScoreCard : MonoBehaviour {

	public bool BackKeyEnable;

	public void BackKeySelected()
	{
		// filled by the issue for J65
	}
}
