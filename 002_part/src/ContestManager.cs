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
		yield break; // filled by the issue for J57-J60
	}

	public void backKeySelected(IUIObject Control)
	{
		// filled by the issue for J57-J60
	}
}
