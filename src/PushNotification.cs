using UnityEngine;

public class PushNotification : MonoBehaviour {

	public static PushNotification instance;

	protected void Awake()
	{
		instance = this;
	}

	protected void Start()
	{
		if(CONTROLLER.deviceRegistrationID == string.Empty)
		{
			CONTROLLER.deviceRegistrationID = SystemInfo.deviceUniqueIdentifier;
			CONTROLLER.canSendPushNotification = true;
			RegisterDeviceToPHP();
		}
	}

	public void RegisterDeviceToPHP()
	{
		StartCoroutine(GameObject.Find("PHPChallengeIntegrator").GetComponent<PHPChallengeIntegrator>().RegisterUserDevice());
	}
}
