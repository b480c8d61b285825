// Stand-in for EZ GUI's UIScrollList and UIListItemContainer: an ordered list of item objects parented under the list.
using System.Collections.Generic;
using UnityEngine;

public delegate void ItemSnappedDelegate(IUIListObject item);

public class UIListItemContainer : MonoBehaviour, IUIListObject
{
	public int Index { get; set; }
}

public class UIScrollList : MonoBehaviour, IUIObject
{
	public UISlider slider;
	readonly List<IUIListObject> items = new List<IUIListObject>();
	ItemSnappedDelegate snapDelegate;
	float pos;

	public int Count => items.Count;
	public float ScrollPosition { get => pos; set => pos = System.Math.Clamp(value, 0f, 1f); }
	public IUIListObject SnappedItem { get; private set; }

	public IUIListObject GetItem(int index) => items[index];

	// Like EZ GUI, the object must carry an IUIListObject (UIListItemContainer or UIListButton).
	public IUIListObject AddItem(GameObject itemGO)
	{
		IUIListObject item = itemGO.GetComponent<IUIListObject>();
		if (item == null) { Debug.Log("UIScrollList.AddItem: " + itemGO.name + " has no IUIListObject"); return null; }
		InsertItem(item, items.Count);
		return item;
	}

	public void InsertItem(IUIListObject item, int position)
	{
		items.Remove(item);
		items.Insert(System.Math.Clamp(position, 0, items.Count), item);
		item.gameObject.transform.parent = transform;
		item.gameObject.transform.localPosition = Vector3.zero;   // the list lays its items out inside itself
		item.gameObject.SetActive(true);   // EZ GUI's activateWhenAdding (default true)
		for (int i = 0; i < items.Count; i++) items[i].Index = i;
	}

	public void ClearList(bool destroy)
	{
		foreach (IUIListObject item in items)
			if (destroy && item.gameObject) Destroy(item.gameObject);
		items.Clear();
		SnappedItem = null;
		pos = 0f;
	}

	public void AddItemSnappedDelegate(ItemSnappedDelegate del) { snapDelegate += del; }

	public void ScrollToItem(int index, float scrollTime)
	{
		if (index < 0 || index >= items.Count) return;
		SnappedItem = items[index];
		pos = items.Count > 1 ? index / (items.Count - 1f) : 0f;
		snapDelegate?.Invoke(SnappedItem);
	}
}
