using UnityEngine;

public class EditPlayer : MonoBehaviour {

	public static EditPlayer instance;
	public bool BackKeyEnable;

	protected void Awake()
	{
		instance = this;
		HideMe();
	}

	public void addEventListener()
	{
		// filled by the issue for J18
	}

	private void HideMe()
	{
		BackKeyEnable = false;
		gameObject.transform.localPosition = CONTROLLER.HIDEPOS;
	}

	public void EditPlayerInfo()
	{
		gameObject.transform.localPosition = new Vector3(0, 0, 1);
		BackKeyEnable = true;
		// the fields of CONTROLLER.TeamList[EditTeamIndex]'s player EditPlayerIndex: filled by the issue for J18
	}

	public void BackKeySelected()
	{
		HideMe();
		SquadPage.instance.ShowMe();
	}
}
