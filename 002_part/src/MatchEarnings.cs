using UnityEngine;

public class MatchEarnings : MonoBehaviour {

	public bool BackKeyEnable;

	protected void Awake()
	{
		transform.localPosition = CONTROLLER.HIDEPOS;
	}

	public void BackKeySelected()
	{
		BackKeyEnable = false;
		transform.localPosition = CONTROLLER.HIDEPOS;
		GameObject.Find("GUIContainer").GetComponent<GameModel>().GameQuitted();
	}
}
