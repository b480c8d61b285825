/*
 * Fills a trophy grid when the component starts, switching each slot between the "locked" and
 * "unlocked" toggle states and giving it a caption from counters and flags in the static
 * AchievementList and CONTROLLER classes. Start hides the WaitTime instance when one exists, goes
 * through addEventListener into SetFamePage, which updates every slot in one pass, and then copies
 * AchievementList.fameCount into tempFameCount. Slots 0 to 16 show the raw counter once it is
 * non-zero, and slots 17 to 75 are tiered thresholds that show an empty caption when reached. For
 * each locked threshold slot, the Achieved object at the slot index minus 17 has its local z set
 * to -100.
 */
using UnityEngine;

/// <summary>
/// Attach this to the page object and fill the three arrays in the inspector in the same slot
/// order. Every index is hard-coded in SetFamePage, so reordering or removing an inspector entry
/// shifts which counter drives which trophy.
/// </summary>
public class FamePage : MonoBehaviour {

	/// <summary>
	/// One toggle button per trophy slot, indexed 0 to 75, so at least 76 entries are needed. Each
	/// button is addressed only by the state names "locked" and "unlocked".
	/// </summary>
	public UIStateToggleBtn[] Tropies;
	/// <summary>
	/// Caption per slot, parallel to Tropies and also written up to index 75. It holds the counter
	/// value for slots 0 to 16, "-" for any locked slot, and an empty string for a reached
	/// threshold slot.
	/// </summary>
	public SpriteText[] countTxt;
	/// <summary>
	/// One object per threshold slot, with Achieved[i] paired to Tropies[i + 17]. Indexes 0 to 58
	/// are used, so 59 entries are needed. Slots 0 to 16 have no Achieved entry, and only locked
	/// slots move theirs.
	/// </summary>
	public UIStateToggleBtn[] Achieved;
	private int CurrentItemSnapped;


	/// <summary>
	/// Unity calls Start once before the component's first frame. The null check lets the page
	/// start when no WaitTime instance exists; HideMe runs only when one does.
	/// </summary>
	protected void Start () {
		if (WaitTime.instance != null) {
			WaitTime.instance.HideMe ();
		}
		// addEventListener only forwards to SetFamePage, so every slot is filled before the two
		// assignments below run.
		addEventListener ();
		// Set after SetFamePage has run; SetFamePage does not read this field, so the order has no
		// effect on the page.
		CurrentItemSnapped = 0;
		// SetFamePage reads neither fame count, so this copy does not change what the page shows.
		// Right after this line the two counts are equal for any code that compares them.
		AchievementList.tempFameCount = AchievementList.fameCount;
	}

	/// <summary>
	/// Public entry that reruns the full refresh. A later call redraws every toggle and caption
	/// from the current static values.
	/// </summary>
	public void addEventListener () {
		SetFamePage ();
	}
	
	/// <summary>
	/// Updates every slot from static state in a fixed order. Both branches of each block write the
	/// toggle state and the caption, so a repeat call resets both, but an Achieved object is moved
	/// only in a locked branch and is not moved back here once its slot unlocks. If an array is
	/// shorter than the highest index used, IndexOutOfRangeException stops the method partway
	/// through, leaving earlier slots updated and later ones as they were.
	/// </summary>
	public void SetFamePage () {
		// Slots 0 to 16 share one pattern. A counter of exactly 0 locks the slot and shows "-".
		// Any other value, a negative one included, unlocks the slot and shows the number: a
		// RunMargin of 3 gives the caption "3". Concatenating with "" turns the number into its
		// string.
		if (AchievementList.RunMargin == 0) {
			Tropies [0].SetToggleState ("locked");
			countTxt [0].Text = "-";
		} else {
			Tropies [0].SetToggleState ("unlocked");
			countTxt [0].Text = "" + AchievementList.RunMargin;
		}

		if (AchievementList.HatrickFours == 0) {
			Tropies [1].SetToggleState ("locked");
			countTxt [1].Text = "-";
		} else {
			Tropies [1].SetToggleState ("unlocked");
			countTxt [1].Text = "" + AchievementList.HatrickFours;
		}

		if (AchievementList.MaidenOverWicket == 0) {
			Tropies [2].SetToggleState ("locked");
			countTxt [2].Text = "-";
		} else {
			Tropies [2].SetToggleState ("unlocked");
			countTxt [2].Text = "" + AchievementList.MaidenOverWicket;
		}

		if (AchievementList.GoodRunRate == 0) {
			Tropies [3].SetToggleState ("locked");
			countTxt [3].Text = "-";
		} else {
			Tropies [3].SetToggleState ("unlocked");
			countTxt [3].Text = "" + AchievementList.GoodRunRate;
		}

		// Same counter pattern for slot 4. No tier is applied here, so a Century count of 1 and
		// one of 40 both unlock the slot; only the caption differs.
		if (AchievementList.Century == 0) {
			Tropies [4].SetToggleState ("locked");
			countTxt [4].Text = "-";
		} else {
			Tropies [4].SetToggleState ("unlocked");
			countTxt [4].Text = "" + AchievementList.Century;
		}

		if (AchievementList.StrikeRate == 0) {
			Tropies [5].SetToggleState ("locked");
			countTxt [5].Text = "-";
		} else {
			Tropies [5].SetToggleState ("unlocked");
			countTxt [5].Text = "" + AchievementList.StrikeRate;
		}

		if (AchievementList.OverMargin == 0) {
			Tropies [6].SetToggleState ("locked");
			countTxt [6].Text = "-";
		} else {
			Tropies [6].SetToggleState ("unlocked");
			countTxt [6].Text = "" + AchievementList.OverMargin;
		}

		if (AchievementList.HalfCentury == 0) {
			Tropies [7].SetToggleState ("locked");
			countTxt [7].Text = "-";
		} else {
			Tropies [7].SetToggleState ("unlocked");
			countTxt [7].Text = "" + AchievementList.HalfCentury;
		}

		if (AchievementList.HatrickSixes == 0) {
			Tropies [8].SetToggleState ("locked");
			countTxt [8].Text = "-";
		} else {
			Tropies [8].SetToggleState ("unlocked");
			countTxt [8].Text = "" + AchievementList.HatrickSixes;
		}

		// Same counter pattern for slot 9. A WonOneMatch value of 0 locks it and any other value
		// shows that value.
		if (AchievementList.WonOneMatch == 0) {
			Tropies [9].SetToggleState ("locked");
			countTxt [9].Text = "-";
		} else {
			Tropies [9].SetToggleState ("unlocked");
			countTxt [9].Text = "" + AchievementList.WonOneMatch;
		}

		if (AchievementList.SixWickets == 0) {
			Tropies [10].SetToggleState ("locked");
			countTxt [10].Text = "-";
		} else {
			Tropies [10].SetToggleState ("unlocked");
			countTxt [10].Text = "" + AchievementList.SixWickets;
		}

		if (AchievementList.HatrickWickets == 0) {
			Tropies [11].SetToggleState ("locked");
			countTxt [11].Text = "-";
		} else {
			Tropies [11].SetToggleState ("unlocked");
			countTxt [11].Text = "" + AchievementList.HatrickWickets;
		}

		if (AchievementList.MaxSixes == 0) {
			Tropies [12].SetToggleState ("locked");
			countTxt [12].Text = "-";
		} else {
			Tropies [12].SetToggleState ("unlocked");
			countTxt [12].Text = "" + AchievementList.MaxSixes;
		}

		if (AchievementList.SixFours == 0) {
			Tropies [13].SetToggleState ("locked");
			countTxt [13].Text = "-";
		} else {
			Tropies [13].SetToggleState ("unlocked");
			countTxt [13].Text = "" + AchievementList.SixFours;
		}

		if (AchievementList.SixSixes == 0) {
			Tropies [14].SetToggleState ("locked");
			countTxt [14].Text = "-";
		} else {
			Tropies [14].SetToggleState ("unlocked");
			countTxt [14].Text = "" + AchievementList.SixSixes;
		}

		if (AchievementList.NoLossWin == 0) {
			Tropies [15].SetToggleState ("locked");
			countTxt [15].Text = "-";
		} else {
			Tropies [15].SetToggleState ("unlocked");
			countTxt [15].Text = "" + AchievementList.NoLossWin;
		}

		// Last of the counter slots. From slot 17 on, an unlocked caption never shows a number.
		if (AchievementList.WonInARow == 0) {
			Tropies [16].SetToggleState ("locked");
			countTxt [16].Text = "-";
		} else {
			Tropies [16].SetToggleState ("unlocked");
			countTxt [16].Text = "" + AchievementList.WonInARow;
		}

		// Slots 17 to 23 are tiers of totalWonYourTurnChallenge at 1, 50, 100, 500, 1000, 5000 and
		// 10000. Each tier is tested on its own, so a total of 120 unlocks 17, 18 and 19 and locks
		// 20 to 23.
		if (CONTROLLER.totalWonYourTurnChallenge >= 1) {
			Tropies [17].SetToggleState ("unlocked");
			countTxt [17].Text = "";
		} else {
			Tropies [17].SetToggleState ("locked");
			// Keeps x and y and sets only the local z to -100 on Achieved[0], the pair of slot 17.
			// Vector3 is a struct, so the position is rebuilt and assigned back as a whole rather
			// than edited in place.
			Achieved [0].gameObject.transform.localPosition = new Vector3(Achieved [0].gameObject.transform.localPosition.x, Achieved [0].gameObject.transform.localPosition.y, -100);
			countTxt [17].Text = "-";
		}

		if (CONTROLLER.totalWonYourTurnChallenge >= 50) {
			Tropies [18].SetToggleState ("unlocked");
			countTxt [18].Text = "";
		} else {
			Tropies [18].SetToggleState ("locked");
			// Tier 50 pairs with Achieved[1]. Each later tier advances the Tropies index and the
			// Achieved index together by one.
			Achieved [1].gameObject.transform.localPosition = new Vector3(Achieved [1].gameObject.transform.localPosition.x, Achieved [1].gameObject.transform.localPosition.y, -100);
			countTxt [18].Text = "-";
		}

		if (CONTROLLER.totalWonYourTurnChallenge >= 100) {
			Tropies [19].SetToggleState ("unlocked");
			countTxt [19].Text = "";
		} else {
			Tropies [19].SetToggleState ("locked");
			Achieved [2].gameObject.transform.localPosition = new Vector3(Achieved [2].gameObject.transform.localPosition.x, Achieved [2].gameObject.transform.localPosition.y, -100);
			countTxt [19].Text = "-";
		}

		if (CONTROLLER.totalWonYourTurnChallenge >= 500) {
			Tropies [20].SetToggleState ("unlocked");
			countTxt [20].Text = "";
		} else {
			// From here on the caption is written before the toggle state. The two writes are
			// independent, so their order does not change the result.
			countTxt [20].Text = "-";
			Tropies [20].SetToggleState ("locked");
			Achieved [3].gameObject.transform.localPosition = new Vector3(Achieved [3].gameObject.transform.localPosition.x, Achieved [3].gameObject.transform.localPosition.y, -100);
		}

		if (CONTROLLER.totalWonYourTurnChallenge >= 1000) {
			Tropies [21].SetToggleState ("unlocked");
			countTxt [21].Text = "";
		} else {
			countTxt [21].Text = "-";
			Tropies [21].SetToggleState ("locked");
			Achieved [4].gameObject.transform.localPosition = new Vector3(Achieved [4].gameObject.transform.localPosition.x, Achieved [4].gameObject.transform.localPosition.y, -100);
		}

		if (CONTROLLER.totalWonYourTurnChallenge >= 5000) {
			Tropies [22].SetToggleState ("unlocked");
			countTxt [22].Text = "";
		} else {
			countTxt [22].Text = "-";
			Tropies [22].SetToggleState ("locked");
			Achieved [5].gameObject.transform.localPosition = new Vector3(Achieved [5].gameObject.transform.localPosition.x, Achieved [5].gameObject.transform.localPosition.y, -100);
		}

		if (CONTROLLER.totalWonYourTurnChallenge >= 10000) {
			Tropies [23].SetToggleState ("unlocked");
			countTxt [23].Text = "";
		} else {
			countTxt [23].Text = "-";
			Tropies [23].SetToggleState ("locked");
			Achieved [6].gameObject.transform.localPosition = new Vector3(Achieved [6].gameObject.transform.localPosition.x, Achieved [6].gameObject.transform.localPosition.y, -100);
		}

		// Slots 24 to 30 repeat the same seven tiers for totalWonTheirTurnChallenge, paired with
		// Achieved 7 to 13. A total of 0 locks all seven.
		if (CONTROLLER.totalWonTheirTurnChallenge >= 1) {
			Tropies [24].SetToggleState ("unlocked");
			countTxt [24].Text = "";
		} else {
			countTxt [24].Text = "-";
			Tropies [24].SetToggleState ("locked");
			Achieved [7].gameObject.transform.localPosition = new Vector3(Achieved [7].gameObject.transform.localPosition.x, Achieved [7].gameObject.transform.localPosition.y, -100);
		}

		if (CONTROLLER.totalWonTheirTurnChallenge >= 50) {
			Tropies [25].SetToggleState ("unlocked");
			countTxt [25].Text = "";
		} else {
			countTxt [25].Text = "-";
			Tropies [25].SetToggleState ("locked");
			Achieved [8].gameObject.transform.localPosition = new Vector3(Achieved [8].gameObject.transform.localPosition.x, Achieved [8].gameObject.transform.localPosition.y, -100);
		}

		if (CONTROLLER.totalWonTheirTurnChallenge >= 100) {
			Tropies [26].SetToggleState ("unlocked");
			countTxt [26].Text = "";
		} else {
			countTxt [26].Text = "-";
			Tropies [26].SetToggleState ("locked");
			Achieved [9].gameObject.transform.localPosition = new Vector3(Achieved [9].gameObject.transform.localPosition.x, Achieved [9].gameObject.transform.localPosition.y, -100);
		}

		if (CONTROLLER.totalWonTheirTurnChallenge >= 500) {
			Tropies [27].SetToggleState ("unlocked");
			countTxt [27].Text = "";
		} else {
			countTxt [27].Text = "-";
			Tropies [27].SetToggleState ("locked");
			Achieved [10].gameObject.transform.localPosition = new Vector3(Achieved [10].gameObject.transform.localPosition.x, Achieved [10].gameObject.transform.localPosition.y, -100);
		}

		if (CONTROLLER.totalWonTheirTurnChallenge >= 1000) {
			Tropies [28].SetToggleState ("unlocked");
			countTxt [28].Text = "";
		} else {
			countTxt [28].Text = "-";
			Tropies [28].SetToggleState ("locked");
			Achieved [11].gameObject.transform.localPosition = new Vector3(Achieved [11].gameObject.transform.localPosition.x, Achieved [11].gameObject.transform.localPosition.y, -100);
		}

		if (CONTROLLER.totalWonTheirTurnChallenge >= 5000) {
			Tropies [29].SetToggleState ("unlocked");
			countTxt [29].Text = "";
		} else {
			countTxt [29].Text = "-";
			Tropies [29].SetToggleState ("locked");
			Achieved [12].gameObject.transform.localPosition = new Vector3(Achieved [12].gameObject.transform.localPosition.x, Achieved [12].gameObject.transform.localPosition.y, -100);
		}

		if (CONTROLLER.totalWonTheirTurnChallenge >= 10000) {
			Tropies [30].SetToggleState ("unlocked");
			countTxt [30].Text = "";
		} else {
			countTxt [30].Text = "-";
			Tropies [30].SetToggleState ("locked");
			Achieved [13].gameObject.transform.localPosition = new Vector3(Achieved [13].gameObject.transform.localPosition.x, Achieved [13].gameObject.transform.localPosition.y, -100);
		}

		// Slots 31 to 35 test buddyList at 1, 10, 50, 100 and 250, paired with Achieved 14 to 18.
		// A buddyList of 60 unlocks 31, 32 and 33 and locks 34 and 35.
		if (CONTROLLER.buddyList >= 1) {
			Tropies [31].SetToggleState ("unlocked");
			countTxt [31].Text = "";
		} else {
			countTxt [31].Text = "-";
			Tropies [31].SetToggleState ("locked");
			Achieved [14].gameObject.transform.localPosition = new Vector3(Achieved [14].gameObject.transform.localPosition.x, Achieved [14].gameObject.transform.localPosition.y, -100);
		}

		if (CONTROLLER.buddyList >= 10) {
			Tropies [32].SetToggleState ("unlocked");
			countTxt [32].Text = "";
		} else {
			countTxt [32].Text = "-";
			Tropies [32].SetToggleState ("locked");
			Achieved [15].gameObject.transform.localPosition = new Vector3(Achieved [15].gameObject.transform.localPosition.x, Achieved [15].gameObject.transform.localPosition.y, -100);
		}

		if (CONTROLLER.buddyList >= 50) {
			Tropies [33].SetToggleState ("unlocked");
			countTxt [33].Text = "";
		} else {
			countTxt [33].Text = "-";
			Tropies [33].SetToggleState ("locked");
			Achieved [16].gameObject.transform.localPosition = new Vector3(Achieved [16].gameObject.transform.localPosition.x, Achieved [16].gameObject.transform.localPosition.y, -100);
		}

		if (CONTROLLER.buddyList >= 100) {
			Tropies [34].SetToggleState ("unlocked");
			countTxt [34].Text = "";
		} else {
			countTxt [34].Text = "-";
			Tropies [34].SetToggleState ("locked");
			Achieved [17].gameObject.transform.localPosition = new Vector3(Achieved [17].gameObject.transform.localPosition.x, Achieved [17].gameObject.transform.localPosition.y, -100);
		}

		if (CONTROLLER.buddyList >= 250) {
			Tropies [35].SetToggleState ("unlocked");
			countTxt [35].Text = "";
		} else {
			countTxt [35].Text = "-";
			Tropies [35].SetToggleState ("locked");
			Achieved [18].gameObject.transform.localPosition = new Vector3(Achieved [18].gameObject.transform.localPosition.x, Achieved [18].gameObject.transform.localPosition.y, -100);
		}

		// Slots 36 to 39 test the sum of both challenge totals against 50, 100, 500 and 1000, so
		// wins of either kind count together. For example, 30 plus 25 is 55, which unlocks 36 but
		// not 37 even though neither total alone reaches 50.
		if ((CONTROLLER.totalWonTheirTurnChallenge + CONTROLLER.totalWonYourTurnChallenge) >= 50) {
			Tropies [36].SetToggleState ("unlocked");
			countTxt [36].Text = "";
		} else {
			countTxt [36].Text = "-";
			Tropies [36].SetToggleState ("locked");
			Achieved [19].gameObject.transform.localPosition = new Vector3(Achieved [19].gameObject.transform.localPosition.x, Achieved [19].gameObject.transform.localPosition.y, -100);
		}

		if ((CONTROLLER.totalWonTheirTurnChallenge + CONTROLLER.totalWonYourTurnChallenge) >= 100) {
			Tropies [37].SetToggleState ("unlocked");
			countTxt [37].Text = "";
		} else {
			countTxt [37].Text = "-";
			Tropies [37].SetToggleState ("locked");
			Achieved [20].gameObject.transform.localPosition = new Vector3(Achieved [20].gameObject.transform.localPosition.x, Achieved [20].gameObject.transform.localPosition.y, -100);
		}

		if ((CONTROLLER.totalWonTheirTurnChallenge + CONTROLLER.totalWonYourTurnChallenge) >= 500) {
			Tropies [38].SetToggleState ("unlocked");
			countTxt [38].Text = "";
		} else {
			countTxt [38].Text = "-";
			Tropies [38].SetToggleState ("locked");
			Achieved [21].gameObject.transform.localPosition = new Vector3(Achieved [21].gameObject.transform.localPosition.x, Achieved [21].gameObject.transform.localPosition.y, -100);
		}

		if ((CONTROLLER.totalWonTheirTurnChallenge + CONTROLLER.totalWonYourTurnChallenge) >= 1000) {
			Tropies [39].SetToggleState ("unlocked");
			countTxt [39].Text = "";
		} else {
			countTxt [39].Text = "-";
			Tropies [39].SetToggleState ("locked");
			Achieved [22].gameObject.transform.localPosition = new Vector3(Achieved [22].gameObject.transform.localPosition.x, Achieved [22].gameObject.transform.localPosition.y, -100);
		}

		// Slots 40 to 48 each check one of powerUp1 to powerUp9 against the same bar of 1000,
		// paired with Achieved 23 to 31. Each power-up is judged alone, and amounts are not summed
		// across them.
		if (CONTROLLER.powerUp1 >= 1000) {
			Tropies [40].SetToggleState ("unlocked");
			countTxt [40].Text = "";
		} else {
			countTxt [40].Text = "-";
			Tropies [40].SetToggleState ("locked");
			Achieved [23].gameObject.transform.localPosition = new Vector3(Achieved [23].gameObject.transform.localPosition.x, Achieved [23].gameObject.transform.localPosition.y, -100);
		}

		if (CONTROLLER.powerUp2 >= 1000) {
			Tropies [41].SetToggleState ("unlocked");
			countTxt [41].Text = "";
		} else {
			countTxt [41].Text = "-";
			Tropies [41].SetToggleState ("locked");
			Achieved [24].gameObject.transform.localPosition = new Vector3(Achieved [24].gameObject.transform.localPosition.x, Achieved [24].gameObject.transform.localPosition.y, -100);
		}

		if (CONTROLLER.powerUp3 >= 1000) {
			Tropies [42].SetToggleState ("unlocked");
			countTxt [42].Text = "";
		} else {
			countTxt [42].Text = "-";
			Tropies [42].SetToggleState ("locked");
			Achieved [25].gameObject.transform.localPosition = new Vector3(Achieved [25].gameObject.transform.localPosition.x, Achieved [25].gameObject.transform.localPosition.y, -100);
		}

		if (CONTROLLER.powerUp4 >= 1000) {
			Tropies [43].SetToggleState ("unlocked");
			countTxt [43].Text = "";
		} else {
			countTxt [43].Text = "-";
			Tropies [43].SetToggleState ("locked");
			Achieved [26].gameObject.transform.localPosition = new Vector3(Achieved [26].gameObject.transform.localPosition.x, Achieved [26].gameObject.transform.localPosition.y, -100);
		}

		if (CONTROLLER.powerUp5 >= 1000) {
			Tropies [44].SetToggleState ("unlocked");
			countTxt [44].Text = "";
		} else {
			countTxt [44].Text = "-";
			Tropies [44].SetToggleState ("locked");
			Achieved [27].gameObject.transform.localPosition = new Vector3(Achieved [27].gameObject.transform.localPosition.x, Achieved [27].gameObject.transform.localPosition.y, -100);
		}

		if (CONTROLLER.powerUp6 >= 1000) {
			Tropies [45].SetToggleState ("unlocked");
			countTxt [45].Text = "";
		} else {
			countTxt [45].Text = "-";
			Tropies [45].SetToggleState ("locked");
			Achieved [28].gameObject.transform.localPosition = new Vector3(Achieved [28].gameObject.transform.localPosition.x, Achieved [28].gameObject.transform.localPosition.y, -100);
		}

		if (CONTROLLER.powerUp7 >= 1000) {
			Tropies [46].SetToggleState ("unlocked");
			countTxt [46].Text = "";
		} else {
			countTxt [46].Text = "-";
			Tropies [46].SetToggleState ("locked");
			Achieved [29].gameObject.transform.localPosition = new Vector3(Achieved [29].gameObject.transform.localPosition.x, Achieved [29].gameObject.transform.localPosition.y, -100);
		}

		if (CONTROLLER.powerUp8 >= 1000) {
			Tropies [47].SetToggleState ("unlocked");
			countTxt [47].Text = "";
		} else {
			countTxt [47].Text = "-";
			Tropies [47].SetToggleState ("locked");
			Achieved [30].gameObject.transform.localPosition = new Vector3(Achieved [30].gameObject.transform.localPosition.x, Achieved [30].gameObject.transform.localPosition.y, -100);
		}

		if (CONTROLLER.powerUp9 >= 1000) {
			Tropies [48].SetToggleState ("unlocked");
			countTxt [48].Text = "";
		} else {
			countTxt [48].Text = "-";
			Tropies [48].SetToggleState ("locked");
			Achieved [31].gameObject.transform.localPosition = new Vector3(Achieved [31].gameObject.transform.localPosition.x, Achieved [31].gameObject.transform.localPosition.y, -100);
		}

		// One condition drives two slots. A totalCampaignCompleted of 10 or more unlocks both 49
		// and 50; below 10, both lock and both Achieved 32 and 33 move. The pairing of Achieved[i]
		// with Tropies[i + 17] still holds for each.
		if (CONTROLLER.totalCampaignCompleted >= 10) {
			Tropies [49].SetToggleState ("unlocked");
			Tropies [50].SetToggleState ("unlocked");
			countTxt [49].Text = "";
			countTxt [50].Text = "";
		} else {
			Tropies [49].SetToggleState ("locked");
			countTxt [49].Text = "-";
			countTxt [50].Text = "-";
			Tropies [50].SetToggleState ("locked");
			Achieved [32].gameObject.transform.localPosition = new Vector3(Achieved [32].gameObject.transform.localPosition.x, Achieved [32].gameObject.transform.localPosition.y, -100);
			Achieved [33].gameObject.transform.localPosition = new Vector3(Achieved [33].gameObject.transform.localPosition.x, Achieved [33].gameObject.transform.localPosition.y, -100);
		}

		// Slots 51 to 56 continue the totalCampaignCompleted tiers at 20, 50, 100, 500, 1000 and
		// 10000, paired with Achieved 34 to 39. A total of 10 leaves all of them locked while 49
		// and 50 unlock.
		if (CONTROLLER.totalCampaignCompleted >= 20) {
			Tropies [51].SetToggleState ("unlocked");
			countTxt [51].Text = "";
		} else {
			countTxt [51].Text = "-";
			Tropies [51].SetToggleState ("locked");
			Achieved [34].gameObject.transform.localPosition = new Vector3(Achieved [34].gameObject.transform.localPosition.x, Achieved [34].gameObject.transform.localPosition.y, -100);
		}

		if (CONTROLLER.totalCampaignCompleted >= 50) {
			Tropies [52].SetToggleState ("unlocked");
			countTxt [52].Text = "";
		} else {
			countTxt [52].Text = "-";
			Tropies [52].SetToggleState ("locked");
			Achieved [35].gameObject.transform.localPosition = new Vector3(Achieved [35].gameObject.transform.localPosition.x, Achieved [35].gameObject.transform.localPosition.y, -100);
		}

		if (CONTROLLER.totalCampaignCompleted >= 100) {
			Tropies [53].SetToggleState ("unlocked");
			countTxt [53].Text = "";
		} else {
			countTxt [53].Text = "-";
			Tropies [53].SetToggleState ("locked");
			Achieved [36].gameObject.transform.localPosition = new Vector3(Achieved [36].gameObject.transform.localPosition.x, Achieved [36].gameObject.transform.localPosition.y, -100);
		}

		if (CONTROLLER.totalCampaignCompleted >= 500) {
			Tropies [54].SetToggleState ("unlocked");
			countTxt [54].Text = "";
		} else {
			countTxt [54].Text = "-";
			Tropies [54].SetToggleState ("locked");
			Achieved [37].gameObject.transform.localPosition = new Vector3(Achieved [37].gameObject.transform.localPosition.x, Achieved [37].gameObject.transform.localPosition.y, -100);
		}

		if (CONTROLLER.totalCampaignCompleted >= 1000) {
			Tropies [55].SetToggleState ("unlocked");
			countTxt [55].Text = "";
		} else {
			countTxt [55].Text = "-";
			Tropies [55].SetToggleState ("locked");
			Achieved [38].gameObject.transform.localPosition = new Vector3(Achieved [38].gameObject.transform.localPosition.x, Achieved [38].gameObject.transform.localPosition.y, -100);
		}

		if (CONTROLLER.totalCampaignCompleted >= 10000) {
			Tropies [56].SetToggleState ("unlocked");
			countTxt [56].Text = "";
		} else {
			countTxt [56].Text = "-";
			Tropies [56].SetToggleState ("locked");
			Achieved [39].gameObject.transform.localPosition = new Vector3(Achieved [39].gameObject.transform.localPosition.x, Achieved [39].gameObject.transform.localPosition.y, -100);
		}

		// Unlike every other tier, this check is strict: gangCount must exceed 1, so a count of
		// exactly 1 leaves slot 57 locked. Slots 58 to 61 below use 5, 10, 20 and 25 inclusive.
		if (CONTROLLER.gangCount > 1) {
			Tropies [57].SetToggleState ("unlocked");
			countTxt [57].Text = "";
		} else {
			countTxt [57].Text = "-";
			Tropies [57].SetToggleState ("locked");
			Achieved [40].gameObject.transform.localPosition = new Vector3(Achieved [40].gameObject.transform.localPosition.x, Achieved [40].gameObject.transform.localPosition.y, -100);
		}

		// A gangCount of 5 unlocks both 57 and 58, since 5 is above 1 and reaches 5.
		if (CONTROLLER.gangCount >= 5) {
			Tropies [58].SetToggleState ("unlocked");
			countTxt [58].Text = "";
		} else {
			countTxt [58].Text = "-";
			Tropies [58].SetToggleState ("locked");
			Achieved [41].gameObject.transform.localPosition = new Vector3(Achieved [41].gameObject.transform.localPosition.x, Achieved [41].gameObject.transform.localPosition.y, -100);
		}

		if (CONTROLLER.gangCount >= 10) {
			Tropies [59].SetToggleState ("unlocked");
			countTxt [59].Text = "";
		} else {
			countTxt [59].Text = "-";
			Tropies [59].SetToggleState ("locked");
			Achieved [42].gameObject.transform.localPosition = new Vector3(Achieved [42].gameObject.transform.localPosition.x, Achieved [42].gameObject.transform.localPosition.y, -100);
		}

		if (CONTROLLER.gangCount >= 20) {
			Tropies [60].SetToggleState ("unlocked");
			countTxt [60].Text = "";
		} else {
			countTxt [60].Text = "-";
			Tropies [60].SetToggleState ("locked");
			Achieved [43].gameObject.transform.localPosition = new Vector3(Achieved [43].gameObject.transform.localPosition.x, Achieved [43].gameObject.transform.localPosition.y, -100);
		}

		if (CONTROLLER.gangCount >= 25) {
			Tropies [61].SetToggleState ("unlocked");
			countTxt [61].Text = "";
		} else {
			countTxt [61].Text = "-";
			Tropies [61].SetToggleState ("locked");
			Achieved [44].gameObject.transform.localPosition = new Vector3(Achieved [44].gameObject.transform.localPosition.x, Achieved [44].gameObject.transform.localPosition.y, -100);
		}

		// Slots 62 to 64 check totalMissionLevel at 10, 50 and 100, paired with Achieved 45 to 47.
		// A level of 49 unlocks only 62.
		if (CONTROLLER.totalMissionLevel >= 10) {
			Tropies [62].SetToggleState ("unlocked");
			countTxt [62].Text = "";
		} else {
			countTxt [62].Text = "-";
			Tropies [62].SetToggleState ("locked");
			Achieved [45].gameObject.transform.localPosition = new Vector3(Achieved [45].gameObject.transform.localPosition.x, Achieved [45].gameObject.transform.localPosition.y, -100);
		}

		if (CONTROLLER.totalMissionLevel >= 50) {
			Tropies [63].SetToggleState ("unlocked");
			countTxt [63].Text = "";
		} else {
			countTxt [63].Text = "-";
			Tropies [63].SetToggleState ("locked");
			Achieved [46].gameObject.transform.localPosition = new Vector3(Achieved [46].gameObject.transform.localPosition.x, Achieved [46].gameObject.transform.localPosition.y, -100);
		}

		if (CONTROLLER.totalMissionLevel >= 100) {
			Tropies [64].SetToggleState ("unlocked");
			countTxt [64].Text = "";
		} else {
			countTxt [64].Text = "-";
			Tropies [64].SetToggleState ("locked");
			Achieved [47].gameObject.transform.localPosition = new Vector3(Achieved [47].gameObject.transform.localPosition.x, Achieved [47].gameObject.transform.localPosition.y, -100);
		}

		// Slots 65 to 69 check totalMissionCompleted, a different counter from the level above, at
		// 10, 50, 100, 1000 and 10000, paired with Achieved 48 to 52.
		if (CONTROLLER.totalMissionCompleted >= 10) {
			Tropies [65].SetToggleState ("unlocked");
			countTxt [65].Text = "";
		} else {
			countTxt [65].Text = "-";
			Tropies [65].SetToggleState ("locked");
			Achieved [48].gameObject.transform.localPosition = new Vector3(Achieved [48].gameObject.transform.localPosition.x, Achieved [48].gameObject.transform.localPosition.y, -100);
		}

		if (CONTROLLER.totalMissionCompleted >= 50) {
			Tropies [66].SetToggleState ("unlocked");
			countTxt [66].Text = "";
		} else {
			countTxt [66].Text = "-";
			Tropies [66].SetToggleState ("locked");
			Achieved [49].gameObject.transform.localPosition = new Vector3(Achieved [49].gameObject.transform.localPosition.x, Achieved [49].gameObject.transform.localPosition.y, -100);
		}

		if (CONTROLLER.totalMissionCompleted >= 100) {
			Tropies [67].SetToggleState ("unlocked");
			countTxt [67].Text = "";
		} else {
			countTxt [67].Text = "-";
			Tropies [67].SetToggleState ("locked");
			Achieved [50].gameObject.transform.localPosition = new Vector3(Achieved [50].gameObject.transform.localPosition.x, Achieved [50].gameObject.transform.localPosition.y, -100);
		}

		if (CONTROLLER.totalMissionCompleted >= 1000) {
			Tropies [68].SetToggleState ("unlocked");
			countTxt [68].Text = "";
		} else {
			countTxt [68].Text = "-";
			Tropies [68].SetToggleState ("locked");
			Achieved [51].gameObject.transform.localPosition = new Vector3(Achieved [51].gameObject.transform.localPosition.x, Achieved [51].gameObject.transform.localPosition.y, -100);
		}

		if (CONTROLLER.totalMissionCompleted >= 10000) {
			Tropies [69].SetToggleState ("unlocked");
			countTxt [69].Text = "";
		} else {
			countTxt [69].Text = "-";
			Tropies [69].SetToggleState ("locked");
			Achieved [52].gameObject.transform.localPosition = new Vector3(Achieved [52].gameObject.transform.localPosition.x, Achieved [52].gameObject.transform.localPosition.y, -100);
		}

		// All three tournament totals must each reach 500. If any one is at 499, slot 70 stays
		// locked however high the other two are.
		if (CONTROLLER.totalWCCTournamentsWon >= 500 && CONTROLLER.totalFCLTournamentsWon >= 500 && CONTROLLER.totalWPLTournamentsWon >= 500) {
			countTxt [70].Text = "";
			Tropies [70].SetToggleState ("unlocked");
		} else {
			countTxt [70].Text = "-";
			Tropies [70].SetToggleState ("locked");
			Achieved [53].gameObject.transform.localPosition = new Vector3(Achieved [53].gameObject.transform.localPosition.x, Achieved [53].gameObject.transform.localPosition.y, -100);
		}

		// Slot 71 follows a boolean flag, not a count, so there is no threshold and no tier.
		if (CONTROLLER.HOFCompleted) {
			Tropies [71].SetToggleState ("unlocked");
			countTxt [71].Text = "";
		} else {
			countTxt [71].Text = "-";
			Tropies [71].SetToggleState ("locked");
			Achieved [54].gameObject.transform.localPosition = new Vector3(Achieved [54].gameObject.transform.localPosition.x, Achieved [54].gameObject.transform.localPosition.y, -100);
		}

		// Slots 72 to 75 test sharePoints at 100000, 10000000, 100000000 and 1000000000, paired
		// with Achieved 55 to 58.
		if (CONTROLLER.sharePoints >= 100000) {
			Tropies [72].SetToggleState ("unlocked");
			countTxt [72].Text = "";
		} else {
			countTxt [72].Text = "-";
			Tropies [72].SetToggleState ("locked");
			Achieved [55].gameObject.transform.localPosition = new Vector3(Achieved [55].gameObject.transform.localPosition.x, Achieved [55].gameObject.transform.localPosition.y, -100);
		}

		if (CONTROLLER.sharePoints >= 10000000) {
			Tropies [73].SetToggleState ("unlocked");
			countTxt [73].Text = "";
		} else {
			countTxt [73].Text = "-";
			Tropies [73].SetToggleState ("locked");
			Achieved [56].gameObject.transform.localPosition = new Vector3(Achieved [56].gameObject.transform.localPosition.x, Achieved [56].gameObject.transform.localPosition.y, -100);
		}

		if (CONTROLLER.sharePoints >= 100000000) {
			Tropies [74].SetToggleState ("unlocked");
			countTxt [74].Text = "";
		} else {
			countTxt [74].Text = "-";
			Tropies [74].SetToggleState ("locked");
			Achieved [57].gameObject.transform.localPosition = new Vector3(Achieved [57].gameObject.transform.localPosition.x, Achieved [57].gameObject.transform.localPosition.y, -100);
		}

		// Final tier and the highest indexes written: Tropies and countTxt 75, Achieved 58. With
		// sharePoints at 50000000, slots 72 and 73 unlock and 74 and 75 stay locked.
		if (CONTROLLER.sharePoints >= 1000000000) {
			Tropies [75].SetToggleState ("unlocked");
			countTxt [75].Text = "";
		} else {
			countTxt [75].Text = "-";
			Tropies [75].SetToggleState ("locked");
			Achieved [58].gameObject.transform.localPosition = new Vector3(Achieved [58].gameObject.transform.localPosition.x, Achieved [58].gameObject.transform.localPosition.y, -100);
		}
	}
}
