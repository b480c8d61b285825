using UnityEngine;

public class HelpPage : MonoBehaviour {

	public static HelpPage instance;
	public bool BackKeyEnable;
	public UIButton BackBtn;
	public UIButton ControlsBtn;

	protected void Awake()
	{
		instance = this;
	}

	protected void Start()
	{
		BackBtn.SetValueChangedDelegate(closePage);
		ControlsBtn.SetValueChangedDelegate(ShowControls);
		BackKeyEnable = true;
	}

	void HideMe()
	{
		BackKeyEnable = false;
		Destroy(gameObject);
	}

	void ShowControls(IUIObject Control)
	{
		HideMe();
		string path = "Prefabs/13_Controls";
		if(CONTROLLER.controlPageKeyOrTouch == "touch")
			path = "Prefabs/13_MobileControls";
		else if(CONTROLLER.controlPageKeyOrTouch == "mouse")
			path = "Prefabs/13_MouseControls";
		GameObject GO = (GameObject)Instantiate(Resources.Load(path) as GameObject);
		GO.name = "13_Controls";
		GO.transform.localPosition = new Vector3(0, 0, 1);
	}

	void closePage(IUIObject Control)
	{
		BackKeySelected();
	}

	public void BackKeySelected()
	{
		HideMe();
		if(ManageScene.activeSceneName() == "Ground")
			GameObject.Find("GUIContainer").GetComponent<GameModel>().AgainToGamePauseScreen();
		else
			MainMenu.instance.ShowMe();
	}
}
