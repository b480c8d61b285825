// Stand-in for EZ GUI's SpriteText (Above and Beyond Software): a text label holding its text, colour and hidden flag.
using UnityEngine;

public class SpriteText : MonoBehaviour
{
	public string text = "";
	public Color color = Color.white;
	public bool ignoreClipping;
	bool hidden;

	public string Text { get => text; set => text = value; }
	public void SetColor(Color c) { color = c; }
	public void Hide(bool tf) { hidden = tf; }
	public bool IsHidden() => hidden;
}
