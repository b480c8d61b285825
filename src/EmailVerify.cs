using UnityEngine;

public class EmailVerify : MonoBehaviour {

	public static EmailVerify instance;
	public SpriteText DisplayText;
	public UIButton OkButton;

	protected void Awake()
	{
		instance = this;
		DisplayText.Text = CONTROLLER.PopupText;
		OkButton.SetValueChangedDelegate(HideMe);
	}

	void HideMe(IUIObject Control)
	{
		CONTROLLER.PopupText = string.Empty;
		Destroy(gameObject);
	}
}
