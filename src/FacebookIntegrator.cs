/*
 * Runs the Facebook login flow and the profile work that follows it, and also handles the
 * page-like reward, store rating and feedback mail. login calls FB.LogInWithReadPermissions.
 * LoginCallback then goes to SuccessfulLogin, or to LogOutFB on cancel, or to LoginFailed on
 * error. SuccessfulLogin asks the Graph API for the user and friends. APICallback writes the reply
 * into static CONTROLLER fields, then registers the user or shows friends, and fetches the profile
 * picture that getURL stores and UploadImage posts. The object survives scene loads, and the
 * MainMenu script references exist only after that scene has loaded.
 */
using UnityEngine;
using System.Collections;
using Facebook.Unity;
using SimpleJSON;
using System;
using System.Collections.Generic;
using Prime31;
using UnityEngine.SceneManagement;


public class FacebookIntegrator : MonoBehaviour {

	/// <summary>
	/// Text of the last login outcome, set only in LoginCallback; it is logged there and, on error,
	/// shown by LoginFailed.
	/// </summary>
	private string lastResponse = string.Empty;
	
	private string facebookStr;
	private int AchivedID;
	
	private LoadPlayerPrefs loadPlayerPrefsScript;
	/// <summary>
	/// These three references stay null until a scene named MainMenu loads; APICallback, getURL and
	/// LogOutFB call through them.
	/// </summary>
	private ChallengeLogin ChallengeLoginScript;
	private PHPChallengeIntegrator  PHPChallengeIntegratorScript;
	private AccountSettings AccountSettingsScript;
	public TextAsset _friendsList;
	private JSONNode node;

	
	protected void Awake (){
		// Kept across scenes so the login callbacks and the coroutines started on this object can
		// finish after a scene change.
		GameObject.DontDestroyOnLoad (this.gameObject);
	}
	
	protected void Start () 
    {
		loadPlayerPrefsScript = GameObject.Find("LoadPlayerPrefs").GetComponent<LoadPlayerPrefs>();
        // Registered once; because the object persists, the handler runs on every later scene load
        // and refreshes the MainMenu references each time.
        SceneManager.sceneLoaded += onSceneLoaded;
		CallFBInit();
	}

    void onSceneLoaded(Scene scene, LoadSceneMode mode)
    {
        if (scene.name == "MainMenu")
        {
            ChallengeLoginScript = GameObject.Find("GUIContainer/22_ChallengeLogin").GetComponent<ChallengeLogin>();
            PHPChallengeIntegratorScript = GameObject.Find("PHPChallengeIntegrator").GetComponent<PHPChallengeIntegrator>();
            AccountSettingsScript = GameObject.Find("GUIContainer/25_AccountSettings").GetComponent<AccountSettings>();
        }
    }

	/// <summary>
	/// Fills the same CONTROLLER fields as APICallback, but reads them from the _friendsList text
	/// asset and also sets ChallengeMyUid. Friend ids are joined with commas and no trailing comma,
	/// so ids 11, 22 and 33 give "11,22,33".
	/// </summary>
	void ParsingFriendsList () 
	{
		node = JSON.Parse (_friendsList.text);
		int length = node["friends"]["data"].Count;
		string tempString=string.Empty;

        CONTROLLER.FbFriendsID = new string[length];
        CONTROLLER.FbFriendsName = new string[length];
		
		CONTROLLER.facebookUserID = node ["id"];
		CONTROLLER.ChallengeMyUid = node ["id"];
		CONTROLLER.username = node ["first_name"];
	    
		for(int i=0;i<length;i++)
		{
			string IdString = node["friends"]["data"][i]["id"];
			if(i==length-1)
			{
				tempString +=IdString;	
			}
			else
			{
				tempString +=(IdString+",");
			}
            CONTROLLER.FbFriendsID[i] = IdString;
            CONTROLLER.FbFriendsName[i] = node["friends"]["data"][i]["first_name"].ToString();
		}
        CONTROLLER.FbFriendIDStr = tempString;
	}

	
	public void login () 
    {
        Debug.Log("Facebook login clicked");
        CallFBLogin();
	}	
	
	private void CallFBInit()
	{
        Facebook.Unity.FB.Init(OnInitComplete, OnHideUnity);
        Debug.Log("CallFBInit Called");
	}
		
	private void OnHideUnity(bool isGameShown) 
	{
        Debug.Log("Is game showing? " + isGameShown);
	}
	
	private void OnInitComplete()
	{
        Debug.Log("FB.Init completed: Is user logged in? " + Facebook.Unity.FB.IsLoggedIn);
	}
	
	private void CallFBLogin()
	{
        Facebook.Unity.FB.LogInWithReadPermissions(new List<string>() { "public_profile", "email", "user_friends" }, LoginCallback);
	}
		
	/// <summary>
	/// There are three outcomes. Any error text goes to LoginFailed, which shows it. No error while
	/// still logged out counts as a cancel: the popup is hidden and the session cleared, with no
	/// error popup. Anything else is a success.
	/// </summary>
	private void LoginCallback(Facebook.Unity.ILoginResult result)
	{
		if (result.Error != null)
		{
			lastResponse = "Error Response:\n" + result.Error;	
			LoginFailed(lastResponse);
		}
		else if (!Facebook.Unity.FB.IsLoggedIn)
		{
			lastResponse = "Login cancelled by player";
			if(InternetPopup.instance != null)
			{
				InternetPopup.instance.hideMe();
			}
			LogOutFB();
		}
		else
	    {
			lastResponse = "Login was successful!";
			SuccessfulLogin();
		}
        Debug.Log("lastResponse :: "+lastResponse + " :: "+result.ToString());
	}

	void SuccessfulLogin () 
	{
 		// The flag is set before the Graph request, and APICallback later checks it together with
 		// the login mode.
 		CONTROLLER.fbLoggedIn = 1;
		loadPlayerPrefsScript.setFacebookLogin();

        OnLoggedIn();
	}

    void OnLoggedIn()
    {
        if (InternetPopup.instance != null)
        {
            InternetPopup.instance.hideMe();
        }

        GameObject Loader = (GameObject)Resources.Load("Prefabs/19_Preload");
        GameObject pb = (GameObject)GameObject.Instantiate(Loader);
        pb.name = "19_Preload";
        pb.transform.localPosition = new Vector3(0, 0, 1.0f);

        // MissionsPage.instance must exist here; missions mode is unlocked with an empty message.
        MissionsPage.instance.LockMissionsMode(false, string.Empty);

        // Asks for id, first_name and at most 100 friends, each with first_name and id; the reply
        // arrives in APICallback.
        Facebook.Unity.FB.API("/me?fields=id,first_name,friends.limit(100).fields(first_name,id)", Facebook.Unity.HttpMethod.GET, APICallback);
    }
	
	private void APICallback(Facebook.Unity.IGraphResult result) 
	{
		// On a Graph error it returns at once, so the CONTROLLER friend fields keep their earlier
		// values and no registration or picture fetch happens.
		if (result.Error != null) 
        {
			return;
		}
        Debug.Log("API CALL BACK :: " + result.ToString());

        // The raw result text is parsed as JSON; zero friends give empty arrays and an empty
        // FbFriendIDStr.
        var node = JSON.Parse(result.ToString());
		int length = node["friends"]["data"].Count;
		string tempString=string.Empty;

        CONTROLLER.FbFriendsID = new string[length];
        CONTROLLER.FbFriendsName = new string[length];
		
		CONTROLLER.facebookUserID = node ["id"];
		CONTROLLER.username = node ["first_name"];

		for(int i=0;i<length;i++)
		{
			if(i==length-1)
			{
				tempString +=node["friends"]["data"][i]["id"];	
			}
			else
			{
				tempString +=(node["friends"]["data"][i]["id"]+",");
			}
            CONTROLLER.FbFriendsID[i] = node["friends"]["data"][i]["id"];
            CONTROLLER.FbFriendsName[i] = node["friends"]["data"][i]["first_name"].ToString();
		}
        CONTROLLER.FbFriendIDStr = tempString;

		// Friend ids are saved only when at least one friend came back.
		if(CONTROLLER.FbFriendIDStr != string.Empty)
		{
 			loadPlayerPrefsScript.setFbFriendsId();
		}

		// Get profile picture
        string _picUrl = "https://graph.facebook.com/" + CONTROLLER.facebookUserID + "/picture";

        Dictionary<string, object> userDetails = new Dictionary<string, object>();
        userDetails.Add("name", CONTROLLER.username);
       	userDetails.Add("fbid", CONTROLLER.facebookUserID);
        userDetails.Add("picture", "https://graph.facebook.com/" + CONTROLLER.facebookUserID + "/picture");

        // An email login with Facebook linked only shows friends through ChallengeLogin. Every
        // other case registers the user on the server with name, fbid and a picture URL built from
        // the user id.
        if (CONTROLLER.ChallengeLoginData.LoginMode == "Email" && CONTROLLER.fbLoggedIn == 1)
        {
            ChallengeLoginScript.displayFBFriendForCustomLogin(CONTROLLER.FbFriendIDStr);
        }
        else
        {
            StartCoroutine(PHPChallengeIntegratorScript.FacebookRegister(userDetails));
        }
		// Set whichever branch ran above.
		MissionControl.hasLoggedIn = 1;

        // fetch the image from fbid and load to profile image box
        StartCoroutine(getURL(_picUrl));
	}
	
	/// <summary>
	/// Downloads the picture. On success it stores the texture, then starts the upload and the
	/// profile-image reload side by side. On error it does nothing.
	/// </summary>
	IEnumerator getURL (string _url) 
    {
        Debug.Log("url" + _url);
        WWW www = new WWW(_url);
        yield return www;
		if (string.IsNullOrEmpty(www.error)) 
		{
            CONTROLLER.MyProfileImage = www.texture;
            StartCoroutine(UploadImage());
            StartCoroutine(PHPChallengeIntegratorScript.LoadProfileImageIntoTexture());
		}
	}

	/// <summary>
	/// Posts the picture as PNG with action and uid fields. The file name comes from the user id,
	/// so id 42 gives "image/42.png".
	/// </summary>
	public IEnumerator UploadImage()
	{
		WWWForm form = new WWWForm();
		form.AddField("action","uploadimage");
		form.AddField("uid",CONTROLLER.facebookUserID);
		form.AddBinaryData("image",CONTROLLER.MyProfileImage.EncodeToPNG(),"image/"+CONTROLLER.facebookUserID +".png");

		WWW download = new WWW(CONTROLLER.UploadImagePHP, form);
		yield return download;
        // The handler is assigned even when the download fails, before any XML is parsed.
        XMLReader.PHPChallengeHandler = PHPChallengeIntegratorScript.gameObject;
		if (string.IsNullOrEmpty(download.error)) 
		{
			XMLReader.UploadFBImageXML(download.text);
		}
    }
	
	/// <summary>
	/// Clears the Facebook session, turns off FacebookVal and postToFB, and saves the settings. It
	/// then shows the popup unless the text is empty or a single space. Text from LoginCallback
	/// always starts with "Error Response:", so that path always shows it.
	/// </summary>
	public void LoginFailed(string error)
	{
		if(InternetPopup.instance != null)
		{
			InternetPopup.instance.hideMe();
		}
		LogOutFB();
		CONTROLLER.FacebookVal = 0;
		CONTROLLER.postToFB = false;
		SavePlayerPrefs.SetSettingsList();
		if(error != string.Empty && error!=" " )
		{
			GameObject Loader = (GameObject)Resources.Load ("Prefabs/ErrorPopup");
			GameObject pb = (GameObject)GameObject.Instantiate(Loader);
			pb.name = "ErrorPopup";
			pb.transform.localPosition = new Vector3 (0, 0, 0.5f);
			
			ErrorMsg errorPopUpScriptScript = (ErrorMsg)pb.GetComponent ("ErrorMsg");
			if (errorPopUpScriptScript != null)
				errorPopUpScriptScript.DisplayError(error);     
		} 
	}
	
	/// <summary>
	/// Removes the stored picture path and ChallengeMyPic, then reloads the profile image.
	/// PHPChallengeIntegratorScript must already be set by a MainMenu load.
	/// </summary>
	public void LogOutFB()
	{
		Facebook.Unity.FB.LogOut();
		if(PlayerPrefs.HasKey("FBPicPath"))
			PlayerPrefs.DeleteKey("FBPicPath");
		CONTROLLER.ChallengeMyPic = string.Empty;
		StartCoroutine(PHPChallengeIntegratorScript.LoadProfileImageIntoTexture());
	}
	
	/// <summary>
	/// Clears only the friend id string and saves it again through setFacebookLogin; it does not
	/// call FB.LogOut.
	/// </summary>
	public void logOutCustomLoginFacebook()
	{
		CONTROLLER.FbFriendIDStr = string.Empty;
		loadPlayerPrefsScript.setFacebookLogin();
	}

	/// <summary>
	/// obj is expected to be a Dictionary&lt;string, object&gt;. The name key is checked after
	/// first_name, so a non-empty name wins: first_name "Sam" with name "Sam Lee" leaves username
	/// "Sam Lee".
	/// </summary>
	public void ReceivedGraphRequest (object obj)
	{
		Dictionary<string, object> data = obj as Dictionary<string, object>;
		
		if (data.ContainsKey("first_name")) 
		{
			if(data["first_name"].ToString() != string.Empty)
			{
				CONTROLLER.username = data["first_name"].ToString();
 		    }
		}
		if (data.ContainsKey("name")) 
		{
			if(data["name"].ToString() != string.Empty)
			{
				CONTROLLER.username = data["name"].ToString();
 		    }
		}
	}
    

    public void LikeFacebookPage()
    {
        Application.OpenURL("https://www.facebook.com/ExampleCricketGamePage");
        if (CONTROLLER.TargetPlatform != "ios" && CONTROLLER.TargetPlatform != "android")
        {
            Application.OpenURL("https://www.facebook.com/ExampleCricketGamePage");
        }
        // The reward is paid once. When fbLike is 0 it adds 2500 to earned and power-up points and
        // saves them, and stores local points as "earned|spent": 1000 earned and 200 spent become
        // "3500|200".
        if (CONTROLLER.fbLike == 0)
        {
            PlayerPrefs.SetInt("fblike", 1);
            CONTROLLER.earnedPoints += 2500;
            CONTROLLER.PowerUpPoints += 2500;
            LandingPage.instance.updatePoints();
            SavePlayerPrefs.SetPowerUpPoints();
            PlayerPrefs.SetString("localpts", CONTROLLER.earnedPoints + "|" + CONTROLLER.spentPoints);
        }
        // Set to 1 on every call, paid or not.
        CONTROLLER.fbLike = 1;
    }

    /// <summary>
    /// Only the android and kindle stores show a prompt. The last argument is false for android and
    /// true for kindle, whether or not this is the free version.
    /// </summary>
    public void RateThisApp()
    {
        string Title = "Do you like this game?";
        string Desc = "Please rate and review the game!";

        if (CONTROLLER.STORE == "android")
        {
            if (CONTROLLER.isFreeVersion)
            {
                EtceteraAndroid.askForReviewNow(Title, Desc, false);
            }
            else
            {
                EtceteraAndroid.askForReviewNow(Title, Desc, false);
            }
        }
        if (CONTROLLER.STORE == "kindle")
        {
            if (CONTROLLER.isFreeVersion)
            {
                EtceteraAndroid.askForReviewNow(Title, Desc, true);
            }
            else
            {
                EtceteraAndroid.askForReviewNow(Title, Desc, true);
            }
        }
    }

    public void sendFeedback()
    {
        string email = "support@studio.example";
        // " "[0] is the space character. CURRENT_VERSION needs at least one space, because its
        // second part becomes the version: "Version 2.1" on the free build gives
        // "WCC-Free-V2.1-Feedback".
        string[] fullVersion = CONTROLLER.CURRENT_VERSION.Split(" "[0]);
        string subject = string.Empty;
        if (CONTROLLER.isFreeVersion)
        {
            subject = "Free";
        }
        else
        {
            subject = "Paid";
        }
        subject = "WCC-"+subject+"-V" + fullVersion[1] + "-Feedback";
        string bodyTxt = string.Empty;


        bool apps = false;

        // The editor opens a mailto link with a fixed body; devices open the email composer with
        // an empty body.
        if (Application.isEditor)
        {
            Application.OpenURL("mailto:support@studio.example?subject="+subject+"&body=Hi");
        }
        else
        {
            EtceteraAndroid.showEmailComposer(email, subject, bodyTxt, apps);
        }
    }

    /// <summary>
    /// Builds the same error popup as LoginFailed, but without logging out or changing settings.
    /// </summary>
    private void ShowErrorPopup(string errorStr)
	{
		GameObject Loader = (GameObject)Resources.Load ("Prefabs/ErrorPopup");
		GameObject pb = (GameObject)GameObject.Instantiate(Loader);
		pb.name = "ErrorPopup";
		pb.transform.localPosition = new Vector3 (0, 0, 0.5f);
		
		ErrorMsg errorPopUpScriptScript = (ErrorMsg)pb.GetComponent ("ErrorMsg");
		if (errorPopUpScriptScript != null)
            errorPopUpScriptScript.DisplayError(errorStr);     		
	}
    
}
