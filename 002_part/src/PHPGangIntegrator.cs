using UnityEngine;
using System.Collections;

public class PHPGangIntegrator : MonoBehaviour {

	public IEnumerator CampaignRequest()
	{
		yield break; // filled by the issue for J57
	}

	public IEnumerator serverTime()
	{
		yield break; // filled by the issue for J57
	}

	public IEnumerator Missionupdate()
	{
		yield break; // filled by the issue for J58
	}

	public IEnumerator offLineUpdate()
	{
		yield break; // filled by the issue for J58
	}

	public IEnumerator GangList()
	{
		yield break; // filled by the issue for J59
	}

	public IEnumerator Gangcheck()
	{
		yield break; // filled by the issue for J59
	}

	public IEnumerator RequestCheck()
	{
		yield break; // filled by the issue for J60
	}

	public IEnumerator RequestAccept()
	{
		yield break; // filled by the issue for J60
	}

	public IEnumerator RequestReject()
	{
		yield break; // filled by the issue for J60
	}

	public IEnumerator ValidateEmail(string email)
	{
		yield break; // filled by the issue for J60
	}

	public void ShowErrorPopup(string errorStr)
	{
		GameObject prefabGO = (GameObject)Resources.Load("Prefabs/ErrorPopup") as GameObject;
		GameObject tempGO = (GameObject)Instantiate(prefabGO);
		tempGO.name = "ErrorPopup";
		tempGO.transform.localPosition = new Vector3(0.0f, 0.0f, 0.9f);
		ErrorMsg reference = (ErrorMsg)tempGO.GetComponent("ErrorMsg") as ErrorMsg;
		if (reference != null)
		{
			reference.DisplayError(errorStr);
		}
	}
}
