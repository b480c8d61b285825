using UnityEngine;

public class Campaign : MonoBehaviour {

	public static Campaign instance;
	public bool BackKeyEnable;

	protected void Awake()
	{
		instance = this;
		BackKeyEnable = true;
		// the tab's content: filled by the issue for J57
	}

	public void BackKeySelected()
	{
		BackKeyEnable = false;
		LandingPage.instance.showUI();
		Destroy(gameObject);
	}
}
