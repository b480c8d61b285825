using UnityEngine;

public class InternetPopup : MonoBehaviour {

	public static InternetPopup instance;
	public bool BackKeyEnable;

	protected void Awake()
	{
		instance = this;
		BackKeyEnable = true;
	}

	public void hideMe()
	{
		BackKeyEnable = false;
		Destroy(gameObject);
	}

	public void BackKeySelected()
	{
		hideMe();
	}
}
