using UnityEngine;

public class BowlingScoreCard : MonoBehaviour {

	public bool BackKeyEnable;

	public void BackKeySelected()
	{
		// filled by the issue for J65
	}
}
