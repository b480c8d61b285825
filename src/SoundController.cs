using UnityEngine;
using System;

public class SoundController {

	public void BGMusicToggle()
	{
		Debug.Log("Background music " + (CONTROLLER.BGMusicVal == 1 ? "on" : "off"));
	}

	public void CommentaryToggle()
	{
		Debug.Log("Commentary " + (CONTROLLER.CommentaryVal == 1 ? "on" : "off"));
	}

	public void SetUpdatePopupWizardTime()
	{
		Stamp("newupdate");
	}

	public void UpdatePointsProvidedTime()
	{
		Stamp("pointsinaday");
	}

	void Stamp(string key)
	{
		PlayerPrefs.SetString(key, (DateTime.Now.Ticks / 10000000L).ToString());
		PlayerPrefs.Save();
	}
}
