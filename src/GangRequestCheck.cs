using UnityEngine;
using System.Collections;

/// <summary>
/// Drives the gang request panel: on Start it asks PHPGangIntegrator for pending requests, builds
/// one list row per request in DisplayFriendRequest, fills them in addvalues, and handles the
/// accept popup and the email invite form; the loader and popup are shown by placing them at the
/// origin and hidden by moving them far off screen.
/// </summary>
public class GangRequestCheck : MonoBehaviour {

	public static GangRequestCheck instance;
	
	public UIScrollList friendRequestscrollList;
	public SpriteText ErrorText;
	public SpriteText ErrorText1;

	/// <summary>
	/// One row per pending request, allocated by DisplayFriendRequest; index i lines up with
	/// GOCCONTROLLER.GangReqList[i], which addvalues and LoadImages rely on.
	/// </summary>
	private GameObject[] RequestBoxes;
	public GameObject FriendRequestPrefab;
	
	public UIButton closeBtn;
	PHPGangIntegrator PHPGangIntegratorScript;

	public GameObject Loader;

	public SpriteText LoaderText;

	public UIStateToggleBtn fade;

	public GameObject RotatingObj;

	/// <summary>
	/// Seconds used for the spinner step; lastRealTime keeps the real clock of the previous step
	/// for when the game is paused.
	/// </summary>
	float runningTime = 0;
	float lastRealTime;

	public GameObject InviteRequest;

	public UITextField EmailText;
	public SpriteText EmailBgText;
	public UIButton Invite;

	public bool BackKeyEnable;

	public GameObject popupGO;
	public SpriteText displayTxt;
	public UIButton yesBtn;
	public UIButton noBtn;

	AdIntegrate AdIntegrateScript;

	public Renderer EmailBgRenderer;
	
	protected void Awake()
	{
		PHPGangIntegratorScript = GameObject.Find("PHPGangIntegrator").GetComponent<PHPGangIntegrator>();

		AdIntegrateScript=GameObject.Find("AdIntegrate").GetComponent<AdIntegrate>();

		// Sets a black fade at 0.9 alpha, which dims what lies behind the panel.
		fade.gameObject.GetComponent<Renderer>().material.color = new Color(0,0,0,0.9f);
		
		Loader.transform.localPosition = new Vector3(0, 0, 0);
		LoaderText.Text = "Please wait…";

		BackKeyEnable = true;
		
	}

	void Start () {
		// The static instance is set here, in Start, not in Awake.
		instance = this;		

		EmailBgRenderer = EmailBgText.gameObject.GetComponent<Renderer>();
		
		StartCoroutine("RotateLoad");

		// The flag is set before RequestCheck starts.
		GOCCONTROLLER.isFriendRequestTab = true;

		// The slider stays hidden until addvalues knows how many rows there are.
		friendRequestscrollList.slider.Hide(true);

		closeBtn.SetValueChangedDelegate(BackBtn);

		StartCoroutine(PHPGangIntegratorScript.RequestCheck());

		IsInviteVisible();

		addEventListener();

		AdIntegrateScript.showTheBannerAd();

	}

	/// <summary>
	/// Each pass waits 0.1s, turns the spinner by elapsed seconds times 200 degrees, then starts a
	/// new copy of itself by name, so StopCoroutine("RotateLoad") in addvalues ends the loop.
	/// </summary>
	IEnumerator RotateLoad()
	{
		yield return new WaitForSeconds(0.1f);
		if(Time.timeScale > 0f)
		{
			runningTime = Time.deltaTime;
		}
		else
		{
			// With timeScale at 0, deltaTime does not advance, so the real time since the last
			// pass is used instead.
			runningTime = Time.realtimeSinceStartup - lastRealTime;
		}
		
		RotatingObj.transform.Rotate(-Vector3.forward * runningTime * 200f);
		lastRealTime = Time.realtimeSinceStartup;
		StartCoroutine("RotateLoad");
	}
	
	void addEventListener()
	{
		// Data tags the button: 0 means yes, 1 means no, read back in CloseErrorMsg.
		yesBtn.Data = 0;
		yesBtn.SetValueChangedDelegate(CloseErrorMsg);
		noBtn.Data = 1;
		noBtn.SetValueChangedDelegate(CloseErrorMsg);

		if(ButtonSource.instance != null)
		{
			yesBtn.soundOnClick = ButtonSource.instance.audioSource;
			noBtn.soundOnClick = ButtonSource.instance.audioSource;
		}

		EmailText.SetFocusDelegate(EmailgotFocus);

        Invite.SetValueChangedDelegate(InviteGang);
	}

	public void CloseErrorMsg(IUIObject Control)
	{
		// Controls that are not UIButtons are ignored; both choices move the popup off screen.
		UIButton btn = Control as UIButton;
		if(btn != null){
			if((int)btn.Data == 0)
			{
				Loader.transform.localPosition = new Vector3(0, 0, 0);
				GOCCONTROLLER.isrequestAccpet = false;
				// Yes shows the loader and clears the accept flag before the accept request
				// starts.
				StartCoroutine(PHPGangIntegratorScript.RequestAccept());
			}
			if((int)btn.Data == 1)
				Loader.transform.localPosition = new Vector3(13000, 0, -10);

			popupGO.transform.localPosition = new Vector3(1300,1100,-10);
		}
	}
	
	private void EmailgotFocus(IUIObject Control)
	{
		EmailBgRenderer.enabled = false;
	}

	private void LostFocus()
	{
		if(EmailText.Text == string.Empty)
		{
			EmailBgRenderer.enabled = true;
		}
	}	

	public void IsInviteVisible()
	{
		// Invites stay open only on an initial login with fewer than 25 members: a count of 24
		// shows the form, and 25 hides it with the limit message.
		if(CONTROLLER.ChallengeLoginData.InitialLogin && GOCCONTROLLER.gangCount < 25){
			ErrorText1.Text = string.Empty;
			InviteRequest.SetActive(true);
		}
		else {
			ErrorText1.Text = "Your gang has reached 25 member limit. You can no more send invites.";
			InviteRequest.SetActive(false);
		}

	}

	void InviteGang(IUIObject Control)
	{
		// The loader and the invite flag are set before validation; on failure the flag is reset
		// and the placeholder comes back. The field is cleared in both cases.
		Loader.transform.localPosition = new Vector3(0, 0, 0);
		GOCCONTROLLER.isInvitegang = true;

		bool valid = VerifyEmailAddress(EmailText.Text);
		if(valid && EmailText.Text != string.Empty) {
			StartCoroutine(PHPGangIntegratorScript.ValidateEmail(EmailText.Text));
		}
		else {
			GOCCONTROLLER.isInvitegang = false;
			EmailBgRenderer.enabled = true;
			PHPGangIntegratorScript.ShowErrorPopup("Please enter valid email ID");
		}
		EmailText.Text = string.Empty;
	}

	private bool VerifyEmailAddress(string address) 
	{
	    string[] parts = address.Split("@"[0]);
	    if (parts.Length == 2) 
	    {
	        string[] subparts = parts[1].Split("."[0]);
	        if (subparts.Length >= 2) 
	        { 
	            if (subparts[subparts.Length-1].Length == 0)
	                    return false;
	            else
	                    return true;
	        }
	        else 
	            return false;
	    }
	    else
	        return false;
	}

	public IEnumerator DisplayFriendRequest()
	{
		friendRequestscrollList.ClearList(true);
		if(GOCCONTROLLER.requestCount > 9){
			GOCPage.instance.requestCount.Text = string.Empty + GOCCONTROLLER.requestCount;
		}
		else{
			GOCPage.instance.requestCount.Text = string.Empty + GOCCONTROLLER.requestCount;
		}
		// When the count is zero, an existing "Go to GangMembers…" message is kept; otherwise "No
		// gang request found!" is shown.
		RequestBoxes = new GameObject[GOCCONTROLLER.requestCount];
		if(GOCCONTROLLER.requestCount == 0) {
			if(ErrorText.Text != "Go to GangMembers to view the gang details.")
				ErrorText.Text = "No gang request found!";
		}
		else
			ErrorText.Text = string.Empty;
		for (int i = 0; i < GOCCONTROLLER.requestCount; i++)
		{			
			RequestBoxes[i] = (GameObject)Instantiate(FriendRequestPrefab);
			RequestBoxes[i].gameObject.name = "FriendReq-" + i;			
			
			friendRequestscrollList.AddItem(RequestBoxes[i].gameObject);			
		}		
		// WaitForSeconds lets at least one frame pass before addvalues reads the new rows.
		yield return new WaitForSeconds(0.01f);
		StartCoroutine(addvalues(GOCCONTROLLER.requestCount));		
	}

	public IEnumerator addvalues(int count)
	{
		// The slider appears only for more than 5 rows.
		if(count > 5)
			friendRequestscrollList.slider.Hide(false);
		else
			friendRequestscrollList.slider.Hide(true);
		
		for (int i = 0; i < count; i++)
		{			
			GangRequest _GangRequest = RequestBoxes[i].gameObject.GetComponent("GangRequest") as GangRequest;

			_GangRequest.AssignValuestoPrefab(i);
			LoadImages(i);	
			
		}
		// Stopping the spinner and hiding the loader here also runs when count is 0.
		StopCoroutine("RotateLoad");
		Loader.transform.localPosition = new Vector3(13000, 0, -0.5f);
		yield return new WaitForSeconds(0.01f);
		
	}

	void LoadImages(int _index)
	{
		// The index is checked against the row array, and the row against null, before GangReqList
		// is read.
		if(_index < RequestBoxes.Length)
		{
			GameObject gObj = RequestBoxes[_index];
		
			if(gObj != null)
			{				
				GangRequest _GangReqList =  RequestBoxes[_index].gameObject.GetComponent("GangRequest") as GangRequest;
				StartCoroutine(DisplayProfilePicture(GOCCONTROLLER.GangReqList[_index].receiverProfilePic, _GangReqList.profilePicture));
				
			}
			else
			{
				return;
			}
		}
	}

	IEnumerator DisplayProfilePicture(string _imagePath, GameObject _go)
	{
		// This 4x4 texture is the target for LoadImageIntoTexture, which replaces its size and
		// contents with the downloaded image.
		Texture2D ProfilePic2D = new Texture2D(4, 4, TextureFormat.ARGB32, false);

        if (_imagePath != null && _imagePath != string.Empty)
        {
            WWW www = new WWW(_imagePath);
            yield return www;
            if (www.isDone)
            {
                if (www.error == null || www.error == string.Empty)
                {
                    www.LoadImageIntoTexture(ProfilePic2D);
                    // The row may be destroyed while the download runs, so the target is checked
                    // again after the yield.
                    if (_go != null)
                    {
                        _go.GetComponent<Renderer>().material.mainTexture = ProfilePic2D;
                    }
                }               
            }
        }
	}
	
	public void RefreshPge()
	{
		GOCCONTROLLER.isFriendRequestTab = true;
		friendRequestscrollList.ClearList(true);
		StartCoroutine(PHPGangIntegratorScript.RequestCheck());		
	}

	public void BackKeySelected()
	{
		BackBtn(null);
	}

	public void BackBtn(IUIObject Control)
	{
		// The banner is shown, the back key is turned off, and the landing UI is restored before
		// this panel destroys itself; Control is never read, so BackKeySelected passes null.
		AdIntegrateScript.showTheBannerAd();
		BackKeyEnable = false;
		LandingPage.instance.showUI();
		Destroy(this.gameObject);
	}
}
