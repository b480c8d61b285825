using UnityEngine;

public class PushNotification : MonoBehaviour {

	public static PushNotification instance;

	protected void Awake()
	{
		instance = this;
	}

	public void RegisterDeviceToPHP()
	{
		StartCoroutine(GameObject.Find("PHPChallengeIntegrator").GetComponent<PHPChallengeIntegrator>().RegisterUserDevice());
	}
}
