/*
 * Drives one gang-request row: AssignValuestoPrefab ties the row to an entry of
 * GOCCONTROLLER.GangReqList, and the join and reject buttons copy that entry's ids into static
 * GOCCONTROLLER fields before starting a PHPGangIntegrator coroutine. Until AssignValuestoPrefab
 * runs, SelectedIndex keeps its default of 0.
 */
using UnityEngine;

public class GangRequest : MonoBehaviour{
	public static GangRequest instance;
	public UIStateToggleBtn Profilepic;
	public GameObject profilePicture;
	public SpriteText Playername;
	public UIButton JoinBtn;
	public UIButton RejectBtn;
	
	private PHPGangIntegrator PHPGangIntegratorScript;
	private GoogleAnalyticsBinder googleAnalyticsBinderScript;
	/// <summary>
	/// Position in GOCCONTROLLER.GangReqList, set only by AssignValuestoPrefab.
	/// </summary>
	private int SelectedIndex;
		
	// Use this for initialization
	public void Awake () {
		instance = this;
		
		PHPGangIntegratorScript = GameObject.Find("PHPGangIntegrator").GetComponent<PHPGangIntegrator>();
		// The analytics object is looked up only outside the editor, so the null checks in both
		// handlers skip event posting there.
		if(!Application.isEditor){
			googleAnalyticsBinderScript = GameObject.Find("GoogleAnalytics").GetComponent<GoogleAnalyticsBinder>();
		}
	}

	protected void Start () {
		addEventListener();		
	}
	
	public void addEventListener(){
		JoinBtn.SetValueChangedDelegate(JoinBtnPressed);
		RejectBtn.SetValueChangedDelegate(RejectBtnPressed);
	}
	
	public void JoinBtnPressed(IUIObject Control){
		if(googleAnalyticsBinderScript!=null){
			googleAnalyticsBinderScript.PostEvent("GangRequestAccepted");
		}
		
		instance = this;
		// Accepting sets this flag and both ids, while rejecting sets only receiverReqId.
		GOCCONTROLLER.isrequestAccpet = true;
		GOCCONTROLLER.receiverReqId = GOCCONTROLLER.GangReqList[SelectedIndex].receiverReqId;
		GOCCONTROLLER.receiverId = GOCCONTROLLER.GangReqList[SelectedIndex].receiverId;
		StartCoroutine(PHPGangIntegratorScript.Gangcheck());
	}
	
	public void RejectBtnPressed(IUIObject Control){
		if(googleAnalyticsBinderScript!=null){
			googleAnalyticsBinderScript.PostEvent("GangRequestRejected");
		}
		
		GOCCONTROLLER.receiverReqId = GOCCONTROLLER.GangReqList[SelectedIndex].receiverReqId;
		StartCoroutine(PHPGangIntegratorScript.RequestReject());
	}

	public void AssignValuestoPrefab(int index)
	{
		SelectedIndex = index;
		Playername.Text = "" + GOCCONTROLLER.GangReqList[index].receiverName;
	}
}
