using UnityEngine;

public class PauseGameScreen : MonoBehaviour {

	public UIButton ResumeBtn;
	public UIButton SettingsBtn;
	public UIButton QuitBtn;

	private GameModel gameModelScript;

	protected void Awake()
	{
		gameModelScript = GameObject.Find("GUIContainer").GetComponent<GameModel>();
		Hide(true);
	}

	protected void Start()
	{
		ResumeBtn.SetValueChangedDelegate(ResumeGame);
		SettingsBtn.SetValueChangedDelegate(ShowSettings);
		QuitBtn.SetValueChangedDelegate(QuitGame);
	}

	public void Hide(bool hide)
	{
		gameObject.transform.localPosition = hide ? CONTROLLER.HIDEPOS : CONTROLLER.SHOWPOS;
	}

	private void ResumeGame(IUIObject Control)
	{
		gameModelScript.GamePaused(false);
	}

	private void ShowSettings(IUIObject Control)
	{
		Hide(true);
		GameObject settings = Instantiate(Resources.Load("Prefabs/11_Settings") as GameObject) as GameObject;
		settings.name = "11_Settings";
		settings.transform.localPosition = new Vector3(0, 0, 1);
	}

	private void QuitGame(IUIObject Control)
	{
		Hide(true);
		GameObject quitConfirm = Instantiate(Resources.Load("Prefabs/GameQuitConfirm") as GameObject) as GameObject;
		quitConfirm.name = "GameQuitConfirm";
		quitConfirm.transform.localPosition = new Vector3(0, 0, 1);
	}
}
