using UnityEngine;

public class DropDown : MonoBehaviour {

	public static DropDown instance;

	protected void Awake()
	{
		instance = this;
	}

	public void addEventListener()
	{
		// filled by the issue for J16
	}

	public void ShowMe(int listType)
	{
		// filled by the issue for J16
	}

	public void DisableDropDown(IUIObject Control)
	{
		gameObject.transform.localPosition = CONTROLLER.HIDEPOS;
	}
}
