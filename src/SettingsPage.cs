/*
 * Runs a settings screen that copies the global CONTROLLER settings onto toggle and radio buttons,
 * writes each click back into CONTROLLER, and saves everything through SavePlayerPrefs when the
 * page closes. Awake finds scene objects by name and, in the MainMenu scene, loads the saved
 * settings so that Start can show them on the controls. Start then attaches handlers and opens the
 * first tab. Each button's Data holds its index in its own array, and the handlers use that index
 * to choose which setting to change. Closing removes the handlers, returns to the main menu or the
 * pause screen depending on the scene, and destroys the page.
 */
using UnityEngine;

public class SettingsPage : MonoBehaviour {
	
	/// <summary>
	/// Assigned in Awake, so each new page replaces the previous reference.
	/// </summary>
	public static SettingsPage instance;
	
	LoadPlayerPrefs loadPlayerPrefsScript;
	ButtonSource ButtonSoundScript;
	Transform _transform;
	GameModel gameModelScript;
	PauseGameScreen pauseGameScreenScript;
	FacebookIntegrator FacebookIntegratorScript;
	AdIntegrate AdIntegrateScript;
	
	/// <summary>
	/// This class only writes this flag: true in Start, false when listeners are removed.
	/// </summary>
	public bool BackKeyEnable;
	
	public UIStateToggleBtn blocker;
	Renderer blockerRender;
	
	public UIButton backBtn;
	public UIButton rateApp;
	
	public UIButton[] tabs;	
	public GameObject[] holderGO;
	
	public UIStateToggleBtn[] soundBtns;
	public UIStateToggleBtn[] gameBtns;
	
	public UIRadioBtn[] gameModeBtns;
	
	public UIRadioBtn[] graphicsLevelBtns;
	
	public UIStateToggleBtn[] otherBtns;
	
	public UIStateToggleBtn _toggleBtn;
	
	protected void Awake(){
		instance = this;
		ButtonSoundScript = GameObject.Find("ButtonSource").GetComponent<ButtonSource>();
		_transform = transform;
		FacebookIntegratorScript = GameObject.Find("FacebookIntegrator").GetComponent<FacebookIntegrator>();
		AdIntegrateScript = GameObject.Find ("AdIntegrate").GetComponent<AdIntegrate>(); 
		// The pause screen and game model are looked up only in the Ground scene, and hideMe uses
		// them only there.
		if(ManageScene.activeSceneName() == "Ground"){
			pauseGameScreenScript = GameObject.Find("GUIContainer/09_GamePause").GetComponent<PauseGameScreen>();
			gameModelScript = GameObject.Find("GUIContainer").GetComponent<GameModel>();	
		}
		loadPlayerPrefsScript = GameObject.Find("LoadPlayerPrefs").GetComponent<LoadPlayerPrefs>();
		// Loading here, before Start runs setSettingsPage, means the controls show the saved
		// values; in other scenes the current CONTROLLER values are shown as they stand.
		if(ManageScene.activeSceneName() == "MainMenu"){
			loadPlayerPrefsScript.GetSettingsList();
		}
	}
	
	protected void Start(){
		BackKeyEnable = true;
		blockerRender = blocker.gameObject.GetComponent<Renderer>();
		// Black at 0.7 alpha darkens whatever sits behind the page.
		blockerRender.material.color = new Color(0,0,0, 0.7f);
		
		setSettingsPage();

		platformDepedent();
		
		addEventListener();
		// This must follow addEventListener, because that is where tabs[0].Data is set to 0 for
		// tabsClicked to read.
		tabsClicked(tabs[0]);
		
		AdIntegrateScript.hideTheBannerAd();
	}
	
	void hideAll(){
		// tabs is indexed with holderGO's length, so tabs needs at least as many entries as
		// holderGO. Every tab is re-enabled here so that tabsClicked can disable just the chosen
		// one.
		for(int i=0; i<(holderGO.Length); i++){
			holderGO[i].transform.localPosition = CONTROLLER.HIDEPOS;
			tabs[i].controlIsEnabled = true;
		}
	}
	
	/// <summary>
	/// Array positions are fixed. soundBtns: 0 music, 1 commentary. gameBtns: 0 confidence.
	/// otherBtns: 0 replay, 1 tutorial, 2 ball simulation, 3 wagon wheel, 4 infographic. The
	/// handlers below use the same positions.
	/// </summary>
	void setSettingsPage(){
		if(CONTROLLER.BGMusicVal == 1){
			soundBtns[0].SetToggleState("ON");
		}else{
			soundBtns[0].SetToggleState("OFF");
		}
		if(CONTROLLER.CommentaryVal == 1){
			soundBtns[1].SetToggleState("ON");
		}else{
			soundBtns[1].SetToggleState("OFF");
		}
		
		if(CONTROLLER.ConfidenceVal == 1){
			gameBtns[0].SetToggleState("ON");
		}else{
			gameBtns[0].SetToggleState("OFF");			
		}
		
		// If difficultyMode or graphicsLevel matches none of the three strings, no radio button in
		// that group is selected.
		if(CONTROLLER.difficultyMode == "easy"){
			gameModeBtns[0].Value = true;
		}else if(CONTROLLER.difficultyMode == "medium"){
			gameModeBtns[1].Value = true;
		}else if(CONTROLLER.difficultyMode == "hard"){
			gameModeBtns[2].Value = true;
		}
		
		if(CONTROLLER.graphicsLevel == "low"){
			graphicsLevelBtns[0].Value = true;
		}else if(CONTROLLER.graphicsLevel == "medium"){
			graphicsLevelBtns[1].Value = true;
		}else if(CONTROLLER.graphicsLevel == "high"){
			graphicsLevelBtns[2].Value = true;
		}
		
		if(CONTROLLER.canShowReplay){
			otherBtns[0].SetToggleState("ON");
		}else{
			otherBtns[0].SetToggleState("OFF");			
		}
		
		
		if(CONTROLLER.tutorialToggle == 1){
			otherBtns[1].SetToggleState("ON");
		}else{
			otherBtns[1].SetToggleState("OFF");			
		}
		
		if(CONTROLLER.BallSimulationToggle == 1){
			otherBtns[2].SetToggleState("ON");
		}else{
			otherBtns[2].SetToggleState("OFF");			
		}
		
		if(CONTROLLER.wagonWheelToggle == 1){
			otherBtns[3].SetToggleState("ON");
		}else{
			otherBtns[3].SetToggleState("OFF");			
		}
		
		if(CONTROLLER.infographicToggle == 1){
			otherBtns[4].SetToggleState("ON");
		}else{
			otherBtns[4].SetToggleState("OFF");			
		}
	}
	
	public void hideRateThisAppButton(){
		rateApp.Hide(true);
		rateApp.gameObject.SetActive(false);
		
		// Besides hiding the button, this records the ask-for-review status through
		// SavePlayerPrefs.
		SavePlayerPrefs.setAskForReviewStatus();
	}
	
	void platformDepedent(){
		// The rate button is removed on standalone or web targets, in the samsung or gionee store
		// builds, or when canShowReview is "dontshow".
		if(CONTROLLER.TargetPlatform == "standalone" || CONTROLLER.TargetPlatform == "web" || CONTROLLER.STORE == "samsung" || CONTROLLER.STORE == "gionee" || CONTROLLER.canShowReview == "dontshow"){
			rateApp.Hide(true);
			rateApp.gameObject.SetActive(false);
		}
		
		// In the Ground scene the game toggles lose their colliders, so they show their values but
		// cannot be clicked.
		if(ManageScene.activeSceneName() == "Ground"){
			for(int i = 0; i < gameBtns.Length; i++){
				BoxCollider boxCollider = gameBtns[i].GetComponent("BoxCollider") as BoxCollider;
				boxCollider.enabled = false;				
			}
		}
	}
	
	void addEventListener(){
		backBtn.soundOnClick = ButtonSoundScript.audioSource;
		backBtn.AddValueChangedDelegate(closePage);
		
		rateApp.soundOnClick = ButtonSoundScript.audioSource;
		rateApp.AddValueChangedDelegate(rateThisAppFn);
		
		int i=0;
		for(i = 0; i < tabs.Length; i++){
			tabs[i].soundOnClick = ButtonSoundScript.audioSource;
			// The tab index doubles as the index of the holderGO panel that tabsClicked moves into
			// view.
			tabs[i].Data = i;
			tabs[i].AddValueChangedDelegate(tabsClicked);		
		}
		
		for(i = 0; i < soundBtns.Length; i++){
			soundBtns[i].Data = i;
			soundBtns[i].AddValueChangedDelegate(soundClicked);	
		}
		
		for(i = 0; i < gameBtns.Length; i++){
			gameBtns[i].Data = i;
			gameBtns[i].AddValueChangedDelegate(gameClicked);	
		}
				
		for(i = 0; i < gameModeBtns.Length; i++){
			gameModeBtns[i].Data = i;
			gameModeBtns[i].AddValueChangedDelegate(gameModeClicked);	
		}
		
		for(i = 0; i < graphicsLevelBtns.Length; i++){
			graphicsLevelBtns[i].Data = i;
			graphicsLevelBtns[i].AddValueChangedDelegate(setGraphicsLevel);
		}
		
		for(i = 0; i < otherBtns.Length; i++){
			otherBtns[i].Data = i;
			otherBtns[i].AddValueChangedDelegate(othersClicked);	
		}
	}
	
	void removeEventListener(){
		// Reverses addEventListener and clears the click sounds, so the destroyed page stops
		// reacting to button events.
		BackKeyEnable = false;
		backBtn.soundOnClick = null;
		backBtn.RemoveValueChangedDelegate(closePage);
		
		rateApp.soundOnClick = null;
		rateApp.RemoveValueChangedDelegate(rateThisAppFn);
		
		int i=0;
		for(i=0; i < tabs.Length; i++){
			tabs[i].soundOnClick = null;
			tabs[i].RemoveValueChangedDelegate(tabsClicked);		
		}
		
		for(i=0; i < soundBtns.Length; i++){
			soundBtns[i].RemoveValueChangedDelegate(soundClicked);	
		}
		
		for(i=0; i < gameBtns.Length; i++){
			gameBtns[i].RemoveValueChangedDelegate(gameClicked);	
		}
				
		for(i = 0; i < gameModeBtns.Length; i++){
			gameModeBtns[i].RemoveValueChangedDelegate(gameModeClicked);	
		}
		
		for(i=0; i < otherBtns.Length; i++){
			otherBtns[i].RemoveValueChangedDelegate(othersClicked);	
		}
	}
	

	
	void hideMe(){
		// Order matters: settings are saved, handlers are detached, the previous screen is
		// restored, and only then is this object destroyed.
		SavePlayerPrefs.SetSettingsList();
		
		removeEventListener();
		
		if(ManageScene.activeSceneName() == "MainMenu"){
			MainMenu.instance.ShowMe();
		}else if(ManageScene.activeSceneName() == "Ground"){
			gameModelScript.AgainToGamePauseScreen();
			pauseGameScreenScript.Hide(false);
		}
		
		AdIntegrateScript.showTheBannerAd();
		_transform.localPosition = CONTROLLER.HIDEPOS;
		Destroy(gameObject);
		Resources.UnloadUnusedAssets();
	}
	
	void blockGameButtons(){
		for(int i=0; i<gameModeBtns.Length; i++){
			// The null check lets a radio button without a BoxCollider be skipped instead of
			// failing.
			BoxCollider boxCollider = gameModeBtns[i].GetComponent("BoxCollider") as BoxCollider;
			if(boxCollider != null){ boxCollider.enabled = false; }
		}
	}
	
	//Common functions
	public void closePage(IUIObject _control){
		hideMe();
	}
	
	public void rateThisAppFn(IUIObject Control){
		FacebookIntegratorScript.RateThisApp();
	}
	
	//Upper Tabs clicked
	public void tabsClicked(IUIObject _control){
		UIButton btn = _control as UIButton;
		if(btn != null){
			hideAll();
			btn.controlIsEnabled = false;
			// A tab with no Data falls back to the first panel.
			if(btn.Data != null){
				holderGO[((int)btn.Data)].transform.localPosition = Vector3.zero;
			}else{
				holderGO[0].transform.localPosition = Vector3.zero;
			}
			// Opening tab 1 during the Ground scene also locks the difficulty radio buttons.
			if(((int)btn.Data) == 1 && ManageScene.activeSceneName() == "Ground"){
				blockGameButtons();
			}
		}
	}
	
	//Sound Toggle
	public void soundClicked(IUIObject _control){
		UIStateToggleBtn btn = _control as UIStateToggleBtn;
		if(btn != null){
			if(((int)btn.Data) == 0){
				if(btn.StateName == "OFF"){
					CONTROLLER.BGMusicVal = 0;
				}else{
					CONTROLLER.BGMusicVal = 1;
				}
			}else if(((int)btn.Data) == 1){
				if(btn.StateName == "OFF"){
					CONTROLLER.CommentaryVal = 0;
				}else{
					CONTROLLER.CommentaryVal = 1;
				}				
			}
			
			// Both toggles are re-applied whichever one changed. This is skipped when no sound
			// controller exists.
			if(CONTROLLER.sndController!= null){
				CONTROLLER.sndController.BGMusicToggle();
				CONTROLLER.sndController.CommentaryToggle();
			}
		}
	}
	
	public void gameClicked(IUIObject _control){
		UIStateToggleBtn btn = _control as UIStateToggleBtn;
		if(btn != null){
			if(((int)btn.Data) == 0){
				if(btn.StateName == "OFF"){
					// Any state other than "OFF" counts as on. For example, an "ON" toggle at
					// index 0 sets ConfidenceVal to 1.
					CONTROLLER.ConfidenceVal = 0;
				}else{
					CONTROLLER.ConfidenceVal = 1;
				}
			}			
		}
	}
	
	void setGraphicsLevel(IUIObject _control){
		UIRadioBtn btn = _control as UIRadioBtn;
		if(btn != null){
			// Only a button whose Value is true changes the level, so a radio that has just been
			// deselected does nothing. Each branch also tells LoadPlayerPrefs the level was chosen
			// manually.
			if(btn.Value && (int)(btn.Data) == 0){
				CONTROLLER.graphicsLevel = "low";
				loadPlayerPrefsScript.setGraphicsLevelManually(true);
			}else if(btn.Value && (int)(btn.Data) == 1){
				CONTROLLER.graphicsLevel = "medium";
				loadPlayerPrefsScript.setGraphicsLevelManually(true);
			}else if(btn.Value && (int)(btn.Data) == 2){
				CONTROLLER.graphicsLevel = "high";
				loadPlayerPrefsScript.setGraphicsLevelManually(true);
			}	
		}
	}
	
	public void gameModeClicked(IUIObject _control){
		UIRadioBtn btn = _control as UIRadioBtn;
		if(btn != null){
			// Index 0, 1 and 2 map to "easy", "medium" and "hard", the same strings
			// setSettingsPage checks.
			if(btn.Value && (int)(btn.Data) == 0){
				CONTROLLER.difficultyMode = "easy";
			}else if(btn.Value && (int)(btn.Data) == 1){
				CONTROLLER.difficultyMode = "medium";
			}else if(btn.Value && (int)(btn.Data) == 2){
				CONTROLLER.difficultyMode = "hard";
			}	
		}
	}
	
	//Other Settings Handeled Here
	public void othersClicked(IUIObject _control){
		UIStateToggleBtn btn = _control as UIStateToggleBtn;
		if(btn != null){
			// The replay setting is a bool, while the other four settings here are stored as 0 or
			// 1; "OFF" clears a setting and any other state sets it.
			if((int)(btn.Data) == 0){
				if(btn.StateName == "OFF"){
					CONTROLLER.canShowReplay = false;
				}else{
					CONTROLLER.canShowReplay = true;
				}
			}else if((int)(btn.Data) == 1){
				if(btn.StateName == "OFF"){
					CONTROLLER.tutorialToggle = 0;
				}else{
					CONTROLLER.tutorialToggle = 1;
				}
			}else if((int)(btn.Data) == 2){
				if(btn.StateName == "OFF"){
					CONTROLLER.BallSimulationToggle = 0;
				}else{
					CONTROLLER.BallSimulationToggle = 1;
				}
			}else if((int)(btn.Data) == 3){
				if(btn.StateName == "OFF"){
					CONTROLLER.wagonWheelToggle = 0;
				}else{
					CONTROLLER.wagonWheelToggle = 1;
				}
			}else if((int)(btn.Data) == 4){
				if(btn.StateName == "OFF"){
					CONTROLLER.infographicToggle = 0;
				}else{
					CONTROLLER.infographicToggle = 1;
				}
			}
		}
	}
	
	/// <summary>
	/// The back key takes the same path as the back button, so the page saves its settings and
	/// closes the same way.
	/// </summary>
	public void BackKeySelected(){
		closePage(backBtn);
	}
}
