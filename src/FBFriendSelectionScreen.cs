using UnityEngine;

public class FBFriendSelectionScreen : MonoBehaviour {

	public void addEventListener()
	{
		gameObject.transform.localPosition = CONTROLLER.HIDEPOS;
	}
}
