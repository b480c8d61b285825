using UnityEngine;

public class EarnPoints : MonoBehaviour {

	public static EarnPoints instance;
	public bool BackKeyEnable;
	public bool ContinueKeyEnable;

	protected void Awake()
	{
		instance = this;
		gameObject.transform.localPosition = CONTROLLER.HIDEPOS;
	}

	public void ShowMe(bool show)
	{
		// filled by the issue for J31
	}

	public void KeySSelected()
	{
		// filled by the issue for J31
	}

	public void BackKeySelected()
	{
		// filled by the issue for J31
	}
}
