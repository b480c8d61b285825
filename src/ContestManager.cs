using UnityEngine;
using System.Collections;

public class ContestManager : MonoBehaviour {

	public static ContestManager Instance;
	public static string ContestuserID = string.Empty;
	public static string previousContestUserID = string.Empty;

	public bool BackKeyEnable;

	protected void Awake()
	{
		Instance = this;
	}

	public IEnumerator PHPRequest(string action)
	{
		WWWForm form = new WWWForm();
		form.AddField("action", action);
		form.AddField("userid", CONTROLLER.ChallengeMyUid);
		WWW download = new WWW(CONTROLLER.PHPChallengeURL, form);
		yield return download;
		if (!string.IsNullOrEmpty(download.error))
		{
			yield break;
		}
		XMLNode rootNode = new XMLParser().Parse(download.text);
		if (action == "getcontestuser" && rootNode.ContainsKey(action))
		{
			XMLNode node = ((XMLNodeList)rootNode[action])[0];
			if (node.ContainsKey("contestuserid"))
			{
				ContestuserID = ((XMLNodeList)node["contestuserid"])[0]["_text"] as string;
				PlayerPrefs.SetString("contestdetails", ContestuserID);
			}
		}
	}

	public void backKeySelected(IUIObject Control)
	{
		BackKeyEnable = false;
		LandingPage.instance.showUI();
	}
}
