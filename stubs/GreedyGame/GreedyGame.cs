// Stand-in for the GreedyGame ad SDK (GreedyGame.Runtime: GreedyGameAgent, SingletoneBase<T>; GreedyCampaignLoader): no campaign ever loads.
using System;
using UnityEngine;

namespace GreedyGame.Runtime
{
	public class SingletoneBase<T> : MonoBehaviour where T : MonoBehaviour
	{
		static T instance;
		public static T Instance => instance ? instance : instance = new GameObject(typeof(T).Name).AddComponent<T>();
	}

	public class GreedyGameAgent
	{
		public static GreedyGameAgent Instance { get; } = new GreedyGameAgent();
		public string getClickableUnitPath(string unitId) => null;
		public void getFloatUnitTexture(string unitId, Action<string, Texture2D> callback) { callback?.Invoke(unitId, null); }
		public void removeFloatUnit(string unitId) { }
	}
}

public class GreedyCampaignLoader : GreedyGame.Runtime.SingletoneBase<GreedyCampaignLoader>
{
	public void RefreshAds() { Debug.Log("[GreedyGame] no campaign available"); }
}
