using UnityEngine;

public class FBFriendSelectionScreen : MonoBehaviour {

	public void addEventListener()
	{
		// filled by the issue for J48
	}
}
