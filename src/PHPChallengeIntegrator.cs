/*
 * Talks to the challenge PHP server for a cricket game's online features: login, registration,
 * points, pro purchases, missions, achievements, challenges, buddies, statistics and push-device
 * registration. Almost every action is a coroutine that posts a WWWForm with an "action" field to
 * CONTROLLER.PHPChallengeURL. It then sets XMLReader.PHPChallengeHandler to this object and either
 * shows an error popup or passes the response text to the matching XMLReader parser. The public
 * methods that take a parsed status route the result to UI screens. State is shared through static
 * CONTROLLER fields and PlayerPrefs, and the screen references used by those handlers exist only
 * after MainMenu has loaded.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine.SceneManagement;
public class PHPChallengeIntegrator : MonoBehaviour {
	
	#region "Registers"
	/// <summary>
	/// Found in Awake; used to log the user out of challenges and to reload the achievement list
	/// after server data is stored.
	/// </summary>
	private LoadPlayerPrefs loadPlayerPrefsScript = null;
	/// <summary>
	/// This and the next four screen references are assigned only when MainMenu loads, so they stay
	/// null or stale in other scenes; handlers that use them without a null check expect MainMenu
	/// to be active.
	/// </summary>
	private AccountSettings AccountSettingsScript = null;
	private ChallengeLogin ChallengeLoginScript	= null;
	private ChallengeHome ChallengeHomeScript = null;
	private ChallengeStatistics ChallengeStatisticsScript = null;
	private ChallengeScreenScript ChallengeScreenClass = null;
	/// <summary>
	/// Found in Awake; its _powerupPoints value is uploaded by SendOlduserdetail.
	/// </summary>
	private GOCGameModel GOCGameModelScript = null;
	/// <summary>
	/// Looked up again on every scene load, because the ad object is taken from whichever scene is
	/// current.
	/// </summary>
	private AdIntegrate AdIntegrateScript = null;
	/// <summary>
	/// Assigned only in the free version, so it stays null in the paid build.
	/// </summary>
	private UnlockProFeatures UnlockProFeaturesScript = null;
	
	#endregion
    
    /// <summary>
    /// Merges the stored achievement strings with the offline temp strings before they are
    /// uploaded.
    /// </summary>
    private AchievementsSynch Synch = null;
    private FamePage fame = null;
    private ShamePage shame = null;
    /// <summary>
    /// Used to rebuild the fame and shame pages after achievements arrive from the server.
    /// </summary>
    private NewFameEventTrigger newFame = null;
    private NewShameEventTrigger newShame = null;
    public TextAsset _forgot;
    /// <summary>
    /// While true, syncMyPoints skips its login and nothing-to-sync guards; the first call that
    /// passes those checks sets it to false.
    /// </summary>
    public bool isFirstTime = true;
    /// <summary>
    /// Holds the callType of the most recent UserDetails call, so that ChallengeXMLResponse can
    /// keep "auto" refreshes from showing an error popup.
    /// </summary>
    private string userDetailCallingType = string.Empty;

    /// <summary>
    /// Resolves scene-dependent references after each scene load. The screen lookups run only for
    /// MainMenu, and the AdIntegrate lookup runs for every scene.
    /// </summary>
    protected void onSceneLoaded(Scene scene, LoadSceneMode mode)
    {
        if (scene.name == "MainMenu")
        {
            // GameObject.Find returns null for a missing path, and GetComponent on that null
            // throws, so MainMenu must contain each of these objects under these exact names.
            AccountSettingsScript = GameObject.Find("GUIContainer/25_AccountSettings").GetComponent<AccountSettings>();
            ChallengeLoginScript = GameObject.Find("GUIContainer/22_ChallengeLogin").GetComponent<ChallengeLogin>();
            ChallengeHomeScript = GameObject.Find("GUIContainer/23_ChallengeHome").GetComponent<ChallengeHome>();
            ChallengeStatisticsScript = GameObject.Find("GUIContainer/28_Statistics").GetComponent<ChallengeStatistics>();
            ChallengeScreenClass = GameObject.Find("GUIContainer/24_ChallengeScreen").GetComponent<ChallengeScreenScript>();
            Synch = GameObject.Find("33_Achievement").GetComponent<AchievementsSynch>();
            newFame = GameObject.Find("04_FameNew").GetComponent<NewFameEventTrigger>();
            newShame = GameObject.Find("05_ShameNew").GetComponent<NewShameEventTrigger>();

            // The pro-feature object is looked up only in the free version; in the paid build the
            // field keeps its earlier value, which is null.
            if (CONTROLLER.isFreeVersion)
            {
                UnlockProFeaturesScript = GameObject.Find("UnlockProFeatures").GetComponent<UnlockProFeatures>();
            }
        }

        // Runs for every scene, so any scene that loads while this object is alive needs an object
        // named "AdIntegrate".
        AdIntegrateScript = GameObject.Find("AdIntegrate").GetComponent<AdIntegrate>();
    }
	
	/// <summary>
	/// Finds the two scene-independent helpers and hooks onSceneLoaded so the screen references are
	/// refreshed on each load.
	/// </summary>
	protected void Awake()
	{
		loadPlayerPrefsScript = GameObject.Find("LoadPlayerPrefs").GetComponent<LoadPlayerPrefs>();
		GOCGameModelScript = GameObject.Find("GOCGameModel").GetComponent<GOCGameModel>();
        // Removing the handler before adding it keeps a single subscription, even if Awake runs
        // more than once on this component.
        SceneManager.sceneLoaded -= onSceneLoaded;
        SceneManager.sceneLoaded += onSceneLoaded;
    }
	
	/// <summary>
	/// Pushes the local point balance and the earned/spent deltas to the server, each sent both as
	/// plain text and in encrypted form. A network error saves the points locally, and a reply goes
	/// to XMLReader.parseMyPoints.
	/// </summary>
	public IEnumerator syncMyPoints()
	{
        Debug.Log("syncMyPoints 000000");
        // Starting value only; every encryption below replaces it with a fresh random index.
        int arrayIndex = 1;
        // The saved user id is restored only when the "LoginDone" flag equals 1; otherwise
        // CONTROLLER.ChallengeMyUid keeps whatever it already holds.
        if (PlayerPrefs.HasKey ("LoginDone")) {
            Debug.Log("Login");
            int isLogin = PlayerPrefs.GetInt ("LoginDone");
            if (isLogin == 1) {
                CONTROLLER.ChallengeMyUid = PlayerPrefs.GetString("ChallengeMyUid");
            }
        }
        Debug.Log("UnLogin");
        // A value of 0 from "isPtSynced" means the whole PowerUpPoints balance is sent below as
        // unsyncpts; 1 means only the deltas are sent.
        CONTROLLER.unSyncedPoints = PlayerPrefs.GetInt ("isPtSynced");
		if( PlayerPrefs.HasKey("previousChallengeMyUid") )
		{
			CONTROLLER.previousChallengeMyUid = PlayerPrefs.GetString("previousChallengeMyUid");
		}
		// These guards run only after the first sync. The first call always reaches the request
		// unless it fails earlier.
		if(!isFirstTime){
			// Stops when this is not the first login, no sync was requested, and both the current
			// and previous uids are set.
			if(CONTROLLER.ChallengeLoginData.InitialLogin == false && CONTROLLER.canSyncPoints == false && CONTROLLER.previousChallengeMyUid != string.Empty && CONTROLLER.ChallengeMyUid != string.Empty)//To check whether user is login 
			{
				Debug.Log("Not login. Return.");
				yield break;
			}
			// Uses up the sync permission, so the next call needs canSyncPoints set again to pass
			// the guard above.
			CONTROLLER.canSyncPoints = false;
			
			// Example: unSyncedPoints 1, earned 0, spent 0 and the same uid as before means
			// nothing has changed, so no request is sent.
			if(CONTROLLER.unSyncedPoints == 1 && CONTROLLER.earnedPoints == 0 && CONTROLLER.spentPoints == 0 && CONTROLLER.ChallengeMyUid == CONTROLLER.previousChallengeMyUid)//If no points to sync
			{
				Debug.Log("No points to sync. Return.");
				yield break;
			}

            //if logged in and uid not null
            if (CONTROLLER.previousChallengeMyUid != string.Empty && CONTROLLER.ChallengeMyUid != string.Empty)
            {
                Debug.Log("Points sync success 1");
            }
            else if (CONTROLLER.previousChallengeMyUid == string.Empty && CONTROLLER.ChallengeMyUid != string.Empty)
            {
                Debug.Log("Points sync success 2");
            }
            else if (CONTROLLER.previousChallengeMyUid != string.Empty && CONTROLLER.ChallengeMyUid == string.Empty)
            {
                Debug.Log("Points sync success 3");
            }
            else
            {
                if (CONTROLLER.previousChallengeMyUid == string.Empty && CONTROLLER.ChallengeMyUid == string.Empty)
                {
                    Debug.Log("Points not sync");
                    yield break;
                }
            }

        }

		isFirstTime= false;		
		
        Debug.Log("syncMyPoints 1111111");

		// Marks a sync in flight; this class clears it in decryptMyPoints when the value matches,
		// and in saveUnSyncedPointsInPlayerPrefs.
		CONTROLLER.isPointSyncing = 1;


		WWWForm form = new WWWForm();
		form.AddField("action", "pointsync");		
		// Prefers the current uid and falls back to the previous one; if both are null or empty,
		// no userid field is added.
		if(CONTROLLER.ChallengeMyUid != null && CONTROLLER.ChallengeMyUid != string.Empty) form.AddField("userid", CONTROLLER.ChallengeMyUid);
		else if(CONTROLLER.previousChallengeMyUid != null && CONTROLLER.previousChallengeMyUid != string.Empty) form.AddField("userid", CONTROLLER.previousChallengeMyUid);
		
		// Full-balance sync. Example: PowerUpPoints 500 with earned 30 sends unsyncpts 500 and
		// then earned 0 and spent 0, because a nonzero balance resets the deltas before they are
		// added below. With a balance of 0 the deltas are kept.
		if(CONTROLLER.unSyncedPoints == 0)
		{
			form.AddField("unsyncpts", CONTROLLER.PowerUpPoints );
            // Integer Random.Range excludes the upper bound, so the index is 1 to 10; it is sent
            // beside the encrypted text so each value carries the index it was encrypted with.
            arrayIndex = UnityEngine.Random.Range(1, 11);
            string encryptedUnsyncPoint = Encryption.encryptPointsSystem(CONTROLLER.PowerUpPoints, arrayIndex);
            form.AddField("enunsyncpts", encryptedUnsyncPoint);
            form.AddField("eunkeyvalue", arrayIndex);
            if (CONTROLLER.PowerUpPoints != 0)
            {
                CONTROLLER.earnedPoints = 0;
                CONTROLLER.spentPoints = 0;
            }
        }

        Debug.Log("syncMyPoints 2222222");

        // Each delta gets its own random index, so earned and spent may be encrypted with
        // different indexes in the same request.
        form.AddField("earned", CONTROLLER.earnedPoints );
        arrayIndex = UnityEngine.Random.Range(1, 11);
        string encryptedEarnedPoint = Encryption.encryptPointsSystem(CONTROLLER.earnedPoints, arrayIndex);
        form.AddField("enearned", encryptedEarnedPoint);
        form.AddField("ekeyvalue", arrayIndex);

        form.AddField("spent", CONTROLLER.spentPoints );
        arrayIndex = UnityEngine.Random.Range(1, 11);
        string encryptedSpentPoint = Encryption.encryptPointsSystem(CONTROLLER.spentPoints, arrayIndex);
        form.AddField("enspent", encryptedSpentPoint);
        form.AddField("skeyvalue", arrayIndex);

        Debug.Log("syncMyPoints 3333333");

        WWW download = new WWW(CONTROLLER.PHPChallengeURL, form);
		yield return download;

        Debug.Log("syncMyPoints 444444" + download.text);
		// The handler must be set before parsing so the parser can reach this object.
		XMLReader.PHPChallengeHandler = this.gameObject;
		// On a network error the unsynced points are stored through SavePlayerPrefs for a later
		// attempt, and isPointSyncing is left to that call.
		if(!string.IsNullOrEmpty(download.error))
		{
            Debug.Log("syncMyPoints 555555");
            SavePlayerPrefs.saveUnSyncedPointsInPlayerPrefs();
		}
		else
		{
            Debug.Log("syncMyPoints 666666" + download.text);
            XMLReader.parseMyPoints(download.text);
		}
	}
    /// <summary>
    /// Accepts the server's balance only if its decrypted value equals CONTROLLER.actualPoint; on a
    /// mismatch nothing is saved and isPointSyncing stays 1.
    /// </summary>
    public void decryptMyPoints(string encryptedPoints)
    {
        string decryptedPoints = Encryption.decryptPointsSystem(encryptedPoints, CONTROLLER.decryptKeyValue);
        // int.Parse needs the decrypted text to be a plain integer string; the same text is parsed
        // again for the assignment.
        if (CONTROLLER.actualPoint == int.Parse(decryptedPoints))
        {
            CONTROLLER.PowerUpPoints = int.Parse(decryptedPoints);
            SavePlayerPrefs.SetPowerUpPoints();

            CONTROLLER.isPointSyncing = 0;
            // The landing page shows the balance only in MainMenu, so the refresh is skipped in
            // other scenes.
            if (ManageScene.activeSceneName() == "MainMenu")
            {
                LandingPage.instance.updatePoints();
            }
        }
    }
	/// <summary>
	/// Ends the sync state and stores the pending deltas as "earned|spent"; for example, earned 30
	/// and spent 10 are saved as "30|10" under "localpts".
	/// </summary>
	public void saveUnSyncedPointsInPlayerPrefs()
	{
		CONTROLLER.isPointSyncing = 0;
		PlayerPrefs.SetString("localpts", CONTROLLER.earnedPoints.ToString() + "|" + CONTROLLER.spentPoints.ToString() );
    }
	/// <summary>
	/// Asks the server to send a verification mail for the logged-in uid; the preloader is removed
	/// before the result is handled.
	/// </summary>
	public IEnumerator verifyMyEmailID( string email )
	{
		GameObject tempGO = ShowPreloader("Verifying your email...");
		
		WWWForm form = new WWWForm();
		form.AddField("action", "verifyemail");
		form.AddField("userid", CONTROLLER.ChallengeMyUid);
		form.AddField("email", email);

		WWW download = new WWW(CONTROLLER.PHPChallengeURL, form);
		yield return download;
			
		if(tempGO!=null)
		{
			Destroy(tempGO);	
		}
			
		XMLReader.PHPChallengeHandler = this.gameObject;
		if(!string.IsNullOrEmpty(download.error))
		{
			ShowErrorPopup("Please check your internet connection.");
		}
		else
		{
			XMLReader.verifyEmailXML(download.text);
		}
	}
	/// <summary>
	/// Status -1 and 0 are connection errors, 1 means the mail was sent and the account page
	/// closes, and 2 means the address is taken; any other value does nothing.
	/// </summary>
	public void verifyEmailResponse(int status)
	{
		if( status == -1 || status == 0) 
		{
			ShowErrorPopup("There is an connection error with the server. Please try again");
		}
		else if( status == 1 )
		{
			ShowErrorPopup("An email has been tossed up to your inbox. Don't forget to click on the link to earn bonus points.");
			// Leaves the account settings page only after a successful send, so the user can
			// correct the address on failure.
			AccountSettingsScript.BackPage( null );
		}
		else if( status == 2 )
		{
			ShowErrorPopup("Sorry, this email id already exists. Please enter another id.");
		}
	}
	
	/// <summary>
	/// Checks an email address with the server before login or registration; the result goes
	/// through XMLReader.ValidateEmailXML.
	/// </summary>
	public IEnumerator ValidateEmail( string email )
	{
		GameObject tempGO = ShowPreloader("Validating email...");
		
		WWWForm form = new WWWForm();
		form.AddField("action", "emailvalidate");
		form.AddField("email", email);
		
		WWW download = new WWW(CONTROLLER.PHPChallengeURL, form);
		yield return download;
		
		if(tempGO!=null)
		{
			Destroy(tempGO);	
		}
		
		XMLReader.PHPChallengeHandler = this.gameObject;
		Debug.Log("download.error:::"+download.error);
		if(!string.IsNullOrEmpty(download.error))
		{
			ShowErrorPopup("Please check your internet connection.");
		}
		else
		{
			XMLReader.ValidateEmailXML(download.text);
		}
		
	}
	
	/// <summary>
	/// Any status other than -1 is passed on to the login screen unless a timeout is pending.
	/// </summary>
	public void EmailValidateResponse( int status)
	{
		if( status == -1 ) 
		{
			ShowErrorPopup("There is an connection error with the server. Please try again");
		}
		else
		{
			// A pending timeout discards this reply: the flag is cleared and the login screen is
			// hidden and shown again so it starts over.
			if(CONTROLLER.isTimedOut)
			{
				CONTROLLER.isTimedOut = false;
				ChallengeLoginScript.HideMe();
				ChallengeLoginScript.ShowMe();
				return;
			}
			
			ChallengeLoginScript.ResponseFromPHP(status);
		}
	}
	
	/// <summary>
	/// Registers an email account and sends the password, username and store as plain form fields;
	/// the preloader is removed before the reply is handled.
	/// </summary>
	public IEnumerator EmailRegister( string email, string username, string password )
	{
		GameObject tempGO = ShowPreloader("Registering email...");
		
		WWWForm form = new WWWForm();
		form.AddField("action", "emailregister");
		form.AddField("email", email);
		form.AddField("username", username);
		form.AddField("password", password);
		form.AddField("store", CONTROLLER.STORE);
		
		WWW download = new WWW(CONTROLLER.PHPChallengeURL, form);
		yield return download;
		
		if(tempGO!=null)
		{
			Destroy(tempGO);	
		}
		
		XMLReader.PHPChallengeHandler = this.gameObject;
		if(!string.IsNullOrEmpty(download.error))
		{
			ShowErrorPopup("Please check your internet connection");
		}
		else
		{
			XMLReader.EmailRegisterXML(download.text);
		}
	}
	
	/// <summary>
	/// Reads the parsed reply from fixed keys: "3" is an int error marker, "2" is the new uid
	/// string and "1" is the int status for the login screen. The casts need those exact types
	/// under those keys.
	/// </summary>
	public void EmailRegisterResponse( Hashtable htable)
	{
        if ((int)htable["3"] == -1)
        {
            ShowErrorPopup("There is an connection error with the server. Please try again");

        }
        else
        {
            if (CONTROLLER.isTimedOut)
            {
                CONTROLLER.isTimedOut = false;
                ChallengeLoginScript.HideMe();
                ChallengeLoginScript.ShowMe();
                return;
            }

            // The uid is stored before the login screen reacts, so any request it starts already
            // uses the new account.
            CONTROLLER.ChallengeMyUid = (string)htable["2"];//Setting the the user id object for latest login
            
            ChallengeLoginScript.ResponseFromPHP((int)htable["1"]);
            CONTROLLER.PopupText = "An email has been tossed up to your inbox to complete sign-up. Don't forget to click on the link to earn bonus points and verify your email.";
            verifyEmailPopup();
			
            // After registration the contest user data is requested through ContestManager, the
            // same way as after the email and Facebook logins.
            StartCoroutine(ContestManager.Instance.PHPRequest("getcontestuser"));
        }
	}
	
	/// <summary>
	/// Only status 0 shows a message; any other value is ignored.
	/// </summary>
	public void unSuccessRegister(int _status)
	{
		if(_status == 0)
		{
			ShowErrorPopup("This email id is already exist in our database.");
		}
	}
	
	
	/// <summary>
	/// Instantiates the popup holder prefab, which presumably shows CONTROLLER.PopupText, assigned
	/// just before the only call.
	/// </summary>
	private void verifyEmailPopup()
	{
		GameObject prefabGO = (GameObject)Resources.Load("Prefabs/22_PopupHolder") as GameObject;
		GameObject tempGO = (GameObject)Instantiate(prefabGO);
		tempGO.name = "PopupHolder";
		tempGO.transform.localPosition = CONTROLLER.SHOWPOS;
		// SHOWPOS sets x and y, and z is then forced to 0.5 whatever SHOWPOS held.
		tempGO.transform.localPosition = new Vector3(tempGO.transform.localPosition.x,tempGO.transform.localPosition.y, 0.5f);
	}
	
	/// <summary>
	/// Email login. The preloader is destroyed here only on a network error; on a reply it stays up
	/// and EmailLoginResponse hides WaitTime.instance on its error and timeout paths.
	/// </summary>
	public IEnumerator EmailLogin( string email, string password )
	{
		GameObject tempGO = ShowPreloader("Logging in...");
		
		WWWForm form = new WWWForm();
		form.AddField("action", "emaillogin");
		form.AddField("email", email);
		form.AddField("password", password);
		form.AddField("store", CONTROLLER.STORE);
		
		WWW download = new WWW(CONTROLLER.PHPChallengeURL, form);
		yield return download;
		
		XMLReader.PHPChallengeHandler = this.gameObject;
		Debug.Log("download.error::"+download.error);
		if(!string.IsNullOrEmpty(download.error))
		{
			if(tempGO!=null)
			{
				Destroy(tempGO);	
			}
			ShowErrorPopup("Please check your internet connection.");
		}
		else
		{
			XMLReader.EmailLoginXML(download.text);
		}
	}
	
	/// <summary>
	/// Status -1 is a server error. Otherwise a pending timeout restarts the login screen, and any
	/// other status completes the login.
	/// </summary>
	public void EmailLoginResponse( int status)
	{
		if( status == -1 ) 
		{
			if(WaitTime.instance!=null)
			{
				WaitTime.instance.HideMe();	
			}
			ShowErrorPopup("There is an connection error with the server. Please try again.");
		}
		else
		{
			if(CONTROLLER.isTimedOut)
			{
				if(WaitTime.instance!=null)
				{
					WaitTime.instance.HideMe();	
				}
				CONTROLLER.isTimedOut = false;
				ChallengeHomeScript.HideMe();
				ChallengeLoginScript.HideMe();
				ChallengeLoginScript.ShowMe();
				return;
				
			}
			// The contest user request starts before the login screen gets the status, and the
			// share-points check runs last.
			StartCoroutine(ContestManager.Instance.PHPRequest("getcontestuser"));
			ChallengeLoginScript.ResponseFromPHP(status);
			LandingPage.instance.sharePointsCheck();
		}
	}

	/// <summary>
	/// Fetches the pro features for the current uid and does nothing unless InitialLogin is set.
	/// User-initiated requests show a preloader and error popups; background requests fail
	/// silently.
	/// </summary>
	public IEnumerator requestForProFeature()
	{
		if(!CONTROLLER.ChallengeLoginData.InitialLogin)
		{
			yield break;
		}
		GameObject tempGO = null;
		if(CONTROLLER.proFeatureRequestByUser)
		{
			tempGO = ShowPreloader("Connecting to Server...");
		}
		
		// A null uid is turned into an empty string, so the UserId field is still sent.
		if(CONTROLLER.ChallengeMyUid == null)
			CONTROLLER.ChallengeMyUid = string.Empty;
	
		WWWForm form = new WWWForm();
		form.AddField("action", "FeatureVsPoints");
	
		form.AddField("UserId", CONTROLLER.ChallengeMyUid);
		
		WWW download = new WWW(CONTROLLER.PHPChallengeURL, form);
		yield return download;
		
		XMLReader.PHPChallengeHandler = this.gameObject;
		if(!string.IsNullOrEmpty(download.error))
		{
			if(CONTROLLER.proFeatureRequestByUser)
			{
				if(tempGO!=null)
				{
					Destroy(tempGO);	
				}
				ShowErrorPopup("Please check your internet connection.");
			}
		}
		else
		{
			// On a reply the parsed data is applied first and then the wait screen is hidden, if
			// one exists.
			XMLReader.parseProFeatureData(download.text);
			if(WaitTime.instance!=null)
			{
				WaitTime.instance.HideMe();	
			}
		}
	}
	
	/// <summary>
	/// Requests a pro product by index and sends the current earned/spent deltas, each plain and
	/// encrypted with its own random index from 1 to 10, as in syncMyPoints.
	/// </summary>
	public IEnumerator purchasingProduct(int selectedIndex)
	{
		GameObject tempGO = null;
		tempGO = ShowPreloader("Connecting to Server...");
	
		WWWForm form = new WWWForm();
		
		form.AddField("action", "PurchasingProduct");
		form.AddField("UserId", CONTROLLER.ChallengeMyUid );
		form.AddField("Product", selectedIndex );

        form.AddField("earned", CONTROLLER.earnedPoints);
        int arrayIndex = UnityEngine.Random.Range(1, 11);
        string encryptedEarnedPoint = Encryption.encryptPointsSystem(CONTROLLER.earnedPoints, arrayIndex);
        form.AddField("enearned", encryptedEarnedPoint);
        form.AddField("ekeyvalue", arrayIndex);

        form.AddField("spent", CONTROLLER.spentPoints);
        arrayIndex = UnityEngine.Random.Range(1, 11);
        string encryptedSpentPoint = Encryption.encryptPointsSystem(CONTROLLER.spentPoints, arrayIndex);
        form.AddField("enspent", encryptedSpentPoint);
        form.AddField("skeyvalue", arrayIndex);

        WWW download = new WWW(CONTROLLER.PHPChallengeURL, form);
		yield return download;
		
		XMLReader.PHPChallengeHandler = this.gameObject;
		if(!string.IsNullOrEmpty(download.error))
		{
			if(tempGO!=null)
			{
				Destroy(tempGO);	
			}
			ShowErrorPopup("Please check your internet connection.");
		}
		else
		{
			XMLReader.parsePurchasingProduct(download.text);
			if(WaitTime.instance!=null)
			{
				WaitTime.instance.HideMe();	
			}
		}
	}
	
	/// <summary>
	/// Forwards an unlocked product to the pro-features screen; that reference is only set in the
	/// free version.
	/// </summary>
	public void UnlockedProProduct(int productID)
	{
		UnlockProFeaturesScript.UpdatePurchasedProduct(productID);
	}
	
	/// <summary>
	/// Asks the server to reset the password for an email address; on a reply the preloader is left
	/// for forgotPasswordResponse to hide.
	/// </summary>
	public IEnumerator forgotPassword( string email )
	{
		GameObject tempGO = ShowPreloader("Validating email id...");
		
		WWWForm form = new WWWForm();
		form.AddField("action", "forgot");
		form.AddField("email", email);
		
		WWW download = new WWW(CONTROLLER.PHPChallengeURL, form);
		yield return download;
		
		XMLReader.PHPChallengeHandler = this.gameObject;
		if(!string.IsNullOrEmpty(download.error))
		{
			if(tempGO!=null)
			{
				Destroy(tempGO);	
			}
			ShowErrorPopup("Please check your internet connection.");
		}
		else
		{
			XMLReader.ForgotPasswordXML(download.text);
		}
	}
	
	/// <summary>
	/// Hides the wait screen for every status, then 1 reports a sent password and returns to the
	/// password login, and 2 reports an unknown address.
	/// </summary>
	public void forgotPasswordResponse(int status)
	{
		if(WaitTime.instance!=null)
		{
			WaitTime.instance.HideMe();	
		}
		if( status == -1 ) 
		{
			ShowErrorPopup("There is an connection error with the server. Please try again.");
		}
		else if(status == 1 )
		{
			ShowErrorPopup("New password has been sent to your email id.");
			ChallengeLoginScript.showLoginWithPassword();
		}
		else if( status == 2 )
		{
			ShowErrorPopup("Your email id does not exist in the database.");
		}
	}
        
	/// <summary>
	/// Instantiates the photo prompt prefab at z 0.5 and keeps no reference to it.
	/// </summary>
	public void PromptForPhoto()
	{
		GameObject prefabGO = (GameObject)Resources.Load("Prefabs/PromptForPhoto") as GameObject;
		GameObject tempGO = (GameObject)Instantiate(prefabGO);
		tempGO.name = "PromptForPhoto";
		tempGO.transform.localPosition = new Vector3(0.0f,0.0f,0.5f);
	}
	
	/// <summary>
	/// Uploads CONTROLLER.MyProfileImage as a PNG to the separate upload URL, named after the uid.
	/// The back key on the account page stays disabled here until that page's imageUploaded runs.
	/// </summary>
	public IEnumerator UploadImage()
	{
		if(AccountSettingsScript != null)
		{
			AccountSettingsScript.BackKeyEnable = false;
		}
		GameObject tempGO = ShowPreloader("Image uploading...");
		WWWForm form = new WWWForm();
		form.AddField("action", "uploadimage");
		form.AddField("uid", CONTROLLER.ChallengeMyUid );
		// EncodeToPNG needs a readable texture in MyProfileImage, such as the one
		// LoadProfileImageIntoTexture assigns.
		form.AddBinaryData("image", CONTROLLER.MyProfileImage.EncodeToPNG(),"image/"+ CONTROLLER.ChallengeMyUid +".png");
		WWW download = new WWW(CONTROLLER.UploadImagePHP, form);
		yield return download;

		if(tempGO!=null)
		{
			Destroy(tempGO);	
		}

		XMLReader.PHPChallengeHandler = this.gameObject;
		if(!string.IsNullOrEmpty(download.error))
		{
			ShowErrorPopup("Sorry! There seems to be some problem while loading the picture. Please try again.");
		}
		else
		{
			XMLReader.UploadImageXML(download.text);
		}
	}
	
	/// <summary>
	/// The status is not checked; any parsed reply counts as a finished upload for the account
	/// page.
	/// </summary>
	public void UploadImageXMLResponse(int status)
	{

		if(AccountSettingsScript != null)
		{
			AccountSettingsScript.imageUploaded();
		}
	}

	
	/// <summary>
	/// Registers or logs in a Facebook user. phpHash must hold "name", "fbid" and "picture",
	/// because the dictionary indexer throws for a missing key. No preloader is created here; an
	/// existing PreloaderScreen is hidden on error.
	/// </summary>
	public IEnumerator FacebookRegister( Dictionary<string,object> phpHash )
	{
		CONTROLLER.XMLLog ("FacebookRegister");
		WWWForm form = new WWWForm();
		form.AddField("action", "facebookregister");
		form.AddField("username",phpHash["name"].ToString());
		form.AddField("fbuserid",phpHash["fbid"].ToString());
		form.AddField("picture", phpHash["picture"].ToString());
		form.AddField("store", CONTROLLER.STORE);
		WWW download = new WWW(CONTROLLER.PHPChallengeURL, form);
		yield return download;
		
		XMLReader.PHPChallengeHandler = this.gameObject;
		if(!string.IsNullOrEmpty(download.error))
		{
			if(PreloaderScreen.instance != null)
			{
				PreloaderScreen.instance.hideMe();
			}
			ShowErrorPopup("Please check your internet connection");
		}
		else
		{
			XMLReader.FacebookRegisterXML(download.text);
		}
	}

	/// <summary>
	/// Status -1 hides the preloader and reports an error. Otherwise a pending timeout restarts the
	/// login screen, and any other status fetches contest data and user details and moves the user
	/// into challenges.
	/// </summary>
	public void FacebookRegisterResponse( int status)
	{
		if( status == -1 ) 
		{
			if(PreloaderScreen.instance != null)
			{
				PreloaderScreen.instance.hideMe();
			}
			ShowErrorPopup("There is an connection error with the server. Please try again");

		}
		else 
		{
			if(CONTROLLER.isTimedOut)
			{
				if(PreloaderScreen.instance != null)
				{
					PreloaderScreen.instance.hideMe();
				}
				CONTROLLER.isTimedOut = false;
				ChallengeHomeScript.HideMe();
				ChallengeLoginScript.HideMe();
				ChallengeLoginScript.ShowMe();
				return;
				
			}
			StartCoroutine(ContestManager.Instance.PHPRequest("getcontestuser"));
			if(MainMenu.instance!=null)
			{
				MainMenu.instance.startGettingUserDetails();
			}
			ChallengeLoginScript.MoveFbUsertoChallenges();
            LandingPage.instance.sharePointsCheck();
        }
	}
    // v of getmissiondetails : ::Start
    #region "missiondetails : v of getmissiondetails"
    public IEnumerator SendOldUserDetail(bool isItOldUser)
    {
        // Fetches the saved mission data. For an old user, mission analytics are turned off before
        // the request. Network errors are ignored.
        WWWForm form = new WWWForm();
        form.AddField("action", "getmissiondetails");
       
        if (isItOldUser)
        {
            MissionControl.sendAnalytics = false;
        }

        // Prefers the stored mission cloud uid; without one, the challenge uid is used and the
        // cloud uid details are saved and reloaded from PlayerPrefs.
        if (MissionControl.cloudUIDString != string.Empty)
        {
            form.AddField("userid", MissionControl.cloudUIDString);
        }
        else
        {
            form.AddField("userid", CONTROLLER.ChallengeMyUid);
            SavePlayerPrefs.SetMissionCloudUIDDetails();
            LoadPlayerPrefs.GetMissionCloudDetails();
        }

        WWW download = new WWW(CONTROLLER.PHPChallengeURL, form);

        yield return download;
        if (!string.IsNullOrEmpty(download.error))
        {
        }
        else
        {
            // v of getmissiondetails
            XMLReader.GetMissionDetails(download.text, isItOldUser);
        }
    }

    /// <summary>
    /// param[0] is the mission data, param[1] the status and param[2] a flag. Status 0 does
    /// nothing, and a status other than 0 or 1 is also ignored.
    /// </summary>
    public void GetMissionDetails(string[] param)
    {
        int status = int.Parse(param[1]);
        if(status == 0) // status==0 :: failled
        {
            //noaction
        }
        else if (status == 1) // status==1 :: success
        {
            // No data on the server for this uid: local missions are reset and
            // SetMissionDetails(true) uploads them, which on success fetches them again.
            if (param[0] == string.Empty) // data==string.empty : ::block
            {
                MissionsPage.instance.ResetAllMissions();
                
                StartCoroutine(SetMissionDetails(true));
            }
            else // data!=string.empty :: not-block
            {
                MissionControl.hasLoggedIn = 1;
                CloudConnect cc = CloudConnect.GetInstance();
                // FilterDB's second argument is true whenever param[2] is anything other than "1";
                // for example "0" or "" gives true.
                if (param[2] == "1")//data==YES
                {
                    cc.FilterDB(param[0], false);
                }
                else //data==NO : ::replace
                {
                    cc.FilterDB(param[0], true);
                }
            }
        }
    }
    #endregion
    // v of getmissiondetails ::End
    public void SetMissionDetails_Routine(bool isLogin)
    {
        // Lets callers outside a coroutine start the mission upload.
        StartCoroutine(SetMissionDetails(isLogin));
    }
    
    public void SendOldUserDetail_Routine(bool isItOldUser)
    {
        // Resets the missions and refreshes the cloud uid details before fetching, so the fetched
        // data replaces a clean state.
        MissionsPage.instance.ResetAllMissions();
        SavePlayerPrefs.SetMissionCloudUIDDetails();
        LoadPlayerPrefs.GetMissionCloudDetails();
        
        StartCoroutine(SendOldUserDetail(isItOldUser));
    }
    public IEnumerator SetMissionDetails(bool isLogin)
    {
        // Uploads MissionControl.cloudDetailsString under "mc". When isLogin is true, a successful
        // upload resets the missions and fetches them again as a non-old user; errors are ignored.
        WWWForm form = new WWWForm();
        form.AddField("action", "setmissiondetails");

        if(MissionControl.cloudUIDString != string.Empty)
        {
            form.AddField("userid", MissionControl.cloudUIDString);
        }
        else
        {
            form.AddField("userid", CONTROLLER.ChallengeMyUid);
        }
        
        form.AddField("mc", MissionControl.cloudDetailsString);

        WWW download = new WWW(CONTROLLER.PHPChallengeURL, form);

        yield return download;
        if (!string.IsNullOrEmpty(download.error))
        {
        }
        else
        {
            
            if (isLogin) // v of getmissiondetails::Start
            {
                MissionsPage.instance.ResetAllMissions();
                SavePlayerPrefs.SetMissionCloudUIDDetails();
                LoadPlayerPrefs.GetMissionCloudDetails();
                StartCoroutine(SendOldUserDetail(false));
            }
        }
    }
    
    public IEnumerator SendOlduserdetail()
    {
        // Uploads locally stored challenge data, power-up points and statistics with initsync 1.
        // isSenddetails is set at the start and cleared by OlduseXMLResponse on its non-move-login
        // paths.
        CONTROLLER.isSenddetails = true;
       
        WWWForm form = new WWWForm();
		form.AddField("action", "olduser");
	
        // The previous uid is reread from PlayerPrefs every time, replacing the value held in
        // CONTROLLER.
        CONTROLLER.previousChallengeMyUid = PlayerPrefs.GetString ("previousChallengeMyUid");
        
        if (CONTROLLER.isSync) {
            // A sync without an initial login is cancelled: the flag is cleared, the LoadScene
            // prefab is created and nothing is sent.
            if (!CONTROLLER.ChallengeLoginData.InitialLogin) {
                CONTROLLER.isSync = false;
                this.LoadScene ();
                yield break;
            }
            form.AddField("userid", CONTROLLER.ChallengeMyUid);

        }
        else
        {
            // Without a usable previous uid, where empty and "0" both count as none, there is
            // nothing to migrate, so the user details are fetched as a successful login.
            if (string.IsNullOrEmpty (CONTROLLER.previousChallengeMyUid) || CONTROLLER.previousChallengeMyUid == "0") {
				StartCoroutine (UserDetails ("successlogin"));
                yield break;
            }
            
            form.AddField ("userid", CONTROLLER.previousChallengeMyUid);

        }
        
        form.AddField("initsync",1);
        form.AddField("data", PlayerPrefs.GetString("wholeChallengeData") );
		form.AddField("powerups" , GOCGameModelScript._powerupPoints);
		form.AddField ("statistics" , PlayerPrefs.GetString ("Profiles"));

		WWW download = new WWW(CONTROLLER.PHPChallengeURL, form);
		yield return download;

		XMLReader.PHPChallengeHandler = this.gameObject;
		if(!string.IsNullOrEmpty(download.error))
		{
            // On a network error a move-login goes straight to the login details. Otherwise a
            // pending sync is saved as "isSync" 1 in PlayerPrefs before the scene prefab is
            // created, and the user details are then fetched with an empty call type.
            if (CONTROLLER.isMoveLogin) {
				StartCoroutine (UserDetails ("successlogin"));
			} else {
				if (CONTROLLER.isSync) {
					PlayerPrefs.SetInt ("isSync", 1);
					CONTROLLER.isSync = false;
					this.LoadScene ();
				}
				StartCoroutine (UserDetails (string.Empty));
				
			}		
        }
		else
		{
            XMLReader.OlduseXML(download.text);

		}
	}
	
	/// <summary>
	/// Status 1 with a move-login clears the uploaded local data so it is not sent again; status 1
	/// otherwise loads the game data. Any other status still completes a move-login, or finishes a
	/// pending sync.
	/// </summary>
	public void OlduseXMLResponse(int status)
	{
        if (status == 1) {
			if (CONTROLLER.isMoveLogin) {
                
				CONTROLLER.isMoveLogin = false;
				PlayerPrefs.SetString ("wholeChallengeData" , string.Empty);
				PlayerPrefs.SetString ("Profiles" , string.Empty);
				StartCoroutine (UserDetails ("successlogin"));
				
			} else {
				CONTROLLER.isSenddetails = false;
				StartCoroutine (ReqGocdata());
			}
			
		}else{
			if (CONTROLLER.isMoveLogin) {
				StartCoroutine (UserDetails ("successlogin"));
			} else {
				CONTROLLER.isSenddetails = false;
				if (CONTROLLER.isSync) {
					PlayerPrefs.SetInt ("isSync", 1);
					CONTROLLER.isSync = false;
					this.LoadScene ();
				}
			}
			
		}
    }
	
	/// <summary>
	/// Requests the game data for the current uid, or else the previous one, treating "0" as no
	/// uid; without either, or without an initial login, nothing is sent. Network errors are
	/// ignored.
	/// </summary>
	public IEnumerator ReqGocdata()
	{
		if(CONTROLLER.ChallengeLoginData.InitialLogin == false)
		{
			yield break;
		}
		WWWForm form = new WWWForm();
		form.AddField("action" , "gangofcricket");
		if (!string.IsNullOrEmpty (CONTROLLER.ChallengeMyUid) && CONTROLLER.ChallengeMyUid!="0") {
			form.AddField ("userid", CONTROLLER.ChallengeMyUid);
		} else if (!string.IsNullOrEmpty (CONTROLLER.previousChallengeMyUid) && CONTROLLER.previousChallengeMyUid != "0") {
			form.AddField ("userid", CONTROLLER.previousChallengeMyUid);
		} else {
			yield break;
		}

			WWW download = new WWW( CONTROLLER.PHPChallengeURL , form );
			yield return download;			
			XMLReader.PHPChallengeHandler = this.gameObject;
			if(!string.IsNullOrEmpty(download.error))
			{
			}
			else
			{
				XMLReader.GocstatusXML(download.text);
			}

		
	}
	
	/// <summary>
	/// Only status 1 acts: a pending sync is ended through LoadScene, and the challenge screen is
	/// told the data has loaded.
	/// </summary>
	public void GocdataResponse( int status )
	{
		if( status == 1 )
		{
		   if(CONTROLLER.isSync)
			{

				CONTROLLER.isSync = false;
				this.LoadScene();	
			}	
			if(ChallengeScreenClass != null)
			{
		      ChallengeScreenClass.GOCLoaded();
			}
		}
	}

    /// <summary>
    /// Instantiates the LoadScene prefab under that name and keeps no reference to it.
    /// </summary>
    public void LoadScene()
    {
        GameObject tempGO;
        GameObject prefabGO = (GameObject)Resources.Load("Prefabs/LoadScene") as GameObject;
        tempGO = (GameObject)Instantiate(prefabGO);
        tempGO.name = "LoadScene";
    }
	
	/// <summary>
	/// Fetches the user's challenge details. Only a null uid stops it, so an empty uid is still
	/// sent. The callType "refresh" adds a preloader and error popups, and "successlogin" also runs
	/// the post-login steps.
	/// </summary>
	public IEnumerator UserDetails(string callType)
	{
        Debug.Log("=========UserDetails===========");
        // Stored before any early exit, so ChallengeXMLResponse sees this call's type even when
        // the request is not sent.
        userDetailCallingType = callType;
		CONTROLLER.XMLLog ("UserDetails :: " + callType + " :: " + CONTROLLER.ChallengeMyUid + " :: " + CONTROLLER.isMoveLogin);
		GameObject tempGO = null;

		if(CONTROLLER.ChallengeMyUid == null)
		{			
			yield break;
		}
		
		if( callType == "refresh" )
		{
			tempGO = ShowPreloader("Fetching data...");
		}
		
		WWWForm form = new WWWForm();
		form.AddField("action" , "userdetails");
		form.AddField("userid" , CONTROLLER.ChallengeMyUid );
		form.AddField("ctype" , "daysleft" );
			
		WWW download = new WWW(CONTROLLER.PHPChallengeURL, form);
		yield return download;

		if(tempGO!=null)
		{
			Destroy(tempGO);	
		}
		
		XMLReader.PHPChallengeHandler = this.gameObject;
		if(!string.IsNullOrEmpty(download.error))
		{
			if( callType == "refresh" )
			{
				ShowErrorPopup("No internet connection. Challenges could not be retrived.");
			}	
		}
		else
		{
			// Every successful reply is parsed here, whatever the call type.
			XMLReader.ChallengeXML( download.text );
			
			if( callType == "successlogin" )
			{
				XMLReader.ChallengeXML( download.text );
				if(ChallengeLoginScript != null)
				{
					ChallengeLoginScript.ResetLogindetails();
				}
				// Free version with a uid: a login started from the unlock screen fetches pro
				// details as a user request, and a login from MainMenu initialises the
				// pro-features screen.
				if (CONTROLLER.isFreeVersion && CONTROLLER.ChallengeMyUid != string.Empty && CONTROLLER.ChallengeMyUid != null)
				{
					if (CONTROLLER.loginFrom == "unlockprofeature")
					{
						if(UnlockProFeaturesScript != null)
						{
							// Setting this before the fetch makes requestForProFeature show its
							// preloader and error popups.
							CONTROLLER.proFeatureRequestByUser = true;
							UnlockProFeaturesScript.GetProDetailsFromServer();
						}
                    }
					else if(ManageScene.activeSceneName() == "MainMenu")
					{	
						UnlockProFeaturesScript.Init();
					}		
				}
	
				// A nonempty loginFrom records where the login began. The landing page is shown
				// and the matching panel opened, then loginFrom is cleared so the next login does
				// not reopen it.
				if(CONTROLLER.loginFrom != string.Empty)
				{
					if(ChallengeLoginScript != null)
					{
						ChallengeLoginScript.showChallenges();
					}
					LandingPage.instance.ShowMe();
					LandingPage.instance.ChallengeLoginScript.HideMe();
					if(CONTROLLER.loginFrom == "shoutboard")
					{
						LandingPage.instance.openShoutBoardPanel();
					}
					else if(CONTROLLER.loginFrom == "sharepoints")
					{
						LandingPage.instance.openSharePanel();
					}
					GOCPage.instance.setPage();
				   
				    CONTROLLER.loginFrom = string.Empty;
				}
				else
				{
					if(ChallengeLoginScript != null)
					{
						ChallengeLoginScript.showChallenges();
					}	
				}			
			}
        }
	}
	
	/// <summary>
	/// Status -1 shows an error unless the last UserDetails call was "auto". For "auto", -1 falls
	/// through to the else branch and refreshes the screens like any other status.
	/// </summary>
	public void ChallengeXMLResponse(int status)
	{
		CONTROLLER.XMLLog ("ChallengeXMLResponse = " + status );
		if(status == -1 && userDetailCallingType != "auto" )
		{
			ShowErrorPopup("No internet connection. Challenges could not be retrived");
		}

		else
		{
			// Outside MainMenu the home screen reference may be null, and then nothing is
			// refreshed.
			if(ChallengeHomeScript == null)
			{
				return;	
			}
			ChallengeHomeScript.ChallengePopup();
            ChallengeScreenClass.XMLLoaded();
            AccountSettingsScript.SetupAccountsPage();
		}
	}
	
	/// <summary>
	/// Hides any PreloaderScreen before showing its own wait screen, then requests the friend list
	/// for the given Facebook id.
	/// </summary>
	public IEnumerator FacebookFriends( string id )
	{
		CONTROLLER.XMLLog ("FacebookFriends = " + id );
		if(PreloaderScreen.instance != null)
		{
			PreloaderScreen.instance.hideMe();
		}
		GameObject tempGO = ShowPreloader("Getting Facebook friends...");
		
		WWWForm form = new WWWForm();
		form.AddField("action", "fbfriendlist");
		form.AddField("userid", CONTROLLER.ChallengeMyUid);
		form.AddField("id", id );
		
		WWW download = new WWW(CONTROLLER.PHPChallengeURL, form);
		yield return download;
		CONTROLLER.XMLLog ("FacebookFriends error = " + download.error + " :: " + download.text);
		if(tempGO!=null)
		{
			Destroy(tempGO);	
		}
		
		XMLReader.PHPChallengeHandler = this.gameObject;
		if(!string.IsNullOrEmpty(download.error))
		{
			ShowErrorPopup("Please check your internet connection");
		}
		else
		{
			XMLReader.FBFriendXML(download.text);
		}
	}
	
	/// <summary>
	/// Status -1 is treated as an expired session: a popup is shown and the user is logged out,
	/// with MainMenu reloaded after two seconds.
	/// </summary>
	public void FacebookFriendsResponse( int status)
	{
		CONTROLLER.XMLLog ("FacebookFriendsResponse = " + status );
		if( status == -1 ) 
		{
			ShowErrorPopup("Session expired... please relogin");
			StartCoroutine( ResetChallengeDetails() );
		}
		else
		{
			ChallengeScreenClass.PlayerListLoaded();
		}
	}
	
	/// <summary>
	/// Looks up an opponent by email. Every failure path re-enables the challenge screen's back
	/// key; success hands over to MovetoNewChallenge.
	/// </summary>
	public IEnumerator EmailOpponent( string email )
	{
		CONTROLLER.XMLLog ("EmailOpponent = " + email );
		GameObject tempGO = ShowPreloader("Searching...");

		WWWForm form = new WWWForm();
		form.AddField("action", "emailOpponent");
		form.AddField("userid", CONTROLLER.ChallengeMyUid);
		form.AddField("email", email );
		
		WWW download = new WWW(CONTROLLER.PHPChallengeURL, form);
		yield return download;
		CONTROLLER.XMLLog ("EmailOpponent error = " + download.error + " :: " + download.text);
		if(tempGO!=null)
		{
			Destroy(tempGO);	
		}
		
		XMLReader.PHPChallengeHandler = this.gameObject;
		if(!string.IsNullOrEmpty(download.error))
		{
			ShowErrorPopup("Please check your internet connection.");
			ChallengeScreenClass.BackKeyEnable = true;
		}
		else
		{
			XMLReader.EmailOpponentXML(download.text);
		}
	}
	
	/// <summary>
	/// Status -1 is a connection error, 0 means no match, and 2 means the user's own address; any
	/// other value starts the new challenge.
	/// </summary>
	public void EmailOpponentResponse( int status)
	{
		CONTROLLER.XMLLog ("EmailOpponentResponse = " + status );
		if( status == -1 ) 
		{
			ShowErrorPopup("Connection Error");
			ChallengeScreenClass.BackKeyEnable = true;
		}
		else if(status == 0 )
		{
			ShowErrorPopup("Sorry.. We couldn't find any opponent with the given email id");
			ChallengeScreenClass.BackKeyEnable = true;
		}
		else if(status == 2 )
		{
			ShowErrorPopup("You cannot search an opponent with your email id");
			ChallengeScreenClass.BackKeyEnable = true;
		}
		else
		{
			ChallengeScreenClass.MovetoNewChallenge( );
		}
	}
	
	
	/// <summary>
	/// Requests a random list of opponents for the current uid.
	/// </summary>
	public IEnumerator RandomOpponent()
	{
		CONTROLLER.XMLLog ("RandomOpponent");
		GameObject tempGO = ShowPreloader("Getting random list...");

		WWWForm form = new WWWForm();
		form.AddField("action", "randommultiple");
		form.AddField("userid", CONTROLLER.ChallengeMyUid);
		
		WWW download = new WWW(CONTROLLER.PHPChallengeURL, form);
		yield return download;
		if(tempGO!=null)
		{
			Destroy(tempGO);	
		}
		
		CONTROLLER.XMLLog ("RandomOpponent error = " + download.error + " :: " + download.text);

		XMLReader.PHPChallengeHandler = this.gameObject;
		if(!string.IsNullOrEmpty(download.error))
		{
			ShowErrorPopup("Please check your internet connection.");
			ChallengeScreenClass.BackKeyEnable = true;
		}
		else
		{
			XMLReader.RandomOpponentXML(download.text);
		}
	}
	
	/// <summary>
	/// The back key is re-enabled whatever the status, after the error popup or the list update.
	/// </summary>
	public void RandomOpponentResponse( int status)
	{
		CONTROLLER.XMLLog ("RandomOpponentResponse = " + status );
		if( status == 0 || status == -1 ) 
		{
			ShowErrorPopup("Connection Error");
		}
		else
		{
			ChallengeScreenClass.PlayerListLoaded();
		}
		ChallengeScreenClass.BackKeyEnable = true;
	}
	
	/// <summary>
	/// Requests the buddy list for the current uid.
	/// </summary>
	public IEnumerator BuddyList()
	{
		CONTROLLER.XMLLog ("BuddyList");
		GameObject tempGO = ShowPreloader("Getting friends list...");
		
		WWWForm form = new WWWForm();
		form.AddField("action", "buddylist");
		form.AddField("userid", CONTROLLER.ChallengeMyUid);
		
		WWW download = new WWW(CONTROLLER.PHPChallengeURL, form);
		yield return download;
		CONTROLLER.XMLLog ("BuddyList error = " + download.error + " :: " + download.text);
		if(tempGO!=null)
		{
			Destroy(tempGO);	
		}
		
		XMLReader.PHPChallengeHandler = this.gameObject;
		if(!string.IsNullOrEmpty(download.error))
		{
			ShowErrorPopup("Please check your internet connection.");
			ChallengeScreenClass.BackKeyEnable = true;
		}
		else
		{
			XMLReader.BuddyListXML(download.text);
		}
	}
	
	/// <summary>
	/// On success, the buddy count comes from the parsed CONTROLLER.PlayFriendList before
	/// achievement calculation 3 runs.
	/// </summary>
	public void BuddyListXMLResponse( int status)
	{
		CONTROLLER.XMLLog ("BuddyListXMLResponse = " + status );
		if( status == 0 || status == -1 ) 
		{
			ShowErrorPopup("Connection Error");
		}
		else
		{
			CONTROLLER.buddyList = CONTROLLER.PlayFriendList.Length;
			AchievementsCalculation.instance.calculation(3);
			ChallengeScreenClass.PlayerListLoaded();
		}
		ChallengeScreenClass.BackKeyEnable = true;
	}
	
	/// <summary>
	/// Requests the recently played opponents for the current uid.
	/// </summary>
	public IEnumerator RecentlyPlayedList()
	{
		CONTROLLER.XMLLog ("RecentlyPlayedList");
		GameObject tempGO = ShowPreloader("Getting recently played match info...");
		
		WWWForm form = new WWWForm();
		form.AddField("action", "recentplayed");
		form.AddField("userid", CONTROLLER.ChallengeMyUid);
		
		WWW download = new WWW(CONTROLLER.PHPChallengeURL, form);
		yield return download;
		
		CONTROLLER.XMLLog ("RecentlyPlayedList error = " + download.error + " :: " + download.text);
		
		if(tempGO!=null)
		{
			Destroy(tempGO);	
		}
		
		XMLReader.PHPChallengeHandler = this.gameObject;
		if(!string.IsNullOrEmpty(download.error))
		{
			ShowErrorPopup("Please check your internet connection.");
			ChallengeScreenClass.BackKeyEnable = true;
		}
		else
		{
			XMLReader.RecentlyPlayedListXML(download.text);
		}
	}
	
	/// <summary>
	/// Statuses 0 and -1 are errors; the back key is re-enabled in every case.
	/// </summary>
	public void RecentlyPlayedListResponse(int status)
	{
		CONTROLLER.XMLLog ("RecentlyPlayedListResponse = " + status );
		if( status == 0 || status == -1 ) 
		{
			ShowErrorPopup("Connection Error");
		}
		else
		{
			
			ChallengeScreenClass.PlayerListLoaded();
		}
		ChallengeScreenClass.BackKeyEnable = true;
	}
	
	/// <summary>
	/// Sends a new challenge built from the finished match: role from meFirstBatting, runs of the
	/// current batting team, over index, reward code, comment and both team indexes. Errors hide
	/// the PreloaderScreen.
	/// </summary>
	public IEnumerator NewChallenge( string comment, string oppuid )
	{
		CONTROLLER.XMLLog ("NewChallenge = " + comment + " :: " + oppuid);
		GameObject tempGO = ShowPreloader("Sending Challenge...");
		
		WWWForm form = new WWWForm();
		form.AddField("action", "newChallenge" );
		form.AddField("mode", CONTROLLER.gameMode );
		form.AddField("result", "new");
        // meFirstBatting 1 sends "batting"; any other value sends "bowling".
        if (CONTROLLER.meFirstBatting == 1)
        {
            form.AddField("type", "batting");
        }
        else
        {
            form.AddField("type", "bowling");
        }
        form.AddField("Challengeruid", CONTROLLER.ChallengeMyUid );
		form.AddField("opponentuid",  oppuid);
		form.AddField("runs", CONTROLLER.TeamList[ CONTROLLER.BattingTeamIndex ].currentMatchScores );
		form.AddField("overs", CONTROLLER.oversSelectedIndex );
		// Difficulty maps to a reward code: "easy" gives "01", "medium" gives "02", and any other
		// value, including an empty string, gives "03".
		if(CONTROLLER.difficultyMode == "easy")
		{
			form.AddField("reward", "01");
		}
		else if(CONTROLLER.difficultyMode == "medium")
		{
			form.AddField("reward", "02");
		}
		else 
		{
			form.AddField("reward", "03");	
		}
		form.AddField("comment", comment);
		form.AddField("Opponentteam", CONTROLLER.opponentTeamIndex );
		form.AddField("Challengerteam", CONTROLLER.myTeamIndex );
		CONTROLLER.XMLLog ("NewChallenge sending");
		WWW download = new WWW(CONTROLLER.PHPChallengeURL, form);
		yield return download;
		CONTROLLER.XMLLog ("NewChallenge error = " + download.error + " :: " + download.text);

		XMLReader.PHPChallengeHandler = this.gameObject;
		if(!string.IsNullOrEmpty(download.error))
		{
			if(PreloaderScreen.instance != null)
			{
				PreloaderScreen.instance.hideMe();
			}
			ShowErrorPopup("Please check your internet connection.");
		}
		else
		{
			XMLReader.NewChallengeXML(download.text);
		}
	}
	
	/// <summary>
	/// On success the send screen is closed and the autosave file deleted before the confirmation
	/// popup appears; on failure only the preloader is hidden and an error shown.
	/// </summary>
	public void NewChallengeResponse( int status)
	{
		CONTROLLER.XMLLog ("NewChallengeResponse = " + status );
		if( status == 0 || status == -1 ) 
		{
			if(PreloaderScreen.instance != null)
			{
				PreloaderScreen.instance.hideMe();
			}
			ShowErrorPopup("Connection Error. Please try again.");
		}
		else
		{
			CONTROLLER.XMLLog ("Challenge sent successfully.");
			
			if(GoogleAnalyticsBinder.instance!=null)
			{
				GoogleAnalyticsBinder.instance.PostEvent("Ch_sent");
			}

			if(PreloaderScreen.instance != null)
			{
				PreloaderScreen.instance.hideMe();
			}
			if(SendChallengeScript.instance != null)
			{
				SendChallengeScript.instance.destroyMe();
			}
			
			AutoSave.DeleteFile();
			showChallengeSentPopup("Challenge sent successfully !");
			
		}
	}
   
    /// <summary>
    /// Instantiates the ChallengeSent prefab at z 0.9 and shows the message if the component is
    /// found.
    /// </summary>
    private void showChallengeSentPopup(String msgStr)
    {
		GameObject prefabGO = (GameObject)Resources.Load("Challenge/ChallengeSent") as GameObject;
		GameObject tempGO = (GameObject)Instantiate(prefabGO);
		tempGO.name = "ChallengeSent";
		tempGO.transform.localPosition = new Vector3(0.0f,0.0f,0.9f);
		ChallengeSent reference = (ChallengeSent)tempGO.GetComponent("ChallengeSent") as ChallengeSent;
		if(reference != null)
		{
			reference.DisplayError(msgStr);
		}
	}
    
	/// <summary>
	/// Reports the result of an accepted challenge. A PreloaderScreen prefab is shown and the
	/// request waits two seconds before it is sent. On a network error that preloader is destroyed
	/// and the retry popup shown; on a reply ChallengeResultResponse hides it.
	/// </summary>
	public IEnumerator ChallengeResult(string result)
	{
		GameObject prefabGO = (GameObject)Resources.Load("Prefabs/19_Preload") as GameObject;
		GameObject tempGO = (GameObject)Instantiate(prefabGO);
		tempGO.name = "19_Preload";
		tempGO.transform.localPosition = new Vector3(0.0f,0.0f,0.5f);
		PreloaderScreen _preloadMsg = (PreloaderScreen)tempGO.GetComponent("PreloaderScreen") as PreloaderScreen;
		if(_preloadMsg != null )
		{
			_preloadMsg.UpdateText("Contacting Server...");
		}
		
		yield return new WaitForSeconds(2);
	
		CONTROLLER.XMLLog ("ChallengeResult = " + result);
		WWWForm form = new WWWForm();
		form.AddField("action", "challengeresult" );
		form.AddField("matchid", CONTROLLER.ChallengeCurrentMatchid );
		form.AddField("Challengeruid", CONTROLLER.ChallengeMyUid );
		form.AddField("opponentuid",  CONTROLLER.challengeOppUserid );
		// Same difficulty-to-reward mapping as NewChallenge.
		if(CONTROLLER.difficultyMode == "easy")
		{
			form.AddField("reward", "01");
		}
		else if(CONTROLLER.difficultyMode == "medium")
		{
			form.AddField("reward", "02");
		}
		else 
		{
			form.AddField("reward", "03");	
		}
		form.AddField("result", result );
		
		WWW download = new WWW(CONTROLLER.PHPChallengeURL, form);
		yield return download;
		
		CONTROLLER.XMLLog ("ChallengeResult error = " + download.error + " :: " + download.text);

		XMLReader.PHPChallengeHandler = this.gameObject;
		if(!string.IsNullOrEmpty(download.error))
		{
			if(tempGO!=null)
			{
				Destroy(tempGO);	
			}
			ShowChallengePopup();
		}
		else
		{
			XMLReader.ChallengeResultXML(download.text);
		}
	}
	
	/// <summary>
	/// Status 0 or -1 shows the retry popup, 1 shows the win screen and deletes the autosave, and 2
	/// deletes the autosave as already played. The interstitial ad is requested for every status.
	/// </summary>
	public void ChallengeResultResponse( int status )
	{
		CONTROLLER.XMLLog ("ChallengeResultResponse = " + status );
		if(PreloaderScreen.instance != null)
		{
			PreloaderScreen.instance.hideMe();
		}
		if( status == 0 || status == -1 ) 
		{
			ShowChallengePopup();
		}
		else if(status == 1)
		{
			if(WonChallengeScript.instance!=null)
			{
				WonChallengeScript.instance.showMe();
			}
			
			AutoSave.DeleteFile();
			if(GoogleAnalyticsBinder.instance!=null)
			{	
				GoogleAnalyticsBinder.instance.PostEvent("Ch_completed");
			}
		}
		else if(status == 2)
		{
			AutoSave.DeleteFile();
			ShowErrorPopup("This challenge has been played already...");
		}
		
		if(AdIntegrateScript!=null)
		{
			AdIntegrateScript.showTheInterstitialAd();
		}
	}
	
	/// <summary>
	/// Instantiates the ChallengePopup prefab at z 0.5, used after a failed result report.
	/// </summary>
	private void ShowChallengePopup()
	{
		GameObject prefabGO = (GameObject)Resources.Load("Prefabs/ChallengePopup") as GameObject;
		GameObject tempGO = (GameObject)Instantiate(prefabGO);
		tempGO.name = "ChallengePopup";
		tempGO.transform.localPosition = new Vector3(0.0f,0.0f,0.5f);
	}
	
	/// <summary>
	/// Asks the server to hide one match for the current uid.
	/// </summary>
	public IEnumerator HideChallenge(string matchid)
	{
		CONTROLLER.XMLLog ("HideChallenge = " + matchid );
		GameObject tempGO = ShowPreloader("Deleting challenge...");
		
		WWWForm form = new WWWForm();
		form.AddField("action", "hidechallenge" );
		form.AddField("matchid", matchid  );
		form.AddField("userid", CONTROLLER.ChallengeMyUid );
		
		WWW download = new WWW(CONTROLLER.PHPChallengeURL, form);
		yield return download;
		
		if(tempGO!=null)
		{
			Destroy(tempGO);	
		}
		CONTROLLER.XMLLog ("HideChallenge error = " + download.error + " :: " + download.text);

		XMLReader.PHPChallengeHandler = this.gameObject;
		if(!string.IsNullOrEmpty(download.error))
		{
			ShowErrorPopup("Please check your internet connection.");
		}
		else
		{
			XMLReader.HideChallengeXML(download.text);
		}
	}
	
	/// <summary>
	/// After a successful hide, the challenge list is refetched as "auto" so a failed refresh stays
	/// silent, and the challenge box is updated at once.
	/// </summary>
	public void HideChallengeResponse( int status )
	{
		CONTROLLER.XMLLog ("HideChallengeResponse = " + status );
		if( status == 0 || status == -1 ) 
		{
			ShowErrorPopup("Connection Error");
		}
		else if( status == 1 )
		{
			StartCoroutine(UserDetails("auto"));

			if(ChallengeBoxScript.instance != null)
			{
				ChallengeBoxScript.instance.updateAfterDeleteChallenge();
			}
		}
	}
	
	/// <summary>
	/// Requests the statistics for the current uid; the result goes through
	/// XMLReader.StatisticsXML.
	/// </summary>
	public IEnumerator Statistics()
	{
        Debug.Log("====Statistics=========");
        CONTROLLER.XMLLog ("Statistics" );
		GameObject tempGO = ShowPreloader("Getting statistics...");

		WWWForm form = new WWWForm();
		form.AddField("action", "statistics");
		form.AddField("userid", CONTROLLER.ChallengeMyUid );
		
		WWW download = new WWW(CONTROLLER.PHPChallengeURL, form);
		yield return download;
		
		CONTROLLER.XMLLog ("Statistics error = " + download.error + " :: " + download.text);
		if(tempGO!=null)
		{
			Destroy(tempGO);	
		}
		
		XMLReader.PHPChallengeHandler = this.gameObject;
		if(!string.IsNullOrEmpty(download.error))
		{
			ShowErrorPopup("Please check your internet connection");
		}
		else
		{
			XMLReader.StatisticsXML(download.text);
		}
	}
	
	/// <summary>
	/// The statistics screen's back key is re-enabled whether or not formatting ran.
	/// </summary>
	public void StatisticsResponse( int status)
	{
        Debug.Log("====StatisticsResponse========="+ status);
        CONTROLLER.XMLLog ("StatisticsResponse = " + status );
		if( status == 0 || status == -1 ) 
		{
			ShowErrorPopup("Connection Error");
		}
		else
		{
			ChallengeStatisticsScript.FormatStatisticsScreen();
		}
		ChallengeStatisticsScript.BackKeyEnable = true;
	}

	/// <summary>
	/// Sends a username and password change for the current uid; the reply goes through
	/// XMLReader.SaveChangesXML.
	/// </summary>
	public IEnumerator SaveChanges( string username, string oldpassword, string newpassword )
	{
		CONTROLLER.XMLLog ("SaveChanges = " + username) ;
		GameObject tempGO = ShowPreloader("Saving changes...");
		
		WWWForm form = new WWWForm();
		form.AddField("action", "savechanges");
		form.AddField("userid", CONTROLLER.ChallengeMyUid);
		form.AddField("username", username);
		form.AddField("oldpassword", oldpassword);
		form.AddField("newpassword", newpassword);
		
		WWW download = new WWW(CONTROLLER.PHPChallengeURL, form);
		yield return download;
		CONTROLLER.XMLLog ("SaveChanges error = " + download.error + " :: " + download.text);
		if(tempGO!=null)
		{
			Destroy(tempGO);	
		}
		
		XMLReader.PHPChallengeHandler = this.gameObject;
		if(!string.IsNullOrEmpty(download.error))
		{
			ShowErrorPopup("Please check your internet connection.");
		}
		else
		{
			XMLReader.SaveChangesXML(download.text);
		}	
	}

	/// <summary>
	/// Errors are shown on the account page itself instead of a popup, and every other status is
	/// passed to that page.
	/// </summary>
	public void SaveChangesXMLResponse( int status )
	{
		CONTROLLER.XMLLog ("SaveChangesXMLResponse = " + status);
		if( status == -1 || status == 0)
		{
			AccountSettingsScript.ShowError("Connection Error");
		}
		else
		{
			AccountSettingsScript.ResponseFromPHP( status );
		}
	}
	
	/// <summary>
	/// Adds buddyID as a buddy of the current uid.
	/// </summary>
	public IEnumerator setAsMyBuddy( string buddyID )
	{
		CONTROLLER.XMLLog ("setAsMyBuddy = " + buddyID) ;
		GameObject tempGO = ShowPreloader("Setting as your buddy...");
		
		WWWForm form = new WWWForm();
		form.AddField("action", "setbuddy");
		form.AddField("userid", CONTROLLER.ChallengeMyUid);
		form.AddField("buddyid", buddyID );
		
		WWW download = new WWW(CONTROLLER.PHPChallengeURL, form);
		yield return download;
		
		if(tempGO!=null)
		{
			Destroy(tempGO);	
		}
		
		CONTROLLER.XMLLog ("setAsMyBuddy error = " + download.error + " :: " + download.text);
		
		XMLReader.PHPChallengeHandler = this.gameObject;
		if(!string.IsNullOrEmpty(download.error))
		{
			ShowErrorPopup("Please check your internet connection.");
		}
		else
		{
			XMLReader.setAsMyBuddyXML(download.text);
		}
	}

	/// <summary>
	/// The success message uses CONTROLLER.RandomOppUsername, not the id that was sent; the list is
	/// then refreshed quietly as "auto".
	/// </summary>
	public void setAsMyBuddyXMLResponse( int status )
	{
		CONTROLLER.XMLLog ("setAsMyBuddyXMLResponse = " + status);
		if( status == -1 || status == 0)
		{
			ShowErrorPopup("Connection Error");
		}
		else
		{
			CONTROLLER.ChOpponentIsMyBuddy = 1;
			ShowErrorPopup(CONTROLLER.RandomOppUsername + " is successfully added to your buddy list");
			StartCoroutine(UserDetails("auto"));
		}
	}

	/// <summary>
	/// Asks for confirmation first; the popup is given the "removebuddy" type and the id, and its
	/// confirmation is expected to call YesClickedForRemoveBuddy.
	/// </summary>
	public void removeAsMyBuddy( string buddyID )
	{
		GameObject prefabGO = (GameObject)Resources.Load("Prefabs/ConfirmationPopup") as GameObject;
		GameObject tempGO = (GameObject)Instantiate(prefabGO);
		tempGO.name = "ConfirmationPopup";
		tempGO.transform.localPosition = new Vector3(0.0f,0.0f,0.5f);
		ConfirmationPopup reference = (ConfirmationPopup)tempGO.GetComponent("ConfirmationPopup") as ConfirmationPopup;
		if(reference != null)
		{
			reference.InitConfirmation("removebuddy", buddyID);
		}
	}
	
	/// <summary>
	/// Buddy buttons on the send and win screens are hidden as soon as the request starts, before
	/// the server has replied.
	/// </summary>
	public void YesClickedForRemoveBuddy(string buddyID)
	{
		StartCoroutine( ConfirmRemoveBuddy(buddyID) );
		if(SendChallengeScript.instance != null)
		{
			SendChallengeScript.instance.HideBuddyBtn();
		}
		if(WonChallengeScript.instance != null)
		{
			WonChallengeScript.instance.HideBuddyBtn();
		}
	}
	
	/// <summary>
	/// Removes buddyID from the current uid's buddies.
	/// </summary>
	public IEnumerator ConfirmRemoveBuddy( string buddyID )
	{
		CONTROLLER.XMLLog ("removeAsMyBuddy = " + buddyID) ;
		GameObject tempGO = ShowPreloader("Removing your buddy...");
		
		WWWForm form = new WWWForm();
		form.AddField("action", "removebuddy");
		form.AddField("userid", CONTROLLER.ChallengeMyUid);
		form.AddField("buddyid", buddyID );
		
		WWW download = new WWW(CONTROLLER.PHPChallengeURL, form);
		yield return download;
		
		CONTROLLER.XMLLog ("removeAsMyBuddy error = " + download.error + " :: " + download.text);
		if(tempGO!=null)
		{
			Destroy(tempGO);	
		}
		
		XMLReader.PHPChallengeHandler = this.gameObject;
		if(!string.IsNullOrEmpty(download.error))
		{
			ShowErrorPopup("Please check your internet connection.");
		}
		else
		{
			XMLReader.removeAsMyBuddyXML(download.text);
		}
		
	}
	
	/// <summary>
	/// On success the buddy flag is cleared, the list is refreshed as "auto" and the challenge
	/// screen is told the buddy is gone.
	/// </summary>
	public void removeAsMyBuddyXMLResponse( int status )
	{
		CONTROLLER.XMLLog ("removeAsMyBuddyXMLResponse = " + status);
		if( status == -1 || status == 0)
		{
			ShowErrorPopup("Connection Error");
		}
		else
		{
			CONTROLLER.ChOpponentIsMyBuddy = 0;
			ShowErrorPopup(CONTROLLER.RandomOppUsername + " is successfully removed from your buddy list");
			StartCoroutine(UserDetails("auto"));
			if(ChallengeScreenClass != null )
			{
				ChallengeScreenClass.BuddyIsRemoved();
			}
		}
	}
	
	/// <summary>
	/// CompletedMatchIDs goes to the server as one field, in whatever joined form the caller built.
	/// </summary>
	public IEnumerator ClearCompletedChallenges( string CompletedMatchIDs )
	{
		CONTROLLER.XMLLog ("ClearCompletedChallenges = " + CompletedMatchIDs) ;
		GameObject tempGO = ShowPreloader("Removing challenges...");
		
		WWWForm form = new WWWForm();
		form.AddField("action", "clearcompletedchallenges");
		form.AddField("userid", CONTROLLER.ChallengeMyUid);
		form.AddField("matchid", CompletedMatchIDs );
		
		WWW download = new WWW(CONTROLLER.PHPChallengeURL, form);
		yield return download;
		CONTROLLER.XMLLog ("ClearCompletedChallenges error = " + download.error + " :: " + download.text);
		if(tempGO!=null)
		{
			Destroy(tempGO);	
		}
		
		XMLReader.PHPChallengeHandler = this.gameObject;
		if(!string.IsNullOrEmpty(download.error))
		{
			ShowErrorPopup("Please check your internet connection.");
		}
		else
		{
			XMLReader.clearChallengesXML(download.text);
		}	
	}
	
	/// <summary>
	/// The interstitial ad is requested after both failure and success.
	/// </summary>
	public void clearChallengesResponse( int status )
	{
		CONTROLLER.XMLLog ("clearChallengesResponse = " + status);
		if(  status == -1 || status == 0)
		{
			ShowErrorPopup("Connection Error.");
		}
		else
		{
			if(ChallengeScreenClass!=null)
			{
				ChallengeScreenClass.CompletedChallengesCleared();
			}
		}
		
		if(AdIntegrateScript!=null)
		{
			AdIntegrateScript.showTheInterstitialAd();
		}
	}

    //Registerring User Device for Push notification
    public IEnumerator RegisterUserDevice()
    {
		// A null uid registers the device alone with an empty userid; any non-null uid, even an
		// empty one, uses the user-device action. The reply is not parsed.
		string _action;
		string _userID;
		if(CONTROLLER.ChallengeMyUid == null)
		{
			_action = "registerdevice";
			_userID = string.Empty;
		}
		else
		{
			_action = "registeruserdevice";
			_userID = CONTROLLER.ChallengeMyUid;
		}
		
		string _apiKey;
		// The free version sends apikey "0" and the paid version "1".
		if(CONTROLLER.isFreeVersion)
		{
			_apiKey = "0";
		}
		else
		{
			_apiKey = "1";
		}

        WWWForm form = new WWWForm();
        form.AddField("action", _action);
        form.AddField("registerid", CONTROLLER.deviceRegistrationID);
        form.AddField("platform", CONTROLLER.TargetPlatform);
		form.AddField("store", CONTROLLER.STORE);
		form.AddField("apikey", _apiKey);
        form.AddField("userid", _userID);
		
        WWW download = new WWW(CONTROLLER.PHPChallengeURL, form);
		
        yield return download;
        if (!string.IsNullOrEmpty(download.error))
        {
        }
    }

    //Unregisterring User Device for Push notification
    public IEnumerator UnRegisterUserDevice()
    {
		// Unregisters the device under the current uid, or an empty uid when it is null, with the
		// same apikey mapping; the reply is not parsed.
		string _userID;
		if(CONTROLLER.ChallengeMyUid == null)
		{
			_userID = string.Empty;
		}
		else
		{
			_userID = CONTROLLER.ChallengeMyUid;
		}

		string _apiKey;
		if(CONTROLLER.isFreeVersion)
		{
			_apiKey = "0";
		}
		else
		{
			_apiKey = "1";
		}	
		
		WWWForm form = new WWWForm();
        form.AddField("action", "unregisteruserdevice");
        form.AddField("registerid", CONTROLLER.deviceRegistrationID);
        form.AddField("platform", CONTROLLER.TargetPlatform);
	    form.AddField("store", CONTROLLER.STORE);
		form.AddField("apikey", _apiKey);
        form.AddField("userid", _userID);

        WWW download = new WWW(CONTROLLER.PHPChallengeURL, form);

        yield return download;
        if (!string.IsNullOrEmpty(download.error))
        {
        }
    }
	
	// Added for Faster Loading Profile Image
    public IEnumerator LoadProfileImageIntoTexture()
    {
        // A 4x4 placeholder texture is assigned first; it is replaced by the downloaded picture
        // or, with no URL or on a download error, by CONTROLLER.DefaultFbpic. The home, account
        // and mission screens are then told to redraw.
        CONTROLLER.MyProfileImage = new Texture2D(4, 4, TextureFormat.ARGB32, false);
        if (CONTROLLER.ChallengeMyPic != null && CONTROLLER.ChallengeMyPic != string.Empty)
        {
            WWW www = new WWW(CONTROLLER.ChallengeMyPic);
            yield return www;
            if (!string.IsNullOrEmpty(www.error))
            {
                CONTROLLER.MyProfileImage = CONTROLLER.DefaultFbpic;
            }
            else
            {
                CONTROLLER.MyProfileImage = www.texture;
            }
        }
        else
        {
            CONTROLLER.MyProfileImage = CONTROLLER.DefaultFbpic;
        }
       
        if (ChallengeHomeScript != null)
        {
            ChallengeHomeScript.LoadUserImg();
        }
 
        //Update User Image at Account Setting Page
        if (AccountSettingsScript != null)
        {
            AccountSettingsScript.LoadProfileImage();
        }
        if(MissionsPage.instance != null)
        {
            MissionsPage.instance.UpdateMissionsUI();
        }  
    }

    /// <summary>
    /// Logs out, waits two seconds and reloads MainMenu.
    /// </summary>
    private IEnumerator ResetChallengeDetails()
    {
            loadPlayerPrefsScript.LogoutUserFromChallenge();
            yield return new WaitForSeconds(2);
            ManageScene.loadScene("MainMenu");
    }

    /// <summary>
    /// Returns the wait screen so the caller can destroy it when the request ends; its z of 1.0
    /// differs from the 0.9 used for popups.
    /// </summary>
    public GameObject ShowPreloader(string displayStr)
    {
        GameObject tempGO;
        GameObject prefabGO = (GameObject)Resources.Load("Prefabs/26_WaitTime") as GameObject;
        tempGO = (GameObject)Instantiate(prefabGO);
        tempGO.name = "26_WaitTime";
        tempGO.transform.localPosition = new Vector3(0.0f, 0.0f, 1.0f);
        WaitTime reference = (WaitTime)tempGO.GetComponent("WaitTime") as WaitTime;
        if (reference != null)
        {
            reference.updateText(displayStr);
        }
        return tempGO;
    }

    /// <summary>
    /// Used for confirmations as well as errors, for example after a successful buddy change or
    /// password reset.
    /// </summary>
    public void ShowErrorPopup(String errorStr)
    {
        GameObject tempGO;
        GameObject prefabGO = (GameObject)Resources.Load("Prefabs/ErrorPopup") as GameObject;
        tempGO = (GameObject)Instantiate(prefabGO);
        tempGO.name = "ErrorPopup";
        tempGO.transform.localPosition = new Vector3(0.0f, 0.0f, 0.9f);
        ErrorMsg reference = (ErrorMsg)tempGO.GetComponent("ErrorMsg") as ErrorMsg;
        if (reference != null)
        {
            reference.DisplayError(errorStr);
        }
    }
    /// <summary>
    /// Downloads the achievement strings for the uid, restoring a null uid from PlayerPrefs first;
    /// a non-null error text is shown as the popup message.
    /// </summary>
    public IEnumerator AchievmentLoginSynch()
    {
        XMLReader.PHPChallengeHandler = this.gameObject;
        if (CONTROLLER.ChallengeMyUid == null)
        {
            CONTROLLER.ChallengeMyUid = PlayerPrefs.GetString("ChallengeMyUid");
        }
        WWWForm form = new WWWForm();
        form.AddField("action", "achievements");
        form.AddField("userid", CONTROLLER.ChallengeMyUid);

        WWW download = new WWW(CONTROLLER.PHPChallengeURL, form);

        yield return download;

        if (download.error != null)
        {
            ShowErrorPopup(download.error);
        }
        else
        {
            XMLReader.AchievementsPHP2Unity(download.text);
        }
    }

    /// <summary>
    /// temp must have at least three entries: achievements, new fame and new shame. If any is null
    /// or empty, the local data is uploaded instead.
    /// </summary>
    public void RespondAchievementsPHP2Unity(string[] temp)
    {
        if ((temp[0] == null || temp[0] == string.Empty) || (temp[1] == null || temp[1] == string.Empty) || (temp[2] == null || temp[2] == string.Empty))
        {
            StartCoroutine(UpdateOfflineAchievementsUnity2PHP(CONTROLLER.ChallengeMyUid));
        }
        else
        {
            // All local achievement keys and counters are cleared so the server strings fully
            // replace them.
            PlayerPrefs.DeleteKey("tempAchievement");
            PlayerPrefs.DeleteKey("tempNewFame");
            PlayerPrefs.DeleteKey("tempNewShame");
            PlayerPrefs.DeleteKey("Achievements");
            PlayerPrefs.DeleteKey("NewSetFame");
            PlayerPrefs.DeleteKey("NewSetShame");
			
            CONTROLLER.tempAchievement = string.Empty;
            CONTROLLER.tempNewFame = string.Empty;
            CONTROLLER.tempNewShame = string.Empty;
            CONTROLLER.savedTheirCount = 0;
            AchievementList.tempShameCount = 0;
            AchievementList.tempFameCount = 0;
            AchievementList.shameCount = 0;
            AchievementList.fameCount = 0;
			
            PlayerPrefs.SetString("Achievements", temp[0]);
            PlayerPrefs.SetString("NewSetFame", temp[1]);
            PlayerPrefs.SetString("NewSetShame", temp[2]);
			
            CONTROLLER.tempAchievement = PlayerPrefs.GetString("Achievements");
            CONTROLLER.tempNewFame = PlayerPrefs.GetString("NewSetFame");
            CONTROLLER.tempNewShame = PlayerPrefs.GetString("NewSetShame");
			
            // The temp copies are set equal to the stored strings, so a later offline upload
            // starts with no difference between them.
            PlayerPrefs.SetString("tempAchievement", CONTROLLER.tempAchievement);
            PlayerPrefs.SetString("tempNewFame", CONTROLLER.tempNewFame);
            PlayerPrefs.SetString("tempNewShame", CONTROLLER.tempNewShame);

            loadPlayerPrefsScript.GetAchievementList();
            newFame.SetFamePage();
            newShame.SetShamePage();
            // The fame and shame pages are built first, then their coroutines start.
            StartCoroutine(newFame.fameSet());
            StartCoroutine(newShame.Shame());
        }
    }

    /// <summary>
    /// Uploads offline achievements; an empty userid is replaced by the saved uid. If any temp
    /// string is empty, the stored strings are sent unchanged; otherwise each stored string is
    /// merged with its temp copy. Network errors are ignored.
    /// </summary>
    public IEnumerator UpdateOfflineAchievementsUnity2PHP(string userid)
    {
        if (userid == string.Empty)
        {
            userid = PlayerPrefs.GetString("ChallengeMyUid");
        }
        XMLReader.PHPChallengeHandler = this.gameObject;
        if (PlayerPrefs.GetString("tempAchievement") == string.Empty || PlayerPrefs.GetString("tempNewFame") == string.Empty || PlayerPrefs.GetString("tempNewShame") == string.Empty)
        {
            PlayerPrefs.DeleteKey("tempAchievement");
            PlayerPrefs.DeleteKey("tempNewFame");
            PlayerPrefs.DeleteKey("tempNewShame");
			
            CONTROLLER.tempAchievement = PlayerPrefs.GetString("Achievements");
            CONTROLLER.tempNewFame = PlayerPrefs.GetString("NewSetFame");
            CONTROLLER.tempNewShame = PlayerPrefs.GetString("NewSetShame");
        }
        else
        {
            CONTROLLER.tempAchievement = Synch.SynchAchievements(PlayerPrefs.GetString("Achievements"), PlayerPrefs.GetString("tempAchievement"));
            CONTROLLER.tempNewFame = Synch.SynchAchievements(PlayerPrefs.GetString("NewSetFame"), PlayerPrefs.GetString("tempNewFame"));
            CONTROLLER.tempNewShame = Synch.SynchAchievements(PlayerPrefs.GetString("NewSetShame"), PlayerPrefs.GetString("tempNewShame"));
        }
        WWWForm form = new WWWForm();
        form.AddField("action", "offlineAchievements");
        form.AddField("userid", userid);
        form.AddField("oldFameShame", CONTROLLER.tempAchievement);
        form.AddField("newFame", CONTROLLER.tempNewFame);
        form.AddField("newShame", CONTROLLER.tempNewShame);
        WWW download = new WWW(CONTROLLER.PHPChallengeURL, form);

        yield return download;
        if (!string.IsNullOrEmpty(download.error))
        {
        }
        else
        {
            XMLReader.OfflineAchievementsStatusPHP2Unity(download.text);
        }
    }

    /// <summary>
    /// On status 1 the temp counters and strings are reset to match the stored ones, and the
    /// achievements are downloaded again. Any other status leaves everything unchanged.
    /// </summary>
    public void RespondOfflineAchievementsStatusPHP2Unity(int status)
    {
        XMLReader.PHPChallengeHandler = this.gameObject;
        if (status == 1)
        {
            AchievementList.tempFameCount = AchievementList.fameCount;
            AchievementList.tempShameCount = AchievementList.shameCount;
            CONTROLLER.tempAchievement = PlayerPrefs.GetString("Achievements");
            CONTROLLER.tempNewFame = PlayerPrefs.GetString("NewSetFame");
            CONTROLLER.tempNewShame = PlayerPrefs.GetString("NewSetShame");
            PlayerPrefs.SetString("tempAchievement", CONTROLLER.tempAchievement);
            PlayerPrefs.SetString("tempNewFame", CONTROLLER.tempNewFame);
            PlayerPrefs.SetString("tempNewShame", CONTROLLER.tempNewShame);
            StartCoroutine(AchievmentLoginSynch());
        }
    }

    /// <summary>
    /// Requests the shared-points total for the uid, restoring a null uid from PlayerPrefs first.
    /// </summary>
    public IEnumerator SharedPointsAchievments()
    {
        XMLReader.PHPChallengeHandler = this.gameObject;
        if (CONTROLLER.ChallengeMyUid == null)
        {
            CONTROLLER.ChallengeMyUid = PlayerPrefs.GetString("ChallengeMyUid");
        }
        WWWForm form = new WWWForm();
        form.AddField("action", "shareachievements");
        form.AddField("userid", CONTROLLER.ChallengeMyUid);
        WWW download = new WWW(CONTROLLER.PHPChallengeURL, form);
        yield return download;
        if (!string.IsNullOrEmpty(download.error))
        {
        }
        else
        {
            XMLReader.GetSharePointsPHP2Unity(download.text);
        }
    }

    /// <summary>
    /// Stores the total, then runs achievement calculation 21 if the calculator exists.
    /// </summary>
    public void RespondGetSharePointsPHP2Unity(int _sharedPoints)
    {
        CONTROLLER.sharePoints = _sharedPoints;
        if (AchievementsCalculation.instance != null)
        {
            AchievementsCalculation.instance.calculation(21);
        }
    }
}
