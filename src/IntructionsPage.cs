using UnityEngine;

public class IntructionsPage : MonoBehaviour {

	public static IntructionsPage instance;
	public bool BackKeyEnable;

	protected void Awake()
	{
		instance = this;
		BackKeyEnable = true;
	}

	public void BackKeySelected()
	{
		BackKeyEnable = false;
		Destroy(gameObject);
	}
}
