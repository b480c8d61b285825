/*
 * Runs a points-sharing panel with four radio tabs: buddies, offers received, requests received
 * and a transaction log. Each tab sends a form POST to CONTROLLER.PHPChallengeURL through
 * PHPRequest, and PHPResponse routes the reply text by action to an XML handler. That handler
 * fills pointsData, buddyList or pointsLogList and rebuilds scrollList from prefabs. Buddy and
 * request rows open popups that store the chosen user in currentSelectedBuddy and
 * instance.currentSelected, then hand the confirmation to the controller's shared popup. A polling
 * coroutine asks for notices to set the got/asked badges, and UpdateTime counts down
 * CONTROLLER.timetillnextoffer to decide when the accept-offer button may show.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public class SharePoints: MonoBehaviour {
	/// <summary>
	/// Owning controller; it supplies the error and confirm popups, the landing page, the preloader
	/// and the default profile picture, and it reads currentSelected and currentPopup.
	/// </summary>
	public ShoutBoardSharePointsController instance;
	public SharePoints _instance;
	GoogleAnalyticsBinder googleAnalyticsBinderScript;
	public GameObject sharePopup;
	public UIButton sharePopupCloseBT;
	public UIButton okBT;
	public UITextField sharePointsText;
	public SpriteText shareMessage;
	public GameObject buddyPopup;
	public UIStateToggleBtn blockerBT;
	public UIButton requestBT;
	public UIButton shareBT;
	public UIRadioBtn buddies;
	public UIRadioBtn pointsForYou;
	public UIRadioBtn pointsWanted;
	public UIRadioBtn pointsLogtb;
	public GameObject isgot;
	public GameObject isasked;
	public UIScrollList scrollList;
	/// <summary>
	/// Its userid, points and requestid are read when building the sharepoints and requestpoints
	/// forms.
	/// </summary>
	public pointsHolder currentSelectedPoints;
	/// <summary>
	/// Set by showPopup or showRequestPopup and copied into instance.currentSelected when the user
	/// picks request or share.
	/// </summary>
	public chatsMessage currentSelectedBuddy;
	public UIButton acceptoffer;
	public SpriteText points;
	public SpriteText time;
	public GameObject timeBG;
	public GameObject LoadingScreen;
	public GameObject NoMessage;
	public GameObject tab1message;
	public GameObject tab2message;
	public GameObject tab3message;
	public GameObject tab4message;
	public SpriteText NoMessageText;
	/// <summary>
	/// Replaced whole by PopulateRequest or PopulateOffers; row names carry indexes into it, and
	/// GetIDList joins the request ids of whichever list was loaded last.
	/// </summary>
	public pointsHolder[] pointsData;
	public chatsMessage[] buddyList;
	public pointsLog[] pointsLogList;
	/// <summary>
	/// Gate checked by every tab handler and by OfferAccept; the notice checks set it back to true.
	/// </summary>
	public bool isCheck = true;
	public int buddyListLength;
	public int statusCode;
	public string pointsGiven = string.Empty;
	public string pointsAsked = string.Empty;
	public System.TimeSpan t;
	public string timeValue;
	public bool got;
	public bool asked;
	/// <summary>
	/// False while a PHPRequest is in flight and set true again in PHPResponse; a network error
	/// leaves it false.
	/// </summary>
	public bool isLoaded = true;
	public bool isShow;
	/// <summary>
	/// True while an UpdateTime countdown chain is alive; GetNoticeData and GetOfferData check it
	/// before starting another.
	/// </summary>
	public bool isRunning;
	/// <summary>
	/// Whether the panel is showing; when false, notice polling is allowed and network errors stay
	/// silent.
	/// </summary>
	public bool isOpen;
	/// <summary>
	/// Raised when a badge arrives while the panel is closed; while true, both notice checks skip
	/// their request.
	/// </summary>
	public bool isNotification;
	/// <summary>
	/// Countdown step in seconds, picked by UpdateTime from the remaining time.
	/// </summary>
	public float WaitForSecond=10;

	/// <summary>
	/// In the editor the analytics binder is not looked up and stays null, which is why every
	/// PostEvent call below is wrapped in a null check.
	/// </summary>
	void Start() {
		if(!Application.isEditor) {
			googleAnalyticsBinderScript = GameObject.Find("GoogleAnalytics").GetComponent<GoogleAnalyticsBinder>();
		}
		addEventListener();
		// Started by name, so this chain can be ended with StopCoroutine("UpdateTime").
		StartCoroutine("UpdateTime");
	}

	/// <summary>
	/// One countdown pass: it parses the remaining seconds, picks a step that grows with the
	/// remaining time, shows the rounded text, waits one step, subtracts it and then restarts
	/// itself. For example, "125" picks a 10 s step, shows "2 Minutes", and after the wait stores
	/// "115".
	/// </summary>
	IEnumerator UpdateTime() {
		if(CONTROLLER.timetillnextoffer != string.Empty) {
			if(int.Parse(CONTROLLER.timetillnextoffer) > 0) {
				isRunning = true;
				timeBG.SetActive(true);
				time.gameObject.SetActive(true);
				acceptoffer.gameObject.SetActive(false);
				// Step ranges are 1 s up to one minute, 10 s up to one hour, 60 s up to six hours
				// and 600 s beyond that. Each step is no larger than the lower bound of its range,
				// so the subtraction cannot go below zero.
				if(int.Parse(CONTROLLER.timetillnextoffer) > 0 && int.Parse(CONTROLLER.timetillnextoffer) <= 60) {
					WaitForSecond = 1;
				}
				else if(int.Parse(CONTROLLER.timetillnextoffer) > 60 && int.Parse(CONTROLLER.timetillnextoffer) <= 3600) {
					WaitForSecond = 10;
				}
				else if(int.Parse(CONTROLLER.timetillnextoffer) > 3600 && int.Parse(CONTROLLER.timetillnextoffer) <= 21600) {
					WaitForSecond = 60;
				}
				else if(int.Parse(CONTROLLER.timetillnextoffer) > 21600) {
					WaitForSecond = 600;
				}
				time.Text = "Time till next offer : "+TimeConversion(CONTROLLER.timetillnextoffer);
				yield return new WaitForSeconds(WaitForSecond);
				// Subtracts the step actually waited; the int minus float result is stored back as
				// a string and parsed again on the next pass.
				CONTROLLER.timetillnextoffer = (int.Parse(CONTROLLER.timetillnextoffer) - WaitForSecond).ToString();
			}
			else {
				time.Text = "0";
				CONTROLLER.timetillnextoffer = "0";
				time.gameObject.SetActive(false);
				timeBG.SetActive(false);
				if(pointsForYou.Value && scrollList.Count > 0) {
					acceptoffer.gameObject.SetActive(true);
				}
				isRunning = false;
				yield break;
			}
		}
		else {
			time.Text = "0";
			CONTROLLER.timetillnextoffer = "0";
			time.gameObject.SetActive(false);
			timeBG.SetActive(false);
			if(pointsForYou.Value && scrollList.Count > 0) {
				acceptoffer.gameObject.SetActive(true);
			}
			isRunning = false;
			yield break;
		}
	  	// The coroutine restarts rather than looping, so every pass re-reads
	  	// CONTROLLER.timetillnextoffer and picks up any value that GetNoticeData or GetOfferData
	  	// wrote meanwhile.
	  	StartCoroutine("UpdateTime");
	}

	/// <summary>
	/// Shows only the largest nonzero unit, truncated. 3700 s is 1 h 1 m 40 s and becomes "1
	/// Hours", 90000 s becomes "1 Day" and 172800 s becomes "2 Days". Only the day unit has a
	/// singular form.
	/// </summary>
	string TimeConversion(string _time) {
		string _returnValue = string.Empty;
		System.TimeSpan t = System.TimeSpan.FromSeconds(double.Parse(_time));
		if(t.Days == 0) {
			if(t.Hours == 0) {
				if(t.Minutes == 0) {
					if(t.Seconds == 0) {
						_returnValue = "0 Seconds";
					} else {
						_returnValue = (t.Seconds+" Seconds");
					}
				} else {
					_returnValue = (t.Minutes+" Minutes");
				}
			} else {
				_returnValue = (t.Hours+" Hours");
			}
		}
		else if(t.Days == 1) {
			_returnValue = (t.Days +" Day");
		}
		else {
			_returnValue = (t.Days +" Days");
		}

		return _returnValue;
	}

	/// <summary>
	/// Binds each button and tab to its handler; it runs once from Start.
	/// </summary>
	void addEventListener() {
		sharePopupCloseBT.SetValueChangedDelegate(closePopupEvent);
		okBT.SetValueChangedDelegate(okEvent);
		buddies.SetValueChangedDelegate(buddiesTab);
		pointsForYou.SetValueChangedDelegate(pointsForYouTab);
		pointsWanted.SetValueChangedDelegate(pointsWantedTab);
		pointsLogtb.SetValueChangedDelegate(pointsLogTab);
		blockerBT.SetValueChangedDelegate(closeBuddyPopup);
		requestBT.SetValueChangedDelegate(requestPoints);
		shareBT.SetValueChangedDelegate(sharePoints);
		acceptoffer.SetValueChangedDelegate(OfferAccept);
	}

	/// <summary>
	/// Does nothing unless the player is logged in. Otherwise it adds the fields each action needs,
	/// shows the loading screen for every action except requestnotices, and adds a labelled
	/// preloader for the four list loads. An unrecognised action sends only the "action" field, and
	/// PHPResponse ignores its reply.
	/// </summary>
	public IEnumerator PHPRequest(string action) {
		if(CONTROLLER.ChallengeLoginData.InitialLogin) {
			isLoaded = false;
			GameObject tempGO=null;
			WWWForm form = new WWWForm();
			form.AddField("action", action);
			if(action == "requestnotices") {
				form.AddField("uid", CONTROLLER.ChallengeMyUid);
			}
			else if(action == "sharepoints") {
				LoadingScreen.SetActive(true);
				form.AddField("senderid", CONTROLLER.ChallengeMyUid);
				form.AddField("recieverid", currentSelectedPoints.userid);
				form.AddField("amt", currentSelectedPoints.points);
				// A share made without a pending request is sent with request id "0".
				if(currentSelectedPoints.requestid == string.Empty) {
					form.AddField("reqid", "0");
				}
				else {
					form.AddField("reqid", currentSelectedPoints.requestid);
				}
			}
			else if(action == "requestpoints") {
				LoadingScreen.SetActive(true);
				form.AddField("senderid", CONTROLLER.ChallengeMyUid);
				form.AddField("recieverid", currentSelectedPoints.userid);
			}
			else if(action == "getrequests") {
				LoadingScreen.SetActive(true);
				// The preloader is moved to the world origin. Only list loads create one, so
				// tempGO stays null for the other actions.
				tempGO=instance.PHPChallengeIntegratorScript.ShowPreloader("Loading Requests ...");
				tempGO.transform.position = Vector3.zero;
				form.AddField("uid", CONTROLLER.ChallengeMyUid);
			}
			else if(action == "getpoints") {
				LoadingScreen.SetActive(true);
				tempGO=instance.PHPChallengeIntegratorScript.ShowPreloader("Loading Offers ...");
				tempGO.transform.position = Vector3.zero;
				form.AddField("userid", CONTROLLER.ChallengeMyUid);
			}
			else if(action == "offeraccept") {
				LoadingScreen.SetActive(true);
				// Joins the request ids from pointsData, which holds the offers list when accept
				// is pressed from the offers tab.
				string IDList = GetIDList();
				form.AddField("userid", CONTROLLER.ChallengeMyUid);
				form.AddField("ids", IDList);
			}
			else if(action == "getalltransactions") {
				LoadingScreen.SetActive(true);
				tempGO=instance.PHPChallengeIntegratorScript.ShowPreloader("Loading Log ...");
				tempGO.transform.position = Vector3.zero;
				form.AddField("uid", CONTROLLER.ChallengeMyUid);
			}
			else if(action == "buddylist") {
				LoadingScreen.SetActive(true);
				tempGO=instance.PHPChallengeIntegratorScript.ShowPreloader("Loading Buddies ...");
				tempGO.transform.position = Vector3.zero;
				form.AddField("userid", CONTROLLER.ChallengeMyUid);
			}
			WWW download = new WWW(CONTROLLER.PHPChallengeURL, form);
			yield return download;
			// The preloader is removed before the branch, so both error and success paths clear
			// it.
			if(tempGO != null){Destroy(tempGO);}
			// A transport error shows a popup only while the panel is open, and it hides the
			// loading screen here because PHPResponse is skipped.
			if(!string.IsNullOrEmpty(download.error)) {
				if(isOpen) {
					instance.showErrorPopup("Please check your internet connection.");
				}
				LoadingScreen.SetActive(false);
			} else {
				PHPResponse(action,download.text);
			}
		}
	}

	/// <summary>
	/// Endless poll: every CONTROLLER.timeToRefresh seconds it starts itself again as a new
	/// coroutine. While isNotification is true it sends nothing. Otherwise it asks for notices only
	/// when logged in and the panel is closed, and it re-enables isCheck either way.
	/// </summary>
	public IEnumerator CheckInternetAndLoginStatus() {
		if(!isNotification) {
			if(CONTROLLER.ChallengeLoginData.InitialLogin && !isOpen) {
				StartCoroutine(PHPRequest("requestnotices"));
				isCheck = true;
			}else {
				isCheck=true;
			}
		}
		yield return new WaitForSeconds(CONTROLLER.timeToRefresh);
		StartCoroutine(CheckInternetAndLoginStatus());
	}

	/// <summary>
	/// Single-shot form of the polling check, with the same conditions and no rescheduling.
	/// </summary>
	public void CheckNotification() {
		if(!isNotification) {
			if(CONTROLLER.ChallengeLoginData.InitialLogin && !isOpen) {
				StartCoroutine(PHPRequest("requestnotices"));
				isCheck = true;
			}else {
				isCheck=true;
			}
		}
	}

	/// <summary>
	/// Routes the reply by the action that produced it. requestnotices leaves the loading screen
	/// alone because that request never showed it.
	/// </summary>
	void PHPResponse(string action, string downloadText) {
		isLoaded = true;
		if(action == "requestnotices") {
			GetNoticeData(downloadText);
		}
		else if(action == "sharepoints") {
			LoadingScreen.SetActive(false);
			GetShareData(downloadText);
		}
		else if(action == "requestpoints") {
			LoadingScreen.SetActive(false);
			GetRequestData(downloadText);
		}
		else if(action == "getrequests") {
			LoadingScreen.SetActive(false);
			PopulateRequest(downloadText);
		}
		else if(action == "getpoints") {
			LoadingScreen.SetActive(false);
			PopulateOffers(downloadText);
		}
		else if(action == "offeraccept") {
			LoadingScreen.SetActive(false);
			GetOfferData(downloadText);
		}
		else if(action == "getalltransactions") {
			LoadingScreen.SetActive(false);
			PopulateLog(downloadText);
		}
		else if(action == "buddylist") {
			LoadingScreen.SetActive(false);
			PopulateBuddies(downloadText);
		}
	}

	public void ClearShareLists() {
		scrollList.ClearList(true);
	}

	/// <summary>
	/// Joins request ids with "|", with none after the last: ids "11", "12", "13" give "11|12|13",
	/// and an empty pointsData gives an empty string.
	/// </summary>
	string GetIDList() {
		string _returnValue = string.Empty;
		for(int i = 0; i < pointsData.Length; i++) {
			_returnValue += pointsData[i].requestid;
			if(i != (pointsData.Length-1)) {
				_returnValue += "|";
			}
		}
		return _returnValue;
	}

	/// <summary>
	/// Acts only when this tab has become the selected one, the panel is open and isCheck is set.
	/// It hides the other tabs' header messages when logged in, clears the list and loads buddies.
	/// </summary>
	void buddiesTab(IUIObject obj) {
		if(buddies.Value && isCheck && isOpen) {
			if(CONTROLLER.ChallengeLoginData.InitialLogin) {
				tab2message.SetActive(false);
				tab3message.SetActive(false);
				tab4message.SetActive(false);
			}
			acceptoffer.gameObject.SetActive(false);
			NoMessage.SetActive(false);
			ClearShareLists();
			StartCoroutine(PHPRequest("buddylist"));
		}
	}

	void pointsForYouTab(IUIObject obj) {
		if(pointsForYou.Value && isCheck && isOpen) {
			if(CONTROLLER.ChallengeLoginData.InitialLogin) {
				tab1message.SetActive(false);
				tab3message.SetActive(false);
				tab4message.SetActive(false);
			}
			NoMessage.SetActive(false);
			// Clears the controller's notification flag only if the offers badge was up, then
			// drops the local badge before loading offers.
			if(got) {
				instance.isNotification = false;
			}
			got = false;
			isgot.SetActive(false);
			ClearShareLists();
			StartCoroutine(PHPRequest("getpoints"));
		}
	}

	void pointsWantedTab(IUIObject obj) {
		if(pointsWanted.Value && isCheck && isOpen) {
			if(CONTROLLER.ChallengeLoginData.InitialLogin) {
				tab1message.SetActive(false);
				tab2message.SetActive(false);
				tab4message.SetActive(false);
			}
			acceptoffer.gameObject.SetActive(false);
			NoMessage.SetActive(false);
			if(isasked != null) {
				instance.isNotification = false;
			}
			// Opening the requests tab clears the asked badge before the requests are fetched.
			asked = false;
			isasked.SetActive(false);
			ClearShareLists();
			StartCoroutine(PHPRequest("getrequests"));
		}
	}

	/// <summary>
	/// Loads the transaction log. Like the other tabs, it hides the accept button, since that
	/// button belongs only to the offers tab.
	/// </summary>
	void pointsLogTab(IUIObject obj) {
		if(pointsLogtb.Value && isCheck && isOpen) {
			if(CONTROLLER.ChallengeLoginData.InitialLogin) {
				tab1message.SetActive(false);
				tab2message.SetActive(false);
				tab3message.SetActive(false);
			}
			acceptoffer.gameObject.SetActive(false);
			NoMessage.SetActive(false);
			ClearShareLists();
			StartCoroutine(PHPRequest("getalltransactions"));
		}
	}

	void GetNoticeData(string downloadText) {
		XMLParser _parser = new XMLParser();
		XMLNode _node = _parser.Parse(downloadText);
		string temp = string.Empty;
		if(_node.ContainsKey("requestnotices"))	{
			XMLNodeList _StatusNodeList = (XMLNodeList)_node["requestnotices"];
			XMLNode _statusNode = (XMLNode)_StatusNodeList[0];
			XMLNodeList _statusList = (XMLNodeList)_statusNode["status"];
			XMLNode __statusNode = (XMLNode)_statusList[0];
			statusCode = int.Parse((string)__statusNode["_text"]);

			XMLNodeList _timetillnextoffer = (XMLNodeList)_statusNode["timetillnextoffer"];
			XMLNode _timetillnextofferNode = (XMLNode)_timetillnextoffer[0];
			CONTROLLER.timetillnextoffer = (string)_timetillnextofferNode["_text"];

			XMLNodeList _myCurrentPoints = (XMLNodeList)_statusNode["mycurrentpoints"];
			XMLNode _myCurrentPointsNode = (XMLNode)_myCurrentPoints[0];
			string _mycurrentpoint = (string)_myCurrentPointsNode["_text"];

			XMLNodeList _euServer = (XMLNodeList)_statusNode["ePoints"];
			XMLNode _euServerNode = (XMLNode)_euServer[0];
			string euServer = (string)_euServerNode["_text"];

			XMLNodeList _key = (XMLNodeList)_statusNode["ekey"];
			XMLNode _keyNode = (XMLNode)_key[0];
			string key = (string)_keyNode["_text"];

			string decrypt = Encryption.decryptPointsSystem(euServer,int.Parse(key));

			if(isOpen) {
				// The label shows the locally held CONTROLLER.PowerUpPoints, not a value read from
				// this reply.
				points.Text="Points : "+CONTROLLER.NumberSystem(CONTROLLER.PowerUpPoints);
				instance.landingPage.updatePoints();
			}

			// Starts a countdown for any value other than "0" unless one is already running.
			if(CONTROLLER.timetillnextoffer != "0" && !isRunning) {
				isRunning = true;
				StartCoroutine(UpdateTime());
			}
			XMLNodeList _gotN = (XMLNodeList)_statusNode["pointsgot"];
			XMLNode _gotNode = (XMLNode)_gotN[0];
			temp = (string)_gotNode["_text"];
			// Any nonzero count raises the flag, and zero clears it.
			if(int.Parse(temp) != 0) {
				got = true;
			}else {
				got = false;
			}
			XMLNodeList _askN = (XMLNodeList)_statusNode["pointsasked"];
			XMLNode _askNode = (XMLNode)_askN[0];
			string temp1 = (string)_askNode["_text"];
			if(int.Parse(temp1) != 0) {
				asked = true;
			}else {
				asked = false;
			}

			SetShareNotification();
			// A badge that arrives while the panel is closed sets isNotification, which pauses
			// further polling.
			if(!isOpen) {
				if(got || asked) {
					isNotification = true;
				}
			}
			// The landing-page badge is only switched on here.
			if(asked || got) {
				instance.landingPage.newShareNotification.GetComponent<Renderer>().enabled=true;
			}
		}
	}

	/// <summary>
	/// Badges show only for a logged-in player; logging out hides both whatever got and asked hold.
	/// </summary>
	void SetShareNotification() {
		if(CONTROLLER.ChallengeLoginData.InitialLogin) {
			if(got) {
				isgot.SetActive(true);
			}else {
				isgot.SetActive(false);
			}
			if(asked) {
				isasked.SetActive(true);
			}else {
				isasked.SetActive(false);
			}
		}else {
			isgot.SetActive(false);
			isasked.SetActive(false);
		}
	}

	/// <summary>
	/// Handles the share reply. Status 1 updates the points, refreshes the requests tab if it is
	/// selected, posts analytics and checks achievements. Any other status gets the "yet to accept"
	/// message.
	/// </summary>
	void GetShareData(string downloadText) {
		XMLParser _parser = new XMLParser();
		XMLNode _node = _parser.Parse(downloadText);
		if(_node.ContainsKey("sharepoints"))	{
			XMLNodeList _StatusNodeList = (XMLNodeList)_node["sharepoints"];
			XMLNode _statusNode = (XMLNode)_StatusNodeList[0];
			XMLNodeList _statusList = (XMLNodeList)_statusNode["status"];
			XMLNode __statusNode = (XMLNode)_statusList[0];
			int _statusCode = int.Parse((string)__statusNode["_text"]);
			if(_statusCode == 1) {
				instance.showErrorPopup("Points shared successfully");
				XMLNodeList _myCurrentPoints = (XMLNodeList)_statusNode["mycurrentpoints"];
				XMLNode _myCurrentPointsNode = (XMLNode)_myCurrentPoints[0];
				string _mycurrentpoint = (string)_myCurrentPointsNode["_text"];

				XMLNodeList _euServer = (XMLNodeList)_statusNode["ePoints"];
				XMLNode _euServerNode = (XMLNode)_euServer[0];
				string euServer = (string)_euServerNode["_text"];

				XMLNodeList _key = (XMLNodeList)_statusNode["ekey"];
				XMLNode _keyNode = (XMLNode)_key[0];
				string key = (string)_keyNode["_text"];

				string decrypt = Encryption.decryptPointsSystem(euServer,int.Parse(key));
				// The new balance is taken only when the decrypted ePoints matches the plain
				// mycurrentpoints text. Otherwise the old CONTROLLER.PowerUpPoints is kept, but it
				// is still shown and saved.
				if(decrypt == _mycurrentpoint) {
					CONTROLLER.PowerUpPoints = int.Parse(decrypt);
				}
				points.Text="Points : "+CONTROLLER.NumberSystem(CONTROLLER.PowerUpPoints);
				instance.landingPage.updatePoints();
				SavePlayerPrefs.SetPowerUpPoints();

				// Only the requests tab is reloaded, because a share made from it answers one of
				// its rows.
				if(pointsWanted.Value) {
					scrollList.ClearList(true);
				}
				if(pointsWanted.Value) {
					StartCoroutine(PHPRequest("getrequests"));
				}
				if(googleAnalyticsBinderScript != null) {
					googleAnalyticsBinderScript.PostEvent("SharePoints");
				}
				StartCoroutine(instance.PHPChallengeIntegratorScript.SharedPointsAchievments());
			} else{
				instance.showErrorPopup("Your buddy is yet to accept his previous offer.");
			}
		}
	}

	/// <summary>
	/// Status 1 confirms the request and 2 refuses it; any other status is silent.
	/// </summary>
	void GetRequestData(string downloadText) {
		XMLParser _parser = new XMLParser();
		XMLNode _node = _parser.Parse(downloadText);
		if(_node.ContainsKey("requestpoints"))	{
			XMLNodeList _StatusNodeList = (XMLNodeList)_node["requestpoints"];
			XMLNode _statusNode = (XMLNode)_StatusNodeList[0];
			XMLNodeList _statusList = (XMLNodeList)_statusNode["status"];
			XMLNode __statusNode = (XMLNode)_statusList[0];
			int _statusCode = int.Parse((string)__statusNode["_text"]);
			if(_statusCode == 1) {
				instance.showErrorPopup("Points requested successfully");
				if(googleAnalyticsBinderScript != null) {
					googleAnalyticsBinderScript.PostEvent("RequestPoints");
				}
			} else if(_statusCode == 2) {
				instance.showErrorPopup("Your request can not be placed at the moment.");
			}
		}
	}

	/// <summary>
	/// Status 1 without a requests element shows the empty-tab message. A requests element without
	/// sender children returns leaving the list as the tab handler cleared it. Status 0 is a
	/// connection error, and any other status shows NoMessage with whatever text was set last.
	/// </summary>
	void PopulateRequest(string downloadText) {
		XMLParser _parser = new XMLParser();
		XMLNode _node = _parser.Parse(downloadText);
		int _count;
		if(_node.ContainsKey("getrequests"))	{
			XMLNodeList _StatusNodeList = (XMLNodeList)_node["getrequests"];
			XMLNode _statusNode = (XMLNode)_StatusNodeList[0];
			XMLNodeList _statusList = (XMLNodeList)_statusNode["status"];
			XMLNode __statusNode = (XMLNode)_statusList[0];
			string __status = (string)__statusNode["_text"];
			int _statusCode = int.Parse(__status);
			if(_statusCode == 1) {
				if(!_statusNode.ContainsKey("requests")) {
					NoMessageText.Text = "None of your buddies have requested you for points.";
					tab3message.SetActive(false);
					NoMessage.SetActive(true);
					return;
				}
				XMLNodeList _requests = (XMLNodeList)_statusNode["requests"];
				XMLNode _requestsNode = (XMLNode)_requests[0];
				if(!_requestsNode.ContainsKey("sender")) {
					return;
				}
				XMLNodeList _senderLists = (XMLNodeList)_requestsNode["sender"];
				_count = _senderLists.Count;
				// The array is replaced, not appended to, so its indexes match the row names built
				// next.
				pointsData = new pointsHolder[_count];
				for(int i=0;i<_count;i++)	{
					XMLNode _senderNode = (XMLNode)_senderLists[i];
					pointsData[i] = new pointsHolder();
					pointsData[i].username = (string)_senderNode["@username"];
					pointsData[i].userid = (string)_senderNode["@uid"];
					// For requests, requestid holds the server's reqID attribute.
					pointsData[i].requestid = (string)_senderNode["@reqID"];
				}
				BuildRequestList();
			} else if(_statusCode == 0) {
				instance.showErrorPopup("Connection Error.");
			}else {
				NoMessage.SetActive(true);
			}
		}
	}

	/// <summary>
	/// Clears the list and builds one row per pointsData entry. Each row is named "Request"+i so
	/// its button handler can recover the index.
	/// </summary>
	void BuildRequestList() {
		ClearShareLists();
		if(scrollList.Count == 0) {
			for(int i=0; i<pointsData.Length; i++) {
				GameObject tempObj = Instantiate(Resources.Load("ShoutBoardSharePoints/SharePointsPrefab")) as GameObject;
				tempObj.name="Request"+i;
				// The first SpriteText in the prefab is the name label.
				tempObj.GetComponentsInChildren<SpriteText>()[0].Text = pointsData[i].username;
				pointsData[i].localButton = tempObj.GetComponentInChildren<UIListButton>();
				pointsData[i].localButton.SetValueChangedDelegate(showRequestPopup);
				StartCoroutine(ADDITEM(tempObj));
				tempObj.SetActive(true);
			}
			tab3message.SetActive(true);
		}
	}

	/// <summary>
	/// Takes the clicked button's parent row name and drops the first 7 characters, the length of
	/// "Request": "Request4" gives 4 and selects pointsData[4].
	/// </summary>
	void showRequestPopup(IUIObject obj) {
		string _name = obj.gameObject.transform.parent.name;
		_name = _name.Remove(0,7);
		int num = int.Parse(_name);
		currentSelectedBuddy = new chatsMessage();
		currentSelectedBuddy.userid = pointsData[num].userid;
		currentSelectedBuddy.userName = pointsData[num].username;
		// The request id travels in the chatMessage field of the selected buddy.
		currentSelectedBuddy.chatMessage = pointsData[num].requestid;
		instance.currentSelected = new chatsMessage();
		instance.currentSelected = currentSelectedBuddy;
		sharePopup.SetActive(true);
		instance.currentPopup = "share";
		shareMessage.Text = "How much points do you want to share to "+currentSelectedBuddy.userName+" ?";
	}

	/// <summary>
	/// Same flow as PopulateRequest, reading "shares" instead of "requests"; each sender carries a
	/// shareID and an amount.
	/// </summary>
	void PopulateOffers(string downloadText) {
		XMLParser _parser = new XMLParser();
		XMLNode _node = _parser.Parse(downloadText);
		int _count;
		if(_node.ContainsKey("getpoints"))	{
			XMLNodeList _StatusNodeList = (XMLNodeList)_node["getpoints"];
			XMLNode _statusNode = (XMLNode)_StatusNodeList[0];
			XMLNodeList _statusList = (XMLNodeList)_statusNode["status"];
			XMLNode __statusNode = (XMLNode)_statusList[0];
			string __status = (string)__statusNode["_text"];
			int _statusCode = int.Parse(__status);
			if(_statusCode == 1) {
				if(!_statusNode.ContainsKey("shares")) {
					NoMessageText.Text = "No points to accept right now. Request your buddies.";
					tab2message.SetActive(false);
					NoMessage.SetActive(true);
					return;
				}
				XMLNodeList _requests = (XMLNodeList)_statusNode["shares"];
				XMLNode _requestsNode = (XMLNode)_requests[0];
				if(!_requestsNode.ContainsKey("sender")) {
					return;
				}
				XMLNodeList _senderLists = (XMLNodeList)_requestsNode["sender"];
				_count = _senderLists.Count;
				pointsData = new pointsHolder[_count];
				for(int i=0;i<_count;i++)	{
					XMLNode _senderNode = (XMLNode)_senderLists[i];
					pointsData[i] = new pointsHolder();
					pointsData[i].username = (string)_senderNode["@username"];
					pointsData[i].userid = (string)_senderNode["@uid"];
					pointsData[i].requestid = (string)_senderNode["@shareID"];
					pointsData[i].points = (string)_senderNode["@amount"];
				}
				BuildOfferList();
			} else if(_statusCode == 0) {
				instance.showErrorPopup("Connection Error.");
			}else {
				NoMessage.SetActive(true);
			}
		}
	}

	/// <summary>
	/// Offer rows get no click handler; label 0 is the sender and label 1 the amount. The accept
	/// button appears only when the countdown string is non-empty and at zero or below; an empty
	/// string leaves the button as it was.
	/// </summary>
	void BuildOfferList() {
		ClearShareLists();
		if(scrollList.Count == 0) {
			for(int i=0; i<pointsData.Length; i++) {
				GameObject tempObj = Instantiate(Resources.Load("ShoutBoardSharePoints/SharePointsPrefab")) as GameObject;
				tempObj.name="Offer"+i;
				tempObj.GetComponentsInChildren<SpriteText>()[0].Text = pointsData[i].username;
				tempObj.GetComponentsInChildren<SpriteText>()[1].Text = pointsData[i].points;
				StartCoroutine(ADDITEM(tempObj));
				tempObj.SetActive(true);
			}
			isShow=true;
			tab2message.SetActive(true);
			if(CONTROLLER.timetillnextoffer != string.Empty && int.Parse(CONTROLLER.timetillnextoffer) <= 0) {
				acceptoffer.gameObject.SetActive(true);
				time.gameObject.SetActive(false);
				timeBG.SetActive(false);
			}
		}
	}

	/// <summary>
	/// Handles the accept reply. Status 1 updates points under the same decrypt match as
	/// GetShareData, stores the new countdown and reloads the offers list. Status 2 is a connection
	/// error; other statuses are silent.
	/// </summary>
	void GetOfferData(string downloadText) {
		XMLParser _parser = new XMLParser();
		XMLNode _node = _parser.Parse(downloadText);
		if(_node.ContainsKey("offer"))	{
			XMLNodeList _StatusNodeList = (XMLNodeList)_node["offer"];
			XMLNode _statusNode = (XMLNode)_StatusNodeList[0];
			XMLNodeList _statusList = (XMLNodeList)_statusNode["status"];
			XMLNode __statusNode = (XMLNode)_statusList[0];
			int _statusCode = int.Parse((string)__statusNode["_text"]);
			if(_statusCode == 1) {
				instance.showErrorPopup("Points added successfully");
				if(googleAnalyticsBinderScript != null) {
					googleAnalyticsBinderScript.PostEvent("AcceptPoints");
				}
				XMLNodeList _myCurrentPoints = (XMLNodeList)_statusNode["mycurrentpoints"];
				XMLNode _myCurrentPointsNode = (XMLNode)_myCurrentPoints[0];
				string _mycurrentpoint = (string)_myCurrentPointsNode["_text"];

				XMLNodeList _euServer = (XMLNodeList)_statusNode["ePoints"];
				XMLNode _euServerNode = (XMLNode)_euServer[0];
				string euServer = (string)_euServerNode["_text"];

				XMLNodeList _key = (XMLNodeList)_statusNode["ekey"];
				XMLNode _keyNode = (XMLNode)_key[0];
				string key = (string)_keyNode["_text"];

				string decrypt = Encryption.decryptPointsSystem(euServer,int.Parse(key));
				if(decrypt == _mycurrentpoint) {
					CONTROLLER.PowerUpPoints = int.Parse(decrypt);
				}
				points.Text="Points : "+CONTROLLER.NumberSystem(CONTROLLER.PowerUpPoints);
				instance.landingPage.updatePoints();
				SavePlayerPrefs.SetPowerUpPoints();

				XMLNodeList _timetillnextoffer = (XMLNodeList)_statusNode["timetillnextoffer"];
				XMLNode _timetillnextofferNode = (XMLNode)_timetillnextoffer[0];
				CONTROLLER.timetillnextoffer = (string)_timetillnextofferNode["_text"];
				// A positive countdown starts the timer unless one is already running.
				if(CONTROLLER.timetillnextoffer != string.Empty && int.Parse(CONTROLLER.timetillnextoffer) > 0 && !isRunning) {
					isRunning = true;
					Debug.Log("Start3");
					StartCoroutine(UpdateTime());
					timeBG.SetActive(true);
					acceptoffer.gameObject.SetActive(false);
					Debug.Log("Here");
				}

				// The button is hidden whatever the countdown, and it returns only through
				// UpdateTime or BuildOfferList.
				acceptoffer.gameObject.SetActive(false);
				scrollList.ClearList(true);
				StartCoroutine(PHPRequest("getpoints"));
			} else if(_statusCode == 2) {
				instance.showErrorPopup("Connection Error.");
			}
		}
	}

	/// <summary>
	/// The log has two empty cases: no transactions element, or one with no log children. Both show
	/// a message. pointsgiven and pointstaken are optional, and a reply without them keeps the
	/// previous values.
	/// </summary>
	void PopulateLog(string downloadText) {
		XMLParser _parser = new XMLParser();
		XMLNode _node = _parser.Parse(downloadText);
		int _count;
		if(_node.ContainsKey("getalltransactions"))	{
			XMLNodeList _StatusNodeList = (XMLNodeList)_node["getalltransactions"];
			XMLNode _statusNode = (XMLNode)_StatusNodeList[0];
			XMLNodeList _statusList = (XMLNodeList)_statusNode["status"];
			XMLNode __statusNode = (XMLNode)_statusList[0];
			string __status = (string)__statusNode["_text"];
			int _statusCode = int.Parse(__status);
			if(_statusCode == 1) {
				if(!_statusNode.ContainsKey("transactions")) {
					NoMessageText.Text = "Seems like you have neither shared nor received points yet.";
					tab4message.SetActive(false);
					NoMessage.SetActive(true);
					return;
				}
				XMLNodeList _transactions = (XMLNodeList)_statusNode["transactions"];
				XMLNode _transactionsNode = (XMLNode)_transactions[0];
				if(!_transactionsNode.ContainsKey("log")) {
					NoMessageText.Text = "Seems like you have neither shared or Received points yet.";
					tab4message.SetActive(false);
					NoMessage.SetActive(true);
					return;
				}
				XMLNodeList _senderLists = (XMLNodeList)_transactionsNode["log"];
				_count = _senderLists.Count;
				// Each log entry keeps the amounts sent and got as raw strings.
				pointsLogList = new pointsLog[_count];
				for(int i=0;i<_count;i++)	{
					XMLNode _senderNode = (XMLNode)_senderLists[i];
					pointsLogList[i] = new pointsLog();
					pointsLogList[i].username = (string)_senderNode["@username"];
					pointsLogList[i].pointsSent = (string)_senderNode["@amtsent"];
					pointsLogList[i].pointsGot = (string)_senderNode["@amtgot"];
				}
				if(_statusNode.ContainsKey("pointsgiven")) {
					XMLNodeList _pointsgiven = (XMLNodeList)_statusNode["pointsgiven"];
					XMLNode _pointsgivenNode = (XMLNode)_pointsgiven[0];
					pointsGiven = (string)_pointsgivenNode["_text"];
				}
				if(_statusNode.ContainsKey("pointstaken")) {
					XMLNodeList _pointsAsked = (XMLNodeList)_statusNode["pointstaken"];
					XMLNode _pointsAskedNode = (XMLNode)_pointsAsked[0];
					pointsAsked = (string)_pointsAskedNode["_text"];
				}
				BuildLogList();
			} else if(_statusCode == 0) {
				instance.showErrorPopup("Connection Error.");
			}else {
				NoMessageText.Text = "Seems like you have neither shared or Received points yet.";
				tab4message.SetActive(false);
				NoMessage.SetActive(true);
			}
		}
	}

	/// <summary>
	/// Label 0 is the name, label 1 the amount got and label 2 the amount sent. A value of exactly
	/// "0" is shown as "None".
	/// </summary>
	void BuildLogList() {
		ClearShareLists();
		if(scrollList.Count == 0) {
			for(int i=0; i<pointsLogList.Length; i++) {
				GameObject tempObj = Instantiate(Resources.Load("ShoutBoardSharePoints/LogList")) as GameObject;
				tempObj.name="Log"+i;
				tempObj.GetComponentsInChildren<SpriteText>()[0].Text = pointsLogList[i].username;
				if(pointsLogList[i].pointsGot == "0") {
					tempObj.GetComponentsInChildren<SpriteText>()[1].Text = "None";
				} else {
					tempObj.GetComponentsInChildren<SpriteText>()[1].Text = pointsLogList[i].pointsGot;
				}
				if(pointsLogList[i].pointsSent == "0") {
					tempObj.GetComponentsInChildren<SpriteText>()[2].Text = "None";
				} else {
					tempObj.GetComponentsInChildren<SpriteText>()[2].Text = pointsLogList[i].pointsSent;
				}
				StartCoroutine(ADDITEM(tempObj));
				tempObj.SetActive(true);
			}
			tab4message.SetActive(true);
		}
	}

	/// <summary>
	/// Any status other than 1, including unexpected ones, shows a connection error. A missing
	/// buddys element and a buddys element without users both show the same empty message.
	/// </summary>
	void PopulateBuddies(string downloadText) {
		XMLParser _parser = new XMLParser();
		XMLNode _node = _parser.Parse(downloadText);
		int _count;
		if(_node.ContainsKey("buddylist"))	{
			XMLNodeList _StatusNodeList = (XMLNodeList)_node["buddylist"];
			XMLNode _statusNode = (XMLNode)_StatusNodeList[0];
			XMLNodeList _statusList = (XMLNodeList)_statusNode["status"];
			XMLNode __statusNode = (XMLNode)_statusList[0];
			string __status = (string)__statusNode["_text"];
			int _statusCode = int.Parse(__status);
			if(_statusCode == 1) {
				if(!_statusNode.ContainsKey("buddys")) {
					NoMessageText.Text = "You don't have any buddies yet. Why don't you add some.";
					tab1message.SetActive(false);
					NoMessage.SetActive(true);
					return;
				}
				XMLNodeList _buddyLists = (XMLNodeList)_statusNode["buddys"];
				XMLNode _buddyListsNode = (XMLNode)_buddyLists[0];
				if(!_buddyListsNode.ContainsKey("user")) {
					NoMessageText.Text = "You don't have any buddies yet. Why don't you add some.";
					tab1message.SetActive(false);
					NoMessage.SetActive(true);
					return;
				}
				XMLNodeList _buddies = (XMLNodeList)_buddyListsNode["user"];
				_count = _buddies.Count;
				buddyList = new chatsMessage[_count];
				for(int i=0;i<_count;i++)	{
					XMLNode _buddyNode = (XMLNode)_buddies[i];
					buddyList[i] = new chatsMessage();
					buddyList[i].userName = (string)_buddyNode["@name"];
					buddyList[i].profilePicture = (string)_buddyNode["@profileimage"];
					buddyList[i].userid = (string)_buddyNode["@uid"];
					// Every entry here is marked as a buddy, since it came from the buddy list.
					buddyList[i].isBuddy = 1;
				}
				BuildBuddyList();
			} else {
				instance.showErrorPopup("Connection Error.");
			}
		}
	}

	/// <summary>
	/// Rows are named "Buddy"+i for showPopup. Each profile picture downloads on its own coroutine
	/// into the renderer of the first UIStateToggleBtn in the row.
	/// </summary>
	void BuildBuddyList() {
		ClearShareLists();
		if(scrollList.Count == 0) {
			for(int i=0; i<buddyList.Length; i++) {
				GameObject tempObj = Instantiate(Resources.Load("ShoutBoardSharePoints/Buddies")) as GameObject;
				tempObj.name="Buddy"+i;
				tempObj.GetComponentsInChildren<SpriteText>()[0].Text = buddyList[i].userName;
				GameObject profilePic = tempObj.GetComponentsInChildren<UIStateToggleBtn>()[0].gameObject;
				StartCoroutine(DisplayProfilePicture(buddyList[i].profilePicture, profilePic));
				buddyList[i].localButton = tempObj.GetComponentInChildren<UIListButton>();
				buddyList[i].localButton.SetValueChangedDelegate(showPopup);
				StartCoroutine(ADDITEM(tempObj));
				tempObj.SetActive(true);
			}
			tab1message.SetActive(true);
		}
	}

	/// <summary>
	/// Rows enter scrollList only after 0.2 s, so within that window scrollList.Count does not
	/// include them yet.
	/// </summary>
	IEnumerator ADDITEM(GameObject temp) {
		yield return new WaitForSeconds(0.2f);
		scrollList.AddItem(temp);
	}

	/// <summary>
	/// Starts with a 4x4 placeholder that LoadImageIntoTexture resizes to the downloaded image. On
	/// a download error the renderer is left unchanged, and an empty or null path uses the
	/// controller's default picture.
	/// </summary>
	IEnumerator DisplayProfilePicture(string _imagePath, GameObject _go)	{
		Texture2D ProfilePic2D = new Texture2D(4, 4, TextureFormat.ARGB32, false);
		if (_imagePath != null && _imagePath != string.Empty) {
			WWW www = new WWW(_imagePath);
			yield return www;
			if (www.isDone) {
				if (www.error == null || www.error == string.Empty) {
					www.LoadImageIntoTexture(ProfilePic2D);
					// The row may have been destroyed by ClearList while the download ran; Unity's
					// destroyed-object null check skips it then.
					if (_go != null) {
						_go.GetComponent<Renderer>().material.mainTexture = ProfilePic2D;
					}
				}
			}
		}
		else if (_go != null) {
			_go.GetComponent<Renderer>().material.mainTexture = instance.defaultProfilePic;
		}
	}

	void closePopupEvent(IUIObject obj) {
		sharePointsText.Text=string.Empty;
		sharePopup.SetActive(false);
		sharePointsText.Text=string.Empty;
	}

	/// <summary>
	/// IsNumber allows digits only, so signs, decimals and spaces are rejected with no message.
	/// IsNumber returns true on an empty string, so the explicit empty check stops it before
	/// double.Parse runs. Zero is rejected.
	/// </summary>
	void okEvent(IUIObject obj) {
		if(IsNumber(sharePointsText.Text) && sharePointsText.Text != string.Empty && double.Parse(sharePointsText.Text) != 0) {
			// The amount is checked against the balance first, then against the share cap. With
			// 500 points and a cap of 200, "300" passes the balance check and fails the cap,
			// giving the maximum message.
			if(double.Parse(sharePointsText.Text) <= double.Parse(CONTROLLER.PowerUpPoints.ToString()))	{
				if(double.Parse(sharePointsText.Text) <= double.Parse(CONTROLLER.maxShareLimit.ToString())) {
					sharePopup.SetActive(false);
					instance.currentPopup = "share";
					// On success the text field is kept, so the confirm popup still has the chosen
					// amount.
					instance.popupMessage.Text="Are you sure you want to share "+sharePointsText.Text+" Points to "+instance.currentSelected.userName+" ?";
					instance.popupConfirm.SetActive(true);
				}else {
					sharePopup.SetActive(false);
					sharePointsText.Text=string.Empty;
					instance.showErrorPopup("You can share only a max of "+CONTROLLER.NumberSystem(CONTROLLER.maxShareLimit)+" Points.");
				}
			}
			else {
				sharePopup.SetActive(false);
				sharePointsText.Text=string.Empty;
				instance.showErrorPopup("You don't have sufficient points to share.");
			}
		}
	}

	/// <summary>
	/// Drops the 5 characters of "Buddy" from the row name: "Buddy12" selects buddyList[12].
	/// </summary>
	void showPopup(IUIObject obj) {
		string _name = obj.gameObject.transform.parent.name;
		_name = _name.Remove(0,5);
		int num = int.Parse(_name);
		currentSelectedBuddy = new chatsMessage();
		currentSelectedBuddy = buddyList[num];
		buddyPopup.SetActive(true);
	}

	void closeBuddyPopup(IUIObject obj) {
		buddyPopup.SetActive(false);
	}

	/// <summary>
	/// Marks the pending confirmation as a request and closes the buddy popup.
	/// </summary>
	void requestPoints(IUIObject obj) {
		instance.currentSelected = new chatsMessage();
		instance.currentSelected = currentSelectedBuddy;
		instance.popupConfirm.SetActive(true);
		instance.popupMessage.Text="Do you want to request "+currentSelectedBuddy.userName+" for points ?";
		instance.currentPopup = "request";
		buddyPopup.SetActive(false);
	}

	/// <summary>
	/// Opens the amount popup for the buddy chosen in showPopup; okEvent continues from there.
	/// </summary>
	void sharePoints(IUIObject obj) {
		instance.currentSelected = new chatsMessage();
		instance.currentSelected = currentSelectedBuddy;
		sharePopup.SetActive(true);
		instance.currentPopup = "share";
		shareMessage.Text = "How much points do you want to share to "+currentSelectedBuddy.userName+" ?";
		buddyPopup.SetActive(false);
	}

	/// <summary>
	/// Gated only on isCheck, not on isOpen.
	/// </summary>
	void OfferAccept(IUIObject obj) {
		if(isCheck) {
			StartCoroutine(PHPRequest("offeraccept"));
		}
	}

	/// <summary>
	/// Returns true for an empty string, since All is true on no characters.
	/// </summary>
	public bool IsNumber(string value) {
		return value.All(char.IsDigit);
	}
}
