using UnityEngine;

public class ChallengeScreenScript : MonoBehaviour {

	public bool BackKeyEnable;

	public UIButton BackBtn;
	public UIButton ClearBtn;
	public UIButton SearchBtn;
	public UIButton RandomBtn;
	public UIButton BuddiesBtn;
	public UIButton RecentBtn;
	public UIButton FacebookBtn;
	public UITextField EmailText;
	public SpriteText TitleText;
	public UIScrollList ListHolder;
	public GameObject ChallengeBox;
	public GameObject FriendBox;

	private ChallengeHome ChallengeHomeScript;
	private NewChallengeScreen NewChallengeScript;
	private PHPChallengeIntegrator PHPChallengeIntegratorScript;

	private int screenType;
	private UIButton listBtn;
	private string CompletedMatchIDs = string.Empty;

	protected void Awake()
	{
		ChallengeHomeScript = GameObject.Find("GUIContainer/23_ChallengeHome").GetComponent<ChallengeHome>();
		NewChallengeScript = GameObject.Find("GUIContainer/26_NewChallengeScreen").GetComponent<NewChallengeScreen>();
		PHPChallengeIntegratorScript = GameObject.Find("PHPChallengeIntegrator").GetComponent<PHPChallengeIntegrator>();
		HideMe();
	}

	public void addEventListener()
	{
		BackBtn.SetValueChangedDelegate(BackPage);
		ClearBtn.SetValueChangedDelegate(ClearBtnClicked);
		SearchBtn.SetValueChangedDelegate(PlayerListBtnClicked);
		RandomBtn.SetValueChangedDelegate(PlayerListBtnClicked);
		BuddiesBtn.SetValueChangedDelegate(PlayerListBtnClicked);
		RecentBtn.SetValueChangedDelegate(PlayerListBtnClicked);
		FacebookBtn.SetValueChangedDelegate(PlayerListBtnClicked);
	}

	public void ShowMe()
	{
		gameObject.transform.localPosition = CONTROLLER.SHOWPOS;
		BackKeyEnable = true;
	}

	public void HideMe()
	{
		BackKeyEnable = false;
		gameObject.transform.localPosition = CONTROLLER.HIDEPOS;
	}

	public void BackPage(IUIObject Control)
	{
		BackKeySelected();
	}

	public void BackKeySelected()
	{
		HideMe();
		if(LandingPage.instance.pageFrom == "landingpage") {
			LandingPage.instance.ShowMe();
		}
		else {
			ChallengeHomeScript.ShowMe();
		}
	}

	// 1 your turn, 2 their turn, 3 choose an opponent for a new challenge
	public void SetSizeandPosition(int type)
	{
		screenType = type;
		if(type == 1) {
			TitleText.Text = "YOUR TURN";
			AddChallengeBoxes(1, CONTROLLER.ChallengeYourTurnList);
		}
		else if(type == 2) {
			TitleText.Text = "THEIR TURN";
			ClearBtn.Hide(false);
			AddChallengeBoxes(2, CONTROLLER.ChallengeTheirTurnList);
		}
		else {
			TitleText.Text = "CHOOSE YOUR OPPONENT";
			EmailText.Text = string.Empty;
			EmailText.Hide(false);
			SearchBtn.Hide(false);
			RandomBtn.Hide(false);
			BuddiesBtn.Hide(false);
			RecentBtn.Hide(false);
			FacebookBtn.Hide(false);
		}
	}

	public void ResetSizeandPosition()
	{
		ListHolder.ClearList(true);
		CompletedMatchIDs = string.Empty;
		listBtn = null;
		ClearBtn.Hide(true);
		EmailText.Hide(true);
		SearchBtn.Hide(true);
		RandomBtn.Hide(true);
		BuddiesBtn.Hide(true);
		RecentBtn.Hide(true);
		FacebookBtn.Hide(true);
	}

	private void AddChallengeBoxes(int turn, ChallengeData[] list)
	{
		for(int i = 0; i < list.Length; i++) {
			GameObject box = Instantiate(ChallengeBox) as GameObject;
			box.name = "Challenge" + i;
			ListHolder.AddItem(box);
			ChallengeBoxScript boxScript = box.GetComponent<ChallengeBoxScript>();
			boxScript.InitChallengeBox(list[i].Result);
			boxScript.AssignValuestoPrefab(turn, i);
		}
	}

	public void XMLLoaded()
	{
		if(screenType == 1 || screenType == 2) {
			int type = screenType;
			ResetSizeandPosition();
			SetSizeandPosition(type);
		}
	}

	// the server's Gang of Cricket copy is in PlayerPrefs now: loaded here once the campaign is known, else
	// PHPGangIntegrator.CampaignRequest loads it when the campaign comes
	public void GOCLoaded()
	{
		if(GOCCONTROLLER.challengeCount > 0) {
			GameObject.Find("GOCGameModel").GetComponent<GOCGameModel>().loadChallengeData();
		}
	}

	private void PlayerListBtnClicked(IUIObject Control)
	{
		BackKeyEnable = false;
		listBtn = Control as UIButton;
		if(listBtn == SearchBtn) {
			StartCoroutine(PHPChallengeIntegratorScript.EmailOpponent(EmailText.Text.Trim()));
		}
		else if(listBtn == RandomBtn) {
			StartCoroutine(PHPChallengeIntegratorScript.RandomOpponent());
		}
		else if(listBtn == BuddiesBtn) {
			StartCoroutine(PHPChallengeIntegratorScript.BuddyList());
		}
		else if(listBtn == RecentBtn) {
			StartCoroutine(PHPChallengeIntegratorScript.RecentlyPlayedList());
		}
		else if(CONTROLLER.fbLoggedIn == 1) {
			StartCoroutine(PHPChallengeIntegratorScript.FacebookFriends(CONTROLLER.FbFriendIDStr));
		}
		else {
			// an email user's Facebook login hands the friend ids on to ChallengeLogin.displayFBFriendForCustomLogin
			GameObject.Find("FacebookIntegrator").GetComponent<FacebookIntegrator>().login();
		}
	}

	public void PlayerListLoaded()
	{
		ListHolder.ClearList(true);
		if(listBtn == RecentBtn) {
			AddChallengeBoxes(3, CONTROLLER.RecentlyPlayedList);
			return;
		}
		for(int i = 0; i < CONTROLLER.PlayFriendList.Length; i++) {
			GameObject box = Instantiate(FriendBox) as GameObject;
			box.name = "Friend" + i;
			ListHolder.AddItem(box);
			UIButton friendBtn = box.GetComponent<UIButton>();
			friendBtn.Text = CONTROLLER.PlayFriendList[i].UserName;
			friendBtn.Data = i;
			friendBtn.SetValueChangedDelegate(FriendSelected);
		}
	}

	private void FriendSelected(IUIObject Control)
	{
		FriendData friend = CONTROLLER.PlayFriendList[(int)((UIButton)Control).Data];
		CONTROLLER.RandomOppUserid = friend.Uid;
		CONTROLLER.RandomOppUsername = friend.UserName;
		CONTROLLER.RandomOppFbpic = friend.ProfilePicture;
		CONTROLLER.ChOpponentIsMyBuddy = friend.isBuddy;
		MovetoNewChallenge();
	}

	public void MovetoNewChallenge()
	{
		HideMe();
		NewChallengeScript.ShowMe();
	}

	public void PostNewChallengeModeOnGoogleAnalytics()
	{
		if(GoogleAnalyticsBinder.instance != null) {
			GoogleAnalyticsBinder.instance.PostEvent("Ch_new_" + CONTROLLER.gameMode);
		}
	}

	public void AcceptNewChallenge()
	{
		SendChallengeScript.instance.showMe();
	}

	public void ConcatMatchID(string matchID)
	{
		CompletedMatchIDs += (CompletedMatchIDs == string.Empty ? string.Empty : ",") + matchID;
	}

	private void ClearBtnClicked(IUIObject Control)
	{
		if(CompletedMatchIDs != string.Empty) {
			StartCoroutine(PHPChallengeIntegratorScript.ClearCompletedChallenges(CompletedMatchIDs));
		}
	}

	public void CompletedChallengesCleared()
	{
		StartCoroutine(PHPChallengeIntegratorScript.UserDetails("refresh"));
	}

	public void BuddyIsRemoved()
	{
		if(screenType == 3 && listBtn == BuddiesBtn) {
			StartCoroutine(PHPChallengeIntegratorScript.BuddyList());
		}
	}
}
