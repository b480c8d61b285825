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

	// The web build's match: its fixture is set as QuickPlay's continue sets it, which goes on to the toss.
	public void KeySSelected()
	{
		ShowMe(false);
		QuickPlay.instance.MenuSelected(QuickPlay.instance.MenuBtns[1]);
	}

	public void BackKeySelected()
	{
		ShowMe(false);
		StartCoroutine(GUIModel.instance.GotoToCurrentPage());
	}
}
