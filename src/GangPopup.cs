/*
 * A confirmation popup over a dark translucent blocker. Its Yes and No buttons share one handler
 * and are told apart by each button's Data value, and the popup removes itself on either choice.
 */
using UnityEngine;

public class GangPopup : MonoBehaviour {
	
	public static GangPopup instance;
	public UIStateToggleBtn blocker;
	public SpriteText displayTxt;	
	public UIButton yesBtn;	
	public UIButton noBtn;
	
	private PHPGangIntegrator PHPGangIntegratorScript;
	
	private Renderer _blockerRenderer;
		

	// Use this for initialization
	protected void Awake () {
		instance = this;		
		_blockerRenderer = blocker.gameObject.GetComponent<Renderer>();		
		_blockerRenderer.material.color = new Color(0, 0, 0, 0.8f);
		PHPGangIntegratorScript = GameObject.Find("PHPGangIntegrator").GetComponent<PHPGangIntegrator>();		
		addEventListener();
	}
	
	
	
	void addEventListener(){
		yesBtn.Data = 0;
		yesBtn.SetValueChangedDelegate(CloseErrorMsg);
		noBtn.Data = 1;
		noBtn.SetValueChangedDelegate(CloseErrorMsg);

		if(ButtonSource.instance!=null){
			yesBtn.soundOnClick = ButtonSource.instance.audioSource;
			noBtn.soundOnClick = ButtonSource.instance.audioSource;
		}
	}
	
	/// <summary>
	/// Destroy takes effect at the end of the frame, so the rest of the handler still runs. Yes
	/// clears isrequestAccpet and runs RequestAccept on PHPGangIntegrator's object, so the
	/// coroutine outlives this popup. No passes the rejection to GangRequest.instance.
	/// </summary>
	public void CloseErrorMsg(IUIObject Control){
		UIButton uiButton = Control as UIButton;
		if (uiButton != null)
		{
			Destroy(gameObject);
			
			if((int)uiButton.Data == 0){
				GOCCONTROLLER.isrequestAccpet = false;
				PHPGangIntegratorScript.StartCoroutine(PHPGangIntegratorScript.RequestAccept());
			}
			if((int)uiButton.Data == 1){
				GangRequest.instance.RejectBtnPressed(null);
			}
		}
	}
}
