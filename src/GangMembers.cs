/*
 * Shows the player's gang members in a scroll list, with a spinning loader while the data loads.
 * Start clears the list and, depending on GOCCONTROLLER.gangID, starts either a GangList or a
 * Gangcheck request on PHPGangIntegrator. DisplayGangs creates one row per
 * GOCCONTROLLER.gangCount. After a short wait, addGangvalues fills each row, starts its picture
 * download and moves the loader off screen. Closing restores the banner ad, shows the landing page
 * and destroys this object.
 */
using UnityEngine;
using System.Collections;

public class GangMembers : MonoBehaviour {

	/// <summary>
	/// Assigned in Start, not Awake.
	/// </summary>
	public static GangMembers instance;
	public GameObject GangTextHolder;

	public UIScrollList gangscrollList;

	public SpriteText ErrorText;
	
	public UIButton closeBtn;
			
	private GameObject[] gangListBox;
	public GameObject GangListPrefab;

	private PHPGangIntegrator PHPGangIntegratorScript;

	public GameObject Loader;

	public SpriteText LoaderText;
	public GameObject RotatingObj;

	/// <summary>
	/// Rotation step for the loader; lastRealTime keeps the real time of the previous step so the
	/// spinner still advances when timeScale is 0.
	/// </summary>
	float runningTime = 0;
	float lastRealTime;

	public UIStateToggleBtn fade;

	public bool BackKeyEnable;
	AdIntegrate AdIntegrateScript;
	
	void Awake()
	{
		PHPGangIntegratorScript = GameObject.Find("PHPGangIntegrator").GetComponent<PHPGangIntegrator>();

		AdIntegrateScript=GameObject.Find("AdIntegrate").GetComponent<AdIntegrate>();

		fade.gameObject.GetComponent<Renderer>().material.color = new Color(0,0,0,0.9f);
		
		Loader.transform.localPosition = new Vector3(0, 0, 0);
		LoaderText.Text = "Counting gang members...";

		BackKeyEnable = true;
		
	}

	void Start () {
		instance = this;		
		StartCoroutine("RotateLoad");

		gangscrollList.ClearList(true);
		gangscrollList.slider.Hide(true);

		// A zero gangID skips the list request, hides the header and runs Gangcheck instead.
		if(GOCCONTROLLER.gangID != 0)
			StartCoroutine(PHPGangIntegratorScript.GangList());
		else {
			GangTextHolder.SetActive(false);
			GOCCONTROLLER.isGangTabpressed = true;
			StartCoroutine(PHPGangIntegratorScript.Gangcheck());
		}

		closeBtn.SetValueChangedDelegate(BackBtn);

		AdIntegrateScript.hideTheBannerAd();
	}

	/// <summary>
	/// Restarts itself by name every 0.1s, so StopCoroutine("RotateLoad") ends the chain. With time
	/// running, one frame's deltaTime (about 0.0167 at 60fps) turns it about 3.3 degrees per tick;
	/// when paused, the roughly 0.1s gap gives about 20 degrees.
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
			runningTime = Time.realtimeSinceStartup - lastRealTime;
		}
		
		RotatingObj.transform.Rotate(-Vector3.forward * runningTime * 200f);
		lastRealTime = Time.realtimeSinceStartup;
		StartCoroutine("RotateLoad");
	}

	public IEnumerator DisplayGangs()
	{
		if(GOCCONTROLLER.gangCount != 0)
			GangTextHolder.SetActive(true);
		// addGangvalues indexes this array up to its count argument, so that count must not exceed
		// gangCount.
		gangListBox = new GameObject[GOCCONTROLLER.gangCount];
		if(GOCCONTROLLER.gangCount == 0 || GOCCONTROLLER.gangID == 0)
			ErrorText.Text = "You are yet to join a gang.";

		for (int i = 0; i < GOCCONTROLLER.gangCount; i++)
		{			
			gangListBox[i] = (GameObject)Instantiate(GangListPrefab);

			gangListBox[i].gameObject.name = "gangList" + i;
			
			gangscrollList.AddItem(gangListBox[i].gameObject);
		}
	
		yield return new WaitForSeconds(0.01f);		
		StartCoroutine(addGangvalues(GOCCONTROLLER.gangCount));	
	}
	
	public IEnumerator addGangvalues(int count)
	{
		if(count == 0)
		 {
			GangTextHolder.SetActive(false);
			ErrorText.Text = "You are yet to join a gang.";
		}
		else {
			// The slider appears only above 8 rows; with 5 rows it stays hidden.
			if(count > 8)
				gangscrollList.slider.Hide(false);
			else
				gangscrollList.slider.Hide(true);
			ErrorText.Text = string.Empty;
		}
		for (int i = 0; i < count; i++)
		{			
			GangList _GangList = gangListBox[i].gameObject.GetComponent("GangList") as GangList;		
			_GangList.AssignValuestoPrefab(i);	
			LoadGangImages(i);			
		}
		StopCoroutine("RotateLoad");
		// Hides the loader by moving it to x 13000; Awake put it back at the origin.
		Loader.transform.localPosition = new Vector3(13000, 0, -0.5f);
		yield return new WaitForSeconds(0.01f);
		
	}

	void LoadGangImages(int _index)
	{
		// An index past the array or a destroyed row loads nothing. GangdetailList must hold an
		// entry for each loaded index.
		if(_index < gangListBox.Length)
		{
			GameObject gObj = gangListBox[_index];
		
			if(gObj != null)
			{				
				GangList _GangList =  gangListBox[_index].gameObject.GetComponent("GangList") as GangList;
				StartCoroutine(DisplayProfilePicture(GOCCONTROLLER.GangdetailList[_index].ProfilePic, _GangList.profilepic));
							
			}
			else
			{
				return;
			}
		}
	}
	
	IEnumerator DisplayProfilePicture(string _imagePath, GameObject _go)
	{
		// LoadImageIntoTexture replaces this 4x4 placeholder with the downloaded image. An empty
		// path or a download error leaves the material unchanged.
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
                    if (_go != null)
                    {
                        _go.GetComponent<Renderer>().material.mainTexture = ProfilePic2D;
                    }
                }               
            }
        }
	}

	/// <summary>
	/// The back key takes the same close path, with no control.
	/// </summary>
	public void BackKeySelected()
	{
		BackBtn(null);
	}
	
	public void BackBtn(IUIObject Control)
	{
		AdIntegrateScript.showTheBannerAd();
		BackKeyEnable = false;
		LandingPage.instance.showUI();
		Destroy(this.gameObject);
	}
}
