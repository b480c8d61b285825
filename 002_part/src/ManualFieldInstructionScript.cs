using UnityEngine;

public class ManualFieldInstructionScript : MonoBehaviour {

	public static ManualFieldInstructionScript instance;

	protected void Awake()
	{
		instance = this;
	}

	public void closeInstructions(IUIObject Control)
	{
		// filled by the issue for J65-J67
	}
}
