/*
 * Runs the in-app store page for buying point packs. On Start it subscribes to the billing events
 * of the store named by CONTROLLER.STORE, covers itself with a loading page and asks that store
 * for its five packs; when product data arrives the labels are filled in and the page moves to
 * CONTROLLER.SHOWPOS. A buy button's zero-based index becomes a 1-based pack number, a store
 * purchase is started, and the store's success callback credits the matching PointsArray amount,
 * syncs it and saves it. Every exit goes through HideMe, which unsubscribes the events and
 * destroys the page before the next page is chosen from scene and game state.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Prime31;

public class PurchasePage : MonoBehaviour {
	
	/// <summary>
	/// Assigned in Awake, so it refers to the most recently woken page and gives other code static
	/// access to it.
	/// </summary>
	public static PurchasePage instance;
	private LoadPlayerPrefs loadPlayerPrefsScript;
	private PHPChallengeIntegrator PHPChallengeIntegratorScript;
	private Scoreboard scoreboardScript;
	private MatchEarnings matchEarningsScript;
	private LandingPage LandingPageScript;
	private UnlockProFeatures UnlockProFeaturesScript;
	private ButtonSource ButtonSoundScript;

	/// <summary>
	/// Points credited per pack, indexed by PurchasedIndex (0 to 4); each entry is parsed with
	/// int.Parse at credit time, so it must stay a plain integer string.
	/// </summary>
	private string[] PointsArray = new string[]{"100000", "240000", "400000", "560000", "700000"};
	
	/// <summary>
	/// Read by BackKeySelected; HideMe clears it so a back press during teardown does nothing.
	/// </summary>
	public bool BackKeyEnable;
	public UIButton BackBtn;
	
	public GameObject KindleInAppManager;

	public SpriteText[] PriceText;
	public SpriteText[] PointsText;
	public SpriteText[] DollarText;
	public SpriteText PointsStatus;
	public UIButton[] BuyButton;
	public UIStateToggleBtn[] BuyToggleButton;
	public string currency;
	public int currentProductId;
	/// <summary>
	/// Google price strings, slot n holding the price of pack n+1; allocated and filled by
	/// PriceListValues.
	/// </summary>
	string[] productvalues;
	private GameObject inAppManagerGO;
	/// <summary>
	/// Zero-based pack index saved before the store call and read later by SuccessFullPurchase, so
	/// it must be set before any success callback can fire.
	/// </summary>
	private int PurchasedIndex;
	private Transform _transform;
	
	/// <summary>
	/// Which references get filled depends on the scene: MainMenu gets LandingPage (plus
	/// UnlockProFeatures in the free build), Ground gets Scoreboard and MatchEarnings, and the rest
	/// stay null. GameObject.Find returns null for a missing path, so the chained GetComponent
	/// would throw.
	/// </summary>
	protected void Awake () {
		instance = this;
		loadPlayerPrefsScript = GameObject.Find("LoadPlayerPrefs").GetComponent<LoadPlayerPrefs>();
		if(ManageScene.activeSceneName() == "MainMenu") {
			LandingPageScript = GameObject.Find("GUIContainer/00_GameModeNew").GetComponent<LandingPage>();
			if(CONTROLLER.isFreeVersion) {
				UnlockProFeaturesScript = GameObject.Find("UnlockProFeatures").GetComponent<UnlockProFeatures>();
			}
		} else if(ManageScene.activeSceneName() == "Ground") {
			scoreboardScript = GameObject.Find("GUIContainer/03_Scoreboard").GetComponent<Scoreboard>();
			matchEarningsScript = GameObject.Find("GUIContainer/18_PointsEarned").GetComponent<MatchEarnings>();
		}	
		PHPChallengeIntegratorScript = GameObject.Find("PHPChallengeIntegrator").GetComponent<PHPChallengeIntegrator>();
		ButtonSoundScript = GameObject.Find("ButtonSource").GetComponent<ButtonSource>();
		_transform = transform;
		BackKeyEnable = true;
	}
	
	/// <summary>
	/// Buttons are wired and billing events subscribed before the store is initialised, because the
	/// store's replies arrive only through those events. In the editor the page keeps its position
	/// and purchases are simulated in BuyProduct.
	/// </summary>
	protected void Start () {
		if (GoogleAnalyticsBinder.instance!=null) {
			GoogleAnalyticsBinder.instance.PostEvent ("PurchasePoints_Store");
		}
		
		AddEventListener();
		// The toggle buttons get their handlers one second later through Invoke, which calls the
		// method by name.
		Invoke("_toggleEventListener",1f);
		
		EnableEvents();
		
		UpdatePoints();
		if(Application.isEditor) {
			
		} else {
			ShowLoadingPage();
			// The page stays off-screen until ProductsReceived or itemDataRequestFinishedEvent
			// moves it to SHOWPOS.
			_transform.localPosition = CONTROLLER.HIDEPOS;
			if(CONTROLLER.STORE == "android") {
				string publicKey = "YOUR_GOOGLE_PLAY_PUBLIC_KEY";
				// The reply comes back as billingSupportedEvent or billingNotSupportedEvent.
				GoogleIAB.init(publicKey);
			} else if (CONTROLLER.STORE == "kindle") {
				if(KindleInAppManager != null) {
					inAppManagerGO = (GameObject) Instantiate(KindleInAppManager);
					// The free build uses the GF prefix and the paid build GP, following the same
					// pattern BuyProduct builds, e.g. pack 3 in the free build is "GFIAP3-001".
					string[] array = new string[5];
					if (CONTROLLER.isFreeVersion)
					{
						array[0] = "GFIAP1-001";
						array[1] = "GFIAP2-001";
						array[2] = "GFIAP3-001";
						array[3] = "GFIAP4-001";
						array[4] = "GFIAP5-001";
					}
					else
					{
						array[0] = "GPIAP1-001";
						array[1] = "GPIAP2-001";
						array[2] = "GPIAP3-001";
						array[3] = "GPIAP4-001";
						array[4] = "GPIAP5-001";
					}
					AmazonIAP.initiateItemDataRequest(array);
				} else {
					ProductsFailed("Oops! Sorry we don't find any items to purchase. Try again later");	
				}
			} else if (CONTROLLER.STORE == "gionee") {
				// The "gionee" store sends no product request, so the page is shown at once.
				HideLoadingPage();
				_transform.localPosition = CONTROLLER.SHOWPOS;
			}
		}
	}
	
	private void AddEventListener() {//Add all UI elements listener
		// Buy Button
		for(int i=0;i<BuyButton.Length;i++) {
			// Data stores the zero-based index that the click handler reads back.
			BuyButton[i].Data = i;
			BuyButton[i].SetValueChangedDelegate(BuyButtonSelected);
			if(ButtonSoundScript != null) {
				BuyButton[i].soundOnClick = ButtonSoundScript.audioSource;
			}
		}
		BackBtn.SetValueChangedDelegate(BackSelected);
		if(ButtonSoundScript != null) {
			BackBtn.soundOnClick = ButtonSoundScript.audioSource;
		}
	}

	private void _toggleEventListener() {//Add all UI elements listener
		// Buy Button
		for(int i=0;i<BuyToggleButton.Length;i++) {
			BuyToggleButton[i].Data = i;
			BuyToggleButton[i].SetValueChangedDelegate(_buttonSelected);
		}
	}
	private void _buttonSelected (IUIObject Control) {//Called when a button is selected
		UIStateToggleBtn button = Control as UIStateToggleBtn;
		if(button != null) {
			// Data is turned back into an int by concatenating it to an empty string and parsing
			// the result.
			int id = (int.Parse(""+button.Data));
			BuyProduct(id);
		}
	}

	private void ChangeTextColor() {
		for(int i=0;i<PriceText.Length;i++) {
			PriceText[i].gameObject.GetComponent<Renderer>().material.color = new Color(1,1,0,1);
			PointsText[i].gameObject.GetComponent<Renderer>().material.color = new Color(1,1,0,1);
			DollarText[i].gameObject.GetComponent<Renderer>().material.color = Color.black;
		}
	}
	
	/// <summary>
	/// Stores the index in currentProductId, which is only logged, and then starts the purchase.
	/// </summary>
	private void BuyButtonSelected (IUIObject Control) {//Called when a button is selected
		UIButton button = Control as UIButton;
		if(button != null) {
			int id = (int.Parse(""+button.Data));
			currentProductId = id;
			Debug.Log("BuyButton::::::::::::Clicked");
			Debug.Log("IAP_Firebase Clicked pushed"+currentProductId);
			Debug.Log("currency"+currency);
			Debug.Log( "productvalues"+ (productvalues != null && currentProductId < productvalues.Length ? productvalues[currentProductId] : ""));
			BuyProduct(id);
		}
	}

	/// <summary>
	/// Formats CONTROLLER.PowerUpPoints with NumberSystem and writes it between two Color values
	/// into the status label; runs at Start and after each credited purchase.
	/// </summary>
	private void UpdatePoints () {	
		string formatedPowerUpPointsValue = CONTROLLER.NumberSystem(CONTROLLER.PowerUpPoints);
		PointsStatus.Text = "You have "+new Color(1,1,0)+formatedPowerUpPointsValue+new Color(1,1,1)+" points.";
	}

	/// <summary>
	/// Turns the zero-based button index into a 1-based pack number, e.g. index 2 gives ProductID 3
	/// and "mppointpack3", sets PurchasedIndex 2, and a success credits PointsArray[2], 400000
	/// points. Offline, only a popup is shown and PurchasedIndex is left unchanged.
	/// </summary>
	public void BuyProduct(int ProductID) {
		ProductID++;
		ShowLoadingPage();
		if(Application.isEditor) {
			// The editor credits the pack at once, without any store.
			PurchasedIndex = ProductID-1;
			SuccessFullPurchase();
		} else {
			if(Application.internetReachability == NetworkReachability.NotReachable) {
				Debug.Log("BuyButton::::::::::::Failed");
				CONTROLLER.PopupText = "No internet connection. Make sure your internet connection is available.";
				ShowPopUp();
			} else {
				string productId = "mppointpack"+ProductID;
				PurchasedIndex = ProductID-1;
				if(CONTROLLER.STORE == "android") {
					GoogleIAB.purchaseProduct(productId);
				} else if (CONTROLLER.STORE == "kindle") {
					if (CONTROLLER.isFreeVersion)
					{
						productId = "GFIAP" + ProductID + "-001";
					}
					else
					{
						productId = "GPIAP" + ProductID + "-001";
					}
					AmazonIAP.initiatePurchaseRequest(productId);
				} else if (CONTROLLER.STORE == "gionee") {
					// For "gionee" no purchase is made; the loading page is only removed.
					HideLoadingPage();
				}
			}
		}
	}
	
	/// <summary>
	/// Shows the error popup, then leaves the page: back to the results when the game is completed,
	/// otherwise to the power-up page.
	/// </summary>
	public void ProductsFailed(string error) {
		CONTROLLER.PopupText = error;
		ShowPopUp();
		if(CONTROLLER.gameCompleted) {
			BackSelected(null);
		} else {
			GoToPowerUpPage(null);	
		}
	}
	
	/// <summary>
	/// Adds the same amount to both earnedPoints and PowerUpPoints, starts the server sync
	/// coroutine, refreshes the label and saves. On "kindle" PopupText is set but only the loading
	/// page is hidden, without a popup.
	/// </summary>
	public void SuccessFullPurchase() {//Event for CONTROLLER.PowerUpPoints purchase
		if (GoogleAnalyticsBinder.instance!=null) {
			GoogleAnalyticsBinder.instance.PostEvent ("Successful_Purchase");
		}
		Debug.Log("BuyButton::::::::::::Purchased");
		Debug.Log("PurchasedIndex:::"+PurchasedIndex);
		// PurchasedIndex must be 0 to 4 here, or the array lookup throws.
		CONTROLLER.earnedPoints = CONTROLLER.earnedPoints + int.Parse(PointsArray[PurchasedIndex]);
		CONTROLLER.PowerUpPoints = CONTROLLER.PowerUpPoints+int.Parse(PointsArray[PurchasedIndex]);
		StartCoroutine(PHPChallengeIntegratorScript.syncMyPoints());
		CONTROLLER.PopupText = "Purchase successfully done.";
		UpdatePoints();
		SavePlayerPrefs.SetPowerUpPoints();
		if(CONTROLLER.STORE != "kindle"){
			ShowPopUp();
		}
		else {
			HideLoadingPage();	
		}
	}
	
	/// <summary>
	/// Subscribed directly to AmazonIAPManager.purchaseFailedEvent; Google failures take the
	/// matching path in purchaseFailedEvent.
	/// </summary>
	public void PurchasedFailed(string errorStr) {//Event for CONTROLLER.PowerUpPoints purchase
		if (GoogleAnalyticsBinder.instance!=null) {
			GoogleAnalyticsBinder.instance.PostEvent ("Failed_Purchase");
		}
		Debug.Log("BuyButton::::::::::::Failed");
		CONTROLLER.PopupText = "Purchase Failed. "+errorStr;
		if(CONTROLLER.STORE != "kindle"){
			ShowPopUp();
		}else
			HideLoadingPage();
	}	
	
	/// <summary>
	/// Follows the same pattern as PurchasedFailed, with a fixed cancel message.
	/// </summary>
	public void purchaseCancelled(string errorStr) {//Event for CONTROLLER.PowerUpPoints purchase
		if (GoogleAnalyticsBinder.instance!=null) {
			GoogleAnalyticsBinder.instance.PostEvent ("Cancelled_Purchase");
		}
		Debug.Log("BuyButton::::::::::::Cancelled");
		CONTROLLER.PopupText = "Purchase was cancelled.";
		if(CONTROLLER.STORE != "kindle"){
			ShowPopUp();
		}
		else
			HideLoadingPage();
	}	
	
	/// <summary>
	/// HideMe runs first; Unity's Destroy takes effect at the end of the frame, so the rest of this
	/// method still runs. The destination depends on scene, LandingPage.pageFrom and
	/// CONTROLLER.gameCompleted.
	/// </summary>
	public void BackSelected (IUIObject Control) {//Called when a button is selected
		HideMe();
		if(ManageScene.activeSceneName() == "MainMenu") {
			if(LandingPageScript.pageFrom == "landingpage") {
				LandingPageScript.ShowMe();
			}else if(LandingPageScript.pageFrom == "profeature" && CONTROLLER.isFreeVersion) {
				LandingPageScript.ShowMe();
				UnlockProFeaturesScript.ShowMe();
			} else {
				// Any other pageFrom value, including "profeature" in the paid build, rebuilds the
				// power-up page from its prefab.
				GameObject gameObj = Resources.Load("Prefabs/20_PowerUpPage") as GameObject;
				GameObject go = (GameObject)Instantiate(gameObj);
				go.name = "PowerUpPage";
				go.transform.localPosition = CONTROLLER.SHOWPOS;
			}
		} else {
			if(CONTROLLER.gameCompleted) {
				matchEarningsScript.gameObject.transform.localPosition = CONTROLLER.SHOWPOS;
			} else {
				// Pauses gameplay while the power-up popup is shown; nothing here restores the
				// time scale.
				Time.timeScale = 0;
				scoreboardScript.Hide(true);
				scoreboardScript.HidePowerUps(true);
				GameObject gameObj = Resources.Load("Prefabs/PowerupPopup2") as GameObject;
				GameObject go = (GameObject)Instantiate(gameObj);
				go.name = "PowerupPopup";
				go.transform.localPosition = CONTROLLER.SHOWPOS;
				// The position is set twice so that z ends at 0.5 while x and y come from SHOWPOS.
				go.transform.localPosition = new Vector3(go.transform.localPosition.x, go.transform.localPosition.y, 0.5f);
			}
		}
	}

	/// <summary>
	/// The in-game popup is used only in the Ground scene when firstTimeInTheGame is non-zero;
	/// every other case takes the LandingPage branches.
	/// </summary>
	public void GoToPowerUpPage (IUIObject Control) {//Called when a button is selected
		HideMe();
		if(ManageScene.activeSceneName() == "Ground" && CONTROLLER.firstTimeInTheGame != 0) {
			Time.timeScale = 0;
			scoreboardScript.Hide(true);
			scoreboardScript.HidePowerUps(true);
			GameObject gameObj = Resources.Load("Prefabs/PowerupPopup2") as GameObject;
			GameObject go = (GameObject)Instantiate(gameObj);
			go.name = "PowerupPopup";
			go.transform.localPosition = CONTROLLER.SHOWPOS;
			go.transform.localPosition = new Vector3(go.transform.localPosition.x, go.transform.localPosition.y, 0.5f);
		} else {
			if(LandingPageScript.pageFrom == "landingpage") {
				LandingPageScript.ShowMe();
			}
			else if(LandingPageScript.pageFrom == "profeature" && CONTROLLER.isFreeVersion) {
				LandingPageScript.ShowMe();
				UnlockProFeaturesScript.ShowMe();
			} else {
				GameObject gameObj = Resources.Load("Prefabs/20_PowerUpPage") as GameObject;
				GameObject go = (GameObject)Instantiate(gameObj);
				go.name = "PowerUpPage";
				go.transform.localPosition = CONTROLLER.SHOWPOS;
			}
		}
	}
	
	/// <summary>
	/// Ignored after HideMe; otherwise the same choice as ProductsFailed: results when the game is
	/// completed, else the power-up page.
	/// </summary>
	public void BackKeySelected() {
		if(BackKeyEnable) {
			if(CONTROLLER.gameCompleted) {
				BackSelected(BackBtn);
			} else {
				GoToPowerUpPage(null);
			}
		}
	}
	
	/// <summary>
	/// Subscribes to static store events. DisableEvents, called from HideMe, removes the same
	/// handlers under the same STORE check; the static events would otherwise keep pointing at the
	/// destroyed page.
	/// </summary>
	private void EnableEvents() {
		Debug.Log("EnableEvents" );
		if(CONTROLLER.STORE == "android") {
			Debug.Log("EnableEventsandroid" );
			GoogleIABManager.billingSupportedEvent += billingSupportedEvent;
			GoogleIABManager.billingNotSupportedEvent += billingNotSupportedEvent;
			GoogleIABManager.queryInventorySucceededEvent += queryInventorySucceededEvent;
			GoogleIABManager.queryInventoryFailedEvent += queryInventoryFailedEvent;
			GoogleIABManager.purchaseSucceededEvent += purchaseSucceededEvent;
			GoogleIABManager.purchaseFailedEvent += purchaseFailedEvent;
			GoogleIABManager.consumePurchaseSucceededEvent += consumePurchaseSucceededEvent;
			GoogleIABManager.consumePurchaseFailedEvent += consumePurchaseFailedEvent;
		} else if (CONTROLLER.STORE == "kindle") {
			AmazonIAPManager.itemDataRequestFailedEvent += itemDataRequestFailedEvent;
			AmazonIAPManager.itemDataRequestFinishedEvent += itemDataRequestFinishedEvent;
			// Amazon failures go straight to PurchasedFailed, which takes a single string.
			AmazonIAPManager.purchaseFailedEvent += PurchasedFailed;
			AmazonIAPManager.purchaseSuccessfulEvent += purchaseSuccessfulEvent;
		}
	}
	
	
	private void DisableEvents() {
		if(CONTROLLER.STORE == "android") {
			GoogleIABManager.billingSupportedEvent -= billingSupportedEvent;
			GoogleIABManager.billingNotSupportedEvent -= billingNotSupportedEvent;
			GoogleIABManager.queryInventorySucceededEvent -= queryInventorySucceededEvent;
			GoogleIABManager.queryInventoryFailedEvent -= queryInventoryFailedEvent;
			GoogleIABManager.purchaseSucceededEvent -= purchaseSucceededEvent;
			GoogleIABManager.purchaseFailedEvent -= purchaseFailedEvent;
			GoogleIABManager.consumePurchaseSucceededEvent -= consumePurchaseSucceededEvent;
			GoogleIABManager.consumePurchaseFailedEvent -= consumePurchaseFailedEvent;
		} else if (CONTROLLER.STORE == "kindle") {
			AmazonIAPManager.itemDataRequestFailedEvent -= itemDataRequestFailedEvent;
			AmazonIAPManager.itemDataRequestFinishedEvent -= itemDataRequestFinishedEvent;
			AmazonIAPManager.purchaseFailedEvent -= PurchasedFailed;
			AmazonIAPManager.purchaseSuccessfulEvent -= purchaseSuccessfulEvent;
		}
	}
	
	/// <summary>
	/// Returns a single space.
	/// </summary>
	public string GetBundleIdentifier() {
		string identifier = " ";
		return identifier;
	}

	/// <summary>
	/// Each caller sets CONTROLLER.PopupText first; the loading page is hidden before the popup
	/// prefab is placed at z 2.
	/// </summary>
	private void ShowPopUp(){
		HideLoadingPage();
		GameObject gameObj = Resources.Load("Prefabs/22_PopupHolder1") as GameObject;
		GameObject go = (GameObject)Instantiate(gameObj);
		go.name = "PopupHolder";
		go.transform.localPosition = CONTROLLER.SHOWPOS;
		go.transform.localPosition = new Vector3(go.transform.localPosition.x, go.transform.localPosition.y, 2f);
	}

	/// <summary>
	/// Sets SceneIsLoading, which HideLoadingPage and HideMe clear; the prefab is placed at z 0.5.
	/// </summary>
	private void ShowLoadingPage() {
		CONTROLLER.SceneIsLoading = true;
		GameObject gameObj = Resources.Load("Prefabs/23_LoadingPage") as GameObject;
		GameObject go = (GameObject)Instantiate(gameObj);
		go.name = "LoadingPage";
		go.transform.localPosition = CONTROLLER.SHOWPOS;
		go.transform.localPosition = new Vector3(go.transform.localPosition.x, go.transform.localPosition.y, 0.5f);
	}
	
	/// <summary>
	/// Works even when no loading page exists, since the instance is null-checked before the flag
	/// is cleared.
	/// </summary>
	private void HideLoadingPage() {
		if(LoadingPage.instance!=null) {
			LoadingPage.instance.HideMe();
		}
		CONTROLLER.SceneIsLoading = false;
	}
	
	/// <summary>
	/// Tears down in this order: the instantiated Amazon manager, the flags, the event
	/// subscriptions, the page itself, and then unused assets.
	/// </summary>
	public void HideMe() {
		if(inAppManagerGO != null) {
			Destroy(inAppManagerGO);
		}
		CONTROLLER.SceneIsLoading = false;
		BackKeyEnable = false;
		DisableEvents();
		Destroy(this.gameObject);
		Resources.UnloadUnusedAssets();
	}

	/// <summary>
	/// Stores the current full-screen state and leaves full screen; SetDefaultScreen switches back
	/// only if that stored state was true, so this must run first.
	/// </summary>
	public void CheckForScreenResolution()
	{
		CONTROLLER.isFullScreen = Screen.fullScreen;
		if (CONTROLLER.isFullScreen)
		{
			Screen.fullScreen = !Screen.fullScreen;
		}
	}

	public void SetDefaultScreen()
	{
		if (CONTROLLER.isFullScreen)
		{
			Screen.fullScreen = !Screen.fullScreen;
		}
	}

	/* Android Inapp */


	public void billingSupportedEvent()
	{
		Debug.Log("billingSupportedEvent");
		// Once billing is confirmed, the five packs are queried.
		RequestProducts();
	}
	
	
	public void billingNotSupportedEvent(string error)
	{
		ProductsFailed(error);
	}
	
	
	void RequestProducts()
	{
		string[] productIdentifiers = new string[5];
		productIdentifiers[0] = "mppointpack1";
		productIdentifiers[1] = "mppointpack2";
		productIdentifiers[2] = "mppointpack3";
		productIdentifiers[3] = "mppointpack4";
		productIdentifiers[4] = "mppointpack5";
		// The result arrives as queryInventorySucceededEvent or queryInventoryFailedEvent.
		GoogleIAB.queryInventory( productIdentifiers );
	}
	
	
	public void queryInventorySucceededEvent( List<GooglePurchase> purchases, List<GoogleSkuInfo> skus )
	{
		Debug.Log( "queryInventorySucceededEvent = " + skus.Count );
		// Only a non-empty SKU list shows the page. All five packs are then consumed, because
		// Google billing will not let a managed product be bought again while it is still owned.
		if(skus.Count > 0) {
			ProductsReceived(purchases, skus);
			GoogleIAB.consumeProduct("mppointpack1");
			GoogleIAB.consumeProduct("mppointpack2");
			GoogleIAB.consumeProduct("mppointpack3");
			GoogleIAB.consumeProduct("mppointpack4");
			GoogleIAB.consumeProduct("mppointpack5");
			
		} else {
			ProductsFailed("Oops! Sorry we don't find any items to purchase. Try again later");	
		}
	}
	
	
	public void queryInventoryFailedEvent( string error )
	{
		ProductsFailed("Oops! Sorry we don't find any items to purchase. Try again later");
	}
	
	private void ProductsReceived(List<GooglePurchase> purchases, List<GoogleSkuInfo> skus) {
		HideLoadingPage();
		// skus[0] is safe because the caller checks that Count is above zero.
		Debug.Log( "Currency"+skus[0].priceCurrencyCode);
		
		PriceListValues(purchases, skus);		
		_transform.localPosition = CONTROLLER.SHOWPOS;
		
	}
	
	
	/// <summary>
	/// Prices are matched by productId, not by list order, so the SKUs may come back in any order;
	/// unknown ids are only logged. The currency is taken from pack 1 alone.
	/// </summary>
	void PriceListValues(List<GooglePurchase> purchases, List<GoogleSkuInfo> skus) {
		// The array is allocated only on the first call and reused afterwards.
		if(productvalues==null) {
			Debug.Log( "productvalues");
			productvalues = new string[skus.Count];
		}
		Debug.Log("PriceListValuesskus.Count"+skus.Count+"productvalues.Length"+productvalues.Length);
		for(int i=0;i<skus.Count;i++){
			if(skus[i].productId == "mppointpack1"){
				Debug.Log("mppointpack1"+i+skus[i].productId);
				currency = skus[i].priceCurrencyCode;
				productvalues[0]=skus[i].price;
				DollarText[0].Text = skus[i].priceCurrencyCode+" " +skus[i].price;
			} else if(skus[i].productId == "mppointpack2"){
				Debug.Log("mppointpack2"+i+skus[i].productId);
				productvalues[1]=skus[i].price;
				DollarText[1].Text = skus[i].priceCurrencyCode+" "+skus[i].price;
			} else if(skus[i].productId == "mppointpack3"){
				Debug.Log("mppointpack3"+i+skus[i].productId);
				productvalues[2]=skus[i].price;
				DollarText[2].Text =skus[i].priceCurrencyCode+" "+skus[i].price;
			} else if(skus[i].productId == "mppointpack4"){
				Debug.Log("mppointpack4"+i+skus[i].productId);
				productvalues[3]=skus[i].price;
				DollarText[3].Text = skus[i].priceCurrencyCode+" "+skus[i].price;
			} else if(skus[i].productId  == "mppointpack5" ){
				Debug.Log("mppointpack5"+i+skus[i].productId);
				productvalues[4]=skus[i].price;
				DollarText[4].Text = skus[i].priceCurrencyCode+" "+skus[i].price;
			}
			else {
				Debug.Log("Not Anything");
			}
			
		}
		
	}
	
	
	/// <summary>
	/// Credits the pack first, then consumes it so the same pack can be bought again.
	/// </summary>
	public void purchaseSucceededEvent( GooglePurchase purchase )
	{
		Debug.Log( "purchaseSucceededEvent: " + purchase+" :: "+purchase.productId );
		SuccessFullPurchase();
		GoogleIAB.consumeProduct(purchase.productId);
	}
	
	/// <summary>
	/// Subscribed in EnableEvents; the consume result needs no action.
	/// </summary>
	public void consumePurchaseSucceededEvent(GooglePurchase purchase) {
		
	}
	
	
	/* Kindle Inapp */
	public void itemDataRequestFailedEvent() {
		ProductsFailed("Oops! Sorry we don't find any items to purchase. Try again later");	
	}
	
	/// <summary>
	/// Amazon items are labelled "BUY" by list position instead of with prices, then the page is
	/// shown.
	/// </summary>
	public void itemDataRequestFinishedEvent( List<string> unavailableSkus, List<AmazonItem> skus ) {
		if(skus.Count > 0) {
			HideLoadingPage();
			for(int i=0;i<skus.Count;i++) {
				DollarText[i].Text = "BUY";
			}
			
			_transform.localPosition = CONTROLLER.SHOWPOS;
		} else {
			ProductsFailed("Oops! Sorry we don't find any items to purchase. Try again later");
		}
	}
	
	/// <summary>
	/// Credits the pack chosen through PurchasedIndex; the receipt itself is not read.
	/// </summary>
	public void purchaseSuccessfulEvent( AmazonReceipt receipt ) {
		SuccessFullPurchase();
	}
	
	
	/// <summary>
	/// Google failure path; it mirrors PurchasedFailed with the Google event's signature.
	/// </summary>
	private void purchaseFailedEvent( string error,int response ) {
		if (GoogleAnalyticsBinder.instance!=null) {
			GoogleAnalyticsBinder.instance.PostEvent ("Failed_Purchase");
		}
		CONTROLLER.PopupText = "Purchase Failed. "+error;
		if(CONTROLLER.STORE != "kindle"){
			ShowPopUp();
		}
		else
			HideLoadingPage();
	}
	
	
	/// <summary>
	/// Subscribed in EnableEvents; a failed consume is ignored.
	/// </summary>
	private void consumePurchaseFailedEvent( string error ) {
		
	}
}
