using UnityEngine;

public class MatchEarnings : MonoBehaviour {

	public bool BackKeyEnable;
	public SpriteText ResultTxt;
	public SpriteText PointsTxt;
	public UIButton ContinueBtn;

	protected void Awake()
	{
		transform.localPosition = CONTROLLER.HIDEPOS;
	}

	protected void Start()
	{
		ContinueBtn.SetValueChangedDelegate(delegate { BackKeySelected(); });
	}

	// After the match: its result and the points it earned.
	public void ShowMe(string result)
	{
		ResultTxt.Text = result;
		PointsTxt.Text = "POINTS EARNED " + CurrencyPoints.inMatchPoints;
		transform.localPosition = CONTROLLER.SHOWPOS;
		BackKeyEnable = true;
	}

	public void BackKeySelected()
	{
		BackKeyEnable = false;
		transform.localPosition = CONTROLLER.HIDEPOS;
		GameObject.Find("GUIContainer").GetComponent<GameModel>().GameQuitted();
	}
}
