/*
 * Shows how many of each power-up the player owns, plus a description of whichever icon is toggled
 * on, and hands off to the power-up store or back to the main menu. Awake registers the static
 * instance and fills the count labels and points total from PowerUpPoints and CONTROLLER. Start
 * then wires every icon and button to the handlers after a brief wait. Both icon groups share
 * LastSelectedBtn, so toggling one icon unselects the previous one across batting and bowling.
 * Every route out goes through HideMe, which destroys the page.
 */
using UnityEngine;
using System.Collections;

public class InventoryPage : MonoBehaviour {

   
	public static InventoryPage instance;
	private ButtonSource ButtonSoundScript;
	/// <summary>
	/// Checked by BackKeySelected; HideMe clears it so a back press after leaving does nothing.
	/// </summary>
	public bool BackKeyEnable;

	public UIButton PurchaseBtn;
	public UIButton BackBtn;
	
	
	public SpriteText PowerUpText;
	public SpriteText PointsTxt;
	public UIStateToggleBtn[] BattingPowerUpIcons;
	public UIStateToggleBtn[] BowlingPowerUpIcons;

	public SpriteText[] PuchasedBattingPowerUp;
	public SpriteText[] PuchasedBowlingPowerUp;

	/// <summary>
	/// Shared by both icon groups, it holds the toggle clicked last so that the next click on a
	/// different icon can switch it back to UnSelect.
	/// </summary>
	private UIStateToggleBtn LastSelectedBtn=null;
	

	/// <summary>
	/// Indexed by each batting icon's Data, so its order must match BattingPowerUpIcons and the
	/// batting label order in Awake.
	/// </summary>
	private string[] battingPowerUpDescArray = { "Fire the ball out of the grounds.", "The Zombies are no match for your shots!",
			"When everything goes good for you.", "Boost up your Confidence. Note: Veteran's call will be activated only if you turn on Batsman-Confidence in settings." };

	/// <summary>
	/// Indexed by each bowling icon's Data; five entries, matching the five bowling labels filled
	/// in Awake.
	/// </summary>
	private string[] bowlingPowerUpDescArray = { "A super hero Fielding.", "Spin out a Tornado.", "That's a freezer.",
			"He can't stand tall when you bowl.", "Set the ball on fire." };

	
	protected void Awake () {
		instance=this;
		ButtonSoundScript = GameObject.Find("ButtonSource").GetComponent<ButtonSource>();
		BackKeyEnable=true;
		PowerUpText.Text=string.Empty;
		
		// Label slots are fixed: batting 0-3 and bowling 0-4 map to the named totals, so each
		// label array needs at least that many entries.
		PuchasedBattingPowerUp[0].Text=string.Empty+PowerUpPoints.TotalAstroBalls;
		PuchasedBattingPowerUp[1].Text=string.Empty+PowerUpPoints.TotalZombielders;
		PuchasedBattingPowerUp[2].Text=string.Empty+PowerUpPoints.TotalBadCalls;
		PuchasedBattingPowerUp[3].Text=string.Empty+PowerUpPoints.TotalVeteransCalls;
		
		
		PuchasedBowlingPowerUp[0].Text=string.Empty+PowerUpPoints.TotalSuperEleven;
		PuchasedBowlingPowerUp[1].Text=string.Empty+PowerUpPoints.TotalGooglyballs;
		PuchasedBowlingPowerUp[2].Text=string.Empty+PowerUpPoints.TotalPsychOuts;
		PuchasedBowlingPowerUp[3].Text=string.Empty+PowerUpPoints.TotalBallOPhobia;
		PuchasedBowlingPowerUp[4].Text=string.Empty+PowerUpPoints.TotalFireballs;
		
		PointsTxt.Text=string.Empty+CONTROLLER.PowerUpPoints;
	}
	
	
	
	
	/// <summary>
	/// Runs as a coroutine, so listeners are attached only after a 0.01 s wait and clicks before
	/// then reach no handler.
	/// </summary>
	protected IEnumerator  Start () {
		yield return new WaitForSeconds(.01f);
		addEventListener();	
	}
	
	private void addEventListener() {
		for(int i=0;i<BattingPowerUpIcons.Length;i++)
		{
			// Data holds the icon's position, which the selection handlers parse back into an
			// index into the description array.
			BattingPowerUpIcons[i].Data=i;
			BattingPowerUpIcons[i].SetValueChangedDelegate(BattingPowerUpSelected);	
			if(ButtonSoundScript!=null)
				BattingPowerUpIcons[i].soundToPlay=ButtonSoundScript.audioSource;
		}
		for (int i = 0; i < BowlingPowerUpIcons.Length; i++)
		{
			BowlingPowerUpIcons[i].Data = i;
			BowlingPowerUpIcons[i].SetValueChangedDelegate(BowlingPowerUpSelected);
			if (ButtonSoundScript != null)
				BowlingPowerUpIcons[i].soundToPlay = ButtonSoundScript.audioSource;
		}
		
		PurchaseBtn.SetValueChangedDelegate(PurchasePowerUps);	
		BackBtn.SetValueChangedDelegate(GoToPreviousPage);
		
		
		if(ButtonSoundScript!=null)
		{
			PurchaseBtn.soundOnClick = ButtonSoundScript.audioSource;
			BackBtn.soundOnClick = ButtonSoundScript.audioSource;
		}
		
	}

	
	
	/// <summary>
	/// Clicking icon 2 after icon 0 sets icon 0 to UnSelect. It then shows
	/// battingPowerUpDescArray[2] if icon 2 is now in the Select state, or clears the text if it is
	/// in UnSelect.
	/// </summary>
	public void BattingPowerUpSelected(IUIObject Control) {
		UIStateToggleBtn item = Control as UIStateToggleBtn;
		if(item!=null)
		{
			if(LastSelectedBtn!=null)
			{
				if(LastSelectedBtn!=item)
				{
					LastSelectedBtn.SetToggleState("UnSelect");
				}
			}
				
			// Data is turned into text and parsed, so it must hold an integer within the
			// description array's range.
			int ind = int.Parse(string.Empty+item.Data);
			
			if(item.StateName=="Select"){
				PowerUpText.Text=battingPowerUpDescArray[ind];
			}else if(item.StateName=="UnSelect"){
				PowerUpText.Text=string.Empty;
			}
			LastSelectedBtn = item;
			
		}
		
	}
	
	/// <summary>
	/// Works like BattingPowerUpSelected but reads bowlingPowerUpDescArray; since LastSelectedBtn
	/// is shared, choosing a bowling icon also unselects a selected batting icon.
	/// </summary>
	public void BowlingPowerUpSelected(IUIObject Control)
    {
        UIStateToggleBtn item = Control as UIStateToggleBtn;
        if (item != null)
        {
            if (LastSelectedBtn != null)
            {
                if (LastSelectedBtn != item)
                {
                    LastSelectedBtn.SetToggleState("UnSelect");
                }
            }

            int ind = int.Parse(string.Empty + item.Data);

            if (item.StateName == "Select")
            {
                PowerUpText.Text = bowlingPowerUpDescArray[ind];
            }
            else if (item.StateName == "UnSelect")
            {
                PowerUpText.Text = string.Empty;
            }
            LastSelectedBtn = item;

        }

    }
	
	
	
	
	
	/// <summary>
	/// Destroys this page and opens the power-up store prefab under the name PurchasePage, 32 units
	/// below CONTROLLER.SHOWPOS.
	/// </summary>
	public void PurchasePowerUps(IUIObject Control)
	{
		HideMe();
		GameObject LoadObj = Resources.Load("Prefabs/20_PowerUpPage") as GameObject;
		GameObject MenuObj = Instantiate(LoadObj) as GameObject;
		MenuObj.name="PurchasePage";
		MenuObj.transform.localPosition=new Vector3(CONTROLLER.SHOWPOS.x,CONTROLLER.SHOWPOS.y-32,CONTROLLER.SHOWPOS.z);
	}
	
	
	public void GoToPreviousPage(IUIObject Control)
	{
		// Destroy takes effect only at the end of the frame, so the scene check below still runs;
		// outside MainMenu the page just closes.
		HideMe();
		if(ManageScene.activeSceneName()=="MainMenu")
		{
			MainMenu.instance.ShowMe();
		}
	}
	
	public void HideMe()
	{
		
		BackKeyEnable =false;
		Destroy(gameObject);
		Resources.UnloadUnusedAssets();
	}
	
	/// <summary>
	/// Entry point for the hardware back key, routing to GoToPreviousPage only while the page is
	/// active.
	/// </summary>
	public void BackKeySelected()
	{
		if(BackKeyEnable==true)
		{
			GoToPreviousPage(null);
		}
	}
	
	
}
