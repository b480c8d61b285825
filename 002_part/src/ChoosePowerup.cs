using UnityEngine;

public class ChoosePowerup : MonoBehaviour {

	public static ChoosePowerup instance;

	protected void Awake()
	{
		instance = this;
	}

	public void SetChoosePowerupPage()
	{
		// filled by the issue for J66
	}
}
