/*
 * Drives a panel of three "shame" achievement buttons, each paired with a tile button and a count
 * label. Start tags every pair with its index and routes their pointer events to MyInput. Pressing
 * a button shows its description and tooltip, and releasing it restores the tile and the locked or
 * unlocked look. Each look is recomputed from the AchievementList counters. Start also tallies 25
 * shame conditions from AchievementList and CONTROLLER into a shared count and a progress display.
 * Separately, clickMore hides the landing page, spawns a loading indicator and, one second later,
 * opens the full achievements shame page.
 */
using UnityEngine;
using System.Collections;

public class NewShameEventTrigger : MonoBehaviour
{
		public SpriteText DescTxt;
		public UIStateToggleBtn[] Btns;
		public UIStateToggleBtn[] tileBtns;
		public SpriteText[] count;
		public UIStateToggleBtn toolTip;
		private UIStateToggleBtn currentBtn;
		public UIButton clickMore;
		private Vector3 targetPos;
		public SpriteText receivedAchievementsText;
		public SpriteText percentText;
		public UIProgressBar progressStat;

		private ShamePage shame;

		void Start ()
		{
				// Under the "intel" store the hint text and tooltip stay on screen at x = 0.
				// Otherwise the text is blanked and the tooltip is moved to CONTROLLER.HIDEPOS.x.
				if (CONTROLLER.STORE == "intel") {
						DescTxt.Text = "Touch and drag on icon to view description.";
						toolTip.gameObject.transform.localPosition = new Vector3 (0, toolTip.gameObject.transform.localPosition.y, toolTip.gameObject.transform.localPosition.z); 
				} else {
						DescTxt.Text = string.Empty;
						toolTip.gameObject.transform.localPosition = new Vector3 (CONTROLLER.HIDEPOS.x, toolTip.gameObject.transform.localPosition.y, toolTip.gameObject.transform.localPosition.z);
				}
				// Data holds the index that later handlers cast back to int to pick the matching
				// entry in Btns, tileBtns and the description text. The loop runs over
				// Btns.Length, so tileBtns needs at least as many entries.
				for (int i = 0; i < Btns.Length; i++) {
						Btns [i].Data = i;
						Btns [i].SetInputDelegate (MyInput);
			tileBtns [i].Data = i;
			tileBtns [i].SetInputDelegate (MyInput);
				}
				addEventListener ();
				SetShamePage ();
				// SetShamePage runs right away. The per-button locked or unlocked states are set
				// slightly later by the coroutine.
				StartCoroutine (Shame ());
		}

		private void addEventListener ()
		{
				clickMore.SetValueChangedDelegate (shame_control);
		}

		private void shame_control (IUIObject Control)
		{
				// The indicator is created before the landing UI is hidden. The page itself opens
				// after a one-second delay via Invoke, which calls showShamePage by name.
				GameObject preloaderObject = ShowPreloader ("Loading\nHall of shame achievements...");
				if (LandingPage.instance != null) {
						LandingPage.instance.hideUI ();
				}
				Invoke ("showShamePage", 1.0f);
		}

		private void showShamePage ()
		{
				if (GUIAchievements.instance != null) {
						// pageFrom records that the page was opened from the landing page. It is
						// set before ShowMe and ShamePage are called.
						GUIAchievements.instance.pageFrom = "landingPage";
						GUIAchievements.instance.ShowMe ();
						GUIAchievements.instance.ShamePage ();

				}
		}

		private GameObject ShowPreloader (string displayStr)
		{
				// The prefab is loaded by path from a Resources folder and renamed without the
				// "(Clone)" suffix. It is placed at z = 0.5 in its parent space.
				GameObject waitTimeIndicatorPrefab = Resources.Load ("Prefabs/26_WaitTime") as GameObject;

				GameObject indicator = (GameObject)Instantiate (waitTimeIndicatorPrefab);
				indicator.name = "26_WaitTime";
				indicator.transform.localPosition = new Vector3 (0.0f, 0.0f, 0.5f);

				WaitTime waitTime = indicator.GetComponent ("WaitTime") as WaitTime;

				// The text is updated only when the instance carries a WaitTime component.
				if (waitTime != null) {
						waitTime.updateText (displayStr);
				}

				return indicator;
		}

		public void MyInput (ref POINTER_INFO ptr)
		{
				// targetObj is cast straight to UIStateToggleBtn, so only toggle buttons should
				// register this delegate.
				UIStateToggleBtn ret = (UIStateToggleBtn)ptr.targetObj;

				switch (ptr.evt) {
				case POINTER_INFO.INPUT_EVENT.PRESS:
						SetDescText (ret);
						ret.SetToggleState ("unlocked");
						break;
				case POINTER_INFO.INPUT_EVENT.RELEASE:
						Released(ret);
						break;
				case POINTER_INFO.INPUT_EVENT.MOVE:
						break;
				case POINTER_INFO.INPUT_EVENT.MOVE_OFF:
						break;
				// Releasing outside the button restores its look but skips the disable and
				// re-enable step that Released performs.
				case POINTER_INFO.INPUT_EVENT.RELEASE_OFF:
						SetShame (ret);
						break;
				case POINTER_INFO.INPUT_EVENT.TAP:
						Released(ret);
						break;
				case POINTER_INFO.INPUT_EVENT.DRAG:
						break;
				}
		}
	private void Released(UIStateToggleBtn btn)
	{
		// The button is disabled while its state is reset. Invoke never calls Waiting
		// synchronously, so the control stays off for the rest of this input event.
		btn.controlIsEnabled = false;
		SetShame (btn);
		DoIt (btn);
	}

	private void DoIt(UIStateToggleBtn btn)
	{
		// Only one pending button is tracked. A second release before Waiting runs replaces the
		// first, and only the second is re-enabled.
		currentBtn = btn;
		Invoke ("Waiting", 0.00001f);
	}

	public void Waiting()
	{
		if (currentBtn != null) {
			currentBtn.controlIsEnabled = true;
			currentBtn = null;
		}
	}
		public IEnumerator Shame ()
		{
				// The short wait pushes the state update to a later frame, after Start has
				// finished.
				yield return new WaitForSeconds (0.001f);

				// A counter of zero shows "locked" and "0". Any other value shows "unlocked" with
				// the count printed in decimal.
				if (AchievementList.LostOneMatch == 0) {
						Btns [0].SetToggleState ("locked");
						count [0].Text = "0";
				} else {
						Btns [0].SetToggleState ("unlocked");
						count [0].Text = string.Empty + AchievementList.LostOneMatch;

				}
				if (AchievementList.MaidenOver == 0) {
						Btns [1].SetToggleState ("locked");
						count [1].Text = "0";

				} else {
						Btns [1].SetToggleState ("unlocked");
						count [1].Text = string.Empty + AchievementList.MaidenOver;
			
				}
				if (AchievementList.GoldenDuck == 0) {
						Btns [2].SetToggleState ("locked");
						count [2].Text = "0";

				} else {
						Btns [2].SetToggleState ("unlocked");
						count [2].Text = string.Empty + AchievementList.GoldenDuck;
			
				}
		}

		private void SetShame (UIStateToggleBtn btn)
		{ 
				// Each release first restores the default hint text and tooltip position, as Start
				// does.
				if (CONTROLLER.STORE == "intel") {
						DescTxt.Text = "Touch and drag on icon to view description.";
						toolTip.gameObject.transform.localPosition = new Vector3 (0, toolTip.gameObject.transform.localPosition.y, toolTip.gameObject.transform.localPosition.z); 
				} else {
						DescTxt.Text = string.Empty;
						toolTip.gameObject.transform.localPosition = new Vector3 (CONTROLLER.HIDEPOS.x, toolTip.gameObject.transform.localPosition.y, toolTip.gameObject.transform.localPosition.z);
				}


		

				UIStateToggleBtn ret = btn;

				int temp = (int)ret.Data;
		tileBtns [temp].SetToggleState ("normal");
				// A button that already shows "locked" stays locked. Otherwise its state is
				// recomputed from its counter, so a button unlocked by the press preview returns
				// to locked when its counter is zero.
				if (Btns [temp].StateName == "locked") {
						Btns [temp].SetToggleState ("locked");

				} else if (temp == 0) {
						if (AchievementList.LostOneMatch == 0) {
								Btns [temp].SetToggleState ("locked");
			

						} else {
								Btns [temp].SetToggleState ("unlocked");
			

						}
				} else if (temp == 1) {
						if (AchievementList.MaidenOver == 0) {
								Btns [temp].SetToggleState ("locked");
			

						} else {
								Btns [temp].SetToggleState ("unlocked");
			

						}
				} else if (temp == 2) {
						if (AchievementList.GoldenDuck == 0) {
								Btns [temp].SetToggleState ("locked");
			

						} else {
								Btns [temp].SetToggleState ("unlocked");
			

						}
				}
		}

		private void SetDescText (UIStateToggleBtn btn)
		{
				UIStateToggleBtn ret = btn;

				int temp = (int)ret.Data;
				// The press always shows the unlocked look as a preview, even for an achievement
				// that has not been earned yet. SetShame corrects it on release.
				Btns [temp].SetToggleState ("unlocked");
		tileBtns [temp].SetToggleState ("hover");
				toolTip.gameObject.transform.localPosition = new Vector3 (0, toolTip.gameObject.transform.localPosition.y, toolTip.gameObject.transform.localPosition.z); 


				if (temp == 0) {
						DescTxt.Text = "LOSER\nYou lost a match";


				} else if (temp == 1) {
						DescTxt.Text = "GIVEN MAIDEN OVER\nYou did not score any runs in an over";


				} else if (temp == 2) {
						DescTxt.Text = "GOLDEN DUCK\nYou got out in the first ball";

				}

		}


	public void SetShamePage(){
		// The count is reset first so that repeated calls do not accumulate. Nine counters add one
		// each if positive. Two loss totals add six threshold steps each, from 10 up to 5000. The
		// tournament rule, two combined loss steps and HOSCompleted add one each, so 25 conditions
		// in all.
		AchievementList.shameCount = 0;
				if (AchievementList.LostOneMatch > 0) {
						AchievementList.shameCount++;
				}
				if (AchievementList.MaidenOver > 0) {
						AchievementList.shameCount++;
				}
				if (AchievementList.GoldenDuck > 0) {
						AchievementList.shameCount++;
				}
				if (AchievementList.MaxRunsInAOver > 0) {
						AchievementList.shameCount++;
				}
				if (AchievementList.GivenHatrickSixes > 0) {
						AchievementList.shameCount++;
				}
				if (AchievementList.WithoutBoundary > 0) {
						AchievementList.shameCount++;
				}
				if (AchievementList.MaxWides > 0) {
						AchievementList.shameCount++;
				}
				if (AchievementList.AllOut > 0) {
						AchievementList.shameCount++;
				}
				if (AchievementList.LoseInARow > 0) {
						AchievementList.shameCount++;
				}


				if (CONTROLLER.totalLostYourTurnChallenge >= 10) {
						AchievementList.shameCount++;
				}
				if (CONTROLLER.totalLostYourTurnChallenge >= 50) {
						AchievementList.shameCount++;
				}
				if (CONTROLLER.totalLostYourTurnChallenge >= 100) {
						AchievementList.shameCount++;
				}
				if (CONTROLLER.totalLostYourTurnChallenge >= 500) {
						AchievementList.shameCount++;
				}
				if (CONTROLLER.totalLostYourTurnChallenge >= 1000) {
						AchievementList.shameCount++;
				}
				if (CONTROLLER.totalLostYourTurnChallenge >= 5000) {
						AchievementList.shameCount++;
				}
				if (CONTROLLER.totalLostTheirTurnChallenge >= 10) {
						AchievementList.shameCount++;
				}
				if (CONTROLLER.totalLostTheirTurnChallenge >= 50) {
						AchievementList.shameCount++;
				}
				if (CONTROLLER.totalLostTheirTurnChallenge >= 100) {
						AchievementList.shameCount++;
				}
				if (CONTROLLER.totalLostTheirTurnChallenge >= 500) {
						AchievementList.shameCount++;
				}
				if (CONTROLLER.totalLostTheirTurnChallenge >= 1000) {
						AchievementList.shameCount++;
				}
				if (CONTROLLER.totalLostTheirTurnChallenge >= 5000) {
						AchievementList.shameCount++;
				}
				// This step needs all three tournament loss totals to reach 500 at once.
				if (CONTROLLER.totalWCCTournamentsLoss >= 500 && CONTROLLER.totalFCLTournamentsLoss >= 500 && CONTROLLER.totalWPLTournamentsLoss >= 500) {
						AchievementList.shameCount++;
				}
				if (CONTROLLER.totalLostTheirTurnChallenge + CONTROLLER.totalLostYourTurnChallenge >= 100) {
						AchievementList.shameCount++;
				}
				if (CONTROLLER.totalLostTheirTurnChallenge + CONTROLLER.totalLostYourTurnChallenge >= 500) {
						AchievementList.shameCount++;
				}
				if (CONTROLLER.HOSCompleted) {
						AchievementList.shameCount++;
				}

		// The float cast avoids integer division. For example, 5 unlocked gives f1 = 0.2, i1 = 20,
		// "20% unlocked", and a progress bar value of 0.2.
		float f1 = ((float)AchievementList.shameCount / 25);
		
		int i1 = (int)(f1 * 100);
		percentText.Text =  string.Empty + i1 + "% unlocked";
		progressStat.Value = f1;
				receivedAchievementsText.Text = "You have unlocked "+AchievementList.shameCount+" out of 25 shames";

	}

 
}
