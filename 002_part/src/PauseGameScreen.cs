using UnityEngine;

public class PauseGameScreen : MonoBehaviour {

	public void Hide(bool hide)
	{
		gameObject.transform.localPosition = hide ? CONTROLLER.HIDEPOS : CONTROLLER.SHOWPOS;
		// the pause menu's buttons: filled by the issue for J67
	}
}
