using UnityEngine;

public class ChallengeStatistics : MonoBehaviour {

	public bool BackKeyEnable;

	private ChallengeHome ChallengeHomeScript;
	private PHPChallengeIntegrator PHPChallengeIntegratorScript;

	protected void Awake()
	{
		ChallengeHomeScript = GameObject.Find("GUIContainer/23_ChallengeHome").GetComponent<ChallengeHome>();
		PHPChallengeIntegratorScript = GameObject.Find("PHPChallengeIntegrator").GetComponent<PHPChallengeIntegrator>();
		HideMe();
	}

	public void addEventListener()
	{
		// filled by the issue for J54
	}

	public void ShowMe()
	{
		gameObject.transform.localPosition = CONTROLLER.SHOWPOS;
		StartCoroutine(PHPChallengeIntegratorScript.Statistics());
	}

	public void HideMe()
	{
		BackKeyEnable = false;
		gameObject.transform.localPosition = CONTROLLER.HIDEPOS;
	}

	public void FormatStatisticsScreen()
	{
		// filled by the issue for J54
	}

	public void BackKeySelected()
	{
		HideMe();
		ChallengeHomeScript.ShowMe();
	}
}
