using UnityEngine;

public class ManualFieldInstructionScript : MonoBehaviour {

	public static ManualFieldInstructionScript instance;

	protected void Awake()
	{
		instance = this;
	}

	public void closeInstructions(IUIObject Control)
	{
		Destroy(gameObject);
	}
}
