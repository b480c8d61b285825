using UnityEngine;

public class ChallengeSent : MonoBehaviour {

	public SpriteText ErrorTxt;
	public UIButton OkBtn;

	protected void Start()
	{
		OkBtn.SetValueChangedDelegate(CloseMe);
	}

	public void DisplayError(string str)
	{
		ErrorTxt.Text = str;
	}

	private void CloseMe(IUIObject Control)
	{
		Destroy(gameObject);
		GameObject preload = Instantiate(Resources.Load("Prefabs/19_Preload") as GameObject) as GameObject;
		preload.name = "19_Preload";
		CONTROLLER.CurrentMenu = "ChallengeHome";
		ManageScene.loadScene("MainMenu");
	}
}
