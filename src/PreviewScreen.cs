using UnityEngine;

public class PreviewScreen : MonoBehaviour {

	public SpriteText PowerTxt;
	public UIButton PowerBtn;

	protected void Awake()
	{
		transform.localPosition = CONTROLLER.HIDEPOS;
	}

	public void PowerChoosed(string powerName)
	{
		PowerTxt.Text = powerName;
	}

	public void HidePowerBtn(bool hide)
	{
		PowerBtn.Hide(hide);
	}
}
