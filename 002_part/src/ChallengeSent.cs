using UnityEngine;

public class ChallengeSent : MonoBehaviour {

	public SpriteText ErrorTxt;

	public void DisplayError(string str)
	{
		ErrorTxt.Text = str;
		// closing and the return to the menu: filled by the issue for J50
	}
}
