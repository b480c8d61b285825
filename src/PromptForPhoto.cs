/*
 * Runs a photo-source popup with three buttons. A take-photo or gallery pick is passed to
 * LoadPlayerPrefs.AlertSelected as a label string, and every pick, cancel included, destroys the
 * popup's GameObject.
 */
using UnityEngine;

public class PromptForPhoto : MonoBehaviour
{
    private LoadPlayerPrefs loadPlayerPrefsScript;

    public static PromptForPhoto instance;
    public UIStateToggleBtn fade;
    public UIButton TakePhoto, Gallery, CancelBtn;

    public bool BackKeyEnable;
    private Renderer fadeRenderer;

    protected void Awake()
    {
        instance = this;

        // Looked up by GameObject name, so a scene object named LoadPlayerPrefs must exist when
        // this popup wakes.
        loadPlayerPrefsScript = GameObject.Find("LoadPlayerPrefs").GetComponent<LoadPlayerPrefs>();
    }

    // Use this for initialization
    protected void Start()
    {
          
             fadeRenderer = fade.gameObject.GetComponent<Renderer>();
            fadeRenderer.material.color = new Color(0f, 0f, 0f, 0.7f);

		addEventListener ();

	    BackKeyEnable=true;
    }

    void addEventListener()
    {
        // Data tags 0, 1 and 2 let the shared MenuSelected handler tell the buttons apart; 2
        // (cancel) matches no branch there, so it only closes the popup.
        TakePhoto.Data = 0;
        TakePhoto.SetValueChangedDelegate(MenuSelected);

        Gallery.Data = 1;
        Gallery.SetValueChangedDelegate(MenuSelected);

        CancelBtn.Data = 2;
        CancelBtn.SetValueChangedDelegate(MenuSelected);
    }

    public void MenuSelected(IUIObject Control)
    {

        UIButton Target = (Control as UIButton);
        if (Target != null)
        {
            HideMe();

            if ((int)Target.Data == 0)
            {
                loadPlayerPrefsScript.AlertSelected("Take Photo");
                
            }
            else if ((int)Target.Data == 1)
            {
                loadPlayerPrefsScript.AlertSelected("Photo from Gallery");
            }
        }
    }

    private void HideMe()
    {
         Destroy(gameObject);
    }		

	public void BackKeySelected()
	{
        BackKeyEnable=false;
		MenuSelected (CancelBtn);
	}
}
