using UnityEngine;

public class HelpPageScript : MonoBehaviour {

	public GameObject mainPanel;

	public void PopulateHelpContent(string helpFrom)
	{
		// filled by the issue for J14
	}

	public void CloseHelp(IUIObject Control)
	{
		mainPanel.transform.localPosition = CONTROLLER.HIDEPOS;
		LandingPage.instance.showUI();
	}
}
