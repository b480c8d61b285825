using UnityEngine;

public class FreeHitValidation : MonoBehaviour {

	public void hideMe()
	{
		gameObject.transform.localPosition = CONTROLLER.HIDEPOS;
		// resuming the match after the free-hit notice: filled by the issue for J65
	}
}
