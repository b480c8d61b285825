using UnityEngine;

public class Recap : MonoBehaviour {

	public static Recap instance;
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
