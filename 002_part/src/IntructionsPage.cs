using UnityEngine;

public class IntructionsPage : MonoBehaviour {

	public static IntructionsPage instance;
	public bool BackKeyEnable;

	protected void Awake()
	{
		instance = this;
	}

	public void BackKeySelected()
	{
		// filled by the issue for J09
	}
}
