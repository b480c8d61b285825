/*
 * Runs the game-mode selection page, which offers three modes: WCC, WPL and FCL. Awake hides the
 * page, builds the ground for the current mode and pins the Exit, Facebook and feedback buttons to
 * the bottom edge of the screen. AnimateIcons slides the buttons in, with menu input disabled
 * until the last tween finishes. addEventListener must run before the buttons respond. Choosing a
 * mode shows a loading page, switches CONTROLLER.gameMode, rebuilds the ground only if the mode
 * changed, resets the over choices and reloads the team list. It then hands off to MainMenu.
 */
using UnityEngine;
using System.Collections;

public class GameModePage : MonoBehaviour {
		
	public  static GameModePage instance;
	private FacebookIntegrator FacebookIntegratorScript;
	public  bool BackKeyEnable;
	public  UIButton ExitBtn;
	public  UIButton FacebookLikeBtn;	
	public  UIButton feedbackBtn;	
	public 	UIButton[] MenuBtns;
	public Camera renderCamera;
	/// <summary>
	/// The ground instance for the current mode. It is replaced only when ModeSelected changes the
	/// mode.
	/// </summary>
	GameObject Ground;
	LoadPlayerPrefs loadPlayerPrefsScript;
	
	
		
	void Awake()
	{
		instance = this; 
		FacebookIntegratorScript = GameObject.Find("FacebookIntegrator").GetComponent<FacebookIntegrator>();
		loadPlayerPrefsScript = GameObject.Find("LoadPlayerPrefs").GetComponent<LoadPlayerPrefs>();
		HideMe();
		LoadGround();
		
		if(CONTROLLER.TargetPlatform == "ios" || CONTROLLER.TargetPlatform == "web")
		ExitBtn.Hide(true);
		
		// p1 and p2 are the world positions of the bottom-left and bottom-right screen corners.
		// The buttons are set 10 units inward from them: Facebook at the left, Exit at the right,
		// feedback centred horizontally at x 0.
		Vector2 target_resolution = new Vector2 (renderCamera.pixelWidth, renderCamera.pixelHeight);
		Vector3 p1 = renderCamera.ScreenToWorldPoint(new Vector3(0, 0));
		Vector3 p2 = renderCamera.ScreenToWorldPoint(new Vector3(target_resolution.x, 0, 0));
		FacebookLikeBtn.gameObject.transform.localPosition = new Vector3 (p1.x+10,p1.y+10,FacebookLikeBtn.gameObject.transform.localPosition.z);
		ExitBtn.gameObject.transform.localPosition = new Vector3 (p2.x-10,p2.y+10,ExitBtn.gameObject.transform.localPosition.z);
		feedbackBtn.gameObject.transform.localPosition = new Vector3 (0,p2.y+10,feedbackBtn.gameObject.transform.localPosition.z);
		
		if(CONTROLLER.STORE == "samsung")
			FacebookLikeBtn.Hide(true);
	}
	
	/// <summary>
	/// Menu buttons are disabled so no mode can be picked mid-animation. Each button is moved
	/// off-screen and tweened back to its saved position. The start delays are 0, 0.5 and 1 for the
	/// menu buttons and 1.5 for the bottom buttons. Only the Facebook tween has an oncomplete, so
	/// AnimationCompleted re-enables input about 2 seconds in.
	/// </summary>
	public void AnimateIcons()
	{
		MenuBtns[0].controlIsEnabled = false;
		MenuBtns[1].controlIsEnabled = false;		
		MenuBtns[2].controlIsEnabled = false;
		
		Vector3 pos = MenuBtns[0].gameObject.transform.localPosition;
		MenuBtns[0].gameObject.transform.localPosition = new Vector3 (-(Screen.width/2 + MenuBtns[0].width), pos.y, pos.z);
		iTween.MoveTo(MenuBtns[0].gameObject, iTween.Hash("position", pos, "delay", 0, "time", 0.5f, "islocal", true, "easetype", iTween.EaseType.spring));
		
		pos = MenuBtns[1].gameObject.transform.localPosition;
		MenuBtns[1].gameObject.transform.localPosition = new Vector3 (Screen.width/2 + MenuBtns[1].width + 100, pos.y, pos.z);
		iTween.MoveTo(MenuBtns[1].gameObject, iTween.Hash("position", pos, "delay", 0.5f, "time", 0.5f, "islocal", true, "easetype", iTween.EaseType.spring));
		
		pos = MenuBtns[2].gameObject.transform.localPosition;
		MenuBtns[2].gameObject.transform.localPosition = new Vector3 (-(Screen.width/2 + MenuBtns[0].width), pos.y, pos.z);
		iTween.MoveTo(MenuBtns[2].gameObject, iTween.Hash("position", pos, "delay", 1, "time", 0.5f, "islocal", true, "easetype", iTween.EaseType.spring));
		
		pos = ExitBtn.gameObject.transform.localPosition;
		ExitBtn.gameObject.transform.localPosition = new Vector3 (pos.x, -(Screen.height/2 + ExitBtn.height*3), pos.z);
		iTween.MoveTo(ExitBtn.gameObject, iTween.Hash("position", pos, "delay", 1.5, "time", 0.5, "islocal", true, "easetype", iTween.EaseType.spring));
		
		pos = feedbackBtn.gameObject.transform.localPosition;
		feedbackBtn.gameObject.transform.localPosition = new Vector3 (pos.x, -(Screen.height/2 + feedbackBtn.height*3), pos.z);
		iTween.MoveTo(feedbackBtn.gameObject, iTween.Hash("position", pos, "delay", 1.5, "time", 0.5, "islocal", true, "easetype", iTween.EaseType.spring));
		
		pos = FacebookLikeBtn.gameObject.transform.localPosition;
		FacebookLikeBtn.gameObject.transform.localPosition = new Vector3 (FacebookLikeBtn.gameObject.transform.localPosition.x, -(Screen.height/2 + FacebookLikeBtn.height*3), FacebookLikeBtn.gameObject.transform.localPosition.z);
		iTween.MoveTo(FacebookLikeBtn.gameObject, iTween.Hash("position", pos, "delay", 1.5, "time", 0.5, "islocal", true, "easetype", iTween.EaseType.spring, "oncomplete", "AnimationCompleted", "oncompletetarget", gameObject));
	}
	
	public void AnimationCompleted()
	{
		MenuBtns[0].controlIsEnabled = true;
		MenuBtns[1].controlIsEnabled = true;		
		MenuBtns[2].controlIsEnabled = true;
	}
	
	public void addEventListener()
	{		
		for(int i=0; i< MenuBtns.Length; i++)
		{
			// The array index becomes the mode id passed to ModeSelected: 0 is WCC, 1 is WPL, 2 is
			// FCL.
			MenuBtns[i].Data = i;
			MenuBtns[i].SetValueChangedDelegate(GameModeSelected);
		}
		
		ExitBtn.SetValueChangedDelegate(ExitGame);
		FacebookLikeBtn.SetValueChangedDelegate(LikeFacebookPage);		
		feedbackBtn.SetValueChangedDelegate(sendFeedback);		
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
	
	public void GameModeSelected(IUIObject Control)
	{
		UIButton curBtn = Control as UIButton;
		if (curBtn != null) 
		{
			StartCoroutine(ModeSelected((int)curBtn.Data));
		}
	}
	
	/// <summary>
	/// If gameMode matches none of the three modes, no ground is created and Ground keeps its old
	/// value.
	/// </summary>
	void LoadGround()
	{
		if(CONTROLLER.gameMode == "WCC")
			Ground = (GameObject)Instantiate(Resources.Load("Ground/Ground_V7") as GameObject);
		
		else if(CONTROLLER.gameMode == "WPL")
			Ground = (GameObject)Instantiate(Resources.Load("Ground/Ground_WPL") as GameObject);
		
		else if(CONTROLLER.gameMode == "FCL")
		{
			Ground = (GameObject)Instantiate(Resources.Load("Ground/Ground_FCL") as GameObject);
			// The path relies on Instantiate naming the copy with a "(Clone)" suffix. If another
			// FCL ground clone exists, Find may return either one.
			GameObject OutFieldPlane = GameObject.Find("Ground_FCL(Clone)/OutField");
			OutFieldPlane.gameObject.GetComponent<Renderer>().material.mainTexture = (Texture)Resources.Load("FCL/OutField") as Texture;
			// Tiles the outfield texture 15 times in each direction.
			OutFieldPlane.gameObject.GetComponent<Renderer>().material.mainTextureScale = new Vector2(15,15);
		}		
	}
	
	IEnumerator ModeSelected (int id)
	{
		string previousMode = CONTROLLER.gameMode;
		
		// The loading page shows "Building ground..." and waits 0.2 seconds before the ground work
		// starts, so the page is seen.
		GameObject prefabGO = Resources.Load("Prefabs/23_LoadingPage") as GameObject;
		GameObject tempGO = (GameObject)Instantiate(prefabGO);
		tempGO.name = "23_LoadingPage";
		tempGO.transform.localPosition = new Vector3(0,0,1); 
		tempGO.SendMessage("UpdateText","Building ground...");
		yield return new WaitForSeconds (0.2f);
		
		if(id == 0)
		{
			// The mode changes, and the choice is logged, only if another mode is active. Picking
			// the current mode leaves everything as it is.
			if( (CONTROLLER.gameMode == "WPL" || CONTROLLER.gameMode == "FCL") )
			{
				CONTROLLER.gameMode = "WCC";	
				if(GoogleAnalyticsBinder.instance != null)
					GoogleAnalyticsBinder.instance.PostEvent("Chose_WCC");	
			}
			
		}
		else if(id == 1)
		{
			if( (CONTROLLER.gameMode == "WCC" || CONTROLLER.gameMode == "FCL") )
			{
				CONTROLLER.gameMode = "WPL";				
				if(GoogleAnalyticsBinder.instance != null)
					GoogleAnalyticsBinder.instance.PostEvent("Chose_WPL");
			}
		}
		else if(id == 2)
		{
			if( (CONTROLLER.gameMode == "WPL" || CONTROLLER.gameMode == "WCC") )
			{
				CONTROLLER.gameMode = "FCL";						
				if(GoogleAnalyticsBinder.instance != null)
					GoogleAnalyticsBinder.instance.PostEvent("Chose_FCL");	
			}
		}
		
		// The ground is destroyed and rebuilt only on a real mode change. Otherwise the existing
		// ground is kept.
		if(previousMode != CONTROLLER.gameMode)
		{
			Destroy(Ground); 
			LoadGround();
		}	
		// Overs and the team list are refreshed on every selection, even when the mode has not
		// changed.
		SetOvers();
		loadPlayerPrefsScript.GetTeamList();
		if(prefabGO != null)
			Destroy(tempGO);
		HideMe();
		MainMenu.instance.ShowMe();		
	}
	
	void SetOvers()
	{
		// Always replaced with a new six-entry array of 5, 10, 15, 20, 25 and 30 overs.
		CONTROLLER.Overs = new int[6];
		CONTROLLER.Overs[0] = 5;
		CONTROLLER.Overs[1] = 10;
		CONTROLLER.Overs[2] = 15;		
		CONTROLLER.Overs[3] = 20;
		CONTROLLER.Overs[4] = 25;
		CONTROLLER.Overs[5] = 30;
	}
	
	
	public void ExitGame(IUIObject Control)
	{
		BackKeyEnable = false;
		CONTROLLER.QuitApp();
	}
	
	public void LikeFacebookPage(IUIObject Control)
	{	
		if(FacebookIntegratorScript != null)
		{
			FacebookIntegratorScript.LikeFacebookPage();
		}
	}
	
	public void sendFeedback(IUIObject _control)
	{
		if(FacebookIntegratorScript != null)
		{
			FacebookIntegratorScript.sendFeedback();
		}
	}
	
	/// <summary>
	/// Quits only while the page is shown, since ShowMe and HideMe toggle BackKeyEnable.
	/// </summary>
	public void BackKeySelected()
	{
		if(BackKeyEnable)
			ExitGame(ExitBtn);
	}
}
