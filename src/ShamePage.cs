/*
 * Renders the shame trophy cabinet. Each slot in Tropies is switched between "locked" and
 * "unlocked", and its matching countTxt label is filled from AchievementList counters or
 * CONTROLLER loss totals and flags. Start hides any WaitTime overlay, builds the page once through
 * addEventListener, then copies AchievementList.shameCount into tempShameCount. SetShamePage is
 * public and rebuilds every slot from the current values each time it is called.
 */
using UnityEngine;

public class ShamePage : MonoBehaviour {
	
	public UIStateToggleBtn[] Tropies;
	public SpriteText[] countTxt;
	public UIStateToggleBtn[] Achieved;
	
	int CurrentItemSnapped = 0;
	
	protected void Start(){
		// WaitTime.instance is checked for null, so the page still builds when no wait overlay
		// exists.
		if(WaitTime.instance != null){
			WaitTime.instance.HideMe();
		}
		
		addEventListener();
		
		// tempShameCount is copied only after the page has been drawn, so it holds shameCount as
		// it was when the page opened.
		AchievementList.tempShameCount = AchievementList.shameCount;
	}
	
	void addEventListener(){
		SetShamePage();
	}
	
	/// <summary>
	/// Slots 0 to 8 are count-based: a zero counter shows the trophy locked with "-", and any other
	/// value unlocks it and prints the number, so GoldenDuck = 3 shows "3". Slots 9 to 24 are
	/// milestones that print an empty label when unlocked. Tropies and countTxt need at least 25
	/// entries and Achieved at least 16, or indexing throws.
	/// </summary>
	public void SetShamePage(){
		if(AchievementList.LostOneMatch == 0){
			Tropies[0].SetToggleState("locked");
			countTxt[0].Text = "-";
		}else{
			Tropies[0].SetToggleState("unlocked");
			countTxt[0].Text = "" + AchievementList.LostOneMatch;
		}
		
		// MaidenOver, MaxRunsInAOver, MaxWides and the other counters are used here only as
		// counts, where zero means locked and any non-zero value is shown as it stands.
		if(AchievementList.MaidenOver == 0){
			Tropies[1].SetToggleState("locked");
			countTxt[1].Text = "-";
		}else{
			Tropies[1].SetToggleState("unlocked");
			countTxt[1].Text = "" + AchievementList.MaidenOver;
		}
		
		if(AchievementList.GoldenDuck == 0){
			Tropies[2].SetToggleState("locked");
			countTxt[2].Text = "-";
		}else{
			Tropies[2].SetToggleState("unlocked");
			countTxt[2].Text = "" + AchievementList.GoldenDuck;
		}
		
		if(AchievementList.MaxRunsInAOver == 0){
			Tropies[3].SetToggleState("locked");
			countTxt[3].Text = "-";
		}else{
			Tropies[3].SetToggleState("unlocked");
			countTxt[3].Text = "" + AchievementList.MaxRunsInAOver;
		}
		
		if(AchievementList.GivenHatrickSixes == 0){
			Tropies[4].SetToggleState("locked");
			countTxt[4].Text = "-";
		}else{
			Tropies[4].SetToggleState("unlocked");
			countTxt[4].Text = "" + AchievementList.GivenHatrickSixes;
		}
		
		if(AchievementList.WithoutBoundary == 0){
			Tropies[5].SetToggleState("locked");
			countTxt[5].Text = "-";
		}else{
			Tropies[5].SetToggleState("unlocked");
			countTxt[5].Text = "" + AchievementList.WithoutBoundary;
		}
		
		if(AchievementList.MaxWides == 0){
			Tropies[6].SetToggleState("locked");
			countTxt[6].Text = "-";
		}else{
			Tropies[6].SetToggleState("unlocked");
			countTxt[6].Text = "" + AchievementList.MaxWides;
		}
		
		if(AchievementList.AllOut == 0){
			Tropies[7].SetToggleState("locked");
			countTxt[7].Text = "-";
		}else{
			Tropies[7].SetToggleState("unlocked");
			countTxt[7].Text = "" + AchievementList.AllOut;
		}
		
		if(AchievementList.LoseInARow == 0){
			Tropies[8].SetToggleState("locked");
			countTxt[8].Text = "-";
		}else{
			Tropies[8].SetToggleState("unlocked");
			countTxt[8].Text = "" + AchievementList.LoseInARow;
		}
		
		// Slots 9 to 14 use the cumulative thresholds 10, 50, 100, 500, 1000 and 5000 on
		// totalLostYourTurnChallenge, so several can unlock together. A total of 120 unlocks slots
		// 9, 10 and 11 and leaves 12 to 14 locked.
		if(CONTROLLER.totalLostYourTurnChallenge >= 10){
			Tropies[9].SetToggleState("unlocked");
			countTxt[9].Text = "" + "";
		}else{
			countTxt[9].Text = "-";
			Tropies[9].SetToggleState("locked");
			// Each milestone slot n is paired with Achieved[n - 9]. For a locked milestone only
			// that object's z is set to -100, and its x and y are kept.
			Achieved[0].gameObject.transform.localPosition = new Vector3(Achieved[0].gameObject.transform.localPosition.x, Achieved[0].gameObject.transform.localPosition.y, -100);
		}
		
		if(CONTROLLER.totalLostYourTurnChallenge >= 50){
			Tropies[10].SetToggleState("unlocked");
			countTxt[10].Text = "" + "";
		}else{
			countTxt[10].Text = "-";
			Tropies[10].SetToggleState("locked");
			Achieved[1].gameObject.transform.localPosition = new Vector3(Achieved[1].gameObject.transform.localPosition.x, Achieved[1].gameObject.transform.localPosition.y, -100);
		}
		
		if(CONTROLLER.totalLostYourTurnChallenge >= 100){
			Tropies[11].SetToggleState("unlocked");
			countTxt[11].Text = "" + "";
		}else{
			countTxt[11].Text = "-";
			Tropies[11].SetToggleState("locked");
			Achieved[2].gameObject.transform.localPosition = new Vector3(Achieved[2].gameObject.transform.localPosition.x, Achieved[2].gameObject.transform.localPosition.y, -100);
		}
		
		if(CONTROLLER.totalLostYourTurnChallenge >= 500){
			Tropies[12].SetToggleState("unlocked");
			countTxt[12].Text = "" + "";
		}else{
			countTxt[12].Text = "-";
			Tropies[12].SetToggleState("locked");
			Achieved[3].gameObject.transform.localPosition = new Vector3(Achieved[3].gameObject.transform.localPosition.x, Achieved[3].gameObject.transform.localPosition.y, -100);
		}
		
		if(CONTROLLER.totalLostYourTurnChallenge >= 1000){
			Tropies[13].SetToggleState("unlocked");
			countTxt[13].Text = "" + "";
		}else{
			countTxt[13].Text = "-";
			Tropies[13].SetToggleState("locked");
			Achieved[4].gameObject.transform.localPosition = new Vector3(Achieved[4].gameObject.transform.localPosition.x, Achieved[4].gameObject.transform.localPosition.y, -100);
		}
		if(CONTROLLER.totalLostYourTurnChallenge >= 5000){
			Tropies[14].SetToggleState("unlocked");
			countTxt[14].Text = "" + "";
		}else{
			countTxt[14].Text = "-";
			Tropies[14].SetToggleState("locked");
			Achieved[5].gameObject.transform.localPosition = new Vector3(Achieved[5].gameObject.transform.localPosition.x, Achieved[5].gameObject.transform.localPosition.y, -100);
		}
		
		
		// Slots 15 to 20 repeat the same six thresholds on totalLostTheirTurnChallenge and use
		// Achieved 6 to 11.
		if(CONTROLLER.totalLostTheirTurnChallenge >= 10){
			Tropies[15].SetToggleState("unlocked");
			countTxt[15].Text = "" + "";
		}else{
			countTxt[15].Text = "-";
			Tropies[15].SetToggleState("locked");
			Achieved[6].gameObject.transform.localPosition = new Vector3(Achieved[6].gameObject.transform.localPosition.x, Achieved[6].gameObject.transform.localPosition.y, -100);
		}
		
		if(CONTROLLER.totalLostTheirTurnChallenge >= 50){
			Tropies[16].SetToggleState("unlocked");
			countTxt[16].Text = "" + "";
		}else{
			countTxt[16].Text = "-";
			Tropies[16].SetToggleState("locked");
			Achieved[7].gameObject.transform.localPosition = new Vector3(Achieved[7].gameObject.transform.localPosition.x, Achieved[7].gameObject.transform.localPosition.y, -100);
		}
		
		if(CONTROLLER.totalLostTheirTurnChallenge >= 100){
			Tropies[17].SetToggleState("unlocked");
			countTxt[17].Text = "" + "";
		}else{
			countTxt[17].Text = "-";
			Tropies[17].SetToggleState("locked");
			Achieved[8].gameObject.transform.localPosition = new Vector3(Achieved[8].gameObject.transform.localPosition.x, Achieved[8].gameObject.transform.localPosition.y, -100);
		}
		
		if(CONTROLLER.totalLostTheirTurnChallenge >= 500){
			Tropies[18].SetToggleState("unlocked");
			countTxt[18].Text = "" + "";
		}else{
			countTxt[18].Text = "-";
			Tropies[18].SetToggleState("locked");
			Achieved[9].gameObject.transform.localPosition = new Vector3(Achieved[9].gameObject.transform.localPosition.x, Achieved[9].gameObject.transform.localPosition.y, -100);
		}
		
		if(CONTROLLER.totalLostTheirTurnChallenge >= 1000){
			Tropies[19].SetToggleState("unlocked");
			countTxt[19].Text = "" + "";
		}else{
			countTxt[19].Text = "-";
			Tropies[19].SetToggleState("locked");
			Achieved[10].gameObject.transform.localPosition = new Vector3(Achieved[10].gameObject.transform.localPosition.x, Achieved[10].gameObject.transform.localPosition.y, -100);
		}
		
		if(CONTROLLER.totalLostTheirTurnChallenge >= 5000){
			Tropies[20].SetToggleState("unlocked");
			countTxt[20].Text = "" + "";
		}else{
			countTxt[20].Text = "-";
			Tropies[20].SetToggleState("locked");
			Achieved[11].gameObject.transform.localPosition = new Vector3(Achieved[11].gameObject.transform.localPosition.x, Achieved[11].gameObject.transform.localPosition.y, -100);
		}
		
		
		// All three tournament loss totals must each reach 500. Totals of 600, 700 and 499 still
		// leave slot 21 locked.
		if(CONTROLLER.totalWCCTournamentsLoss >= 500 && CONTROLLER.totalFCLTournamentsLoss >= 500 && CONTROLLER.totalWPLTournamentsLoss >= 500){
			Tropies[21].SetToggleState("unlocked");
			countTxt[21].Text = "" + "";
		}else{
			countTxt[21].Text = "-";
			Tropies[21].SetToggleState("locked");
			Achieved[12].gameObject.transform.localPosition = new Vector3(Achieved[12].gameObject.transform.localPosition.x, Achieved[12].gameObject.transform.localPosition.y, -100);
		}
		
		
		// Slots 22 and 23 test the sum of both turn-challenge totals. Totals of 60 and 50 give
		// 110, which unlocks slot 22 at 100 but not slot 23 at 500.
		if((CONTROLLER.totalLostTheirTurnChallenge+CONTROLLER.totalLostYourTurnChallenge) >= 100){
			Tropies[22].SetToggleState("unlocked");
			countTxt[22].Text = "" + "";
		}else{
			countTxt[22].Text = "-";
			Tropies[22].SetToggleState("locked");
			Achieved[13].gameObject.transform.localPosition = new Vector3(Achieved[13].gameObject.transform.localPosition.x, Achieved[13].gameObject.transform.localPosition.y, -100);
		}
		
		if((CONTROLLER.totalLostTheirTurnChallenge+CONTROLLER.totalLostYourTurnChallenge) >= 500){
			Tropies[23].SetToggleState("unlocked");
			countTxt[23].Text = "" + "";
		}else{
			countTxt[23].Text = "-";
			Tropies[23].SetToggleState("locked");
			Achieved[14].gameObject.transform.localPosition = new Vector3(Achieved[14].gameObject.transform.localPosition.x, Achieved[14].gameObject.transform.localPosition.y, -100);
		}
		
		// The last slot depends only on the HOSCompleted flag rather than a count, and it pairs
		// with Achieved[15].
		if(CONTROLLER.HOSCompleted){
			Tropies[24].SetToggleState("unlocked");
			countTxt[24].Text = "" + "";
		}else{
			countTxt[24].Text = "-";
			Tropies[24].SetToggleState("locked");
			Achieved[15].gameObject.transform.localPosition = new Vector3(Achieved[15].gameObject.transform.localPosition.x, Achieved[15].gameObject.transform.localPosition.y, -100);
		}
	}
}
