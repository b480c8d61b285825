/*
 * Modal message popup: on Start it shows CONTROLLER.PopupText, springs the panel in from zero
 * scale, and saves the GameModel action while setting it to -1. The OK button is wired only once
 * the scale-in finishes, and pressing it runs another tween before HideMe. HideMe restores the
 * saved action, clears the shared text, runs scene-specific callbacks and destroys the popup,
 * while the two key flags decide whether back and continue presses may close it.
 */
using UnityEngine;

public class PopupPage : MonoBehaviour {
	public static  PopupPage instance;
	private LoadPlayerPrefs loadPlayerPrefsScript;
	private ButtonSource ButtonSoundScript;
	
	public bool BackKeyEnable;
	public bool ContinueKeyEnable;
	
	public UIStateToggleBtn fade;
	public UIButton OkButton;
	public SpriteText DisplayText;
	public GameObject PopupHolder;

	private float scaleTime=1;
	
	private int GameModelAction;
	
	private GameModel gameModelScript;
	
	public bool fromCoins;
	
	protected void Awake () {
		instance=this;
		loadPlayerPrefsScript = GameObject.Find("LoadPlayerPrefs").GetComponent<LoadPlayerPrefs>();
		gameModelScript = GameObject.Find("GUIContainer").GetComponent<GameModel>();
		ButtonSoundScript = GameObject.Find("ButtonSource").GetComponent<ButtonSource>();
		BackKeyEnable=true;
		ContinueKeyEnable =true;
		DisplayText.Text=string.Empty;
		// Starting at zero scale lets ScaleUp grow the panel to full size.
		PopupHolder.transform.localScale=new Vector3(0.0f,0.0f,0.0f);
	}
	
	protected void Start () {
		fade.gameObject.GetComponent<Renderer>().material.color=new Color(0.0f,0.0f,0.0f,0.7f);
		DisplayText.Text=CONTROLLER.PopupText;
		ScaleUp();
		if(gameModelScript!=null)
		{
			GameModelAction = gameModelScript.GetAction();
			gameModelScript.UpdateAction(-1);
		}
	}
	
	private void ScaleUp()
	{
		// ignoretimescale keeps the tween running while the game is paused, and ActivatePopup is
		// called on this object when it ends.
		iTween.ScaleTo(PopupHolder, iTween.Hash("scale", Vector3.one, "time", 0.5, "ignoretimescale",true,"oncomplete", "ActivatePopup", "oncompletetarget", gameObject,"easeType", iTween.EaseType.spring));
													
	}
	
	private void ScaleDown(IUIObject Control)
	{
		Debug.Log("ScaleDown");
		// Both flags are cleared first so key presses during the closing tween cannot call HideMe
		// a second time.
		BackKeyEnable =false;
		ContinueKeyEnable =false;
		iTween.ScaleTo(PopupHolder, iTween.Hash("scale", Vector3.one, "time", 0.3f, "ignoretimescale",true,"oncomplete", "HideMe", "oncompletetarget", gameObject));
	}
	
	public void ActivatePopup()
	{
		OkButton.SetValueChangedDelegate(ScaleDown);
		if(ButtonSoundScript!=null)
		{
			OkButton.soundOnClick = ButtonSoundScript.audioSource;
		}	
		BackKeyEnable=true;	
		
	}
	public void HideMe()
	{
		BackKeyEnable =false;
		ContinueKeyEnable =false;
		if(ManageScene.activeSceneName()=="Preloader"){
			loadPlayerPrefsScript.AlertSelected("ok");
		}
		Debug.Log("fromcoins"+ fromCoins);
		if(ManageScene.activeSceneName()=="Ground" && fromCoins==false)
		{
			if(PowerupPopup2.instance!=null){
				PowerupPopup2.instance._HideMe();
			}	
		}
		
		if(gameModelScript!=null)
		{
			gameModelScript.UpdateAction(GameModelAction);
		}
		CONTROLLER.PopupText=string.Empty;
		Destroy(gameObject);
		Resources.UnloadUnusedAssets();
	}
	
	public void BackKeySelected()
	{
		if(BackKeyEnable==true)
		{
			HideMe();
		}
	}
	
	public void KeySSelected()
	{
		if(ContinueKeyEnable==true)
		{
			HideMe();
		}
	}
}
