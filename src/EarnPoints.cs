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

	// The web build's match: its fixture is set as QuickPlay's continue sets it, which goes on to the toss. A tournament
	// session goes on to the page of the stage the server sent, as the Tournament button does; that page's Play sets it.
	public void KeySSelected()
	{
		ShowMe(false);
		if(CONTROLLER.faceBookGameMode == 3)
		{
			MonoBehaviour[] pages = CONTROLLER.gameMode == "WCC" ? new MonoBehaviour[] { LeaguePage.instance, QuaterFinal.instance, SemiFinal.instance, Final.instance }
				: new MonoBehaviour[] { WPLLeaguePage.instance, WPLPlayOff.instance, WPLFinal.instance };
			pages[CONTROLLER.TournamentStage].SendMessage("ShowMe");
			return;
		}
		QuickPlay.instance.MenuSelected(QuickPlay.instance.MenuBtns[1]);
	}

	public void BackKeySelected()
	{
		ShowMe(false);
		StartCoroutine(GUIModel.instance.GotoToCurrentPage());
	}
}
