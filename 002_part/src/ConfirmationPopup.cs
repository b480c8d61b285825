using UnityEngine;

public class ConfirmationPopup : MonoBehaviour {

	public static ConfirmationPopup instance;

	public UIButton yesBtn;
	public UIButton noBtn;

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
		// the question shown for each type: filled by the issue for J50 (confirmcancelchallenge) and J53 (removebuddy)
	}

	public void CloseErrorMsg(IUIObject Control)
	{
		Destroy(gameObject);
		if(Control == (IUIObject)yesBtn && confirmType == "removebuddy")
		{
			GameObject.Find("PHPChallengeIntegrator").GetComponent<PHPChallengeIntegrator>().YesClickedForRemoveBuddy(confirmData);
		}
		// "confirmcancelchallenge" answers: filled by the issue for J50
	}
}
