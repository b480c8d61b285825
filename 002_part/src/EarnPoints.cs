using UnityEngine;

public class EarnPoints : MonoBehaviour {

	public static EarnPoints instance;
	public bool BackKeyEnable;
	public bool ContinueKeyEnable;
	public UIButton ContinueBtn;
	public UIButton BackBtn;

	protected void Awake()
	{
		instance = this;
		gameObject.transform.localPosition = CONTROLLER.HIDEPOS;
	}

	protected void Start()
	{
		ContinueBtn.SetValueChangedDelegate(delegate { KeySSelected(); });
		BackBtn.SetValueChangedDelegate(delegate { BackKeySelected(); });
	}

	public void ShowMe(bool show)
	{
		BackKeyEnable = show;
		ContinueKeyEnable = show;
		gameObject.transform.localPosition = show ? CONTROLLER.SHOWPOS : CONTROLLER.HIDEPOS;
	}

	public void KeySSelected()
	{
		ShowMe(false);
		TossPage.instance.ShowMe();
	}

	public void BackKeySelected()
	{
		ShowMe(false);
		StartCoroutine(GUIModel.instance.GotoToCurrentPage());
	}
}
