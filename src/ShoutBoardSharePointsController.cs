/*
 * Runs a chat board panel and its switch to a points-sharing panel. On start it downloads a
 * settings XML with the refresh interval and share limit, and wires every button to a handler.
 * Server calls all go through the PHPRequest coroutine, keyed by an action string. PHPResponse
 * routes each reply to a reader that parses the XML and passes a numeric flag to a status handler,
 * which may start another request, rebuild the message rows or show the message box. Popup choices
 * are kept in currentPopup and currentSelected, so a row must be picked through showPopup before
 * yesInvoke can act on it. Much of the UI state lives on the SharePoints object in _instance and
 * in static CONTROLLER fields.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class ShoutBoardSharePointsController : MonoBehaviour
{
    /// <summary>
    /// Assigned in Start; panelClose also reads its mainPanelBlocker through this static.
    /// </summary>
    public static ShoutBoardSharePointsController instance;
    /// <summary>
    /// The SharePoints component whose loading screen, popups, list, isCheck gate and share fields
    /// this controller drives; it must be assigned before any tab, popup or request runs.
    /// </summary>
    public SharePoints _instance;
    public PHPChallengeIntegrator PHPChallengeIntegratorScript;
    //GoogleAnalytics
    GoogleAnalyticsBinder googleAnalyticsBinderScript;

    /// <summary>
    /// Holds "share", "report", "add" or "request"; yesInvoke reads it to pick what the confirm
    /// button does.
    /// </summary>
    public string currentPopup = string.Empty;
    public string currentMainTab = "Shout";
    public string currentSubTab = string.Empty;
    //UI GameObjects
    public GameObject mainPanel;
    public GameObject topBar;
    public GameObject chatMessageHolder;
    public GameObject bottomBar;
    public GameObject loginError;
    public GameObject closeButton;

    public GameObject popup;
    public GameObject popupConfirm;
    public GameObject popupMessageBox;

    public UIButton popupCloseBt;
    //UI Radio Button
    public UIRadioBtn shoutBoard;
    public UIRadioBtn sharePoints;
    
    public UIRadioBtn buddies;
    public UIRadioBtn pointsForYou;
    public UIRadioBtn pointsWanted;
    public UIRadioBtn pointsLog;

    //UI Panels
    public GameObject shoutPanel;
    public GameObject sharePanel;
    public GameObject shareTabs;

    //UI Blocker
    public GameObject mainPanelBlocker;
    public GameObject popupBlocker;
    public GameObject popupConfirmBlocker;
    public UIStateToggleBtn popupBlockerBt;
    public UIStateToggleBtn popupConfirmBlockerBt;

    //Local Variables
    int messageCount;

    /// <summary>
    /// Messages from the last getmessages reply, in the same order as the "Message{i}" row names,
    /// so showPopup can map a tapped row back to its entry.
    /// </summary>
    chatsMessage[] chatMessages;
    /// <summary>
    /// The message row the user picked; reportmessage and setbuddy take their ids from it, and
    /// yesInvoke copies its user into share requests.
    /// </summary>
    public chatsMessage currentSelected;

    /// <summary>
    /// True while the board is shown; it decides whether network errors raise a popup and whether a
    /// newer message reloads the list or only lights the landing page notification.
    /// </summary>
    public bool isOpen;
    /// <summary>
    /// Set when a newer message is flagged; while true, the polling checks send nothing.
    /// </summary>
    public bool isNotification;

    /// <summary>
    /// The send button's collider, disabled while an addmessage request is in flight and enabled
    /// again after it, so one message is not posted twice.
    /// </summary>
    Collider sendCollider;

    //Popup Variables
    public UIButton addToBuddiesBt;
    public UIButton reportUserBt;
    public UIButton sharePointsBt;

    //Error Message
    public SpriteText popupMessage;
    public SpriteText errorMessage;

    //Landing Page Object
    public LandingPage landingPage;

    //UI Button
    public UIButton LoginBtn;
    public UIButton closePanel;
    public UIButton sendButton;

    //Text Field
    public UITextField messageBox;

    //List
    public UIScrollList scrollList;

    //Report Variables
    public SpriteText usernameToReport;
    public UIButton yesBtn;
    public UIButton noBtn;
    public string usernameReport;

    //Profile Pic Variables
    public Texture2D defaultProfilePic;

    //Max Share Value
    public SpriteText maxShareValue;
    
    //Popping flag variables
    bool isPopup;

    //Back Key Enable
    public bool BackKeyEnable;

    //Data XMLs
    public TextAsset xmlData1;
    public TextAsset xmlData2;

    //Mark as Buddy Prefab
    public GameObject prefabObject;

    //Non Profane Words List.
    public TextAsset wordList;
    
	public bool checkPoints=true;

    AdIntegrate AdIntegrateScript;

    void Start()
    {
        // In the editor the analytics binder is not looked up and stays null, so every PostEvent
        // below is guarded by a null check.
        if(!Application.isEditor)
        googleAnalyticsBinderScript = GameObject.Find("GoogleAnalytics").GetComponent<GoogleAnalyticsBinder>();

        StartCoroutine(GetXML());

        instance = this;

        //Add Event Listener
        addEventListener();

        // These lookups need scene objects named exactly PHPChallengeIntegrator and AdIntegrate;
        // if either is missing, GetComponent is called on null and Start throws.
        PHPChallengeIntegratorScript = GameObject.Find("PHPChallengeIntegrator").GetComponent<PHPChallengeIntegrator>();

        AdIntegrateScript = GameObject.Find("AdIntegrate").GetComponent<AdIntegrate>();
    }

    /// <summary>
    /// Expects a root WCCVariables node whose first entry has ChatRefreshTime and ShareLimit text
    /// children. The refresh time sets the polling delay in CheckInternetAndLoginStatus. The share
    /// limit feeds the maxShareValue label and the text match in closeErrorPopup. If the root node
    /// is missing, both CONTROLLER values stay as they were.
    /// </summary>
    IEnumerator GetXML()
    {
        WWW download = new WWW(CONTROLLER.SharePointsUrl);
        yield return download;
        if (!string.IsNullOrEmpty(download.error))
        {
            if (isOpen)
            {
                showErrorPopup("Please check your internet connection.");
            }
        }

        else
        {
            XMLParser parser = new XMLParser();
            XMLNode xmlNode = parser.Parse(download.text);

            if (xmlNode.ContainsKey("WCCVariables"))
            {
                XMLNodeList nodeList = xmlNode["WCCVariables"] as XMLNodeList;
                XMLNode node = nodeList[0] as XMLNode;

                XMLNodeList ChatRefreshNodeList = node["ChatRefreshTime"] as XMLNodeList;
                XMLNode ChatRefreshNode = ChatRefreshNodeList[0] as XMLNode;
                // float.Parse throws on non-numeric text, which ends the coroutine before
                // ShareLimit is read.
                CONTROLLER.timeToRefresh = float.Parse(ChatRefreshNode["_text"] as string);

                XMLNodeList ShareLimitNodeList = node["ShareLimit"] as XMLNodeList;
                XMLNode ShareLimitNode = ShareLimitNodeList[0] as XMLNode;
                CONTROLLER.maxShareLimit = int.Parse(ShareLimitNode["_text"] as string);
                // The label is built from the same CONTROLLER.NumberSystem formatting that
                // closeErrorPopup uses when it matches the max-share message.
                maxShareValue.Text = "(max. " + CONTROLLER.NumberSystem(CONTROLLER.maxShareLimit) + " Points)";
            }
        }
    }
    
    #region Event Listeners
    //Event Listeners 
    public void addEventListener()
    {
        // Every control referenced here must be assigned in the inspector; Start calls this once.
        sendButton.SetValueChangedDelegate(sendMessage);
        LoginBtn.SetValueChangedDelegate(loginDetail);
        closePanel.SetValueChangedDelegate(panelClose);
        yesBtn.SetValueChangedDelegate(yesInvoke);
        noBtn.SetValueChangedDelegate(noInvoke);

        shoutBoard.SetValueChangedDelegate(showShoutBoard);
        sharePoints.SetValueChangedDelegate(showSharingPoints);

        popupBlockerBt.SetValueChangedDelegate(hidePopup);
        popupConfirmBlockerBt.SetValueChangedDelegate(hidePopupConfirm);

        addToBuddiesBt.SetValueChangedDelegate(addToBuddiesList);
        reportUserBt.SetValueChangedDelegate(reportUser);
        sharePointsBt.SetValueChangedDelegate(sharePoint);

        popupCloseBt.SetValueChangedDelegate(closeErrorPopup);

        // On focus, the text box drops the placeholder through ClearVal.
        messageBox.SetFocusDelegate(ClearVal); 
    }
    #endregion

    #region Clear Function
    //Clear Scroll List
    public void Clear()
    {
        // Resets the message array to one placeholder entry whose id is the last known chat id,
        // with messageCount 1, so CheckNewMessageStatus has a last entry to compare against before
        // any getmessages reply. For example, with lastChatMessageID 42 the placeholder id is
        // "42", and a checkformessage reply of 43 counts as new.
        scrollList.ClearList(true);
        chatMessages = new chatsMessage[1];
        chatMessages[0] = new chatsMessage();
        messageCount = 1;
        chatMessages[0].id = CONTROLLER.lastChatMessageID.ToString();
    }
    #endregion

    #region Message Box Function
    // Text Field Function
    void ClearVal(IUIObject obj)
    {
        // Matches the exact placeholder text that LostFocus and CheckMessageStatus write and
        // sendMessage rejects; changing it means changing all four places.
        if (messageBox.text == "Enter your message here ...")
        {
            messageBox.Text = string.Empty;
        }
    }
    #endregion

    #region Popup Functions

    /// <summary>
    /// Opens the share popup owned by SharePoints, not popupConfirm; currentPopup "share" makes
    /// yesInvoke read the typed amount from _instance.sharePointsText.
    /// </summary>
    void sharePoint(IUIObject obj)
    {
        _instance.sharePopup.SetActive(true);
        currentPopup = "share";
        _instance.shareMessage.Text = "How much points do you want to share to " + currentSelected.userName + " ?";
        popup.SetActive(false);
    }


    /// <summary>
    /// Only sets up the confirm dialog; the report is sent when yesInvoke calls sendReport.
    /// </summary>
    void reportUser(IUIObject obj)
    {
        currentPopup = "report";
        //ReportPopup
        popupMessage.Text = "Do you want to report " + currentSelected.userName + " ?";
        popup.SetActive(false);
        popupConfirm.SetActive(true);
    }

    /// <summary>
    /// Only sets up the confirm dialog; yesInvoke then calls setAsMyBuddy, which posts setbuddy for
    /// currentSelected.
    /// </summary>
    void addToBuddiesList(IUIObject obj)
    {
        currentPopup = "add";
        popupMessage.Text = "Do you want to add " + currentSelected.userName + " to your buddies list ?";
        popup.SetActive(false);
        popupConfirm.SetActive(true);
    }
    #endregion

    #region Tab Control

    /// <summary>
    /// Radio buttons raise this on select and deselect, so the Value check lets only the newly
    /// selected tab act. Nothing changes unless _instance.isCheck is true; otherwise the share tab
    /// messages and list are cleared, the share panel is moved to HIDEPOS, the shout panel to the
    /// origin, and the messages are reloaded.
    /// </summary>
    void showShoutBoard(IUIObject obj)
    {
        if (AdIntegrateScript != null)
        {
            Debug.Log("Function Called::");
            AdIntegrateScript.hideTheBannerAd();
        }
        if (shoutBoard.Value)
        {
            if (_instance.isCheck)
            {
                _instance.tab1message.SetActive(false);
                _instance.tab2message.SetActive(false);
                _instance.tab3message.SetActive(false);
                _instance.tab4message.SetActive(false);
                _instance.scrollList.ClearList(true);
                this.sharePanel.transform.localPosition = CONTROLLER.HIDEPOS;
                this.shoutPanel.transform.localPosition = Vector3.zero;
                StartCoroutine(PHPRequest("getmessages"));
            }
        }
    }

    /// <summary>
    /// Selecting the buddies sub-tab through its Value makes it the active share tab; tab1message
    /// is shown only after a login, and the share lists are cleared afterwards.
    /// </summary>
    void showSharingPoints(IUIObject obj)
    {
        if (AdIntegrateScript != null)
        {
            Debug.Log("Function Called::");
            AdIntegrateScript.hideTheBannerAd();
        }
        if (sharePoints.Value)
        {
            if (_instance.isCheck)
            {
                if (CONTROLLER.ChallengeLoginData.InitialLogin)
                    _instance.tab1message.SetActive(true);
                buddies.Value = true;
                this.shoutPanel.transform.localPosition = CONTROLLER.HIDEPOS;
                this.sharePanel.transform.localPosition = Vector3.zero;
                _instance.ClearShareLists();
            }
        }
    }
    #endregion

    /// <summary>
    /// Polling loop: it waits 3 s, checks for new messages, waits timeToRefresh, then starts a new
    /// copy of itself, so each cycle takes 3 s plus the refresh time. With a refresh time of 10,
    /// checks come every 13 s. Each StartCoroutine on this method begins a separate loop.
    /// </summary>
    public IEnumerator CheckInternetAndLoginStatus()
    {
        yield return new WaitForSeconds(3);
        if (!isNotification && CONTROLLER.ChallengeLoginData.InitialLogin)
        {
            StartCoroutine(PHPRequest("checkformessage"));
        }
        yield return new WaitForSeconds(CONTROLLER.timeToRefresh);
        StartCoroutine(CheckInternetAndLoginStatus());
    }

    /// <summary>
    /// Runs the same check as the polling loop once, with no delay.
    /// </summary>
    public void CheckNotification()
    {
        if (!isNotification && CONTROLLER.ChallengeLoginData.InitialLogin)
        {
            StartCoroutine(PHPRequest("checkformessage"));
        }
    }

    //Post And Get API Calls
    public IEnumerator PHPRequest(string action)
    {
        GameObject tempGO = null;

        if (CONTROLLER.ChallengeLoginData.InitialLogin)
        {
            _instance.isLoaded = false;
            WWWForm form = new WWWForm();
            form.AddField("action", action);
            if (action == "checkformessage")
            {
            }
            else if (action == "getmessages")
            {
                _instance.LoadingScreen.SetActive(true);
                 // The old rows are cleared before the request, so the list is empty while the
                 // preloader shows.
                 scrollList.ClearList(true);
                 tempGO = PHPChallengeIntegratorScript.ShowPreloader("Loading Messages ...");
                 tempGO.transform.position = Vector3.zero;
                form.AddField("userid", CONTROLLER.ChallengeMyUid);
            }
            else if (action == "addmessage")
            {
                _instance.LoadingScreen.SetActive(true);
                           form.AddField("userid", CONTROLLER.ChallengeMyUid);
                form.AddField("name", CONTROLLER.ChallengeLoginData.UserName);
                form.AddField("message", messageBox.Text);
            }
            else if (action == "reportmessage")
            {
                // Reads currentSelected, so a row must have been picked first.
                form.AddField("userid", currentSelected.userid);
                form.AddField("messageid", currentSelected.id);
                form.AddField("reporterid", CONTROLLER.ChallengeMyUid);
            }
            else if (action == "setbuddy")
            {
                form.AddField("userid", CONTROLLER.ChallengeMyUid);
                form.AddField("buddyid", currentSelected.userid);
            }

            WWW download = new WWW(CONTROLLER.PHPChallengeURL, form);
            yield return download;

            // The preloader exists only for getmessages and is removed whether the call failed or
            // not.
            if (tempGO != null)
                Destroy(tempGO);
            // The send button comes back here on both success and failure, before the reply is
            // parsed.
            if (action == "addmessage")
                sendCollider.enabled = true;

            if (!string.IsNullOrEmpty(download.error))
            {
                if (isOpen)
                {
                    showErrorPopup("Please check your internet connection.");
                }
                _instance.LoadingScreen.SetActive(false);
            }
            else
            {
                PHPResponse(action, download.text);
            }
        }
    }

    //Check PHP response.
    void PHPResponse(string action, string downloadText)
    {
        _instance.isLoaded = true;
        if (action == "checkformessage")
        {
            ReadCheckForMessage(downloadText);
        }
        else if (action == "getmessages")
        {
            _instance.LoadingScreen.SetActive(false);
            ReadGetMessages(downloadText);
        }
        else if (action == "addmessage")
        {
            _instance.LoadingScreen.SetActive(false);
            ReadAddMessage(downloadText);
        }
        else if (action == "reportmessage")
        {
            ReadReportMessage(downloadText);
        }
        else if (action == "setbuddy")
        {
            ReadBuddyStatus(downloadText);
        }
    }

    //Read XML for Check For Message
    void ReadCheckForMessage(string downloadText)
    {
        XMLParser parser = new XMLParser();
        XMLNode xmlNode = parser.Parse(downloadText);

        if (xmlNode.ContainsKey("checkformessage"))
        {
            XMLNodeList nodeList = xmlNode["checkformessage"] as XMLNodeList;
            XMLNode node = nodeList[0] as XMLNode;

            //Branch 1
            XMLNodeList GroupNodeList = null;
            if (node.ContainsKey("message"))
            {
                GroupNodeList = node["message"] as XMLNodeList;
            }
            else
                return;

            int flag;
            XMLNode dataNode = GroupNodeList[0] as XMLNode;
            flag = int.Parse(dataNode["@id"] as string);
            CheckNewMessageStatus(flag);
        }
    }
    //Read XML for Get Message
    void ReadGetMessages(string downloadText)
    {
        XMLParser parser = new XMLParser();
        XMLNode xmlNode = parser.Parse(downloadText);

        if (xmlNode.ContainsKey("getmessages"))
        {
            XMLNodeList nodeList = xmlNode["getmessages"] as XMLNodeList;
            XMLNode node = nodeList[0] as XMLNode;

            //Branch 1
            XMLNodeList GroupNodeList = null;
            if (node.ContainsKey("message"))
            {
                GroupNodeList = node["message"] as XMLNodeList;
                // messageCount is kept equal to the array length; CheckNewMessageStatus and
                // PopulateMessages index by it.
                messageCount = GroupNodeList.Count;
            }
            else
                messageCount = 0;

            chatMessages = new chatsMessage[messageCount];
            for (int i = 0; i < messageCount; i++)
            {
                XMLNode dataNode = GroupNodeList[i] as XMLNode;
                chatMessages[i] = new chatsMessage();
                chatMessages[i].id = dataNode["@id"] as string;
                chatMessages[i].userName = dataNode["@username"] as string;
                chatMessages[i].userid = dataNode["@userid"] as string;
                chatMessages[i].chatMessage = dataNode["_text"] as string;
                chatMessages[i].messageTime = dataNode["@time"] as string;
                chatMessages[i].profilePicture = dataNode["@propic"] as string;
                // int.Parse throws if a message lacks the isbuddy attribute, and the list is then
                // not rebuilt.
                chatMessages[i].isBuddy = int.Parse(dataNode["@isbuddy"] as string);
            }
            PopulateMessages();
        }
    }
    //Read XML for Add Message
    void ReadAddMessage(string downloadText)
    {
        XMLParser parser = new XMLParser();
        XMLNode xmlNode = parser.Parse(downloadText);

        if (xmlNode.ContainsKey("addmessage"))
        {
            XMLNodeList nodeList = xmlNode["addmessage"] as XMLNodeList;
            XMLNode node = nodeList[0] as XMLNode;

            //Branch 1
            XMLNodeList GroupNodeList = null;
            string time = string.Empty;
            if (node.ContainsKey("message"))
            {
                GroupNodeList = node["message"] as XMLNodeList;
            }
            else
                return;

            int flag;
            XMLNode dataNode = GroupNodeList[0] as XMLNode;
            flag = int.Parse(dataNode["@id"] as string);
            if (flag == 2)
            {
                XMLNodeList timeNodeList = node["timetillnext"] as XMLNodeList;
                XMLNode timeNode = timeNodeList[0] as XMLNode;
                time = timeNode["_text"] as string;
            }
            CheckMessageStatus(flag, time);
        }
    }
    //Read Report Message
    void ReadReportMessage(string downloadText)
    {
        XMLParser parser = new XMLParser();
        XMLNode xmlNode = parser.Parse(downloadText);

        if (xmlNode.ContainsKey("reportmessage"))
        {
            XMLNodeList nodeList = xmlNode["reportmessage"] as XMLNodeList;
            XMLNode node = nodeList[0] as XMLNode;

            //Branch 1
            XMLNodeList GroupNodeList = null;
            if (node.ContainsKey("message"))
            {
                GroupNodeList = node["message"] as XMLNodeList;
            }
            else
                return;

            int flag;
            XMLNode dataNode = GroupNodeList[0] as XMLNode;
            flag = int.Parse(dataNode["@id"] as string);
            ReportMessageStatus(flag);
        }
    }

    #region Buddy System
    /// <summary>
    /// Expects a setbuddy root with a status text node. Status -1 or 0 shows a connection error.
    /// Any other value reloads the messages so the "(buddy)" label appears, and sets isPopup so the
    /// confirmation waits until the rebuilt list is positioned.
    /// </summary>
    void ReadBuddyStatus(string downloadText)
    {
        XMLParser parser = new XMLParser();
        XMLNode xmlNode = parser.Parse(downloadText);

        if (xmlNode.ContainsKey("setbuddy"))
        {
            XMLNodeList nodeList = xmlNode["setbuddy"] as XMLNodeList;
            XMLNode node = nodeList[0] as XMLNode;

            XMLNodeList buddyNodeList = node["status"] as XMLNodeList;
            XMLNode buddyNode = buddyNodeList[0] as XMLNode;

            string value = buddyNode["_text"] as string;
            int status = int.Parse(value);
            if (status == -1 || status == 0)
            {
                showErrorPopup("Connection Error");
            }
            else
            {
                StartCoroutine(PHPRequest("getmessages"));
                isPopup = true;
                if (googleAnalyticsBinderScript != null)
                {
                    googleAnalyticsBinderScript.PostEvent("AddChatBuddy");
                }
            }
        }

    }

    #endregion
    #region ReadXML Functions
    //Check For New Message
    void CheckNewMessageStatus(int messageId)
    {
        if (chatMessages != null && chatMessages.Length > 0)
        {
            // int.Parse works for the Clear placeholder too, since its id comes from an int.
            if (messageId > int.Parse(chatMessages[messageCount - 1].id))
            {
                if (isOpen)
                {
                    //Open Mobile Group
                    StartCoroutine(PHPRequest("getmessages"));
                    isNotification = false;
                }
                else
                {
                    landingPage.newShoutNotification.GetComponent<Renderer>().enabled = true;
                    isNotification = true;
                }
            }
            else if (isOpen && mainPanel.activeInHierarchy && scrollList.Count == 0)
            {
                StartCoroutine(PHPRequest("getmessages"));
                landingPage.newShoutNotification.GetComponent<Renderer>().enabled = true;
                isNotification = true;
            }
        }
        CONTROLLER.lastChatMessageID = messageId;
        SavePlayerPrefs.setLastChatID(messageId);
    }
    /// <summary>
    /// Clears the list and builds one row per parsed message. Messages shorter than 34 characters
    /// use the ChatMessage prefab and longer ones use ChatMessage2, so a 20-character text gets
    /// ChatMessage and a 40-character one gets ChatMessage2. SpriteText children are used by index:
    /// 0 name, 1 text, 2 time, 3 buddy label, so the prefab hierarchy must keep that order.
    /// </summary>
    void PopulateMessages()
    {
        scrollList.ClearList(true);
        if (scrollList.Count == 0)
        {
            for (int i = 0; i < messageCount; i++)
            {
                GameObject tempObj = null;
                //Calculation for change.
                if (chatMessages[i].chatMessage.Length < 34)
                {
                    tempObj = Instantiate(Resources.Load("ShoutBoardSharePoints/ChatMessage")) as GameObject;
                }
                else
                {
                    tempObj = Instantiate(Resources.Load("ShoutBoardSharePoints/ChatMessage2")) as GameObject;
                }

                // showPopup and ShowReport turn this name back into an array index by removing the
                // 7 letters of "Message".
                tempObj.name = "Message" + i;
                if (chatMessages[i].userid == CONTROLLER.ChallengeMyUid)
                {
                    tempObj.GetComponentsInChildren<SpriteText>()[0].Text = "Me";
                }
                else
                {
                    tempObj.GetComponentsInChildren<SpriteText>()[0].Text = chatMessages[i].userName;
                }
                // Seconds-level ages become "few seconds ago". A zero age makes TimeConversion
                // return an empty string, giving " ago", which the next check also replaces. For
                // example, "90" gives "1 Minutes ago", "30" gives "few seconds ago" and "0" also
                // ends as "few seconds ago".
                if (!TimeConversion(chatMessages[i].messageTime).Contains("Seconds"))
                {
                    tempObj.GetComponentsInChildren<SpriteText>()[2].Text = TimeConversion(chatMessages[i].messageTime) + " ago";
                }
                else
                {
                    tempObj.GetComponentsInChildren<SpriteText>()[2].Text = "few seconds ago";
                }
                if (tempObj.GetComponentsInChildren<SpriteText>()[2].Text == " ago")
                {
                    tempObj.GetComponentsInChildren<SpriteText>()[2].Text = "few seconds ago";
                }

                tempObj.GetComponentsInChildren<SpriteText>()[1].Text = chatMessages[i].chatMessage;
                
                if (chatMessages[i].isBuddy == 1)
                {
                    tempObj.GetComponentsInChildren<SpriteText>()[3].Text = "(buddy)";
                }
                //Profile Picture Display
                GameObject obj = tempObj.GetComponentsInChildren<UIStateToggleBtn>()[0].gameObject;

                StartCoroutine(DisplayProfilePicture(chatMessages[i].profilePicture, obj));



                //Scroll List
                chatMessages[i].localButton = tempObj.GetComponentInChildren<UIListButton>();
                // The tap handler reads the row name from the button's parent, so the button must
                // sit directly under the named row.
                chatMessages[i].localButton.SetValueChangedDelegate(showPopup);

                // Each row is activated now but added to the list after 0.2 s.
                StartCoroutine(ADDITEM(tempObj));
                tempObj.SetActive(true);
            }
            // Scrolling is timed with the same 0.2 s delay as the item insertions started just
            // before it.
            StartCoroutine(REPOSITIONSCROLL());
        }
    }

    /// <summary>
    /// Downloads the picture into a new texture, and LoadImageIntoTexture resizes it from 4x4 to
    /// the image size. A null or empty path uses defaultProfilePic, while a failed download leaves
    /// the prefab's texture unchanged. _go is checked again after the download finishes.
    /// </summary>
    IEnumerator DisplayProfilePicture(string _imagePath, GameObject _go)
    {
        Texture2D ProfilePic2D = new Texture2D(4, 4, TextureFormat.ARGB32, false);

        //PROFILE PICTURE
        if (_imagePath != null && _imagePath != string.Empty)
        {
            WWW www = new WWW(_imagePath);
            yield return www;
            if (www.isDone)
            {
                if (www.error == null || www.error == string.Empty)
                {
                    www.LoadImageIntoTexture(ProfilePic2D);
                    if (_go != null)
                        _go.GetComponent<Renderer>().material.mainTexture = ProfilePic2D;
                }
            }
        }
        else if (_go != null)
        {
            _go.GetComponent<Renderer>().material.mainTexture = defaultProfilePic;
        }
    }

    IEnumerator ADDITEM(GameObject temp)
    {
        yield return new WaitForSeconds(0.2f);
        scrollList.AddItem(temp);
    }
    IEnumerator REPOSITIONSCROLL()
    {
        yield return new WaitForSeconds(0.2f);
        // Sets the list's scroll position to 1 after the rows are in.
        scrollList.ScrollPosition = 1.0f;
        if (isPopup)
        {
            showErrorPopup(currentSelected.userName + " is added to your buddy list.");
            isPopup = false;
        }
    }
    /// <summary>
    /// Flag 0 posts the same message again. Flag 1 is a successful post: it clears the box, reloads
    /// the messages, raises the stored last id by one (57 becomes 58), saves it, logs analytics and
    /// puts the placeholder back. Flag 2 reports a block, with the remaining seconds formatted, so
    /// "7200" reads "2 Hours". Other flags only re-enable the send button.
    /// </summary>
    void CheckMessageStatus(int messageId, string time)
    {
        if (messageId == 0)
        {
            StartCoroutine(PHPRequest("addmessage"));
        }
        else if (messageId == 1)
        {
            messageBox.Text = string.Empty;
            StartCoroutine(PHPRequest("getmessages"));
            CONTROLLER.lastChatMessageID = CONTROLLER.lastChatMessageID + 1;
            SavePlayerPrefs.setLastChatID(CONTROLLER.lastChatMessageID);
            if (googleAnalyticsBinderScript != null)
            {
                googleAnalyticsBinderScript.PostEvent("NewChatMessage");
            }
            if (messageBox.Text == string.Empty)
            {
                messageBox.Text = "Enter your message here ...";
            }
        }
        else if (messageId == 2)
        {
            string _time = TimeConversion(time);
            showErrorPopup("You are blocked from sending Message for " + _time);
            if (googleAnalyticsBinderScript != null)
            {
                googleAnalyticsBinderScript.PostEvent("NewChatBlockMessage");
            }
        }
        sendCollider.enabled = true;
    }

    /// <summary>
    /// Flag 0 sends the report again and flag 1 logs it; both close the confirm dialog, and other
    /// flags leave it open.
    /// </summary>
    void ReportMessageStatus(int messageId)
    {
        if (messageId == 0)
        {
            StartCoroutine(PHPRequest("reportmessage"));
            popupConfirm.SetActive(false);
        }
        else if (messageId == 1)
        {
            if (googleAnalyticsBinderScript != null)
            {
                googleAnalyticsBinderScript.PostEvent("ReportChatMessage");
            }
            popupConfirm.SetActive(false);
        }
    }

    /// <summary>
    /// Turns a count of seconds into only its largest non-zero unit: "45" gives "45 Seconds",
    /// "3700" gives "1 Hours", "86400" gives "1 Day", "200000" gives "2 Days" and "0" gives an
    /// empty string. double.Parse throws on non-numeric text.
    /// </summary>
    string TimeConversion(string _time)
    {
        string time = string.Empty;
        TimeSpan t = TimeSpan.FromSeconds(double.Parse(_time));
        if (t.Days == 0)
        {
            if (t.Hours == 0)
            {
                if (t.Minutes == 0)
                {
                    if (t.Seconds == 0)
                    {
                        return time;
                    }
                    else
                    {
                        time = t.Seconds + " Seconds";
                    }
                }
                else
                {
                    time = t.Minutes + " Minutes";
                }
            }
            else
            {
                time = t.Hours + " Hours";
            }
        }
        else if (t.Days == 1)
        {
            time = t.Days + " Day";
        }
        else
        {
            time = t.Days + " Days";
        }
        return time;
    }
    #endregion

    //Login Functions
    #region LoginFunctions
    void loginDetail(IUIObject Control)
    {
        UIButton LoginButton = Control as UIButton;
        if (LoginButton != null && !CONTROLLER.ChallengeLoginData.InitialLogin)
        {
            LandingPage.instance.pageFrom = "chatPage";
            HideMe();
            LandingPage.instance.ChallengeLoginScript.ShowMe();
        }
    }
    #endregion

    #region Close Functions
    //Close Functions
    public void LostFocus()
    {
        // Puts the placeholder back when the box is left empty.
        if (messageBox.Text == string.Empty)
        {
            messageBox.Text = "Enter your message here ...";
        }
    }

    /// <summary>
    /// Ignored while the SharePoints loading screen is up. Otherwise it restores the landing UI,
    /// clears both open flags, hides every popup, and moves the panel to (10000, 10000) rather than
    /// deactivating it. It then clears both lists and checks for an interstitial ad after 0.2 s.
    /// closeErrorPopup calls it with a null control.
    /// </summary>
    public void panelClose(IUIObject Control)
    {
        if (_instance.LoadingScreen.activeSelf)
            return;
        landingPage.showUI();
        isOpen = false;
        _instance.isOpen = false;
        popupConfirm.SetActive(false);
        popupMessageBox.SetActive(false);
        popup.SetActive(false);
        _instance.sharePopup.SetActive(false);
        _instance.buddyPopup.SetActive(false);
        this.gameObject.transform.localPosition = new Vector3(10000f, 10000f, 0f);
        instance.mainPanelBlocker.SetActive(false);
         scrollList.ClearList(true);
        _instance.scrollList.ClearList(true);
        Invoke("showInterstitialAd", 0.2f);
    }

    void showInterstitialAd()
    {
        // The ad is skipped while the shout board tab is selected, so it appears only when closing
        // from the share tab.
        if (AdIntegrateScript != null && !shoutBoard.Value)
        {
            AdIntegrateScript.showTheInterstitialAd();
        }
    }
    #endregion

    #region Send Message and Filter Message
    //Send Message
    void sendMessage(IUIObject Control)
    {
        // Rejects empty text, the placeholder, a single space and text made only of spaces. Text
        // that passes is checked by FilterLibrary.FilterText, where true means it was flagged.
        if (messageBox.text != string.Empty && messageBox.text != "Enter your message here ..." && messageBox.text != " " && !string.IsNullOrEmpty(messageBox.Text) && IsSpace(messageBox.Text))
        {
            if (!FilterLibrary.FilterText(messageBox.Text))
            {
                // The send collider is disabled until PHPRequest or CheckMessageStatus enables it
                // again.
                sendCollider = Control.gameObject.GetComponent<Collider>();
                sendCollider.enabled = false;
                // For example, "salt & pepper" is posted as "salt and pepper".
                messageBox.Text = messageBox.Text.Replace("&", "and");


                StartCoroutine(PHPRequest("addmessage"));

            }
            else
            {
                showErrorPopup("Your message contains inappropriate words. Please Check & resend.");
            }
        }
        else
        {
            showErrorPopup("Cannot send empty message.");
        }
    }

    /// <summary>
    /// Returns true when the text has something besides spaces: "   " gives false and " hi " gives
    /// true. Only the space character is trimmed, so tabs or newlines count as content.
    /// </summary>
    public bool IsSpace(string _message)
    {
        int len = 0;
        string temp = string.Empty;
        temp = _message.Trim(' ');
        len = temp.Length;
        if (len == 0)
        {
            return false;
        }
        return true;
    }
    #endregion

    #region Show And Hide Functions
    //Show The Tab
    public void ShowMe()
    {
        // Turns the back key and ChallengeRecursion on, then places the panel at (0, 0, 1) and
        // activates it; it starts no request.
        BackKeyEnable = true;
        Debug.Log("Kjbhdfg");
        CONTROLLER.ChallengeRecursion = true;
        this.gameObject.transform.localPosition = new Vector3(0, 0, 1);
        this.gameObject.SetActive(true);
    }
    //Hide The Tab
    public void HideMe()
    {
        // Moves both this panel and the landing page to HIDEPOS and brings the banner ad back.
        BackKeyEnable = false;
        CONTROLLER.ChallengeRecursion = false;
        landingPage.gameObject.transform.localPosition = CONTROLLER.HIDEPOS;
        this.gameObject.transform.localPosition = CONTROLLER.HIDEPOS;
        if (AdIntegrateScript != null)
        {
            AdIntegrateScript.showTheBannerAd();
        }
    }
    #endregion
    #region Show Popup Functions
    void showPopup(IUIObject obj)
    {
        // Row names are "Message" plus an index, so removing 7 characters leaves the number:
        // "Message12" gives index 12.
        string strIndex = obj.gameObject.transform.parent.name.Remove(0, 7);
        int index = int.Parse(strIndex);
        currentSelected = new chatsMessage();
        currentSelected = chatMessages[index];

        // Tapping your own message opens nothing. A non-buddy row enables adding and disables
        // sharing, and a buddy row does the reverse.
        if (currentSelected.userid != CONTROLLER.ChallengeMyUid)
        {
            popup.SetActive(true);
            if (currentSelected.isBuddy == 0)
            {
                addToBuddiesBt.SetControlState(UIButton.CONTROL_STATE.NORMAL);
                sharePointsBt.SetControlState(UIButton.CONTROL_STATE.DISABLED);
            }
            else
            {
                addToBuddiesBt.SetControlState(UIButton.CONTROL_STATE.DISABLED);
                sharePointsBt.SetControlState(UIButton.CONTROL_STATE.NORMAL);
            }
        }
    }
    void hidePopup(IUIObject obj)
    {
        popup.SetActive(false);
    }

    void hidePopupConfirm(IUIObject obj)
    {
        popupConfirm.SetActive(false);
    }
    #endregion
    #region Report Functions
    //Reporting Functions.
    void ShowReport(IUIObject obj)
    {
        popupConfirm.SetActive(true);
        popupMessage.Text = "Report " + obj.gameObject.transform.parent.GetComponentsInChildren<SpriteText>()[0].Text + " ?";

        string strIndex = obj.gameObject.transform.parent.name.Remove(0, 7);
        int index = int.Parse(strIndex);
        currentSelected = new chatsMessage();
        currentSelected.id = chatMessages[index].id;
        currentSelected.userid = chatMessages[index].userid;
    }

    void sendReport()
    {
        StartCoroutine(PHPRequest("reportmessage"));
    }

    void cancelReport(IUIObject Control)
    {
        popupConfirm.SetActive(false);
    }

    /// <summary>
    /// Acts on currentPopup. "add" posts setbuddy and "report" posts reportmessage. "share" copies
    /// the selected user, the typed points and the message text into a new pointsHolder, asks
    /// SharePoints to send it when isCheck is true, and clears the typed points. "request" sets
    /// only the userid. The confirm dialog is always closed afterwards.
    /// </summary>
    void yesInvoke(IUIObject obj)
    {
        if (currentPopup == "add")
        {
            setAsMyBuddy(currentSelected.userid);
        }
        else if (currentPopup == "report")
        {
            sendReport();
        }
        else if (currentPopup == "share")
        {
            _instance.currentSelectedPoints = new pointsHolder();
            _instance.currentSelectedPoints.userid = currentSelected.userid;
            _instance.currentSelectedPoints.username = currentSelected.userName;
            _instance.currentSelectedPoints.points = _instance.sharePointsText.Text;
            _instance.currentSelectedPoints.requestid = currentSelected.chatMessage;
            if (_instance.isCheck)
                StartCoroutine(_instance.PHPRequest("sharepoints"));
            _instance.sharePointsText.Text = string.Empty;
        }
        else if (currentPopup == "request")
        {
            _instance.currentSelectedPoints = new pointsHolder();
            _instance.currentSelectedPoints.userid = currentSelected.userid;
            if (_instance.isCheck)
                StartCoroutine(_instance.PHPRequest("requestpoints"));
           
        }

        popupConfirm.SetActive(false);
    }
    void noInvoke(IUIObject obj)
    {
        // Also clears any typed share amount, so a later share starts empty.
        _instance.sharePointsText.Text = string.Empty;
        popupConfirm.SetActive(false);
    }

    //Buddy Implementaion

    void setAsMyBuddy(string userid)
    {
        // The request reads the buddy id from currentSelected.
        StartCoroutine(PHPRequest("setbuddy"));
    }
    #endregion

    #region ParseMessage
    string ParseMessage(string message)
    {
        string fullMessage = string.Empty;

        string[] words = message.Split(' ');

        foreach (string word in words)
        {
        }
        return fullMessage;

    }
    #endregion

    /// <summary>
    /// The one shared message box; closeErrorPopup reacts to some of these texts by exact match.
    /// </summary>
    public void showErrorPopup(string message)
    {
        popupMessageBox.SetActive(true);
        errorMessage.Text = message;
    }

    /// <summary>
    /// Two share-related texts reopen the share popup, and the max-share text must be built with
    /// the same NumberSystem call to match. The connection error closes the whole panel through
    /// panelClose. The box is hidden in every case.
    /// </summary>
    void closeErrorPopup(IUIObject obj)
    {
        if (errorMessage.Text == "You don't have sufficient points to share.")
        {
            _instance.sharePopup.SetActive(true);
        }
        if (errorMessage.Text == "You can share only a max of " + CONTROLLER.NumberSystem(CONTROLLER.maxShareLimit)+" Points.")
        {
            _instance.sharePopup.SetActive(true);
        }
        if (errorMessage.Text == "Please check your internet connection.")
        {
            panelClose(null);
        }
        popupMessageBox.SetActive(false);
    }
}
