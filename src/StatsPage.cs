/*
 * Navigation page that tags each menu button with its array index and, on a click, destroys itself
 * and opens the page for that index: 0 returns to the main menu, 1 and 2 instantiate prefabs
 * loaded from Resources.
 */
using UnityEngine;

public class StatsPage : MonoBehaviour
{
	public bool BackKeyEnable;
	public UIButton[] MenuBtns;
	
	protected void Start()
	{
		BackKeyEnable = true; 
		addEventListener();
	}
	public void addEventListener()
	{
		for (int i = 0; i < MenuBtns.Length; i++)
		{
			// The index stored in Data is what MenuSelected casts back to int to pick the
			// destination, so the order of MenuBtns decides where each button leads.
			MenuBtns[i].Data = i;
			MenuBtns[i].SetValueChangedDelegate(MenuSelected);
		}
	}
	public void HideMe()
	{
		BackKeyEnable = false;
		this.gameObject.transform.localPosition = CONTROLLER.HIDEPOS;
		Destroy(this.gameObject);
		Resources.UnloadUnusedAssets(); 
	}
	public void MenuSelected(IUIObject Control)	
	{
		UIButton selectedButton = Control as UIButton;
		if (selectedButton.Data != null)
		{
			HideMe();
			if ((int)selectedButton.Data == 0)
				MainMenu.instance.ShowMe();
			else if ((int)selectedButton.Data == 1)
			{
				GameObject loadObj = Resources.Load("Prefabs/16_Profile") as GameObject;
				GameObject temp = GameObject.Instantiate(loadObj) as GameObject;
				temp.name = "16_Profile";
				temp.transform.localPosition = new Vector3(0, 0, 1);				
			}
			else if ((int)selectedButton.Data == 2)
			{
				GameObject loadObj = Resources.Load("Prefabs/18_Shame") as GameObject;
				GameObject temp = GameObject.Instantiate(loadObj) as GameObject;
				temp.name = "18_Shame";
				temp.transform.localPosition = new Vector3(0, 0, 1);				
			}
		}
	}
}
