using UnityEngine;

public class EmailVerify : MonoBehaviour {

	public static EmailVerify instance;

	protected void Awake()
	{
		instance = this;
		// the reminder's content and buttons: filled by the issue for J45
	}
}
