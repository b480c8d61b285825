using UnityEngine;

public class PreviewScreen : MonoBehaviour {

	public void PowerChoosed(string powerName)
	{
		// filled by the issue for J66
	}

	public void HidePowerBtn(bool hide)
	{
		// filled by the issue for J66
	}
}
