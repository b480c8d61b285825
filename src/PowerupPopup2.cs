/*
 * In-game power-up purchase popup that also offers buying more points and a rewarded video. Awake
 * caches the game model, scoreboard, sound source and ad script, and parks the popup hidden. Start
 * hides the floating ad, fills the page, sets the game model's SkipUpdate, and moves the popup to
 * the shown position at z 0.5. Seven buttons share buttonClicked through Data tags 0 to 6. Closing
 * goes through HideMe, which restores the ad, time scale, scoreboard and ChoosePowerup page. A
 * purchase instead keeps the popup open and spawns a message popup in front of it.
 */
using System;
using UnityEngine;

public class PowerupPopup2 : MonoBehaviour
{
  private GameModel gameModelScript;
  private Scoreboard scoreboardScript;
  /// <summary>
  /// Same indexing as descTextArray and the "State N" icon toggles. Here index 4 is FIRE BALL and 8
  /// is SUPER 11, which PurchaseMe maps to fixed bowling slots.
  /// </summary>
  private string[] powerupName = new string[9]
  {
    "ASTRO BAT",
    "ZOMBIELDERS",
    "JOKER'S CALL",
    "VETERAN'S CALL",
    "FIRE BALL",
    "TWISTER BALL",
    "PSYCH OUT",
    "BALL-O-PHOBIA",
    "SUPER 11"
  };
  private string[] descTextArray = new string[9]
  {
    "Fire the ball out of the grounds.",
    "The Zombies are no match for your shots!",
    "When everything goes good for you.",
    "Boost up your Confidence.",
    "Set the ball on fire.",
    "Spin out a Tornado.",
    "That's a freezer.",
    "He can't stand tall when you bowl.",
    "A super hero Fielding."
  };
  /// <summary>
  /// Units to buy; stays at 1 or more because minus is disabled at 1.
  /// </summary>
  private int count = 1;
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
  public UIButton PurchasePointsBtn;
  public SpriteText PointsRemaining;
  public UIButton RewardedBtn;
  public UIButton InActiveRewardedBtn;
  private AdIntegrate AdIntegrateScript;
  public static PowerupPopup2 instance;
  private Transform _transform;

  protected void Awake()
  {
    instance = this;
    _transform = this.transform;
    gameModelScript = GameObject.Find("GUIContainer").GetComponent<GameModel>();
    scoreboardScript = GameObject.Find("GUIContainer/03_Scoreboard").GetComponent<Scoreboard>();
    ButtonSoundScript = GameObject.Find("ButtonSource").GetComponent<ButtonSource>();
    _transform.localPosition = CONTROLLER.HIDEPOS;
    AdIntegrateScript = GameObject.Find("AdIntegrate").GetComponent<AdIntegrate>();

  }

  protected void Start()
  {
    gameModelScript.GreedyFloatUnitLoaderScript.HideGreedyFloatAd();

    SetPage();
    if (gameModelScript != null)
      gameModelScript.SkipUpdate = true;
    _transform.localPosition = CONTROLLER.SHOWPOS;
    _transform.localPosition = new Vector3(_transform.localPosition.x, _transform.localPosition.y, 0.5f);

  }

  private void SetPage()
  {
    PowerupIcon.controlIsEnabled = false;
    FadeObj.gameObject.GetComponent<Renderer>().material.color = new Color(0f, 0f, 0f, 0.6f);
    PowerupName.Text = "" + powerupName[CONTROLLER.SelectedPowerup];
    PowerupIcon.SetToggleState("State " + CONTROLLER.SelectedPowerup);
    countText.Text = "" + count;
    descText.Text = "" + descTextArray[CONTROLLER.SelectedPowerup];
    // Only y changes, to -110 for index 3 and -120 otherwise; x and z keep their current values.
    if (CONTROLLER.SelectedPowerup == 3)
      descText.gameObject.transform.localPosition = 
        new Vector3(descText.gameObject.transform.localPosition.x, -110f, 
          descText.gameObject.transform.localPosition.z);
    else
      descText.gameObject.transform.localPosition =
        new Vector3(descText.gameObject.transform.localPosition.x, -120f,
          descText.gameObject.transform.localPosition.z);
    // Tags read by buttonClicked: 0 plus, 1 minus, 2 purchase, 3 cancel, 4 buy points, 5 rewarded
    // video, 6 inactive rewarded button.
    plusBtn.Data = 0;
    plusBtn.SetValueChangedDelegate(buttonClicked);
    minusBtn.Data = 1;
    minusBtn.SetValueChangedDelegate(buttonClicked);
    PurchaseBtn.Data = 2;
    PurchaseBtn.SetValueChangedDelegate(buttonClicked);
    CancelBtn.Data = 3;
    CancelBtn.SetValueChangedDelegate(buttonClicked);
    PurchasePointsBtn.Data = 4;
    PurchasePointsBtn.SetValueChangedDelegate(buttonClicked);
    RewardedBtn.Data = 5;
    RewardedBtn.SetValueChangedDelegate(buttonClicked);
    InActiveRewardedBtn.Data = 6;
    InActiveRewardedBtn.SetValueChangedDelegate(buttonClicked);

    if (ButtonSoundScript != null)
    {
      plusBtn.soundOnClick = ButtonSoundScript.audioSource;
      minusBtn.soundOnClick = ButtonSoundScript.audioSource;
      PurchaseBtn.soundOnClick = ButtonSoundScript.audioSource;
      CancelBtn.soundOnClick = ButtonSoundScript.audioSource;
    }
    PointsRemaining.Text = string.Empty + new Color(1f, 1f, 0f) + CONTROLLER.PowerUpPoints;
    if (count <= 1)
      minusBtn.controlIsEnabled = false;
    // For these three stores only, the buy-points button moves to z -10, with x and y unchanged.
    if (CONTROLLER.STORE == "samsung" || CONTROLLER.STORE == "chrome" ||
      CONTROLLER.STORE == "intel")
      PurchasePointsBtn.transform.localPosition = 
        new Vector3(PurchasePointsBtn.transform.localPosition.x, 
          PurchasePointsBtn.transform.localPosition.y, -10f);
  }

  /// <summary>
  /// Unlike cancel, purchase does not close this popup; the message popup opens over it.
  /// </summary>
  public void buttonClicked(IUIObject Control)
  {
    UIButton button = Control as UIButton;
    if (button != null)
    {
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
        if (count <= 1)
          minusBtn.controlIsEnabled = false;
      }
      else if ((int)button.Data == 2)
      {
        PurchaseMe();
      }
      else if ((int)button.Data == 3)
      {
        // Start set SkipUpdate, so cancel clears it before the popup is destroyed.
        if (gameModelScript != null)
          gameModelScript.SkipUpdate = false;
        HideMe();
      } else if ((int)button.Data == 4)
      {
        // HideMe restores the time scale and the scoreboard. InAppPurchase must run after it so
        // the game stays paused and the scoreboard stays hidden under the purchase page. Destroy
        // is deferred to the end of the frame, so this call still runs.
        HideMe();
        InAppPurchase();
      } else if((int)button.Data == 5) // Rewarded
      {
        Debug.Log("RewardCoins");
        Debug.Log("Rewarded video " + CONTROLLER.RewardedType);
        // The reward type is set to "Coins" before any ad call. If no ad is loaded, this click
        // only requests one and shows nothing.
        CONTROLLER.RewardedType = "Coins";
        if (AdIntegrateScript.hasRewardedVideoAdLoaded())
          AdIntegrateScript.showTheRewardedVideoAd();
        else
          AdIntegrateScript.requestTheRewardedVideoAd();
      } else if((int)button.Data == 6) // Rewarded
      {
        // The inactive button only starts loading an ad; it does not show one.
        if (!AdIntegrateScript.hasRewardedVideoAdLoaded())
          AdIntegrateScript.requestTheRewardedVideoAd();
      }
    }
  }

  /// <summary>
  /// Pauses the game, hides the scoreboard and its power-ups, and spawns the purchase-page prefab
  /// at SHOWPOS. It does not hide this popup itself.
  /// </summary>
  public void InAppPurchase()
  {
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
    int per = 5000;
    // At 5000 points per unit, count 2 costs 10000. On success, PowerUpPoints drops and
    // spentPoints rises by that amount.
    int amt = count * per;
    if (amt <= CONTROLLER.PowerUpPoints)
    {
      CONTROLLER.spentPoints += amt;
      CONTROLLER.PowerUpPoints -= amt;
      scoreboardScript.UpdatePointsCaps(0, 0);
      CONTROLLER.PopupText = "Your power-up is successfully stored in your inventory.";
      
      SavePlayerPrefs.SetPowerUpPoints();
      SavePlayerPrefs.saveUnSyncedPointsInPlayerPrefs();
      int[] arr = new int[5];
      if (CONTROLLER.SelectedPowerup < CONTROLLER.TotalBattingPowerUps)
      {
        arr[CONTROLLER.SelectedPowerup] = count;
        if (CONTROLLER.STORE != "facebook")
          SavePlayerPrefs.SetBattingPowerUpList(arr);
        else
          PHPIntegrator.instance.StartCoroutine(PHPIntegrator.instance.SendBattingPowerups(arr));
      }
      else
      {
        // For indices not below TotalBattingPowerUps, index 4 goes to slot 4 and index 8 to slot 0
        // of the five-slot bowling list. Any other index is offset by the batting total.
        if (CONTROLLER.SelectedPowerup == 4)
          arr[4] = count;
        else if (CONTROLLER.SelectedPowerup == 8)
          arr[0] = count;
        else
          arr[CONTROLLER.SelectedPowerup - CONTROLLER.TotalBattingPowerUps] = count;
        // "facebook" sends the list through a PHPIntegrator coroutine; other stores write it to
        // player prefs.
        if (CONTROLLER.STORE != "facebook")
          SavePlayerPrefs.SetBowlingPowerUpList(arr);
        else
          PHPIntegrator.instance.StartCoroutine(PHPIntegrator.instance.SendBowlingPowerups(arr));
      }
    }
    else
      CONTROLLER.PopupText = "You do not have enough points to purchase the power-up.";
    // Runs after both success and failure, so the choose page refreshes and the message popup
    // appears with whatever CONTROLLER.PopupText now holds.
    ChoosePowerup.instance.SetChoosePowerupPage();
    ShowPopUp();
  }

  /// <summary>
  /// Undoes the opening and InAppPurchase changes: it shows the floating ad again, sets the time
  /// scale to 1, makes the scoreboard and power-ups visible, and refreshes ChoosePowerup.
  /// SkipUpdate is not touched here; cancel and _HideMe clear it.
  /// </summary>
  private void HideMe()
  {
    gameModelScript.GreedyFloatUnitLoaderScript.ShowGreedyFloatAd();
    Destroy(gameObject);
    Resources.UnloadUnusedAssets();
    Time.timeScale = 1f;
    scoreboardScript.Hide(false);
    scoreboardScript.HidePowerUps(false);
    ChoosePowerup.instance.SetChoosePowerupPage();
  }


  /// <summary>
  /// Refreshes the remaining-points label from CONTROLLER.PowerUpPoints.
  /// </summary>
  public void UpdateCoins()
  {
    PointsRemaining.Text = string.Empty + new Color(1f, 1f, 0f) + CONTROLLER.PowerUpPoints;
  }
  private void ShowPopUp()
  {
    // Moves this popup to z 0, and the new message popup is placed at SHOWPOS with z 1.
    _transform.localPosition = new Vector3(_transform.localPosition.x, _transform.localPosition.y, 0f);

    GameObject obj1 = Resources.Load("Prefabs/22_PopupHolder") as GameObject;
    GameObject PopupPageObj = UnityEngine.Object.Instantiate(obj1) as GameObject;
    PopupPageObj.name = "PopupHolder";
    PopupPageObj.transform.localPosition = CONTROLLER.SHOWPOS;
    PopupPageObj.transform.localPosition = new Vector3(PopupPageObj.transform.localPosition.x,
      PopupPageObj.transform.localPosition.y, 1);

    PointsRemaining.Text = string.Empty + new Color(1f, 1f, 0f) + CONTROLLER.PowerUpPoints;
    PopupPage.instance.fromCoins = false;
  }

  /// <summary>
  /// Public close that clears SkipUpdate after HideMe, whereas cancel clears it before.
  /// </summary>
  public void _HideMe()
  {
    HideMe();
    if (gameModelScript != null)
      gameModelScript.SkipUpdate = false;
  }
}
