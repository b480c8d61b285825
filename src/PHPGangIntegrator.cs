using UnityEngine;
using System;
using System.Collections;

public class PHPGangIntegrator : MonoBehaviour {

	private GOCGameModel GOCGameModelScript;

	protected void Awake()
	{
		GOCGameModelScript = GameObject.Find("GOCGameModel").GetComponent<GOCGameModel>();
	}

	private WWW Send(string action, params string[] fields)
	{
		WWWForm form = new WWWForm();
		form.AddField("action", action);
		form.AddField("userid", CONTROLLER.ChallengeMyUid ?? string.Empty);
		for (int i = 0; i + 1 < fields.Length; i += 2)
		{
			form.AddField(fields[i], fields[i + 1]);
		}
		return new WWW(CONTROLLER.PHPChallengeURL, form);
	}

	private XMLNode Reply(WWW download, string root)
	{
		if (!string.IsNullOrEmpty(download.error))
		{
			return null;
		}
		XMLNode rootNode = new XMLParser().Parse(download.text);
		if (!rootNode.ContainsKey(root))
		{
			return null;
		}
		return ((XMLNodeList)rootNode[root])[0];
	}

	private string Text(XMLNode node, string tag)
	{
		if (node == null || !node.ContainsKey(tag))
		{
			return string.Empty;
		}
		return ((XMLNodeList)node[tag])[0]["_text"] as string;
	}

	private XMLNodeList List(XMLNode node, string tag)
	{
		return node.ContainsKey(tag) ? (XMLNodeList)node[tag] : new XMLNodeList();
	}

	private int Int(object value)
	{
		int result;
		int.TryParse(value as string, out result);
		return result;
	}

	public IEnumerator CampaignRequest()
	{
		WWW download = Send("campaign");
		yield return download;
		XMLNode node = Reply(download, "campaign");
		if (Text(node, "status") != "1")
		{
			yield break;
		}
		XMLNodeList challenges = List(node, "challenge");
		GOCCONTROLLER.campaignID = Int(Text(node, "campaignid"));
		GOCCONTROLLER.realtime = double.Parse(Text(node, "remaining"));
		GOCCONTROLLER.challengeCount = challenges.Count;
		GOCCONTROLLER.challengedetail = new ChallengeDetail[challenges.Count];
		if (GOCCONTROLLER.updatedStatus.Length != challenges.Count)
		{
			GOCCONTROLLER.updatedStatus = new string[challenges.Count];
		}
		for (int i = 0; i < challenges.Count; i++)
		{
			XMLNode c = challenges[i];
			ChallengeDetail d = new ChallengeDetail();
			d.challengeID = c["@challengeID"] as string;
			d.orderID = c["@orderID"] as string;
			d.challengeType = c["@challengeType"] as string;
			d.description = c["@description"] as string;
			d.diffCulty = c["@diffCulty"] as string;
			d.rewards = c["@rewards"] as string;
			d.targetwicketType = c["@targetwicketType"] as string;
			d.gameMode = Int(c["@gameMode"]);
			d.confiDence = Int(c["@confiDence"]);
			d.duRation = Int(c["@duRation"]);
			d.lossingStreak = Int(c["@lossingStreak"]);
			d.winningStreak = Int(c["@winningStreak"]);
			d.totalBoundary = Int(c["@totalBoundary"]);
			d.totalExtraRuns = Int(c["@totalExtraRuns"]);
			d.totalFour = Int(c["@totalFour"]);
			d.totalSix = Int(c["@totalSix"]);
			d.totalMaidenOvers = Int(c["@totalMaidenOvers"]);
			d.totalMaidenWickets = Int(c["@totalMaidenWickets"]);
			d.totalMatches = Int(c["@totalMatches"]);
			d.totalMembers = Int(c["@totalMembers"]);
			d.totalRuns = Int(c["@totalRuns"]);
			d.totalSingleRuns = Int(c["@totalSingleRuns"]);
			d.totalWickets = Int(c["@totalWickets"]);
			GOCCONTROLLER.challengedetail[i] = d;
		}
		GOCGameModelScript.loadChallengeData();
		GOCGameModelScript.Servertimecheck();
	}

	public IEnumerator serverTime()
	{
		WWW download = Send("servertime");
		yield return download;
		XMLNode node = Reply(download, "servertime");
		if (Text(node, "status") != "1")
		{
			yield break;
		}
		GOCCONTROLLER.realtime = double.Parse(Text(node, "remaining"));
		GOCGameModelScript.StartCoroutine(GOCGameModelScript.CampaigntimeTrigger());
	}

	public IEnumerator Missionupdate()
	{
		string missionId = GOCCONTROLLER.missionCompleteId;
		WWW download = Send("missionupdate", "missionid", missionId, "orderid", GOCCONTROLLER.orderID, "campaignid", "" + GOCCONTROLLER.campaignID);
		yield return download;
		if (Text(Reply(download, "missionupdate"), "status") != "1")
		{
			GOCGameModelScript.OfflineChallengeUpdateStore(missionId);
		}
	}

	public IEnumerator offLineUpdate()
	{
		WWW download = Send("offlineupdate", "data", PlayerPrefs.GetString("offlinechallengeupdate"));
		yield return download;
		if (Text(Reply(download, "offlineupdate"), "status") == "1")
		{
			PlayerPrefs.DeleteKey("offlinechallengeupdate");
			GOCCONTROLLER._offLineChallengeUpdate = string.Empty;
		}
		else
		{
			GOCCONTROLLER._recursiveCount = 0;
			GOCGameModelScript.StartCoroutine(GOCGameModelScript.RecursiveCheckMissionupdate());
		}
	}

	public IEnumerator GangList()
	{
		WWW download = Send("ganglist");
		yield return download;
		XMLNode node = Reply(download, "ganglist");
		if (Text(node, "status") != "1")
		{
			ShowErrorPopup("Please check your internet connection.");
			yield break;
		}
		XMLNodeList members = List(node, "member");
		GOCCONTROLLER.gangCount = members.Count;
		GOCCONTROLLER.GangdetailList = new GangDetail[members.Count];
		for (int j = 0; j < GOCCONTROLLER.challengeCount; j++)
		{
			challengeCONTROLLER.challenge[GOCCONTROLLER.challengedetail[j].gameMode].goCricket[j].totalMembers = 0;
		}
		for (int i = 0; i < members.Count; i++)
		{
			GangDetail g = new GangDetail();
			g.Username = members[i]["@name"] as string;
			g.ProfilePic = members[i]["@profilepic"] as string;
			g.MissionStatus = members[i]["@missionstatus"] as string;
			GOCCONTROLLER.GangdetailList[i] = g;
			string[] done = g.MissionStatus.Split('|');
			for (int j = 0; j < done.Length && j < GOCCONTROLLER.challengeCount; j++)
			{
				if (done[j] == "1")
				{
					challengeCONTROLLER.challenge[GOCCONTROLLER.challengedetail[j].gameMode].goCricket[j].totalMembers++;
				}
			}
		}
		if (GangMembers.instance != null)
		{
			GangMembers.instance.StartCoroutine(GangMembers.instance.DisplayGangs());
		}
	}

	public IEnumerator Gangcheck()
	{
		WWW download = Send("gangcheck");
		yield return download;
		XMLNode node = Reply(download, "gangcheck");
		if (Text(node, "status") != "1")
		{
			GOCCONTROLLER.isrequestAccpet = false;
			GOCCONTROLLER.isGangTabpressed = false;
			if (GangMembers.instance != null || GangRequestCheck.instance != null)
			{
				ShowErrorPopup("Please check your internet connection.");
			}
			yield break;
		}
		GOCCONTROLLER.gangID = Int(Text(node, "gangid"));
		GOCCONTROLLER.gangCount = Int(Text(node, "gangcount"));
		if (GOCCONTROLLER.isrequestAccpet)
		{
			GOCCONTROLLER.isrequestAccpet = false;
			if (GOCCONTROLLER.gangID != 0)
			{
				GameObject popup = (GameObject)Instantiate(Resources.Load("GOC/GangPopup") as GameObject);
				popup.name = "GangPopup";
				popup.GetComponent<GangPopup>().displayTxt.Text = "You are already in a gang. Do you want to leave it and join this gang?";
			}
			else if (GangRequestCheck.instance != null)
			{
				GangRequestCheck.instance.displayTxt.Text = "Do you want to join this gang?";
				GangRequestCheck.instance.popupGO.transform.localPosition = new Vector3(0, 0, -10);
			}
		}
		if (GOCCONTROLLER.isGangTabpressed)
		{
			GOCCONTROLLER.isGangTabpressed = false;
			if (GOCCONTROLLER.gangID != 0)
			{
				StartCoroutine(GangList());
			}
			else if (GangMembers.instance != null)
			{
				GangMembers.instance.StartCoroutine(GangMembers.instance.DisplayGangs());
			}
		}
	}

	public IEnumerator RequestCheck()
	{
		WWW download = Send("gangrequests");
		yield return download;
		XMLNode node = Reply(download, "gangrequests");
		if (Text(node, "status") != "1")
		{
			GOCCONTROLLER.isFriendrequest = false;
			yield break;
		}
		XMLNodeList requests = List(node, "request");
		GOCCONTROLLER.requestCount = requests.Count;
		GOCCONTROLLER.GangReqList = new GangRequestDetail[requests.Count];
		for (int i = 0; i < requests.Count; i++)
		{
			GangRequestDetail r = new GangRequestDetail();
			r.receiverReqId = requests[i]["@reqid"] as string;
			r.receiverId = requests[i]["@uid"] as string;
			r.receiverName = requests[i]["@name"] as string;
			r.receiverProfilePic = requests[i]["@profilepic"] as string;
			GOCCONTROLLER.GangReqList[i] = r;
		}
		if (GOCPage.instance != null)
		{
			GOCPage.instance.requestCount.Text = string.Empty + GOCCONTROLLER.requestCount;
			GOCPage.instance.requestNotify.SetActive(GOCCONTROLLER.requestCount > 0);
		}
		GOCCONTROLLER.isFriendrequest = false;
		if (GOCCONTROLLER.isFriendRequestTab && GangRequestCheck.instance != null)
		{
			GOCCONTROLLER.isFriendRequestTab = false;
			GangRequestCheck.instance.StartCoroutine(GangRequestCheck.instance.DisplayFriendRequest());
		}
	}

	public IEnumerator RequestAccept()
	{
		WWW download = Send("gangaccept", "reqid", GOCCONTROLLER.receiverReqId);
		yield return download;
		XMLNode node = Reply(download, "gangaccept");
		string status = Text(node, "status");
		if (status == "1")
		{
			GOCCONTROLLER.gangID = Int(Text(node, "gangid"));
			GOCCONTROLLER.gangCount = Int(Text(node, "gangcount"));
			if (GangRequestCheck.instance != null)
			{
				GangRequestCheck.instance.ErrorText.Text = "Go to GangMembers to view the gang details.";
				GangRequestCheck.instance.IsInviteVisible();
				GangRequestCheck.instance.RefreshPge();
			}
			ShowErrorPopup("You have joined the gang.");
		}
		else
		{
			ShowErrorPopup(status == "2" ? "This gang has reached 25 member limit." : "Please check your internet connection.");
		}
	}

	public IEnumerator RequestReject()
	{
		WWW download = Send("gangreject", "reqid", GOCCONTROLLER.receiverReqId);
		yield return download;
		if (Text(Reply(download, "gangreject"), "status") != "1")
		{
			ShowErrorPopup("Please check your internet connection.");
		}
		else if (GangRequestCheck.instance != null)
		{
			GangRequestCheck.instance.RefreshPge();
		}
	}

	public IEnumerator ValidateEmail(string email)
	{
		WWW download = Send("ganginvite", "email", email);
		yield return download;
		GOCCONTROLLER.isInvitegang = false;
		string status = Text(Reply(download, "ganginvite"), "status");
		if (status == "1")
		{
			ShowErrorPopup("Your gang invite has been sent.");
		}
		else if (status == "0")
		{
			ShowErrorPopup("This email ID is not registered with us.");
		}
		else if (status == "2")
		{
			ShowErrorPopup("You can't invite yourself.");
		}
		else if (status == "3")
		{
			ShowErrorPopup("This player is already in your gang or invited.");
		}
		else if (status == "4")
		{
			ShowErrorPopup("Your gang has reached 25 member limit. You can no more send invites.");
		}
		else
		{
			ShowErrorPopup("Please check your internet connection.");
		}
	}

	public void ShowErrorPopup(string errorStr)
	{
		if (GangRequestCheck.instance != null)
		{
			GangRequestCheck.instance.Loader.transform.localPosition = new Vector3(13000, 0, -0.5f);
		}
		GameObject.Find("PHPChallengeIntegrator").GetComponent<PHPChallengeIntegrator>().ShowErrorPopup(errorStr);
	}
}
