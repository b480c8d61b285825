using UnityEngine;

public class BowlingScoreCard : MonoBehaviour {

	public bool BackKeyEnable;

	protected void Awake()
	{
		transform.localPosition = CONTROLLER.HIDEPOS;
	}

	public void BackKeySelected()
	{
		BackKeyEnable = false;
		transform.localPosition = CONTROLLER.HIDEPOS;
	}
}
