using UnityEngine;

public class MatchEarnings : MonoBehaviour {

	public bool BackKeyEnable;

	public void BackKeySelected()
	{
		// filled by the issue for J65
	}
}
