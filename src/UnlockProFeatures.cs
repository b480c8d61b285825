/*
 * Manages a screen that sells time-limited unlocks of eight game modes for in-game points, and
 * counts down how long each unlock has left. For each product, Awake restores two saved values:
 * the time of the last server sync and the seconds that were left at that moment. UpdateLoop
 * subtracts the time elapsed since the sync from those seconds, then updates the status labels,
 * the unlock or top-up buttons and the unlock flags in CONTROLLER. Button delegates open a confirm
 * alert, which starts a server purchase coroutine. The server result arrives in
 * UpdatePurchasedProduct, which saves the new sync values or shows an insufficient-points alert.
 */
using UnityEngine;
using System;

public class UnlockProFeatures : MonoBehaviour {
	GoogleAnalyticsBinder googleAnalyticsBinderScript;

	public UIButton[] UnlockProductBtn;
	public UIButton[] TopupProductBtn;	
	public SpriteText[] UnlockButtonText;
	public SpriteText[] productDescriptionText;
	public SpriteText[] productPointsText;
	public SpriteText[] productPurchaseStatusText;
	public SpriteText yourPointsDisplayText;
	public SpriteText discountDisplayText;

	/// <summary>
	/// The last Time.time at which HighlightDiscountText toggled the discount label;
	/// highlightStatus records whether the label is currently showing text (1) or empty (0).
	/// </summary>
	private float highlightTime = 0;
	private int highlightStatus = 0;

	/// <summary>
	/// The screen is shown and hidden by moving the whole object between these positions, not by
	/// deactivating it.
	/// </summary>
	Vector3 showPos = new Vector3(0,180,1.25f);
	Vector3 hidePos = new Vector3(-3500,225,1.25f);

	public static SendChallengeScript instance; 

	private LoadPlayerPrefs loadPlayerPrefsScript;
	private PHPChallengeIntegrator PHPChallengeIntegratorScript;
	private AdIntegrate AdIntegrateScript;

	int secondsInADay = 86400;
	int secondsInAHour = 3600;
	int secondsInAMinute = 60;

	public UIButton CloseBtn;
	
	public GameObject InsufficientPointsAlert;
	public UIButton[] InsufficientPointsAlertButtons;
	public SpriteText InsufficientPointsAlertMessage;
	
	public GameObject ConfirmPurchaseAlert;
	public UIButton[] ConfirmPurchaseAlertButtons;
	public SpriteText ConfirmPurchaseAlertMessage;

	Vector3 AlertShowPos = new Vector3(0,-40,-0.4f);
	Vector3 AlertHidePos = new Vector3(0,-4000,-0.4f);

	/// <summary>
	/// Index of the product whose button was pressed last; the confirm, analytics and alert
	/// messages all use it.
	/// </summary>
	int currentSelectedProduct = 0;

	public UIScrollList _proUIScrollList;

	/// <summary>
	/// Only the z coordinate differs, so the hidden button is pushed far along z while keeping its
	/// x and y.
	/// </summary>
	Vector3 unlockTopupBtnShowPos = new Vector3(132.2f,3.4f,-0.01f);
	Vector3 unlockTopupBtnHidePos = new Vector3(132.2f,3.4f,500);

	/// <summary>
	/// An unset entry keeps the default DateTime, whose Year is 1; UpdateLoop treats that as "never
	/// synced".
	/// </summary>
	DateTime[] unlockedProductServerSyncTime = new DateTime[8]; 
	int totalUnlockableItems = 8;

	/// <summary>
	/// Current InvokeRepeating period of UpdateLoop in seconds: 10, 1, or -1 once it has been
	/// cancelled.
	/// </summary>
	private float updateLoopInterval = 0;

	void Awake() {
		// Destroy takes effect at the end of the frame, so the rest of Awake still runs in the
		// non-free version.
		if(!CONTROLLER.isFreeVersion)
			Destroy(gameObject);
		
		if(!Application.isEditor) {
			googleAnalyticsBinderScript = GameObject.Find("GoogleAnalytics").GetComponent<GoogleAnalyticsBinder>();
		}

		PHPChallengeIntegratorScript = GameObject.Find("PHPChallengeIntegrator").GetComponent<PHPChallengeIntegrator>();
		AdIntegrateScript = GameObject.Find("AdIntegrate").GetComponent<AdIntegrate>();
		
		// pre-load purchased pro features with server sync
		for(int i = 0; i < totalUnlockableItems; i++) {
			// -1 marks a product that has never been bought; the saved "ULP{i}RT" values below
			// overwrite it.
			CONTROLLER.unlockedProductRemainingTime[i] = -1;
		}
		
		// "ULP{i}ST" holds DateTime.ToBinary() as a decimal string, which UpdatePurchasedProduct
		// writes; Convert.ToInt64 and FromBinary reverse it.
		Int64 unlockedProductServerSyncTimeBinary = 0;
		
		if(PlayerPrefs.HasKey("ULP0ST")) {
			unlockedProductServerSyncTimeBinary = Convert.ToInt64(PlayerPrefs.GetString("ULP0ST"));
			unlockedProductServerSyncTime[0] = DateTime.FromBinary(unlockedProductServerSyncTimeBinary);
		}
		
		if(PlayerPrefs.HasKey("ULP1ST")) {
			unlockedProductServerSyncTimeBinary = Convert.ToInt64(PlayerPrefs.GetString("ULP1ST"));
			unlockedProductServerSyncTime[1] = DateTime.FromBinary(unlockedProductServerSyncTimeBinary);
		}
		
		if(PlayerPrefs.HasKey("ULP2ST")) {
			unlockedProductServerSyncTimeBinary = Convert.ToInt64(PlayerPrefs.GetString("ULP2ST"));
			unlockedProductServerSyncTime[2] = DateTime.FromBinary(unlockedProductServerSyncTimeBinary);
		}
		
		if(PlayerPrefs.HasKey("ULP3ST")) {
			unlockedProductServerSyncTimeBinary = Convert.ToInt64(PlayerPrefs.GetString("ULP3ST"));
			unlockedProductServerSyncTime[3] = DateTime.FromBinary(unlockedProductServerSyncTimeBinary);
		}
		
		if(PlayerPrefs.HasKey("ULP4ST")) {
			unlockedProductServerSyncTimeBinary = Convert.ToInt64(PlayerPrefs.GetString("ULP4ST"));
			unlockedProductServerSyncTime[4] = DateTime.FromBinary(unlockedProductServerSyncTimeBinary);
		}
		
		if(PlayerPrefs.HasKey("ULP5ST")) {
			unlockedProductServerSyncTimeBinary = Convert.ToInt64(PlayerPrefs.GetString("ULP5ST"));
			unlockedProductServerSyncTime[5] = DateTime.FromBinary(unlockedProductServerSyncTimeBinary);
		}
		
		if(PlayerPrefs.HasKey("ULP6ST")) {
			unlockedProductServerSyncTimeBinary = Convert.ToInt64(PlayerPrefs.GetString("ULP6ST"));
			unlockedProductServerSyncTime[6] = DateTime.FromBinary(unlockedProductServerSyncTimeBinary);
		}
		
		if(PlayerPrefs.HasKey("ULP7ST")) {
			unlockedProductServerSyncTimeBinary = Convert.ToInt64(PlayerPrefs.GetString("ULP7ST"));
			unlockedProductServerSyncTime[7] = DateTime.FromBinary(unlockedProductServerSyncTimeBinary);
		}
		
		// "ULP{i}RT" holds the remaining seconds as they stood at the sync time. They are only
		// meaningful together with the matching ST value.
		if(PlayerPrefs.HasKey("ULP0RT")) {
			CONTROLLER.unlockedProductRemainingTime[0] = int.Parse(PlayerPrefs.GetString("ULP0RT"));
		}
		
		if(PlayerPrefs.HasKey("ULP1RT")) {
			CONTROLLER.unlockedProductRemainingTime[1] = int.Parse(PlayerPrefs.GetString("ULP1RT"));
		}
		
		if(PlayerPrefs.HasKey("ULP2RT")) {
			CONTROLLER.unlockedProductRemainingTime[2] = int.Parse(PlayerPrefs.GetString("ULP2RT"));
		}
		
		if(PlayerPrefs.HasKey("ULP3RT")) {
			CONTROLLER.unlockedProductRemainingTime[3] = int.Parse(PlayerPrefs.GetString("ULP3RT"));
		}
		
		if(PlayerPrefs.HasKey("ULP4RT")) {
			CONTROLLER.unlockedProductRemainingTime[4] = int.Parse(PlayerPrefs.GetString("ULP4RT"));
		}
		
		if(PlayerPrefs.HasKey("ULP5RT")) {
			CONTROLLER.unlockedProductRemainingTime[5] = int.Parse(PlayerPrefs.GetString("ULP5RT"));
		}
		
		if(PlayerPrefs.HasKey("ULP6RT")) {
			CONTROLLER.unlockedProductRemainingTime[6] = int.Parse(PlayerPrefs.GetString("ULP6RT"));
		}
		
		if(PlayerPrefs.HasKey("ULP7RT")) {
			CONTROLLER.unlockedProductRemainingTime[7] = int.Parse(PlayerPrefs.GetString("ULP7RT"));
		}
	}

	// Use this for initialization
	void Start () {
		Init();
	}

	/// <summary>
	/// Resets the discount blink timer, wires the buttons and asks the server for pro details. It
	/// then starts UpdateLoop immediately, repeating every 10 seconds, and records 10 so that
	/// UpdateLoop can tell whether it needs to reschedule itself.
	/// </summary>
	public void Init() {
		highlightTime = Time.time;
		highlightStatus = 0;

		AddEventListener();
		
		CONTROLLER.proFeatureRequestByUser = false;

		// getting pro details from server
		GetProDetailsFromServer();

		// UpdateLoop changes its own period later, so these two lines must stay in step with
		// updateLoopInterval.
		InvokeRepeating("UpdateLoop", 0, 10);
		updateLoopInterval = 10;
	}
		
	public void GetProDetailsFromServer() {
		StartCoroutine(PHPChallengeIntegratorScript.requestForProFeature());
	}

	/// <summary>
	/// The isShowing guard hides the landing page, resets the scroll list and starts the discount
	/// blink only on the first call. The texts, the confirm alert and the banner are refreshed on
	/// every call, including the calls made from UpdatePurchasedProduct.
	/// </summary>
	public void ShowMe()
	{
		CONTROLLER.onUnlockingProFeatures = true;
		if(!isShowing) {
			LandingPage.instance.hideUI();
			isShowing = true;
			_proUIScrollList.ScrollPosition= 0;
			InsufficientPointsAlert.transform.localPosition = AlertHidePos;
			// The blink is started only while a discount is active; HideMe cancels it under the
			// same condition.
			if(CONTROLLER.onDiscount == 1) {
				InvokeRepeating("HighlightDiscountText",0,0.1f);
			}
			gameObject.transform.position = showPos;
		}

		PopulateStaticData();
	
		ConfirmPurchaseAlert.transform.localPosition = AlertHidePos;

		if(AdIntegrateScript != null) {
			AdIntegrateScript.showTheBannerAd();
		}
	}

	private bool isShowing = false;

	/// <summary>
	/// Reverses ShowMe and returns to the main menu when the screen was opened from "GameModeMenu".
	/// It is also called with a null control from the insufficient-points alert.
	/// </summary>
	public void HideMe(IUIObject Control)
	{
		CONTROLLER.onUnlockingProFeatures = false;
		LandingPage.instance.showUI();
		isShowing = false;
		if(CONTROLLER.onDiscount == 1) {
			CancelInvoke("HighlightDiscountText");
		}
		gameObject.transform.position = hidePos;

		if(CONTROLLER.UnlockingProFeaturesVistedFrom == "GameModeMenu") {
			LandingPage.instance.HideMe();
			MainMenu.instance.ShowMe();
		}
		// The interstitial is shown 0.2 seconds after the screen has moved away.
		Invoke("showInterstitialAd", 0.2f);
	}

	private void showInterstitialAd() {
		if(AdIntegrateScript != null) {
			AdIntegrateScript.showTheInterstitialAd();
		}
	}

	/// <summary>
	/// Each button's Data carries its index, which the handlers cast back to int. Unlock and top-up
	/// buttons share one handler, and both arrays are indexed by UnlockProductBtn.Length.
	/// </summary>
	public void AddEventListener()
	{
		CloseBtn.SetValueChangedDelegate(HideMe);

		for(int i=0;i<UnlockProductBtn.Length;i++) {
			UnlockProductBtn[i].Data = i;
			UnlockProductBtn[i].SetValueChangedDelegate(UnlockProductBtnSelected);

			TopupProductBtn[i].Data = i;
			TopupProductBtn[i].SetValueChangedDelegate(UnlockProductBtnSelected);
		}

		for(int i=0;i<InsufficientPointsAlertButtons.Length;i++) {
			InsufficientPointsAlertButtons[i].Data = i;
			InsufficientPointsAlertButtons[i].SetValueChangedDelegate(InsufficientPointsAlertButtonSelected);
		}
		
		for(int i=0;i<ConfirmPurchaseAlertButtons.Length;i++) {
			ConfirmPurchaseAlertButtons[i].Data = i;
			ConfirmPurchaseAlertButtons[i].SetValueChangedDelegate(ConfirmPurchaseAlertButtonSelected);
		}
	}

	/// <summary>
	/// Button 0 confirms the purchase and button 1 cancels; both close the alert.
	/// </summary>
	public void ConfirmPurchaseAlertButtonSelected(IUIObject Control) {
		UIButton thisobj = (UIButton)Control;
		
		if(thisobj.Data != null)
		{
			if((int)thisobj.Data == 0) {
				// This flag lets UpdatePurchasedProduct post an analytics event only for a
				// purchase started here.
				updateGoogleAnalytics = true;
				StartCoroutine(PHPChallengeIntegratorScript.purchasingProduct(currentSelectedProduct));
				ConfirmPurchaseAlert.transform.localPosition = AlertHidePos;
			} else if((int)thisobj.Data == 1) {
				ConfirmPurchaseAlert.transform.localPosition = AlertHidePos;
			}			
		}
	}

	/// <summary>
	/// Button 0 only closes the alert. Button 1 leaves this screen and opens the points purchase
	/// flow on the landing page.
	/// </summary>
	public void InsufficientPointsAlertButtonSelected(IUIObject Control) {
		UIButton thisobj = (UIButton)Control;
		
		if(thisobj.Data != null)
		{
			if((int)thisobj.Data == 0) {
				// close
				InsufficientPointsAlert.transform.localPosition = AlertHidePos;
			} else if((int)thisobj.Data == 1) {
				// get more points
				InsufficientPointsAlert.transform.localPosition = AlertHidePos;
				// HideMe runs first so that the landing page UI is shown before the purchase flow
				// starts.
				HideMe(null);
				LandingPage.instance.pageFrom = "profeature";
				MainMenu.instance.HideMe();
				LandingPage.instance.purchasePoints();
				
				if(googleAnalyticsBinderScript != null) {					
					googleAnalyticsBinderScript.PostEvent("GetMorePoints_Tapped_When_InsufficientPoints");
				}
			}
		}
	}

	/// <summary>
	/// Records the chosen product and fills the confirm message. For example, product 2 with its
	/// label at "TOP UP" gives "Do you want to top up 20 Overs pack?".
	/// </summary>
	public void UnlockProductBtnSelected(IUIObject Control) {
		UIButton thisobj = (UIButton)Control;
		
		if(thisobj.Data != null) {
			currentSelectedProduct = (int)thisobj.Data;
			string msg = String.Empty;
			// The label text is set by UpdateLoop, so it decides between the top-up and unlock
			// wording.
			if(UnlockButtonText[currentSelectedProduct].Text == "TOP UP") {
				msg = "Do you want to top up " ;
			} else {
				msg = "Do you want to unlock the " ;
			}
			ConfirmPurchaseAlertMessage.Text = msg + GetProductName(currentSelectedProduct) + " pack?";
			ConfirmPurchaseAlert.transform.localPosition = AlertShowPos;
		}
	}

	bool updateGoogleAnalytics = false;

	/// <summary>
	/// Receives the purchase or sync result: a product index on success, or -1 when points are
	/// insufficient. The remaining time for the product must already be in CONTROLLER, because it
	/// is saved from there.
	/// </summary>
	public void UpdatePurchasedProduct(int productId) {
		if(productId >= 0) {
			string productServerSyncName = "ULP"+productId+"ST";
			// Saves the time of this result so that UpdateLoop can later measure the elapsed time
			// against it.
			PlayerPrefs.SetString(productServerSyncName, DateTime.Now.ToBinary().ToString());
			unlockedProductServerSyncTime[productId] = DateTime.Now;
			
			productServerSyncName = "ULP"+productId+"RT";
			PlayerPrefs.SetString(productServerSyncName, CONTROLLER.unlockedProductRemainingTime[productId].ToString());

			if(googleAnalyticsBinderScript != null && updateGoogleAnalytics == true) {					
				// The event name uses currentSelectedProduct, not productId.
				googleAnalyticsBinderScript.PostEvent("Unlocked_" + GetProductName(currentSelectedProduct));
			}

			UpdateTitleText();
			SavePlayerPrefs.SetPowerUpPoints();
			LandingPage.instance.updatePoints();
		}

		// When this flag is set, the countdown runs once and the screen is shown or refreshed with
		// the new state.
		if(CONTROLLER.proFeatureRequestByUser) {
			UpdateLoop();
			ShowMe();
		}

		// The alert wording follows the selected product's current button label, just as the
		// confirm message does.
		if(productId == -1) {
			if(UnlockButtonText[currentSelectedProduct].Text == "TOP UP") {
				InsufficientPointsAlertMessage.Text = "You don't have sufficient points to top up " + GetProductName(currentSelectedProduct) + " pack.";				
			} else {
				InsufficientPointsAlertMessage.Text = "You don't have sufficient points to unlock the " + GetProductName(currentSelectedProduct) + " pack.";
			}
			InsufficientPointsAlert.transform.localPosition = AlertShowPos;
		}

		// Cleared on every call, so a later result that was not started from the confirm alert
		// posts no event.
		updateGoogleAnalytics = false;
	}

	DateTime currentDateTime;
	TimeSpan DateTimeDifference;
	int elapsedPurchaseTimeInSeconds;
	int elapsedSecs;
	int remainingSecs;
	TimeSpan remainingTimeSpan; 

	/// <summary>
	/// A loop counter shared by PopulateStaticData and UpdateLoop; none of the methods they call
	/// touch it.
	/// </summary>
	private int i;

	/// <summary>
	/// Fills each product's price and description from the CONTROLLER arrays, then refreshes the
	/// points and discount labels.
	/// </summary>
	private void PopulateStaticData() {					
		// -------------- updating pro details in pro.item UIScrollList ---------------
		for(i = 0; i < UnlockProductBtn.Length;i++) {
			productPointsText[i].Text = CONTROLLER.NumberSystem(CONTROLLER.pointsToUnlockProduct[i]) + " Points";
		
			// Products 0 to 4 are overs modes of 10 + 5i overs. For example, i = 3 gives "25 Overs
			// for " plus the validity; 604800 seconds of validity formats as "7 days".
			if(i >= 0 && i <= 4) {
				productDescriptionText[i].Text = (10 + (i*5)).ToString() + " Overs for " + TimeFormatSystem(TimeSpan.FromSeconds(CONTROLLER.unlockingProductValidity[i]));
			} else if (i == 5) {
				productDescriptionText[i].Text = "WCC Tournament for " + TimeFormatSystem(TimeSpan.FromSeconds(CONTROLLER.unlockingProductValidity[i]));
			} else if (i == 6) {
				productDescriptionText[i].Text = "WPL Tournament for " + TimeFormatSystem(TimeSpan.FromSeconds(CONTROLLER.unlockingProductValidity[i]));
			} else if (i == 7) {
				productDescriptionText[i].Text = "SFCL Tournament for " + TimeFormatSystem(TimeSpan.FromSeconds(CONTROLLER.unlockingProductValidity[i]));
			}
		}
		// -------------- updating pro details in pro.item UIScrollList ---------------
		
		if(CONTROLLER.PowerUpPoints > 1) {
			yourPointsDisplayText.Text = "YOU HAVE " + CONTROLLER.NumberSystem(CONTROLLER.PowerUpPoints) + " POINTS";
		} else {
			yourPointsDisplayText.Text = "YOU HAVE " + CONTROLLER.NumberSystem(CONTROLLER.PowerUpPoints) + " POINT";
		}	

		if(CONTROLLER.onDiscount == 1) {
			discountDisplayText.Text = CONTROLLER.discountDisplayTextFromServer;
		} else {
			discountDisplayText.Text = string.Empty;
		}
		
		UpdateTitleText();
	}
	
	private void UpdateTitleText() {		
		// The plural appears only above 1 point, so both 0 and 1 show "POINT".
		if(CONTROLLER.PowerUpPoints > 1) {
			yourPointsDisplayText.Text = "YOU HAVE " + CONTROLLER.NumberSystem(CONTROLLER.PowerUpPoints) + " POINTS";
		} else {
			yourPointsDisplayText.Text = "YOU HAVE " + CONTROLLER.NumberSystem(CONTROLLER.PowerUpPoints) + " POINT";
		}

		if(CONTROLLER.onDiscount == 1) {
			discountDisplayText.Text = CONTROLLER.discountDisplayTextFromServer;
		} else {
			discountDisplayText.Text = string.Empty;
		}
	}

	/// <summary>
	/// Copies the unlock flag and the current status label into the CONTROLLER fields of one
	/// product. UpdateLoop sets the label before calling this method, so the copied text is the new
	/// one; indices outside 0 to 7 change nothing.
	/// </summary>
	private void ProductUnlockedStatus(int productId, int unlocked) {
		if(productId == 0) {
			CONTROLLER.overs10Unlocked = unlocked;
			CONTROLLER.overs10TimeValidityStatus = productPurchaseStatusText[0].Text;
		}
		else if(productId == 1) {
			CONTROLLER.overs15Unlocked = unlocked;
			CONTROLLER.overs15TimeValidityStatus = productPurchaseStatusText[1].Text;
		}
		else if(productId == 2) {
			CONTROLLER.overs20Unlocked = unlocked;
			CONTROLLER.overs20TimeValidityStatus = productPurchaseStatusText[2].Text;
		}
		else if(productId == 3) {
			CONTROLLER.overs25Unlocked = unlocked;
			CONTROLLER.overs25TimeValidityStatus = productPurchaseStatusText[3].Text;
		}
		else if(productId == 4) {
			CONTROLLER.overs30Unlocked = unlocked;
			CONTROLLER.overs30TimeValidityStatus = productPurchaseStatusText[4].Text;
		}
		else if(productId == 5) {
			CONTROLLER.wccTournamentUnlocked = unlocked;
			CONTROLLER.wccTournamentTimeValidityStatus = productPurchaseStatusText[5].Text;
		}
		else if(productId == 6) {
			CONTROLLER.wplTournamentUnlocked = unlocked;
			CONTROLLER.wplTournamentTimeValidityStatus = productPurchaseStatusText[6].Text;
		}
		else if(productId == 7) {
			CONTROLLER.fclTournamentUnlocked = unlocked;
			CONTROLLER.fclTournamentTimeValidityStatus = productPurchaseStatusText[7].Text;
		}
	}


	#region String Conversion
	
	/// <summary>
	/// Maps an index to the display name used in messages and analytics; any other index yields an
	/// empty string.
	/// </summary>
	private string GetProductName(int productId) {
		string productName = string.Empty;

		if(productId == 0) {
			productName = "10 Overs";
		} else if(productId == 1) {
			productName = "15 Overs";
		} else if(productId == 2) {
			productName = "20 Overs";
		} else if(productId == 3) {
			productName = "25 Overs";
		} else if(productId == 4) {
			productName = "30 Overs";
		} else if(productId == 5) {
			productName = "WCC Tournament";
		} else if(productId == 6) {
			productName = "WPL Tournament";
		} else if(productId == 7) {
			productName = "SFCL Tournament";
		}

		return productName;
	}

	/// <summary>
	/// Shows one of the product's two buttons and moves the other away. Any type other than "topup"
	/// or "unlock" leaves both buttons where they are.
	/// </summary>
	private void PositionUnlockTopupBtn(int btnIndex, string type) {
		if(type == "topup") {
			TopupProductBtn[btnIndex].gameObject.transform.localPosition = unlockTopupBtnShowPos;
			UnlockProductBtn[btnIndex].gameObject.transform.localPosition = unlockTopupBtnHidePos;

		} else if(type == "unlock") {
			UnlockProductBtn[btnIndex].gameObject.transform.localPosition = unlockTopupBtnShowPos;				
			TopupProductBtn[btnIndex].gameObject.transform.localPosition = unlockTopupBtnHidePos;
		}
	}

	/// <summary>
	/// Computes each product's remaining time as the saved seconds minus the whole seconds since
	/// the saved sync time. It then updates the product's label, button and CONTROLLER flag, and
	/// reschedules itself: every 1 second when any product has under 100 seconds left, every 10
	/// seconds while any product has time left, or not at all.
	/// </summary>
	private void UpdateLoop() {
		bool invokeAgain = false;
		bool invokeAtFastRate = false;

		currentDateTime = DateTime.Now;
		for(i = 0; i < UnlockProductBtn.Length; i++) {
			// Both a sync time and a purchase record are needed to count down. If a sync time is
			// missing while the remaining time is positive, none of the branches run and the row
			// keeps its previous state.
			if(unlockedProductServerSyncTime[i].Year != 1 && CONTROLLER.unlockedProductRemainingTime[i] != -1) {
				DateTimeDifference = currentDateTime.Subtract(unlockedProductServerSyncTime[i]);
				elapsedSecs = FindSeconds(DateTimeDifference);

				// A negative elapsed time means the device clock is earlier than the saved sync
				// time; the else branch below handles it.
				if(elapsedSecs >= 0) {
					remainingSecs = CONTROLLER.unlockedProductRemainingTime[i] - elapsedSecs;
					remainingTimeSpan = TimeSpan.FromSeconds(remainingSecs);
					// For example, 150 saved seconds with 80 elapsed leaves 70, which switches the
					// loop to the 1-second rate.
					if(remainingSecs > 0 && remainingSecs < 100) {
						invokeAtFastRate = true;
					}

					if(remainingSecs > 0) {
						invokeAgain = true;
						productPurchaseStatusText[i].Text = TimeFormatSystem(remainingTimeSpan) + " left";
						productPurchaseStatusText[i].SetColor(Color.black);
						ProductUnlockedStatus(i, 1);
						UnlockButtonText[i].Text = "TOP UP";
						PositionUnlockTopupBtn(i, "topup");
					} else if(remainingSecs <= 0 && productPurchaseStatusText[i].Text != "Time expired"){
						productPurchaseStatusText[i].Text = "Time expired";
						productPurchaseStatusText[i].SetColor(Color.red);
						ProductUnlockedStatus(i, 0);
						UnlockButtonText[i].Text = "UNLOCK";
						PositionUnlockTopupBtn(i, "unlock");

						// The lock calls on the other menus are skipped while the selected mode is
						// "challengeFriend".
						if(CONTROLLER.unlockProFeatureCurrentlySelectedMode != "challengeFriend") {
							QuickPlay.instance.lockOversAfterValidityExpired();
							TournamentPlay.instance.lockOversAfterValidityExpired();
							WPLTournamentMenu.instance.lockOversAfterValidityExpired();
						}
					}
				} else if(elapsedSecs < 0) {
					// With the clock behind the sync time, the product is shown as locked. The
					// other menus are locked only when the label was not already "Not yet
					// unlocked".
					if (productPurchaseStatusText[i].Text != "Not yet unlocked" && CONTROLLER.unlockProFeatureCurrentlySelectedMode != "challengeFriend") {
						QuickPlay.instance.lockOversAfterValidityExpired();
						TournamentPlay.instance.lockOversAfterValidityExpired();
						WPLTournamentMenu.instance.lockOversAfterValidityExpired();
					}

					productPurchaseStatusText[i].Text = "Not yet unlocked";
					productPurchaseStatusText[i].SetColor(Color.black);
					ProductUnlockedStatus(i, 0);
					UnlockButtonText[i].Text = "UNLOCK";
					PositionUnlockTopupBtn(i, "unlock");
				}
			} else if(CONTROLLER.unlockedProductRemainingTime[i] == 0) {
				// A saved remaining time of exactly 0 without a usable sync time is shown as
				// expired.
				productPurchaseStatusText[i].Text = "Time expired";
				productPurchaseStatusText[i].SetColor(Color.red);
				ProductUnlockedStatus(i, 0);
				UnlockButtonText[i].Text = "UNLOCK";
				PositionUnlockTopupBtn(i, "unlock");
			} else if(CONTROLLER.unlockedProductRemainingTime[i] == -1) {
				productPurchaseStatusText[i].Text = "Not yet unlocked";
				productPurchaseStatusText[i].SetColor(Color.black);
				ProductUnlockedStatus(i, 0);
				UnlockButtonText[i].Text = "UNLOCK";
				PositionUnlockTopupBtn(i, "unlock");
			}
		}

		if(invokeAtFastRate) {
			if(updateLoopInterval != 1) {
				CancelInvoke("UpdateLoop");
				InvokeRepeating("UpdateLoop",1,1);
				updateLoopInterval = 1;
			}
		} else if(invokeAgain) {
			if(updateLoopInterval != 10) {
				CancelInvoke("UpdateLoop");
				InvokeRepeating("UpdateLoop",10,10);
				updateLoopInterval = 10;
			}
		} else if(!invokeAgain) {
			// When no product has time left, the loop stops; the next call from
			// UpdatePurchasedProduct computes the state again.
			CancelInvoke("UpdateLoop");
			updateLoopInterval = -1;
		}
	}

	/// <summary>
	/// Called every 0.1 seconds, but it toggles only after more than 0.25 seconds have passed. The
	/// toggle therefore lands on about every third call, and the text blinks with a period of
	/// roughly 0.3 seconds.
	/// </summary>
	private void HighlightDiscountText() {
		if(highlightTime + 0.25f < Time.time) {
			highlightTime = Time.time;
			
			if(highlightStatus == 0) {
				discountDisplayText.Text = CONTROLLER.discountDisplayTextFromServer;
				highlightStatus = 1;
			} else {
				discountDisplayText.Text = string.Empty;
				highlightStatus = 0;
			}
		}
	}

	/// <summary>
	/// Adds up whole seconds from the span's components and drops any fraction. For example, 1 day
	/// 2 h 3 min 4 s gives 86400 + 7200 + 180 + 4 = 93784. A negative span gives negative
	/// components, so the result is negative too.
	/// </summary>
	private int FindSeconds(TimeSpan DateTimeDiff) {
		int seconds = 0;

		seconds = DateTimeDiff.Days * secondsInADay;
		seconds = seconds + (DateTimeDiff.Hours * secondsInAHour);
		seconds = seconds + (DateTimeDiff.Minutes * secondsInAMinute);
		seconds = seconds + DateTimeDiff.Seconds;

		return seconds;
	}

	/// <summary>
	/// Returns only the largest nonzero unit. A span of zero or less matches no branch and returns
	/// "0 " with an empty unit.
	/// </summary>
	private string TimeFormatSystem(TimeSpan remainingTimeSpan) {
		string formattedOutput = string.Empty;
		int timeInput = 0;
		string formatString = string.Empty;

		if(remainingTimeSpan.Days > 0) {
			timeInput = remainingTimeSpan.Days;
			// Days are rounded up when more than 12 extra hours remain. For example, 2 days 13
			// hours gives "3 days", and 1 day 12 hours gives "1 day".
			if(remainingTimeSpan.Hours > 12) {
				timeInput = timeInput + 1;
			}

			if(timeInput > 1) {
				formatString = "days";
			} else if(timeInput == 1) {
				formatString = "day";
			}
		} else if(remainingTimeSpan.Hours > 0) {
			timeInput = remainingTimeSpan.Hours;
			if(timeInput > 1) {
				formatString = "hours";
			} else if(timeInput == 1) {
				formatString = "hour";
			}
		} else if(remainingTimeSpan.Minutes > 0) {
			timeInput = remainingTimeSpan.Minutes;
			if(timeInput > 1) {
				formatString = "minutes";
			} else if(timeInput == 1) {
				formatString = "minute";
			}
		} else if(remainingTimeSpan.Seconds > 0) {
			timeInput = remainingTimeSpan.Seconds;
			if(timeInput > 1) {
				formatString = "seconds";
			} else if(timeInput == 1) {
				formatString = "second";
			}
		}

		formattedOutput = timeInput + " " + formatString;

		return formattedOutput;
	}
	#endregion //String Conversion

}
