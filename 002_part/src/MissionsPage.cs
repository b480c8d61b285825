using UnityEngine;

public class MissionsPage : MonoBehaviour {

	public static MissionsPage instance;

	public GameObject _confirmPopUpObject;
	public GameObject _insufficientPopUpGO;
	public bool[] isMissionCompleted = new bool[3];

	protected void Awake()
	{
		instance = this;
	}

	public void hidePopUp(IUIObject Control)
	{
		_confirmPopUpObject.transform.localPosition = CONTROLLER.HIDEPOS;
		if(_insufficientPopUpGO != null)
		{
			_insufficientPopUpGO.transform.localPosition = CONTROLLER.HIDEPOS;
		}
	}

	public void LockMissionsMode(bool isLocked, string message)
	{
		// filled by the issue for J61
	}

	public void ResetAllMissions()
	{
		// filled by the issue for J61
	}

	public void SetTheMissionDetails()
	{
		// filled by the issue for J61
	}

	public void UpdateMissionsUI()
	{
		// filled by the issue for J61
	}
}
