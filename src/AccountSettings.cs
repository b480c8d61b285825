/*
 * Runs an account settings panel that shows the logged-in user's name, email and profile picture,
 * and lets the user change username and password, verify their email, pick a new photo, log out or
 * go back. Awake caches components found by scene path and hides the panel, and addEventListener
 * wires the buttons to the handlers. ShowMe lays the page out one way for the "Facebook" login
 * mode and another way for every other mode. The panel is shown and hidden by moving it between
 * CONTROLLER.SHOWPOS and CONTROLLER.HIDEPOS, not by deactivating it. Save and verify requests run
 * as coroutines on PHPChallengeIntegrator, and ResponseFromPHP reacts to the save status.
 */
using UnityEngine;

public class AccountSettings : MonoBehaviour 
{
	public SpriteText EmailTextLabel;
	public SpriteText EmailNote;
	public SpriteText OldPasswordLabel;
	public SpriteText NewPasswordLabel;
	public SpriteText ReEnterPasswordLabel;
	public UITextField UserNameText;
	public SpriteText EmailText;
	public UITextField OldPasswordText;
	public UITextField NewPasswordText;
	public UITextField ReEnterNewPasswordText;
	public GameObject Seperator;
	public UIButton BackBtn;
	public UIButton LogoutBtn;
	public UIButton SaveChangesBtn;
	public GameObject ProfileImage;
	public SpriteText EditPhotoTxt;
	public UIStateToggleBtn UploadBtn;
	public UIStateToggleBtn EditPhotoBtn;

	/// <summary>
	/// Set true when the page opens and false while a save request is pending or after leaving the
	/// page; failure responses and imageUploaded set it back to true.
	/// </summary>
	public bool BackKeyEnable;

	private LoadPlayerPrefs loadPlayerPrefsScript;
	private ChallengeLogin ChallengeLoginScript;
	private PHPChallengeIntegrator PHPChallengeIntegratorScript;

	public UITextField verifyEmailText;
	public UIButton verifyBtn;
	public GameObject imgHolder;
	public GameObject userNameHolder;
	private Renderer EmailText_label, EmailNoteGO, oldPassword_label, newPassword_label, reEnterPassword_label;
	private Renderer EmailGORenderer, oldPasswordGO, newPasswordGO, reEnterPasswordGO;

	/// <summary>
	/// Snapshot of CONTROLLER.ChallengeMyPic taken in ShowMe, so SaveChanges can tell whether the
	/// picture changed since the page opened.
	/// </summary>
	private string tempPicPath = string.Empty;
	
	protected void Awake () 
	{
		// GameObject.Find needs these exact names; if one is missing, the GetComponent call on the
		// null result throws and the later fields stay unset.
		loadPlayerPrefsScript = GameObject.Find("LoadPlayerPrefs").GetComponent<LoadPlayerPrefs>();
		ChallengeLoginScript = GameObject.Find("GUIContainer/22_ChallengeLogin").GetComponent<ChallengeLogin>();
		PHPChallengeIntegratorScript = GameObject.Find("PHPChallengeIntegrator").GetComponent<PHPChallengeIntegrator>();
		EmailText_label = EmailTextLabel.gameObject.GetComponent<Renderer>();
		EmailNoteGO = EmailNote.gameObject.GetComponent<Renderer>();
		oldPassword_label = OldPasswordLabel.gameObject.GetComponent<Renderer>();
		newPassword_label = NewPasswordLabel.gameObject.GetComponent<Renderer>();
		reEnterPassword_label = ReEnterPasswordLabel.gameObject.GetComponent<Renderer>();
		EmailGORenderer = EmailText.gameObject.GetComponent<Renderer>();
		oldPasswordGO = OldPasswordText.gameObject.GetComponent<Renderer>();
		newPasswordGO = NewPasswordText.gameObject.GetComponent<Renderer>();
		reEnterPasswordGO = ReEnterNewPasswordText.gameObject.GetComponent<Renderer>();
		
		HideMe();
	}
	
	/// <summary>
	/// Awake does not call this, so the buttons do nothing until it is called; both photo buttons
	/// share one handler.
	/// </summary>
	public void addEventListener() 
	{
		BackBtn.SetValueChangedDelegate(BackPage);
		LogoutBtn.SetValueChangedDelegate(Logout);
		SaveChangesBtn.SetValueChangedDelegate(SaveChanges);
		verifyBtn.SetValueChangedDelegate(verifyEmail);
		UploadBtn.SetValueChangedDelegate(PromptForPhoto);
		EditPhotoBtn.SetValueChangedDelegate(PromptForPhoto);
	}

	public void ShowMe() 
	{
		// Runs first so the password fields are cleared and the layout matches the login mode
		// before the panel moves on screen.
		SetupAccountsPage();
		
		if(CONTROLLER.MyProfileImage != null)
		{
			LoadProfileImage();
		}
		
		gameObject.transform.localPosition = CONTROLLER.SHOWPOS;

		// The snapshot is retaken on every open, so a photo changed on an earlier visit does not
		// count as a change now.
		tempPicPath = CONTROLLER.ChallengeMyPic;
		BackKeyEnable = true;
		if(CONTROLLER.ChallengeLoginData.LoginMode == "Facebook") {
			EditPhotoTxt.Text = string.Empty;
			EditPhotoTxt.Hide(true);
			UploadBtn.Hide(true);
			EditPhotoBtn.Hide(true);
		}
		else{
			EditPhotoTxt.Text = "Edit photo";
			EditPhotoTxt.Hide(false);
			UploadBtn.Hide(false);
			EditPhotoBtn.Hide(false);
		}
	}

	/// <summary>
	/// Status 1 shows a message, then logs out, which also leaves the page; 2 clears all three
	/// password fields; any other value, including 0 or a negative one, is reported as a connection
	/// error.
	/// </summary>
	public void ResponseFromPHP(int status){
		if(status == 1){ // update success
			ShowError("Successfully updated, please relogin");
			Logout(null);
		}
		else if(status == 2){ // no password match
			OldPasswordText.Text = string.Empty;
			NewPasswordText.Text = string.Empty;
			ReEnterNewPasswordText.Text = string.Empty;
			ShowError("Old password is incorrect");
			BackKeyEnable = true;
		}
		else{ // connection error
			ShowError("Connection Error");
			BackKeyEnable = true;
		}
	}

	public void HideMe() 
	{
		gameObject.transform.localPosition = CONTROLLER.HIDEPOS;
	}
	
	public void SetupAccountsPage() 
	{
		// Concatenating with string.Empty turns a null UserName into an empty string instead of
		// assigning null.
		UserNameText.Text = string.Empty + CONTROLLER.ChallengeLoginData.UserName;
		EmailText.Text = ": " + CONTROLLER.ChallengeLoginData.Email;

		OldPasswordText.Text = string.Empty;
		NewPasswordText.Text = string.Empty;
		ReEnterNewPasswordText.Text = string.Empty;

		// Facebook accounts have no email or password to edit, so verification is moved off
		// screen, the email and password renderers are turned off and the password fields stop
		// taking input.
		if(CONTROLLER.ChallengeLoginData.LoginMode == "Facebook") {
			verifyEmailText.gameObject.transform.localPosition = CONTROLLER.HIDEPOS;
			verifyBtn.gameObject.transform.localPosition = CONTROLLER.HIDEPOS;
			//profile picture position on the w
			imgHolder.transform.localPosition = new Vector3(290f, -60f,  imgHolder.transform.localPosition.z);
			//username position on the top increase
			userNameHolder.transform.localPosition = new Vector3(0.0f, -225f,  userNameHolder.transform.localPosition.z);
			//email layer is hidden because of facebook login
			EmailText_label.enabled = false;
			EmailGORenderer.enabled = false;
			EmailNoteGO.enabled = false;

			Seperator.SetActive(false);
			oldPassword_label.enabled = false;
			newPassword_label.enabled = false;
			reEnterPassword_label.enabled = false;
			OldPasswordText.controlIsEnabled = false;
			NewPasswordText.controlIsEnabled = false;
			ReEnterNewPasswordText.controlIsEnabled = false;
			oldPasswordGO.enabled = false;
			newPasswordGO.enabled = false;
			reEnterPasswordGO.enabled = false;
		}
		else {
			// Puts the picture and username back at their default positions, undoing the Facebook
			// layout if the mode changed since the last visit.
			imgHolder.transform.localPosition = new Vector3(0.0f, 0f,  imgHolder.transform.localPosition.z);
			userNameHolder.transform.localPosition = new Vector3(0.0f, 0f,  userNameHolder.transform.localPosition.z);
			EmailText_label.enabled = true;
			EmailNoteGO.enabled = true;
			Seperator.SetActive(true);

			oldPassword_label.enabled = true;
			newPassword_label.enabled = true;
			reEnterPassword_label.enabled = true;
			OldPasswordText.controlIsEnabled = true;
			NewPasswordText.controlIsEnabled = true;
			ReEnterNewPasswordText.controlIsEnabled = true;
			oldPasswordGO.enabled = true;
			newPasswordGO.enabled = true;
			reEnterPasswordGO.enabled = true;
			// Only the value 1 counts as verified; any other value places the verify field and
			// button on screen and fills the field with the stored email.
			if(CONTROLLER.isEmailVerified == 1) {
				verifyEmailText.gameObject.transform.localPosition = CONTROLLER.HIDEPOS;
				verifyBtn.gameObject.transform.localPosition = CONTROLLER.HIDEPOS;
				EmailGORenderer.enabled = true;
				EmailNote.Text = "Note: Your registered email cannot be changed";
			}
			else {
				verifyEmailText.gameObject.transform.localPosition = new Vector3(-104.0f, 58.0f, 0.0f);
				verifyBtn.gameObject.transform.localPosition = new Vector3(265.0f, 70.0f, 0.0f);
				verifyEmailText.Text = string.Empty+CONTROLLER.ChallengeLoginData.Email;
				EmailGORenderer.enabled = false;
				EmailNote.Text = "Note: Verify your email id to get bonus points.";
			}
		}
	}

	private void verifyEmail(IUIObject Control) {
		// Calls from anything other than a UIButton are ignored.
		UIButton controlButton = Control as UIButton;
		if(controlButton != null) {
			if(verifyEmailText.Text == string.Empty){
				ShowError("Please enter your email ID");
				return;
			}
			// The value is tested for emptiness again after RemoveSpaces, because the validity
			// check and the request both use the returned text.
			verifyEmailText.Text = ChallengeLoginScript.RemoveSpaces(verifyEmailText.Text);
			bool f1 = RegExpression.isValidEmail(verifyEmailText.Text);
			if(f1 && verifyEmailText.Text != string.Empty) {
				StartCoroutine(PHPChallengeIntegratorScript.verifyMyEmailID(verifyEmailText.Text));
			}
			else{
				ShowError("Please enter valid email ID");
			}
		}
	}
	
	public void BackPage(IUIObject Control) 
	{
		BackKeyEnable = false;
		HideMe();
		// Returns to the landing page only when pageFrom is exactly "landingpage"; any other value
		// goes to the main menu.
		if(LandingPage.instance.pageFrom == "landingpage") {
			LandingPage.instance.ShowMe();
		}
		else {
			MainMenu.instance.ShowMe();
		}
	}

	public void PromptForPhoto(IUIObject Control) 
	{
		if(PHPChallengeIntegratorScript != null) {
			PHPChallengeIntegratorScript.PromptForPhoto();
		}
	}

	public void Logout(IUIObject Control) 
	{
		loadPlayerPrefsScript.LogoutUserFromChallenge();
		BackPage(null);
	}

	/// <summary>
	/// In Facebook mode the request is refused as unchanged only when both the photo path and the
	/// name with leading spaces removed equal the stored values. A changed photo, or a changed
	/// name, goes on to the length check, and the request sends empty password fields.
	/// </summary>
	public void SaveChanges(IUIObject Control) 
	{
		//facebook login editing
		if(CONTROLLER.ChallengeLoginData.LoginMode == "Facebook") {
			if(tempPicPath != CONTROLLER.ChallengeMyPic) {
				// dont do anything
			}
			else if(RemoveFirstSpaces(UserNameText.Text) == CONTROLLER.ChallengeLoginData.UserName) {
				if(tempPicPath == CONTROLLER.ChallengeMyPic && RemoveFirstSpaces(UserNameText.Text) != CONTROLLER.ChallengeLoginData.UserName){
					// dont do anything
				}
				else if(tempPicPath == CONTROLLER.ChallengeMyPic || RemoveFirstSpaces(UserNameText.Text) == CONTROLLER.ChallengeLoginData.UserName) {
					ShowError("No changes made..");
					return;
				}
			}

			if(RemoveFirstSpaces(UserNameText.Text) != string.Empty) {
				if(RemoveFirstSpaces(UserNameText.Text).Length <= 10) {
					BackKeyEnable = false;
					StartCoroutine(PHPChallengeIntegratorScript.SaveChanges(UserNameText.Text, string.Empty, string.Empty));
					
				}
				else {
					ShowError("Max character size for username is 10");
					return;
				}
			}
			else {
				ShowError("Please enter a valid username");
			}
		}
		//email login editing
		else{
			// For other login modes, if all three password fields are filled, the passwords are
			// changed along with the name. If all three are empty, only the name is updated. Any
			// other mix, or a name that is empty after removing leading spaces, is rejected.
			if(RemoveFirstSpaces(UserNameText.Text) != string.Empty) {
				if(RemoveFirstSpaces(OldPasswordText.Text) != string.Empty && RemoveFirstSpaces(NewPasswordText.Text) != string.Empty && 
				   RemoveFirstSpaces(ReEnterNewPasswordText.Text) != string.Empty) {
					// The match check uses the raw text, so "ab" and "ab " count as different; the
					// re-entered value is the one sent as the new password.
					if(NewPasswordText.Text == ReEnterNewPasswordText.Text) {
						if(RemoveFirstSpaces(UserNameText.Text).Length <= 10) {
							BackKeyEnable = false;
							StartCoroutine(PHPChallengeIntegratorScript.SaveChanges(UserNameText.Text, OldPasswordText.Text, ReEnterNewPasswordText.Text));
							
						}
						else {
							ShowError("Max character size for username is 10");
							return;
						}
					}
					else {
						ShowError("Passwords do not match");
					}
				}
				else if(RemoveFirstSpaces(OldPasswordText.Text) == string.Empty && RemoveFirstSpaces(ReEnterNewPasswordText.Text) == string.Empty && 
				        RemoveFirstSpaces(NewPasswordText.Text) == string.Empty) {
					// The name counts as changed by comparing the raw text, while the "No changes"
					// branch compares the trimmed text. An 11-character name that differs from the
					// stored one falls through to the length message.
					if(RemoveFirstSpaces(UserNameText.Text).Length <= 10 && UserNameText.Text != CONTROLLER.ChallengeLoginData.UserName) {
						BackKeyEnable = false;
						StartCoroutine(PHPChallengeIntegratorScript.SaveChanges(UserNameText.Text, string.Empty, string.Empty));
					}
					else if(RemoveFirstSpaces(UserNameText.Text) == CONTROLLER.ChallengeLoginData.UserName){
						ShowError("No changes made..");
					}
					else {
						ShowError("Max character size for username is 10");
						return;
					}
				}
				else {
					ShowError("Please fill the details properly");
				}
			}
			else {
				ShowError("Please fill the details properly");
			}
		}
	}

	public void ShowError(string str)
	{
		// The prefab is loaded and a new popup is created on every call, so two quick errors
		// produce two popups.
		GameObject errorPopup = Resources.Load("Prefabs/ErrorPopup") as GameObject;
		GameObject objPopup = Instantiate(errorPopup) as GameObject;
		objPopup.name  = "ErrorPopup";
		objPopup.transform.localPosition = new Vector3(0,0,1);
		ErrorMsg PopupScript = objPopup.GetComponent("ErrorMsg") as ErrorMsg;
		PopupScript.DisplayError(str);	
	}

	/// <summary>
	/// Strips only leading ' ' characters: "  ab " becomes "ab ", and tabs and trailing spaces
	/// stay. The break stops the loop from indexing an empty string, and a null argument throws at
	/// Length.
	/// </summary>
	public string RemoveFirstSpaces(string str)
	{
		if(str.Length > 0) {
			while(str[0] == ' ') {
				str = str.Substring(1, str.Length - 1);
				if(str.Length == 0) break;
			}
		}
		return str;
	}

	public void imageUploaded()
	{
		// Unity's Vector3 equality is approximate, so this re-enables the back key only while the
		// panel sits at the shown position.
		if(gameObject.transform.localPosition == CONTROLLER.SHOWPOS) {
			BackKeyEnable = true;
		}
	}

	public void LoadProfileImage()
	{
		// Using .material makes Unity give this renderer its own material instance before the
		// texture is assigned.
		ProfileImage.GetComponent<Renderer>().material.mainTexture = CONTROLLER.MyProfileImage;
	}

	public void BackKeySelected()
	{
		// The back key follows the same path as the back button, including the choice of
		// destination page.
		BackPage(null);
	}
}
