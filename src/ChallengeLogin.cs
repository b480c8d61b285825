using UnityEngine;

public class ChallengeLogin : MonoBehaviour {

	public bool BackKeyEnable;
	public UITextField EmailText;
	public UITextField PasswordText;
	public UITextField NameText;
	public UIButton LoginBtn;
	public UIButton RegisterBtn;
	public UIButton ForgotBtn;
	public UIButton FacebookBtn;
	public UIButton CloseBtn;

	private PHPChallengeIntegrator PHPChallengeIntegratorScript;
	private FacebookIntegrator FacebookIntegratorScript;
	private string loginStep = "email";

	protected void Awake()
	{
		PHPChallengeIntegratorScript = GameObject.Find("PHPChallengeIntegrator").GetComponent<PHPChallengeIntegrator>();
		FacebookIntegratorScript = GameObject.Find("FacebookIntegrator").GetComponent<FacebookIntegrator>();
		HideMe();
	}

	public void addEventListener()
	{
		LoginBtn.SetValueChangedDelegate(LoginClicked);
		RegisterBtn.SetValueChangedDelegate(RegisterClicked);
		ForgotBtn.SetValueChangedDelegate(ForgotClicked);
		FacebookBtn.SetValueChangedDelegate(FacebookClicked);
		CloseBtn.SetValueChangedDelegate(CloseClicked);
	}

	public void ShowMe()
	{
		ResetLogindetails();
		gameObject.transform.localPosition = CONTROLLER.SHOWPOS;
		BackKeyEnable = true;
	}

	public void HideMe()
	{
		BackKeyEnable = false;
		gameObject.transform.localPosition = CONTROLLER.HIDEPOS;
	}

	public void BackKeySelected()
	{
		HideMe();
		if(LandingPage.instance.pageFrom == "landingpage") {
			LandingPage.instance.ShowMe();
		}
		else {
			MainMenu.instance.ShowMe();
		}
	}

	public string RemoveSpaces(string str)
	{
		return str.Replace(" ", string.Empty);
	}

	void ShowStep(string step)
	{
		loginStep = step;
		PasswordText.Hide(step == "email");
		NameText.Hide(step != "register");
		LoginBtn.Hide(step == "register");
		RegisterBtn.Hide(step != "register");
		ForgotBtn.Hide(step != "login");
	}

	bool EmailEntered()
	{
		EmailText.Text = RemoveSpaces(EmailText.Text);
		if(EmailText.Text == string.Empty) {
			PHPChallengeIntegratorScript.ShowErrorPopup("Please Enter your email ID");
		}
		else if(!RegExpression.isValidEmail(EmailText.Text)) {
			PHPChallengeIntegratorScript.ShowErrorPopup("Please enter a valid email ID");
		}
		else {
			return true;
		}
		return false;
	}

	void LoginClicked(IUIObject Control)
	{
		if(!EmailEntered()) {
			return;
		}
		if(loginStep == "email") {
			StartCoroutine(PHPChallengeIntegratorScript.ValidateEmail(EmailText.Text));
		}
		else if(PasswordText.Text == string.Empty) {
			PHPChallengeIntegratorScript.ShowErrorPopup("Please enter your password");
		}
		else {
			StartCoroutine(PHPChallengeIntegratorScript.EmailLogin(EmailText.Text, PasswordText.Text));
		}
	}

	void RegisterClicked(IUIObject Control)
	{
		if(!EmailEntered()) {
			return;
		}
		string userName = NameText.Text.Trim();
		if(userName == string.Empty) {
			PHPChallengeIntegratorScript.ShowErrorPopup("Please enter a valid username");
		}
		else if(userName.Length > 10) {
			PHPChallengeIntegratorScript.ShowErrorPopup("Max character size for username is 10");
		}
		else if(PasswordText.Text == string.Empty) {
			PHPChallengeIntegratorScript.ShowErrorPopup("Please enter your password");
		}
		else {
			StartCoroutine(PHPChallengeIntegratorScript.EmailRegister(EmailText.Text, userName, PasswordText.Text));
		}
	}

	void ForgotClicked(IUIObject Control)
	{
		if(EmailEntered()) {
			StartCoroutine(PHPChallengeIntegratorScript.forgotPassword(EmailText.Text));
		}
	}

	void FacebookClicked(IUIObject Control)
	{
		CONTROLLER.isTimedOutDuringLogin = true;
		FacebookIntegratorScript.login();
	}

	void CloseClicked(IUIObject Control)
	{
		BackKeySelected();
	}

	public void ResponseFromPHP(int status)
	{
		if(loginStep == "email") {
			if(status == 1) {
				showLoginWithPassword();
			}
			else {
				ShowStep("register");
			}
		}
		else if(status == 1) {
			if(loginStep == "register") {
				CONTROLLER.ChallengeLoginData.UserName = NameText.Text.Trim();
				CONTROLLER.ChallengeLoginData.Email = EmailText.Text;
			}
			CONTROLLER.ChallengeLoginData.LoginMode = "Email";
			SavePlayerPrefs.SetChallengeLoginMode();
			MoveLogin();
		}
		else {
			PasswordText.Text = string.Empty;
			PHPChallengeIntegratorScript.ShowErrorPopup("Incorrect password!");
		}
	}

	void MoveLogin()
	{
		CONTROLLER.isMoveLogin = true;
		CONTROLLER.canSyncPoints = true;
		StartCoroutine(PHPChallengeIntegratorScript.syncMyPoints());
		StartCoroutine(PHPChallengeIntegratorScript.AchievmentLoginSynch());
		StartCoroutine(PHPChallengeIntegratorScript.SendOlduserdetail());
		PHPChallengeIntegratorScript.SendOldUserDetail_Routine(loginStep == "login");
	}

	public void showLoginWithPassword()
	{
		PasswordText.Text = string.Empty;
		ShowStep("login");
	}

	public void ResetLogindetails()
	{
		EmailText.Text = string.Empty;
		PasswordText.Text = string.Empty;
		NameText.Text = string.Empty;
		ShowStep("email");
		if(WaitTime.instance != null) {
			WaitTime.instance.HideMe();
		}
		if(PreloaderScreen.instance != null) {
			PreloaderScreen.instance.hideMe();
		}
	}

	public void showChallenges()
	{
		HideMe();
		string attemptFrom = CONTROLLER.loginAttemptFrom;
		CONTROLLER.loginAttemptFrom = string.Empty;
		if(attemptFrom == "challengefriend") {
			LandingPage.instance.ChallengeHomeScript.ShowMe();
		}
		else if(attemptFrom == "yourturn" || attemptFrom == "theirturn" || attemptFrom == "createchallenge") {
			LandingPage.instance.challengeSelected(LandingPage.instance.challengeBtns[attemptFrom == "yourturn" ? 0 : attemptFrom == "theirturn" ? 1 : 2]);
		}
		else if(CONTROLLER.loginFrom == string.Empty) {
			BackKeySelected();
		}
	}

	public void displayFBFriendForCustomLogin(string fbFriendIDs)
	{
		StartCoroutine(PHPChallengeIntegratorScript.FacebookFriends(fbFriendIDs));
	}

	public void MoveFbUsertoChallenges()
	{
		CONTROLLER.ChallengeLoginData.LoginMode = "Facebook";
		SavePlayerPrefs.SetChallengeLoginMode();
		MoveLogin();
	}
}
