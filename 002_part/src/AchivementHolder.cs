using UnityEngine;

public class AchivementHolder : MonoBehaviour {

	public static AchivementHolder instance;

	protected void Awake()
	{
		instance = this;
	}

	public void PushId(int achievementId)
	{
		// filled by the issue for J34
	}
}
