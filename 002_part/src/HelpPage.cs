using UnityEngine;

public class HelpPage : MonoBehaviour {

	public static HelpPage instance;
	public bool BackKeyEnable;

	protected void Awake()
	{
		instance = this;
	}

	public void BackKeySelected()
	{
		// filled by the issue for J14
	}
}
