using UnityEngine;

public class HelpPageScript : MonoBehaviour {

	public GameObject mainPanel;
	public GameObject fullHelp;
	public GameObject gocHelp;
	public UIButton closeBtn;

	protected void Start()
	{
		closeBtn.SetValueChangedDelegate(CloseHelp);
	}

	public void PopulateHelpContent(string helpFrom)
	{
		fullHelp.transform.localPosition = helpFrom == "goc" ? CONTROLLER.HIDEPOS : Vector3.zero;
		gocHelp.transform.localPosition = helpFrom == "goc" ? Vector3.zero : CONTROLLER.HIDEPOS;
	}

	public void CloseHelp(IUIObject Control)
	{
		mainPanel.transform.localPosition = CONTROLLER.HIDEPOS;
		LandingPage.instance.showUI();
	}
}
