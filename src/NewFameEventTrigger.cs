/*
 * Drives a hall-of-fame panel with three achievement icons, each paired with a tile behind it.
 * Start wires every icon and tile to one input handler and counts unlocked fames into a shared
 * static counter. After a short delay it locks or unlocks each icon from its AchievementList
 * counter and shows the count. Pressing an icon or tile shows its title and brings the tooltip
 * into view; releasing hides it again and re-derives the icon state. The "more" button shows a
 * preloader, hides the landing page UI and opens the achievements fame page a second later.
 */
using UnityEngine;
using System.Collections;

public class NewFameEventTrigger : MonoBehaviour
{
		public SpriteText DescTxt;
		/// <summary>
		/// Paired by index with TileBtns; fameSet and SetFame address slots 0 to 2, so Btns and
		/// count need at least three entries.
		/// </summary>
		public UIStateToggleBtn[] Btns;
		/// <summary>
		/// Start indexes this array with Btns.Length, so it must be at least as long as Btns.
		/// </summary>
		public UIStateToggleBtn[] TileBtns;
		public SpriteText[] count;
		public UIStateToggleBtn toolTip;
		/// <summary>
		/// Holds the control that Released disabled until Waiting re-enables it and clears this
		/// back to null.
		/// </summary>
		private UIStateToggleBtn currentBtn;
		public UIButton clickMore;
		private Vector3 targetPos;
		public SpriteText percentText;
		public SpriteText remainingAchievementText;
		public UIProgressBar progressStat;

		private FamePage fame;
		private PHPChallengeIntegrator PHPChallengeIntegratorScript;

		void Start ()
		{
				// GameObject.Find returns null when no object has this name, and the chained
				// GetComponent call would then throw, so that object must be in the scene.
				PHPChallengeIntegratorScript = GameObject.Find ("PHPChallengeIntegrator").GetComponent<PHPChallengeIntegrator> ();

				// For the intel store a hint is shown and the tooltip sits at x = 0; otherwise the
				// text is blanked and the tooltip moves to the hide x, keeping its y and z.
				// SetFame repeats this reset.
				if (CONTROLLER.STORE == "intel") {
						DescTxt.Text = "Touch and drag on icon to view description.";
						toolTip.gameObject.transform.localPosition = new Vector3 (0, toolTip.gameObject.transform.localPosition.y, toolTip.gameObject.transform.localPosition.z); 
				} else {
						DescTxt.Text = string.Empty;
						toolTip.gameObject.transform.localPosition = new Vector3 (CONTROLLER.HIDEPOS.x, toolTip.gameObject.transform.localPosition.y, toolTip.gameObject.transform.localPosition.z);
				}
				// Data stores the slot index, so MyInput can map a press on either the icon or its
				// tile back to the same slot.
				for (int i = 0; i < Btns.Length; i++) {
						Btns [i].Data = i;
						Btns [i].SetInputDelegate (MyInput);
			TileBtns [i].Data = i;
			TileBtns [i].SetInputDelegate (MyInput);
				}
				// SetFamePage writes to LandingPage.instance without a null check, so a landing
				// page must already exist when Start runs.
				addEventListener ();
				SetFamePage ();
				StartCoroutine (fameSet ());
		}

		private void addEventListener ()
		{
				clickMore.SetValueChangedDelegate (fame_control);
		}

		private void fame_control (IUIObject Control)
		{
				// The preloader appears at once, but showFamePage is called by name through
				// Invoke, so renaming that method breaks this path without a compile error.
				GameObject preloaderObject = ShowPreloader ("Loading\nHall of fame achievements...");
				if (LandingPage.instance != null) {
						LandingPage.instance.hideUI ();
				}
			Invoke ("showFamePage", 1.0f);
		}

		private void showFamePage ()
		{
				if (GUIAchievements.instance != null) {
						GUIAchievements.instance.pageFrom = "landingPage";
						GUIAchievements.instance.ShowMe ();
						GUIAchievements.instance.FamePage ();

				}
		}

		private GameObject ShowPreloader (string displayStr)
		{
				// If the prefab is not found at this Resources path, Load yields null and
				// Instantiate throws.
				GameObject waitTimeIndicatorPrefab = Resources.Load ("Prefabs/26_WaitTime") as GameObject;

				GameObject indicator = (GameObject)Instantiate (waitTimeIndicatorPrefab);
				indicator.name = "26_WaitTime";
				indicator.transform.localPosition = new Vector3 (0.0f, 0.0f, 0.5f);

				// The component is looked up by type name; the text is set only when the component
				// is present.
				WaitTime waitTime = indicator.GetComponent ("WaitTime") as WaitTime;

				if (waitTime != null) {
						waitTime.updateText (displayStr);
				}

				return indicator;
		}

		/// <summary>
		/// The cast assumes every registered target is a UIStateToggleBtn. Press highlights the
		/// slot, release and tap both go through Released, and release-off resets the slot without
		/// disabling it; move and drag events are ignored.
		/// </summary>
		public void MyInput (ref POINTER_INFO ptr)
		{
				UIStateToggleBtn ret = (UIStateToggleBtn)ptr.targetObj;

				switch (ptr.evt) {
				case POINTER_INFO.INPUT_EVENT.PRESS:
						SetDescText (ret);
						// ret may be the tile rather than the icon, in which case this replaces
						// the hover state that SetDescText just set on it.
						ret.SetToggleState ("unlocked");
						break;
				case POINTER_INFO.INPUT_EVENT.RELEASE:
						Released(ret);
						break;
				case POINTER_INFO.INPUT_EVENT.MOVE:
						break;
				case POINTER_INFO.INPUT_EVENT.MOVE_OFF:
						break;
				case POINTER_INFO.INPUT_EVENT.RELEASE_OFF:
						SetFame (ret);
						break;
				case POINTER_INFO.INPUT_EVENT.TAP:
						Released(ret);
						break;
				case POINTER_INFO.INPUT_EVENT.DRAG:
						break;
				}
		}
	/// <summary>
	/// The control is disabled first, then the slot is reset, and DoIt schedules its re-enable.
	/// </summary>
	private void Released(UIStateToggleBtn btn)
	{
		btn.controlIsEnabled = false;
		SetFame (btn);
		DoIt (btn);
	}

	private void DoIt(UIStateToggleBtn btn)
	{
		currentBtn = btn;
		// Invoke never runs the method synchronously, even with this tiny delay, so the button
		// stays disabled at least until a later frame. Waiting is found by name.
		Invoke ("Waiting", 0.00001f);
	}

	public void Waiting()
	{
		if (currentBtn != null) {
			currentBtn.controlIsEnabled = true;
			currentBtn = null;
		}
	}
		/// <summary>
		/// The short wait means the states are applied at least a frame after Start. For example,
		/// SixFours = 3 unlocks Btns[1] and sets count[1] to "3", while RunMargin = 0 locks Btns[0]
		/// and shows "0".
		/// </summary>
		public IEnumerator fameSet ()
		{

				yield return new WaitForSeconds (0.001f);

				if (AchievementList.RunMargin == 0) {
						Btns [0].SetToggleState ("locked");
						count [0].Text = "0";
				} else {
						Btns [0].SetToggleState ("unlocked");
						count [0].Text = string.Empty + AchievementList.RunMargin;

				}
				if (AchievementList.SixFours == 0) {
						Btns [1].SetToggleState ("locked");
						count [1].Text = "0";

				} else {
						Btns [1].SetToggleState ("unlocked");
						count [1].Text = string.Empty + AchievementList.SixFours;
			
				}
				if (AchievementList.OverMargin == 0) {
						Btns [2].SetToggleState ("locked");
						count [2].Text = "0";

				} else {
						Btns [2].SetToggleState ("unlocked");
						count [2].Text = string.Empty + AchievementList.OverMargin;
			
				}
		}

		/// <summary>
		/// Resets the description and tooltip, returns the tile to normal, then rebuilds the icon
		/// state from the matching counter. Indices above 2 leave the icon as it was.
		/// </summary>
		private void SetFame (UIStateToggleBtn btn)
		{ 
				if (CONTROLLER.STORE == "intel") {
						DescTxt.Text = "Touch and drag on icon to view description.";
						toolTip.gameObject.transform.localPosition = new Vector3 (0, toolTip.gameObject.transform.localPosition.y, toolTip.gameObject.transform.localPosition.z); 
				} else {
						DescTxt.Text = string.Empty;
						toolTip.gameObject.transform.localPosition = new Vector3 (CONTROLLER.HIDEPOS.x, toolTip.gameObject.transform.localPosition.y, toolTip.gameObject.transform.localPosition.z);
				}


		

				UIStateToggleBtn ret = btn;

				int temp = (int)ret.Data;
		TileBtns [temp].SetToggleState ("normal");
				// A press has already set the icon to unlocked through SetDescText, so on release
				// this branch is usually skipped. A zero counter then relocks the icon in the
				// branch below; for example, with RunMargin = 0, slot 0 ends up locked again.
				if (Btns [temp].StateName == "locked") {
						Btns [temp].SetToggleState ("locked");

				} else if (temp == 0) {
						if (AchievementList.RunMargin == 0) {
								Btns [temp].SetToggleState ("locked");
			

						} else {
								Btns [temp].SetToggleState ("unlocked");
			

						}
				} else if (temp == 1) {
						if (AchievementList.SixFours == 0) {
								Btns [temp].SetToggleState ("locked");
			

						} else {
								Btns [temp].SetToggleState ("unlocked");
			

						}
				} else if (temp == 2) {
						if (AchievementList.OverMargin == 0) {
								Btns [temp].SetToggleState ("locked");
			

						} else {
								Btns [temp].SetToggleState ("unlocked");
			

						}
				}
		}

		/// <summary>
		/// Marks the icon unlocked and its tile hovered, and moves the tooltip to x = 0 whatever
		/// the store; only indices 0 to 2 get a title.
		/// </summary>
		private void SetDescText (UIStateToggleBtn btn)
		{
				UIStateToggleBtn ret = btn;

				int temp = (int)ret.Data;
				Btns [temp].SetToggleState ("unlocked");
		TileBtns [temp].SetToggleState ("hover");
				toolTip.gameObject.transform.localPosition = new Vector3 (0, toolTip.gameObject.transform.localPosition.y, toolTip.gameObject.transform.localPosition.z); 


				if (temp == 0) {
						DescTxt.Text = "DOMINANT BOWLING";


				} else if (temp == 1) {
						DescTxt.Text = "SIX FOURS IN A ROW";


				} else if (temp == 2) {
						DescTxt.Text = "DOMINANT BATTING";

				}

		}


	/// <summary>
	/// Restarts fameCount at zero, then adds one for each nonzero AchievementList counter and one
	/// for each threshold reached.
	/// </summary>
	public void SetFamePage(){
		AchievementList.fameCount = 0;
				if (AchievementList.RunMargin > 0) {
						AchievementList.fameCount++;
				}
				if (AchievementList.HatrickFours > 0) {
						AchievementList.fameCount++;
				}
				if (AchievementList.MaidenOverWicket > 0) {
						AchievementList.fameCount++;
				}
				if (AchievementList.GoodRunRate > 0) {
						AchievementList.fameCount++;
				}
				if (AchievementList.Century > 0) {
						AchievementList.fameCount++;
				}
				if (AchievementList.StrikeRate > 0) {
						AchievementList.fameCount++;
				}
				if (AchievementList.OverMargin > 0) {
						AchievementList.fameCount++;
				}
				if (AchievementList.HalfCentury > 0) {
						AchievementList.fameCount++;
				}
				if (AchievementList.HatrickSixes > 0) {
						AchievementList.fameCount++;
				}
		if (AchievementList.WonOneMatch > 0) {
			AchievementList.fameCount++;
		}
		if (AchievementList.SixWickets > 0) {
			AchievementList.fameCount++;
		}
		if (AchievementList.HatrickWickets > 0) {
			AchievementList.fameCount++;
		}
		if (AchievementList.MaxSixes > 0) {
			AchievementList.fameCount++;
		}
		if (AchievementList.SixFours > 0) {
			AchievementList.fameCount++;
		}
		if (AchievementList.SixSixes > 0) {
			AchievementList.fameCount++;
		}
		if (AchievementList.NoLossWin > 0) {
			AchievementList.fameCount++;
		}
		if (AchievementList.WonInARow > 0) {
			AchievementList.fameCount++;
		}

			// Thresholds are cumulative: with 120 won your-turn challenges, the checks at 1, 50
			// and 100 pass and add 3.
			if (CONTROLLER.totalWonYourTurnChallenge >= 1) {
						AchievementList.fameCount++;
				}
				if (CONTROLLER.totalWonYourTurnChallenge >= 50) {
						AchievementList.fameCount++;
				}
				if (CONTROLLER.totalWonYourTurnChallenge >= 100) {
						AchievementList.fameCount++;
				}
				if (CONTROLLER.totalWonYourTurnChallenge >= 500) {
						AchievementList.fameCount++;
				}
				if (CONTROLLER.totalWonYourTurnChallenge >= 1000) {
						AchievementList.fameCount++;
				}
				if (CONTROLLER.totalWonYourTurnChallenge >= 5000) {
						AchievementList.fameCount++;
				}
				if (CONTROLLER.totalWonYourTurnChallenge >= 10000) {
						AchievementList.fameCount++;
				}
				if (CONTROLLER.totalWonTheirTurnChallenge >= 1) {
						AchievementList.fameCount++;
				}
				if (CONTROLLER.totalWonTheirTurnChallenge >= 50) {
						AchievementList.fameCount++;
				}
				if (CONTROLLER.totalWonTheirTurnChallenge >= 100) {
						AchievementList.fameCount++;
				}
				if (CONTROLLER.totalWonTheirTurnChallenge >= 500) {
						AchievementList.fameCount++;
				}
				if (CONTROLLER.totalWonTheirTurnChallenge >= 1000) {
						AchievementList.fameCount++;
				}
				if (CONTROLLER.totalWonTheirTurnChallenge >= 5000) {
						AchievementList.fameCount++;
				}
				if (CONTROLLER.totalWonTheirTurnChallenge >= 10000) {
						AchievementList.fameCount++;
				}
				if (CONTROLLER.buddyList >= 1) {
						AchievementList.fameCount++;
				}
				if (CONTROLLER.buddyList >= 10) {
						AchievementList.fameCount++;
				}
				if (CONTROLLER.buddyList >= 50) {
						AchievementList.fameCount++;
				}
				if (CONTROLLER.buddyList >= 100) {
						AchievementList.fameCount++;
				}
				if (CONTROLLER.buddyList >= 250) {
						AchievementList.fameCount++;
				}
				// These checks use the sum of both challenge totals, so 30 your-turn wins plus 25
				// their-turn wins passes only the 50 mark.
				if (CONTROLLER.totalWonTheirTurnChallenge + CONTROLLER.totalWonYourTurnChallenge >= 50) {
						AchievementList.fameCount++;
				}
				if (CONTROLLER.totalWonTheirTurnChallenge + CONTROLLER.totalWonYourTurnChallenge >= 100) {
						AchievementList.fameCount++;
				}
				if (CONTROLLER.totalWonTheirTurnChallenge + CONTROLLER.totalWonYourTurnChallenge >= 500) {
						AchievementList.fameCount++;
				}
				if (CONTROLLER.totalWonTheirTurnChallenge + CONTROLLER.totalWonYourTurnChallenge >= 1000) {
						AchievementList.fameCount++;
				}
				if (CONTROLLER.powerUp1 >= 1000) {
						AchievementList.fameCount++;
				}
				if (CONTROLLER.powerUp2 >= 1000) {
						AchievementList.fameCount++;
				}
				if (CONTROLLER.powerUp3 >= 1000) {
						AchievementList.fameCount++;
				}
				if (CONTROLLER.powerUp4 >= 1000) {
						AchievementList.fameCount++;
				}
				if (CONTROLLER.powerUp5 >= 1000) {
						AchievementList.fameCount++;
				}
				if (CONTROLLER.powerUp6 >= 1000) {
						AchievementList.fameCount++;
				}
				if (CONTROLLER.powerUp7 >= 1000) {
						AchievementList.fameCount++;
				}
				if (CONTROLLER.powerUp8 >= 1000) {
						AchievementList.fameCount++;
				}
				if (CONTROLLER.powerUp9 >= 1000) {
						AchievementList.fameCount++;
				}
				if (CONTROLLER.totalCampaignCompleted >= 10) {
						AchievementList.fameCount++;
				}
				if (CONTROLLER.totalCampaignCompleted >= 20) {
						AchievementList.fameCount++;
				}
				if (CONTROLLER.totalCampaignCompleted >= 50) {
						AchievementList.fameCount++;
				}
				if (CONTROLLER.totalCampaignCompleted >= 100) {
						AchievementList.fameCount++;
				}
				if (CONTROLLER.totalCampaignCompleted >= 500) {
						AchievementList.fameCount++;
				}
				if (CONTROLLER.totalCampaignCompleted >= 1000) {
						AchievementList.fameCount++;
				}
				if (CONTROLLER.totalCampaignCompleted >= 10000) {
						AchievementList.fameCount++;
				}
				// This check is strict: a gangCount of exactly 1 adds nothing, and 2 is the first
				// value that counts.
				if (CONTROLLER.gangCount > 1) {
			AchievementList.fameCount++;
				}
				if (CONTROLLER.gangCount >= 5) {
			AchievementList.fameCount++;
				}
				if (CONTROLLER.gangCount >= 10) {
			AchievementList.fameCount++;
				}
				if (CONTROLLER.gangCount >= 20) {
			AchievementList.fameCount++;
				}
				if (CONTROLLER.gangCount >= 25) {
			AchievementList.fameCount++;
				}
				if (CONTROLLER.totalMissionLevel >= 10) {
			AchievementList.fameCount++;
				}
				if (CONTROLLER.totalMissionLevel >= 50) {
			AchievementList.fameCount++;
				}
				if (CONTROLLER.totalMissionLevel >= 100) {
			AchievementList.fameCount++;
				}
				if (CONTROLLER.totalMissionCompleted >= 10) {
			AchievementList.fameCount++;
				}
				if (CONTROLLER.totalMissionCompleted >= 50) {
			AchievementList.fameCount++;
				}
				if (CONTROLLER.totalMissionCompleted >= 100) {
			AchievementList.fameCount++;
				}
				if (CONTROLLER.totalMissionCompleted >= 1000) {
			AchievementList.fameCount++;
				}
				if (CONTROLLER.totalMissionCompleted >= 10000) {
			AchievementList.fameCount++;
				}
				// All three tournament totals must reach 500 each; one short total blocks this
				// fame.
				if (CONTROLLER.totalWCCTournamentsWon >= 500 && CONTROLLER.totalFCLTournamentsWon >= 500 && CONTROLLER.totalWPLTournamentsWon >= 500) {
			AchievementList.fameCount++;
				}
				if (CONTROLLER.HOFCompleted) {
			AchievementList.fameCount++;
				}
				if (CONTROLLER.sharePoints >= 100000) {
			AchievementList.fameCount++;
				}
				if (CONTROLLER.sharePoints >= 10000000) {
			AchievementList.fameCount++;
				}
				if (CONTROLLER.sharePoints >= 100000000) {
			AchievementList.fameCount++;
				}
				if (CONTROLLER.sharePoints >= 1000000000) {
					AchievementList.fameCount++;
				}
		// The count is added to the landing page total rather than assigned to it, so each call
		// adds again.
		LandingPage.instance.totalAchievedAchievements = LandingPage.instance.totalAchievedAchievements + AchievementList.fameCount;

		// Float division keeps the fraction; 19 fames give 0.25, shown as "25% unlocked" with the
		// bar at 0.25.
		float f1 = ((float)AchievementList.fameCount / 76);
		
		// The cast truncates, so 1 fame (1 / 76 ≈ 0.013) shows as 1% and 2 fames (≈ 0.026) as 2%.
		int i1 = (int)(f1 * 100);
		percentText.Text =  string.Empty + i1 + "% unlocked";
				progressStat.Value = f1;
		remainingAchievementText.Text = "You have unlocked "+AchievementList.fameCount+" out of 76 fames";

	}

 
}
