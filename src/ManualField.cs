using UnityEngine;

public class ManualField : MonoBehaviour {

	public static ManualField instance;

	protected void Awake()
	{
		instance = this;
	}

	public void saveAndCloseManualField(string action)
	{
		Destroy(gameObject);
	}
}
