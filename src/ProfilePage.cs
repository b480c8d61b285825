/*
 * Shows the current profile's statistics and sends the player back out of the screen. Start
 * registers the singleton and finds the LoadPlayerPrefs and ButtonSource objects by name. It then
 * calls addEventListener, which wires the buttons, loads the profile list and has SetProfilePage
 * copy the UserProfileList values into the labels. Leaving through a button or the back key
 * destroys the page.
 */
using UnityEngine;

public class ProfilePage : MonoBehaviour {
	
	public static ProfilePage instance;
	
	LoadPlayerPrefs loadPlayerPrefsScript;
	ButtonSource ButtonSoundScript;
	
	public UIButton[] MenuBtns;
	public bool BackKeyEnable;
	
	public SpriteText MatchesTxt;
	public SpriteText TimeTxt;
	public SpriteText WonTxt;
	public SpriteText LostTxt;
	public SpriteText RunsScoredTxt;
	public SpriteText BallsFacedTxt;
	public SpriteText SixesTxt;
	public SpriteText FoursTxt;
	public SpriteText RunsGivenTxt;
	public SpriteText BallsBowledTxt;
	public SpriteText WicketsTxt;
	public SpriteText ExtrasTxt;
	
	protected void Start(){
		instance = this;
		
		loadPlayerPrefsScript = GameObject.Find("LoadPlayerPrefs").GetComponent<LoadPlayerPrefs>();
		ButtonSoundScript = GameObject.Find("ButtonSource").GetComponent<ButtonSource>();
		
		BackKeyEnable = true;
		
		addEventListener();
	}
	
	/// <summary>
	/// Each button's Data holds its array index so MenuSelected can tell which one was pressed. The
	/// click sound is attached only when a ButtonSource was found. GetProfileList runs before
	/// SetProfilePage reads UserProfileList.
	/// </summary>
	public void addEventListener(){
		for(int i=0; i < MenuBtns.Length; i++){
			MenuBtns[i].Data = i;
			MenuBtns[i].SetValueChangedDelegate(MenuSelected);
			if(ButtonSoundScript != null){ MenuBtns[i].soundOnClick = ButtonSoundScript.audioSource; }
		}
		
		loadPlayerPrefsScript.GetProfileList();
		SetProfilePage();
	}
	
	public void HideMe(){
		BackKeyEnable = false;
		gameObject.transform.localPosition = CONTROLLER.HIDEPOS;
		Destroy(gameObject);
		Resources.UnloadUnusedAssets();
	}
	
	void SetProfilePage(){
		MatchesTxt.Text = "" + UserProfileList.MatchesPlayed;
		TimeTxt.Text = "" + UserProfileList.TimeInGame;
		WonTxt.Text = "" + UserProfileList.MatchesWon;
		LostTxt.Text = "" + UserProfileList.MatchesLost;
		RunsScoredTxt.Text = "" + UserProfileList.RunsScored;
		BallsFacedTxt.Text = "" + UserProfileList.BallsFaced;
		SixesTxt.Text = "" + UserProfileList.Sixes;
		FoursTxt.Text = "" + UserProfileList.Fours;
		RunsGivenTxt.Text = "" + UserProfileList.RunsGiven;
		BallsBowledTxt.Text = "" + UserProfileList.BallsBowled;
		WicketsTxt.Text = "" + UserProfileList.WicketsTaken;
		ExtrasTxt.Text = "" + UserProfileList.ExtrasBowled;
	}
		
	/// <summary>
	/// Any button with Data hides and destroys the page first. Only index 0 then reopens the main
	/// menu through MainMenu.instance.
	/// </summary>
	public void MenuSelected(IUIObject Control){
		UIButton btn=(Control as UIButton);
		if(btn.Data!=null){
			HideMe();
			if(((int)btn.Data) == 0){
				MainMenu.instance.ShowMe();
			}
		}
	}
	
	/// <summary>
	/// The back key acts as a press of the first button. It is ignored once HideMe has cleared
	/// BackKeyEnable.
	/// </summary>
	public void BackKeySelected(){
		if(BackKeyEnable){
			MenuSelected(MenuBtns[0]);
		}
	}
}
