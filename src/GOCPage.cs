/*
 * Runs a menu page with four feature buttons, matching icon buttons, a help button and a dimming
 * overlay that can be dismissed for good. Start looks up the login and gang scripts and wires
 * every button to one handler, storing each button's array index in its Data. When the login flag
 * is set, that index picks which Resources prefab to spawn. Otherwise the index is saved as an
 * origin string and the login screen opens. setPage later maps that string back to the same index
 * and replays the selection.
 */
using UnityEngine;
using System.Collections;

public class GOCPage : MonoBehaviour
{

	/// <summary>
	/// Assigned in Awake so other scripts can reach this page without a lookup.
	/// </summary>
	public static GOCPage instance;

	public UIButton[] _gocButtons;
	public UIButton[] _gocIconButtons;
	public UIButton _helpButton;

	public SpriteText requestCount;
	public SpriteText campaignCount;
	public GameObject campaignNotify;
	public GameObject requestNotify;

	private ChallengeLogin ChallengeLoginScript;
	private PHPGangIntegrator PHPGangIntegratorScript;

	public UIStateToggleBtn _blocker;
	public GameObject Blocker;
	private Renderer _blockerRenderer;

	protected void Awake()
	{
		instance = this;
		// The notification badges are hidden until the user has logged in.
		if (!CONTROLLER.ChallengeLoginData.InitialLogin) {
			campaignNotify.SetActive (false);
			requestNotify.SetActive (false);
		}
		// This key is written by BlockerClicked and persists between sessions, so the overlay
		// stays hidden once it has been dismissed.
		if (PlayerPrefs.HasKey ("gangofcricket"))
			Blocker.SetActive (false);
	}

	protected IEnumerator Start()
	{
		_blockerRenderer = _blocker.gameObject.GetComponent<Renderer>();
		ChallengeLoginScript = GameObject.Find("GUIContainer/22_ChallengeLogin").GetComponent<ChallengeLogin>();
		PHPGangIntegratorScript = GameObject.Find ("PHPGangIntegrator").GetComponent<PHPGangIntegrator>();
		addEventListener();

		_blockerRenderer.material.color = new Color (0.0f, 0.0f, 0.0f, 0.94f);
		// The delegate is attached only after this 0.1 second wait, so taps during that time do
		// not dismiss the overlay.
		yield return new WaitForSeconds (0.1f);
		_blocker.SetValueChangedDelegate (BlockerClicked);
	}
		private void BlockerClicked(IUIObject Control)
		{
		PlayerPrefs.SetInt ("gangofcricket", 1);
		Blocker.SetActive (false);
		}

	public void addEventListener()
	{
		// _gocIconButtons is indexed with the same i, so it must be at least as long as
		// _gocButtons. Both buttons of a pair then reach the same case.
		for (int i = 0; i < _gocButtons.Length; i++) 
		{
			_gocButtons[i].Data = i;
			_gocButtons[i].SetValueChangedDelegate(_gocButtonSelected);

			_gocIconButtons[i].Data = i;
			_gocIconButtons[i].SetValueChangedDelegate(_gocButtonSelected);
		}
		_helpButton.SetValueChangedDelegate(_openHelp);
	}

	private void _openHelp(IUIObject Control)
	{
		// The help scroll index depends on the version, and it is set before populateHelp runs.
		if (CONTROLLER.isFreeVersion) {
			LandingPage.instance.scrollItemIndex = 5;
		} else {
			LandingPage.instance.scrollItemIndex = 4;
		}
		LandingPage.instance.populateHelp ("goc");
	}

	private void _gocButtonSelected(IUIObject Control)
	{
		UIButton _btn = Control as UIButton;
		if(_btn != null)
		{
			// Data holds the index boxed as an object by addEventListener, so the cast recovers 0
			// to 3.
			int _value = (int)_btn.Data;
			if (CONTROLLER.ChallengeLoginData.InitialLogin) 
			{
				LandingPage.instance.hideUI ();
				GameObject loadPrefab;
				GameObject spawnniPlayer = null;

				if (_value == 0) 
				{
					loadPrefab = Resources.Load("GOC/Campaign_Tab") as GameObject;
					spawnniPlayer = Instantiate(loadPrefab) as GameObject;
					spawnniPlayer.name = "Campaign";
				}
				else if (_value == 1) 
				{
					loadPrefab = Resources.Load("GOC/GangMember_Tab") as GameObject;
					spawnniPlayer = Instantiate(loadPrefab) as GameObject;
					spawnniPlayer.name = "GangMember";
					// Only the gang-member tab copies the gang count and runs the achievement
					// calculation.
					CONTROLLER.gangCount = GOCCONTROLLER.gangCount;
					AchievementsCalculation.instance.calculation (14);
				}
				else if (_value == 2) 
				{
					loadPrefab = Resources.Load("GOC/Recap_Tab") as GameObject;
					spawnniPlayer = Instantiate(loadPrefab) as GameObject;
					spawnniPlayer.name = "Recap";
				}
				else if (_value == 3) 
				{
					loadPrefab = Resources.Load("GOC/GangInvite") as GameObject;
					spawnniPlayer = Instantiate(loadPrefab) as GameObject;
					spawnniPlayer.name = "GangInvite";
				}

				spawnniPlayer.transform.localPosition = new Vector3(0.0f,0.0f,1.0f);
			}
			else
			{
				// These strings must match the ones setPage compares against.
				if(_value==0)
				{
					CONTROLLER.loginFrom = "campaign";
				}
				else if(_value==1)
				{
					CONTROLLER.loginFrom = "gangmembers";
				}
				else if(_value==2)
				{
					CONTROLLER.loginFrom = "campaignlog";
				}
				else if(_value==3)
				{
					CONTROLLER.loginFrom = "ganginvite";
				}
				ShowLoginScreen();
			}
		}
	}

	private void ShowLoginScreen()
	{
		// The origin is copied before the landing page hides and the login screen shows.
		CONTROLLER.loginAttemptFrom = CONTROLLER.loginFrom;
		LandingPage.instance.pageFrom= "landingpage";
		LandingPage.instance.HideMe ();
		ChallengeLoginScript.ShowMe();
	}

	public void setPage () 
	{
		if (CONTROLLER.loginFrom == "campaign") 
		{
			// The real button is passed, so its Data drives the same branch. The result still
			// depends on InitialLogin. Any other loginFrom value selects nothing.
			_gocButtonSelected (_gocButtons [0]);
		} 
		else if (CONTROLLER.loginFrom == "gangmembers") 
		{
			_gocButtonSelected (_gocButtons [1]);
		} 
		else if (CONTROLLER.loginFrom == "campaignlog") 
		{
			_gocButtonSelected (_gocButtons [2]);
		} 
		else if (CONTROLLER.loginFrom == "ganginvite") 
		{
			_gocButtonSelected (_gocButtons [3]);
		}
	}
}
