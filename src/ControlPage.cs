/*
 * Runs a controls screen. Awake registers the page as the static instance, finds the sound and ad
 * helpers, and arranges the keyboard, mouse and touch buttons for the target platform. Start wires
 * the buttons, hides the banner ad, disables the button for the current control scheme and dims
 * the blocker. Every button handler calls HideMe first, which restores the banner and destroys
 * this page. It then either spawns the Help page, shows EarnPoints, or records a new scheme and
 * spawns its matching controls page.
 */
using UnityEngine;

public class ControlPage : MonoBehaviour {

    public static ControlPage instance;
    ButtonSource ButtonSoundScript;
    public UIButton BackBtn, ContinueBtn;
    public UIButton KeyboardBtn, TouchBtn, MouseBtn;
    public GameObject OptionGO;
    public UIStateToggleBtn Blocker;
    /// <summary>
    /// Set in addEventListener: BackKeyEnable in the Ground and default branches, ContinueKeyEnable
    /// only in the facebook branch. HideMe clears both.
    /// </summary>
    public bool ContinueKeyEnable, BackKeyEnable;

    AdIntegrate AdIntegrateScript;
    Renderer blockerRenderer;

    protected void Awake() {
        instance = this;

        // Needs scene objects named exactly "ButtonSource" and "AdIntegrate". If Find returns
        // null, GetComponent throws here.
        ButtonSoundScript = GameObject.Find("ButtonSource").GetComponent<ButtonSource>();
        AdIntegrateScript = GameObject.Find("AdIntegrate").GetComponent<AdIntegrate>();

        if (KeyboardBtn != null) {
            // reposition buttons:
            if (CONTROLLER.TargetPlatform == "web" || CONTROLLER.TargetPlatform == "standalone") {
                // A z of -0.01 brings a button forward so it shows. The else branch pushes the
                // keyboard and mouse buttons back to -10 to hide them.
                KeyboardBtn.transform.localPosition = new Vector3(KeyboardBtn.transform.localPosition.x, KeyboardBtn.transform.localPosition.y, -0.01f);
                MouseBtn.transform.localPosition = new Vector3(MouseBtn.transform.localPosition.x, MouseBtn.transform.localPosition.y, -0.01f);
            }
            else {
                // hide these buttons for platform not suitable:
                KeyboardBtn.transform.localPosition = new Vector3(KeyboardBtn.transform.localPosition.x, KeyboardBtn.transform.localPosition.y, -10f);
                MouseBtn.transform.localPosition = new Vector3(MouseBtn.transform.localPosition.x, MouseBtn.transform.localPosition.y, -10f);
                // show and center Touch button:
                TouchBtn.transform.localPosition = new Vector3(-260, TouchBtn.transform.localPosition.y, TouchBtn.transform.localPosition.z);

                // BUT - there's a weird text alignment bug that I can't fix any other way, so do this hack:
                foreach (Transform entry in TouchBtn.gameObject.transform) {
                    SpriteText entrySP = entry.GetComponent("SpriteText") as SpriteText;
                    if (entrySP != null) {
                        entrySP.Text = "Touch";
                        // The label ends up reading "CONTROLS", shifted 10 units left of its
                        // prefab position.
                        entrySP.transform.localPosition = new Vector3(entrySP.transform.localPosition.x - 10, entrySP.transform.localPosition.y, entrySP.transform.localPosition.z);
                        entrySP.Text = "CONTROLS";
                    }
                }
            }
        }
    }

    protected void Start() {
        addEventListener();

        // hide the banner ad:
        AdIntegrateScript.hideTheBannerAd();

        // set the light up:
        DisableButtons();

        // Renderer.material gives this renderer its own material instance, so tinting it to black
        // at 70% alpha leaves other users of the shared material unchanged.
        blockerRenderer = Blocker.gameObject.GetComponent<Renderer>();
        blockerRenderer.material.color = new Color(0, 0, 0, 0.7f);
    }

    /// <summary>
    /// Each button's Data is its index. SwapControls reads 0, 1 and 2 as keyboard, touch and mouse.
    /// </summary>
    private void addEventListener() {
        // buttons
        BackBtn.Data = 0;
        BackBtn.SetValueChangedDelegate(BackToHelp);
        if (ButtonSoundScript != null) { BackBtn.soundOnClick = ButtonSoundScript.audioSource; }

        if (ContinueBtn != null) {
            ContinueBtn.Data = 1;
            ContinueBtn.SetValueChangedDelegate(ContinueFromControls);
            if (ButtonSoundScript != null) { ContinueBtn.soundOnClick = ButtonSoundScript.audioSource; }
        }

        if (KeyboardBtn != null) {
            KeyboardBtn.Data = 0;
            KeyboardBtn.SetValueChangedDelegate(SwapControls);
        }

        if (TouchBtn != null) {
            TouchBtn.Data = 1;
            TouchBtn.SetValueChangedDelegate(SwapControls);
        }

        if (MouseBtn != null) {
            MouseBtn.Data = 2;
            MouseBtn.SetValueChangedDelegate(SwapControls);
        }

        if (ButtonSoundScript != null) {
            KeyboardBtn.soundOnClick = ButtonSoundScript.audioSource;
            TouchBtn.soundOnClick = ButtonSoundScript.audioSource;
            MouseBtn.soundOnClick = ButtonSoundScript.audioSource;
        }

        // Only one of Back and Continue stays at z -0.01, and the other is pushed to -100. The
        // Ground scene and the default case show Back. The facebook store shows Continue.
        if (ManageScene.activeSceneName() == "Ground")
        {
            BackKeyEnable = true;
            BackBtn.gameObject.transform.localPosition = new Vector3(BackBtn.gameObject.transform.localPosition.x, BackBtn.gameObject.transform.localPosition.y, -0.01f);
            if (ContinueBtn != null)
            {
                ContinueBtn.gameObject.transform.localPosition = new Vector3(ContinueBtn.gameObject.transform.localPosition.x, ContinueBtn.gameObject.transform.localPosition.y, -100f);
            }
        }
        else if (CONTROLLER.STORE == "facebook")
        {
            ContinueKeyEnable = true;
            ContinueBtn.gameObject.transform.localPosition = new Vector3(ContinueBtn.gameObject.transform.localPosition.x, ContinueBtn.gameObject.transform.localPosition.y, -0.01f);
            if (ContinueBtn != null)
            {
                BackBtn.gameObject.transform.localPosition = new Vector3(BackBtn.gameObject.transform.localPosition.x, BackBtn.gameObject.transform.localPosition.y, -100f);
            }
        }
        else
        {
            BackKeyEnable = true;
            BackBtn.gameObject.transform.localPosition = new Vector3(BackBtn.gameObject.transform.localPosition.x, BackBtn.gameObject.transform.localPosition.y, -0.01f);
            if (ContinueBtn != null)
            {
                ContinueBtn.gameObject.transform.localPosition = new Vector3(ContinueBtn.gameObject.transform.localPosition.x, ContinueBtn.gameObject.transform.localPosition.y, -100f);
            }
        }
    }


    /// <summary>
    /// Destroy runs at the end of the frame, so callers can still load and spawn the next page
    /// after this returns.
    /// </summary>
    public void HideMe() {
        // Undoes the banner hide done in Start.
        AdIntegrateScript.showTheBannerAd();
        ContinueKeyEnable = false;
        BackKeyEnable = false;
        gameObject.transform.localPosition = CONTROLLER.HIDEPOS;

        Destroy(gameObject);
        Resources.UnloadUnusedAssets();
    }

    public void BackToHelp(IUIObject Control) {
        UIButton control = Control as UIButton;
        if (control != null) {
            HideMe();

            // The Help page is spawned at z 1, the same spot SwapControls uses for the controls
            // pages.
            GameObject prefab = Resources.Load("Prefabs/12_Help") as GameObject;

            GameObject GO = (GameObject)Instantiate(prefab);
            GO.name = "12_Help";

            GO.transform.localPosition = new Vector3(0, 0, 1);
        }
    }

    // Begin the game
    public void ContinueFromControls(IUIObject Control) {
        UIButton control = Control as UIButton;
        if (control != null) {
            HideMe();
            // Passing true to EarnPoints.ShowMe starts the game, as the comment above says.
            EarnPoints.instance.ShowMe(true);
        }
    }

    // update the background / lighting
    void DisableButtons() {
        // Disabling the button for the active scheme stops it from being chosen again. A scheme
        // string that matches none of the three leaves all buttons enabled.
        if (CONTROLLER.controlPageKeyOrTouch == "keyboard") { KeyboardBtn.controlIsEnabled = false; }
        else if (CONTROLLER.controlPageKeyOrTouch == "touch") { TouchBtn.controlIsEnabled = false; }
        else if (CONTROLLER.controlPageKeyOrTouch == "mouse") { MouseBtn.controlIsEnabled = false; }
    }

    public void SwapControls(IUIObject Control) {
        UIButton control = Control as UIButton;
        if (control != null) {
            HideMe();
            GameObject prefab = null;
            // The scheme is stored on CONTROLLER before the new page spawns, so that page's
            // DisableButtons sees the new choice. For example, pressing Touch (Data 1) stores
            // "touch" and loads 13_MobileControls.
            if ((int)control.Data == 0) { CONTROLLER.controlPageKeyOrTouch = "keyboard"; prefab = Resources.Load("Prefabs/13_Controls") as GameObject; }
            else if ((int)control.Data == 1) { CONTROLLER.controlPageKeyOrTouch = "touch"; prefab = Resources.Load("Prefabs/13_MobileControls") as GameObject; }
            else if ((int)control.Data == 2) { CONTROLLER.controlPageKeyOrTouch = "mouse"; prefab = Resources.Load("Prefabs/13_MouseControls") as GameObject; }

            GameObject GO = (GameObject)Instantiate(prefab);
            // All three variants get the same object name, whichever prefab was loaded.
            GO.name = "13_Controls";
            GO.transform.localPosition = new Vector3(0, 0, 1);
        }
    }

    public void KeySSelected()
    {
        // Acts only when the facebook branch has shown the Continue button.
        if (ContinueKeyEnable)
        {
            ContinueFromControls(ContinueBtn);
        }
    }

    public void BackKeySelected()
    {
        // Calls the Back handler directly with the Back button, so the UIButton cast succeeds.
        // Unlike KeySSelected, it checks no enable flag.
        BackToHelp(BackBtn);
    }

}
