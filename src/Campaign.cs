using UnityEngine;

public class Campaign : MonoBehaviour {

	public static Campaign instance;
	public bool BackKeyEnable;
	public UIScrollList campaignScrollList;
	public GameObject CampaignListPrefab;
	public SpriteText ErrorText;
	public UIButton closeBtn;

	protected void Awake()
	{
		instance = this;
		BackKeyEnable = true;
	}

	protected void Start()
	{
		closeBtn.SetValueChangedDelegate(BackBtn);
		int count = GOCCONTROLLER.challengeCount - GameObject.Find("GOCGameModel").GetComponent<GOCGameModel>().yetToActiveChallenge;
		ErrorText.Text = count > 0 ? string.Empty : "No campaign is running now.";
		for (int i = 0; i < count; i++)
		{
			GameObject row = (GameObject)Instantiate(CampaignListPrefab);
			row.name = "CampaignList" + i;
			campaignScrollList.AddItem(row);
			row.GetComponent<CampaignList>().AssignValuestoPrefab(i);
		}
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
