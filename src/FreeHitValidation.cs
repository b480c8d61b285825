using UnityEngine;

public class FreeHitValidation : MonoBehaviour {

	protected void Awake()
	{
		transform.localPosition = CONTROLLER.HIDEPOS;
	}

	public void hideMe()
	{
		gameObject.transform.localPosition = CONTROLLER.HIDEPOS;
		GameObject.Find("GUIContainer").GetComponent<GameModel>().UpdateAction(0);
	}
}
