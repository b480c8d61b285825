using UnityEngine;
using System.Collections.Generic;

public class AchivementHolder : MonoBehaviour {

	public static AchivementHolder instance;
	private Queue<int> pendingIds = new Queue<int>();

	protected void Awake()
	{
		instance = this;
	}

	public void PushId(int achievementId)
	{
		pendingIds.Enqueue(achievementId);
		if(pendingIds.Count == 1)
		{
			ShowNext();
		}
	}

	private void ShowNext()
	{
		Debug.Log("Achievement unlocked: " + pendingIds.Peek());
		transform.localPosition = CONTROLLER.SHOWPOS;
		Invoke("HideCurrent", 3.0f);
	}

	private void HideCurrent()
	{
		pendingIds.Dequeue();
		transform.localPosition = CONTROLLER.HIDEPOS;
		if(pendingIds.Count > 0)
		{
			ShowNext();
		}
	}
}
