using UnityEngine;

public class ChangesInPlayerPrefs {

	public void updatePlayerPrefs(int versionCode)
	{
		Debug.Log("PlayerPrefs: saved by version " + versionCode + ", nothing to convert");
	}

	public void updateAllPlayerPrefs()
	{
		Debug.Log("PlayerPrefs: first run of a versioned build, nothing to convert");
	}
}
