using UnityEngine;

public class ManualField : MonoBehaviour {

	public static ManualField instance;

	protected void Awake()
	{
		instance = this;
	}

	public void saveAndCloseManualField(string action)
	{
		// filled by the issue for J65-J67
	}
}
