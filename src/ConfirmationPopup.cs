using UnityEngine;

public class ConfirmationPopup : MonoBehaviour {

	public static ConfirmationPopup instance;

	public UIButton yesBtn;
	public UIButton noBtn;
	public SpriteText ConfirmationText;

	private string confirmType = string.Empty;
	private string confirmData = string.Empty;

	protected void Awake()
	{
		instance = this;
	}

	protected void Start()
	{
		yesBtn.SetValueChangedDelegate(CloseErrorMsg);
		noBtn.SetValueChangedDelegate(CloseErrorMsg);
	}

	public void InitConfirmation(string type, string data)
	{
		confirmType = type;
		confirmData = data;
		if(type == "confirmcancelchallenge")
		{
			ConfirmationText.Text = "Are you sure you want to cancel this challenge?";
		}
		else if(type == "removebuddy")
		{
			ConfirmationText.Text = "Do you want to remove " + CONTROLLER.RandomOppUsername + " from your buddy list?";
		}
	}

	public void CloseErrorMsg(IUIObject Control)
	{
		Destroy(gameObject);
		if(Control == (IUIObject)yesBtn && confirmType == "removebuddy")
		{
			GameObject.Find("PHPChallengeIntegrator").GetComponent<PHPChallengeIntegrator>().YesClickedForRemoveBuddy(confirmData);
		}
		else if(Control == (IUIObject)yesBtn && confirmType == "confirmcancelchallenge")
		{
			AutoSave.DeleteFile();
			GameObject preload = Instantiate(Resources.Load("Prefabs/19_Preload") as GameObject) as GameObject;
			preload.name = "19_Preload";
			CONTROLLER.CurrentMenu = "ChallengeHome";
			ManageScene.loadScene("MainMenu");
		}
	}
}
