using UnityEngine.SceneManagement;

public static class ManageScene {

	public static void loadScene(string sceneName)
	{
		SceneManager.LoadScene(sceneName);
	}

	public static string activeSceneName()
	{
		return SceneManager.GetActiveScene().name;
	}
}
