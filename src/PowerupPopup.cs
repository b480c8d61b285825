/*
 * Shows a popup for buying a chosen quantity of the selected power-up with points. Awake parks it
 * at CONTROLLER.HIDEPOS and caches the button-sound source and, in the "Ground" scene only, the
 * scoreboard. Start then fills the labels from CONTROLLER.SelectedPowerup and wires four buttons
 * to buttonClicked, which tells them apart by their Data tag. A purchase deducts count × 5000
 * points, saves the points, and stores the bought quantity in a batting or bowling list, either
 * locally or through PHPIntegrator for the "facebook" store. The popup is then destroyed.
 */
using System;
using UnityEngine;

public class PowerupPopup : MonoBehaviour
{
  public static PowerupPopup instance;
  /// <summary>
  /// Indexed by CONTROLLER.SelectedPowerup, in step with descTextArray and the icon's "State N"
  /// toggle states.
  /// </summary>
  private string[] powerupName = new string[9]
  {
    "ASTRO BAT",
    "ZOMBIELDERS",
    "JOKER'S CALL",
    "VETERAN'S CALL",
    "SUPER 11",
    "TWISTER BALL",
    "PSYCH OUT",
    "BALL-O-PHOBIA",
    "FIRE BALL"
  };
  private string[] descTextArray = new string[9]
  {
    "Fire the ball out of the grounds.",
    "The Zombies are no match for your shots!",
    "When everything goes good for you.",
    "Boost up your Confidence. Note: Veteran's call will be activated only if you turn on Batsman-Confidence in settings.",
    "A super hero Fielding.",
    "Spin out a Tornado.",
    "That's a freezer.",
    "He can't stand tall when you bowl.",
    "Set the ball on fire."
  };
  /// <summary>
  /// Units to buy; starts at 1 and stays at 1 or more through the UI because minus is disabled at
  /// 1.
  /// </summary>
  private int count = 1;
  /// <summary>
  /// Cleared in HideMe so a back press does nothing once the popup is being destroyed.
  /// </summary>
  public bool BackKeyEnable;
  private ButtonSource ButtonSoundScript;
  public UIStateToggleBtn FadeObj;
  public SpriteText PowerupName;
  public UIStateToggleBtn PowerupIcon;
  public SpriteText countText;
  public SpriteText descText;
  public UIButton plusBtn;
  public UIButton minusBtn;
  public UIButton PurchaseBtn;
  public UIButton CancelBtn;
  private Transform _transform;
  private Scoreboard scoreboardScript;


  protected void Awake()
  {
    instance = this;
    ButtonSoundScript = GameObject.Find("ButtonSource").GetComponent<ButtonSource>();
    // Outside the "Ground" scene scoreboardScript stays null, which is why PurchaseMe checks it
    // before use.
    if (ManageScene.activeSceneName() == "Ground")
    {
      scoreboardScript = GameObject.Find("GUIContainer/03_Scoreboard").GetComponent<Scoreboard>();
    }
    _transform = this.transform;
    _transform.localPosition = CONTROLLER.HIDEPOS;  
  }

  protected void Start()
  {
    SetPage();
    BackKeyEnable = true;
  }

  private void SetPage()
  {
    PowerupIcon.controlIsEnabled = false;
    FadeObj.gameObject.GetComponent<Renderer>().material.color = new Color(0f, 0f, 0f, 0.600f);
    PowerupName.Text = "" + powerupName[CONTROLLER.SelectedPowerup];
    PowerupIcon.SetToggleState("State " + CONTROLLER.SelectedPowerup);
    countText.Text = "" + count;
    descText.Text = "" + descTextArray[CONTROLLER.SelectedPowerup];
    // Index 3 has the longest description here, with its settings note, so its text sits at y -110
    // instead of -120.
    if (CONTROLLER.SelectedPowerup == 3)
      descText.gameObject.transform.localPosition = new Vector3(0f, -110f, 0f);
    else
      descText.gameObject.transform.localPosition = new Vector3(0f, -120f, 0f);
    // Tags read by buttonClicked: 0 plus, 1 minus, 2 purchase, 3 cancel.
    plusBtn.Data = 0;
    plusBtn.SetValueChangedDelegate(buttonClicked);
    minusBtn.Data = 1;
    minusBtn.SetValueChangedDelegate(buttonClicked);
    PurchaseBtn.Data = 2;
    PurchaseBtn.SetValueChangedDelegate(buttonClicked);
    CancelBtn.Data = 3;
    CancelBtn.SetValueChangedDelegate(buttonClicked);

    if (ButtonSoundScript != null)
    {
      plusBtn.soundOnClick = ButtonSoundScript.audioSource;
      minusBtn.soundOnClick = ButtonSoundScript.audioSource;
      PurchaseBtn.soundOnClick = ButtonSoundScript.audioSource;
      CancelBtn.soundOnClick = ButtonSoundScript.audioSource;
    }
    // Because count starts at 1, minus begins disabled.
    if (count <= 1)
      minusBtn.controlIsEnabled = false;
  }

  public void buttonClicked(IUIObject Control)
  {
    UIButton button = Control as UIButton;
    if (button != null)
    {
      button.controlIsEnabled = false;
      button.controlIsEnabled = true;
      if ((int)button.Data == 0)
      {
        count++;
        countText.Text = "" + count;
        minusBtn.controlIsEnabled = true;
      }
      else if ((int)button.Data == 1)
      {
        count--;
        countText.Text = "" + count;
        // Disabling minus again at 1 keeps count from reaching 0 through the UI.
        if (count <= 1)
          minusBtn.controlIsEnabled = false;
      }
      else if ((int)button.Data == 2)
      {
        // Purchase runs before HideMe so the saves and message happen first; Unity defers Destroy
        // to the end of the frame, so the rest of this method still runs.
        PurchaseMe();
        HideMe();
      }
      else if ((int)button.Data == 3)
      {
        HideMe();
      }
    }
    _transform.localPosition = CONTROLLER.SHOWPOS;
    _transform.localPosition = new Vector3(0, 0, 0.5f);
  }

  /// <summary>
  /// Hides this popup and the scoreboard, pauses the game with Time.timeScale 0, and spawns the
  /// purchase-page prefab at SHOWPOS.
  /// </summary>
  public void InAppPurchase()
  {
    HideMe();
    scoreboardScript.Hide(true);
    scoreboardScript.HidePowerUps(true);
    Time.timeScale = 0f;
    GameObject obj1 = Resources.Load("Prefabs/21_PurchasePage") as GameObject;
    GameObject PurchasePage = UnityEngine.Object.Instantiate(obj1) as GameObject;
    PurchasePage.name = "PurchasePage";
    PurchasePage.transform.localPosition = CONTROLLER.SHOWPOS;

  }
  private void PurchaseMe()
  {
    Debug.Log("Pwr bought" + CONTROLLER.SelectedPowerup);
    int per = 5000;
    // The price is 5000 points per unit. For count 3, amt is 15000, and the purchase goes through
    // only if PowerUpPoints is at least that.
    int amt = count * per;
    if (amt <= CONTROLLER.PowerUpPoints)
    {
      CONTROLLER.spentPoints += amt;
      CONTROLLER.PowerUpPoints -=  amt;
      CONTROLLER.PopupText = "Your power-up is successfully stored in your inventory.";
      SavePlayerPrefs.saveUnSyncedPointsInPlayerPrefs();
      SavePlayerPrefs.SetPowerUpPoints();
      if(scoreboardScript != null)
        scoreboardScript.UpdatePointsCaps(0,0);
      // This is a five-slot list holding the bought count in one slot. Indices at or above
      // TotalBattingPowerUps go to the bowling list, offset by that total.
      int[] arr = new int[5];
      if (CONTROLLER.SelectedPowerup < CONTROLLER.TotalBattingPowerUps)
      {
        arr[CONTROLLER.SelectedPowerup] = count;
        // The "facebook" store sends the list to the server through a PHPIntegrator coroutine;
        // other stores save it in player prefs.
        if (CONTROLLER.STORE != "facebook")
          SavePlayerPrefs.SetBattingPowerUpList(arr); //save on player
       
        else
          PHPIntegrator.instance.StartCoroutine(PHPIntegrator.instance.SendBattingPowerups(arr));  //save on server
      }
      else
      {
        arr[CONTROLLER.SelectedPowerup - CONTROLLER.TotalBattingPowerUps] = count;
        if (CONTROLLER.STORE != "facebook")
          SavePlayerPrefs.SetBowlingPowerUpList(arr);  //save on player
        else
          PHPIntegrator.instance.StartCoroutine(PHPIntegrator.instance.SendBowlingPowerups(arr)); //save on server
      }
    }
    else
      CONTROLLER.PopupText = "You do not have enough points to purchase the power-up.";
    // Both branches set CONTROLLER.PopupText before PowerUpPage, if present, is asked to show its
    // popup.
    if (PowerUpPage.instance != null)
    {
      PowerUpPage.instance.ShowPopUp();
    }
  }

  private void HideMe()
  {
    BackKeyEnable = false;
    Destroy(gameObject);
    Resources.UnloadUnusedAssets();
  }

  /// <summary>
  /// While BackKeyEnable is set, the back key acts as Cancel.
  /// </summary>
  public void BackKeySelected()
  {
    if (BackKeyEnable)
      buttonClicked(CancelBtn as IUIObject);
  }
}
