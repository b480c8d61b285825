/*
 * Shows a modal error popup over a darkened blocker and, on close, routes the player according to
 * the message text before destroying itself. DisplayError uppercases the text for display but
 * keeps the original in errorStr. loadGround matches errorStr against fixed phrases to choose a
 * scene load or a menu switch. The back button, the back key and the continue key all close the
 * popup through CloseErrorMsg, which also starts the logout flow when CONTROLLER.fbLogout is set.
 */
using UnityEngine;

public class ErrorMsg : MonoBehaviour
{
    public static ErrorMsg instance;
    private ButtonSource ButtonSoundScript;
    public bool BackKeyEnable;
    public bool ContinueKeyEnable;
    public UIStateToggleBtn Blocker;
    public SpriteText ErrorTxt;
    public UIButton BackBtn;
	private string errorStr = string.Empty;
    private Renderer blockerRenderer;

    void Start()
    {
        instance = this;
        ButtonSoundScript = GameObject.Find("ButtonSource").GetComponent<ButtonSource>();

        BackKeyEnable = true;
        ContinueKeyEnable = true;

		// Tints the blocker black at 60% opacity, so the screen behind the popup stays visible but
		// dimmed.
		blockerRenderer = Blocker.gameObject.GetComponent<Renderer>();
		blockerRenderer.material.color = new Color(0f, 0f, 0f, 0.6f);

        addEventListener();
        
        // Hides WaitTime if one exists, so it is not left showing behind the popup.
        if (WaitTime.instance != null)
            WaitTime.instance.HideMe();
    }

	public void addEventListener()
	{
		BackBtn.SetValueChangedDelegate(CloseErrorMsg);
		
		if(ButtonSoundScript != null)
			BackBtn.soundOnClick = ButtonSoundScript.audioSource;
	}


    public void DisplayError(string str)
    {
		ErrorTxt.Text = str.ToUpper();
		errorStr = str;
    }

	void loadGround()
    {
        // When CONTROLLER.STORE is "facebook", the popup just closes without any routing.
        if (CONTROLLER.STORE != "facebook")
        {
            if (errorStr.Contains("This challenge has been played already...") && ManageScene.activeSceneName() == "Ground")
            {
                GameObject preload = Resources.Load("Prefabs/19_Preload") as GameObject;
                GameObject preloadIns = Instantiate(preload) as GameObject;
                preloadIns.name = "19_Preload";
                preloadIns.transform.localPosition = new Vector3(0, 0, 1);
                CONTROLLER.CurrentMenu = "ChallengeHome";
                ManageScene.loadScene("MainMenu");
            }
            else
            {
                // Leaves the current menu untouched when the login is not the initial one and the
                // player came from GameModeMenu.
                if (!CONTROLLER.ChallengeLoginData.InitialLogin && CONTROLLER.UnlockingProFeaturesVistedFrom == "GameModeMenu" && errorStr != null)
                {
                    return;
                }

                // Contains is case-sensitive, so some messages are checked in both
                // capitalisations. For these messages, the landing page is swapped for the main
                // menu only on an initial login from GameModeMenu outside the pro-feature unlock.
                if (errorStr.Contains("PLEASE ENTER YOUR EMAIL ID") || errorStr.Contains("Please Enter your email ID") || errorStr.Contains("Please check your internet connection.") || errorStr.Contains("INCORRECT PASSWORD!") || errorStr.Contains("Incorrect password!") || errorStr.Contains("Please enter a valid email ID"))
                {
                    if (CONTROLLER.ChallengeLoginData.InitialLogin && CONTROLLER.UnlockingProFeaturesVistedFrom == "GameModeMenu" && !CONTROLLER.onUnlockingProFeatures)
                    {
                        LandingPage.instance.HideMe();
                        LandingPage.instance.showUI();
                        MainMenu.instance.ShowMe();
                        LandingPage.instance.BackKeyEnable = false;
                    }
                }
                else if (CONTROLLER.UnlockingProFeaturesVistedFrom == "GameModeMenu")
                {
                    LandingPage.instance.HideMe();
                    LandingPage.instance.showUI();
                    MainMenu.instance.ShowMe();
                }
            }
        }
	}


    public void CloseErrorMsg(IUIObject Control)
    {
		UIButton temp = Control as UIButton;



        // Only a UIButton control closes the popup, and the key handlers pass BackBtn to meet this
        // condition.
        if (temp != null)
        {
			// The flags are cleared first, so a repeated key press during the close does nothing.
			BackKeyEnable = false;
            ContinueKeyEnable = false;
			loadGround();
            // Destroy takes effect at the end of the frame, so the logout steps below still run on
            // this instance.
            Destroy(this.gameObject);
            Resources.UnloadUnusedAssets();


            if (CONTROLLER.fbLogout)
            {
                if (PHPIntegrator.instance != null)
                {
                    GameObject loading = Resources.Load("Prefabs/23_LoadingPage") as GameObject;
                    GameObject loadingIns = Instantiate(loading) as GameObject;
                    loadingIns.name = "23_LoadingPage";
                    loadingIns.SendMessage("UpdateText", "Logged out...");
                    loadingIns.transform.localPosition = new Vector3(0, 0, 0.5f);

                    PHPIntegrator.instance.CallBackToPHP("home");
                }
            }
        }
    }
    public void BackKeySelected()
    {
		if (BackKeyEnable)
			CloseErrorMsg(BackBtn);
    }
    public void KeySSelected()
    {
        if (ContinueKeyEnable)
            CloseErrorMsg(BackBtn);
    }
}
