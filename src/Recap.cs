using UnityEngine;

public class Recap : MonoBehaviour {

	public static Recap instance;
	public bool BackKeyEnable;
	public SpriteText recapText;
	public UIButton closeBtn;

	protected void Awake()
	{
		instance = this;
		BackKeyEnable = true;
	}

	protected void Start()
	{
		closeBtn.SetValueChangedDelegate(BackBtn);
		GOCGameModel goc = GameObject.Find("GOCGameModel").GetComponent<GOCGameModel>();
		string text = string.Empty;
		for (int i = 0; i < GOCCONTROLLER.challengeCount - goc.yetToActiveChallenge; i++)
		{
			if (goc.progressTxt[i] == "100")
			{
				text += GOCCONTROLLER.challengedetail[i].description + " : " + GOCCONTROLLER.challengedetail[i].rewards + " points\n";
			}
		}
		recapText.Text = text == string.Empty ? "You are yet to complete a campaign challenge." : text;
	}

	private void BackBtn(IUIObject Control)
	{
		BackKeySelected();
	}

	public void BackKeySelected()
	{
		BackKeyEnable = false;
		LandingPage.instance.showUI();
		Destroy(gameObject);
	}
}
