/*
 * Shows a popup listing how many of each batting or bowling power-up the player owns, showing the
 * list for the side the player's team is on. Awake records the instance, picks the panel and
 * collapses the popup to zero scale; Start then wires the buttons, fills in the counts and springs
 * the popup to full size. Purchase destroys the popup and spawns the power-up page prefab.
 * Continue shrinks the popup, destroys it and shows the batting scorecard.
 */
using System;
using UnityEngine;

public class ShowPowerUpPage : MonoBehaviour
{
	protected void Awake()
	{
		// Each new popup overwrites this static reference, so it points at the most recently
		// awoken one.
		ShowPowerUpPage.instance = this;
		this.ButtonSoundScript = GameObject.Find("ButtonSource").GetComponent<ButtonSource>();
		this.gameModelScript = GameObject.Find("GUIContainer").GetComponent<GameModel>();
		this.ShowMe();
		// Zero scale is set here so that ScaleUp in Start grows the popup from nothing.
		base.gameObject.transform.localScale = new Vector3(0f, 0f, 0f);
	}

	protected void Start()
	{
		// These Data tags are what ButtonSelected unboxes as int to tell the buttons apart.
		this.PurchaseBtn.Data = 0;
		this.PurchaseBtn.SetValueChangedDelegate(new EZValueChangedDelegate(this.ButtonSelected));
		this.ContinueBtn.Data = 1;
		// Continue goes through ScaleDown, so the popup animates out before Hide runs.
		this.ContinueBtn.SetValueChangedDelegate(new EZValueChangedDelegate(this.ScaleDown));
		this.DisplayPurchasedCount();
		this.ScaleUp();
		if (this.ButtonSoundScript != null)
		{
			this.PurchaseBtn.soundOnClick = this.ButtonSoundScript.audioSource;
			this.ContinueBtn.soundOnClick = this.ButtonSoundScript.audioSource;
		}
	}

	private void DisplayPurchasedCount()
	{
		this.PuchasedBattingPowerUp[0].Text = string.Empty + PowerUpPoints.TotalAstroBalls;
		this.PuchasedBattingPowerUp[1].Text = string.Empty + PowerUpPoints.TotalZombielders;
		this.PuchasedBattingPowerUp[2].Text = string.Empty + PowerUpPoints.TotalBadCalls;
		this.PuchasedBattingPowerUp[3].Text = string.Empty + PowerUpPoints.TotalVeteransCalls;
		// The icon arrays are indexed in step with the text arrays, so each text array must be at
		// least as long as its icon array.
		for (int i = 0; i < this.BattingPowerUpIcons.Length; i++)
		{
			// Icons are display-only; disabling input keeps taps from toggling them.
			this.BattingPowerUpIcons[i].controlIsEnabled = false;
			// The count is checked through its text. For example, TotalFireballs of 0 gives the
			// text "0" and puts bowling icon 4 in its "Disable" state.
			if (this.PuchasedBattingPowerUp[i].Text == "0")
			{
				this.BattingPowerUpIcons[i].SetToggleState("Disable");
			}
		}
		this.PuchasedBowlingPowerUp[0].Text = string.Empty + PowerUpPoints.TotalSuperEleven;
		this.PuchasedBowlingPowerUp[1].Text = string.Empty + PowerUpPoints.TotalGooglyballs;
		this.PuchasedBowlingPowerUp[2].Text = string.Empty + PowerUpPoints.TotalPsychOuts;
		this.PuchasedBowlingPowerUp[3].Text = string.Empty + PowerUpPoints.TotalBallOPhobia;
		this.PuchasedBowlingPowerUp[4].Text = string.Empty + PowerUpPoints.TotalFireballs;
		for (int i = 0; i < this.BowlingPowerUpIcons.Length; i++)
		{
			this.BowlingPowerUpIcons[i].controlIsEnabled = false;
			if (this.PuchasedBowlingPowerUp[i].Text == "0")
			{
				this.BowlingPowerUpIcons[i].SetToggleState("Disable");
			}
		}
	}

	private void ButtonSelected(IUIObject Control)
	{
		UIButton uibutton = Control as UIButton;
		if (uibutton != null && (int)uibutton.Data == 0)
		{
			this.HideMe();
			// Destroy takes effect at the end of the frame, so the new page is still spawned after
			// HideMe.
			this.GoToPowerUpPage();
			return;
		}
		if (uibutton != null && (int)uibutton.Data == 1)
		{
			this.HideMe();
			return;
		}
	}

	private void GoToPowerUpPage()
	{
		GameObject gameObject = Resources.Load("Prefabs/20_PowerUpPage") as GameObject;
		GameObject gameObject2 = UnityEngine.Object.Instantiate<GameObject>(gameObject);
		gameObject2.name = "PowerUpPage";
		gameObject2.transform.localPosition = CONTROLLER.SHOWPOS;
	}

	public void ShowMe()
	{
		// The panel for the other side is parked at y 5000, off screen. If myTeamIndex matches
		// neither team, both panels stay where they are.
		if (CONTROLLER.myTeamIndex == CONTROLLER.BattingTeamIndex)
		{
			this.BattingPowerUp.transform.position = new Vector3(this.BattingPowerUp.transform.position.x, 120f, this.BattingPowerUp.transform.position.z);
			this.BowlingPowerUp.transform.position = new Vector3(this.BowlingPowerUp.transform.position.x, 5000f, this.BowlingPowerUp.transform.position.z);
		}
		else if (CONTROLLER.myTeamIndex == CONTROLLER.BowlingTeamIndex)
		{
			this.BowlingPowerUp.transform.position = new Vector3(this.BowlingPowerUp.transform.position.x, -120f, this.BowlingPowerUp.transform.position.z);
			this.BattingPowerUp.transform.position = new Vector3(this.BattingPowerUp.transform.position.x, 5000f, this.BattingPowerUp.transform.position.z);
		}
	}

	public void HideMe()
	{
		UnityEngine.Object.Destroy(base.gameObject);
		Resources.UnloadUnusedAssets();
	}

	private void ScaleUp()
	{
		// The 0.2 s delay holds the popup at zero scale before the 0.5 s spring.
		iTween.ScaleTo(base.gameObject, iTween.Hash(new object[]
		{
			"scale",
			Vector3.one,
			"time",
			0.5f,
			"delay",
			0.2f,
			"easeType",
			iTween.EaseType.spring
		}));
	}

	private void ScaleDown(IUIObject Control)
	{
		// iTween calls "Hide" by name on this object once the 0.3 s shrink ends, so renaming Hide
		// breaks Continue.
		iTween.ScaleTo(base.gameObject, iTween.Hash(new object[]
		{
			"scale",
			Vector3.zero,
			"time",
			0.3f,
			"oncomplete",
			"Hide",
			"oncompletetarget",
			base.gameObject
		}));
	}

	public void Hide()
	{
		this.HideMe();
		this.gameModelScript.ShowBattingScoreCard();
	}

	public static ShowPowerUpPage instance;

	private ButtonSource ButtonSoundScript;

	public GameObject BattingPowerUp;

	public GameObject BowlingPowerUp;

	public UIStateToggleBtn[] BattingPowerUpIcons;

	public UIStateToggleBtn[] BowlingPowerUpIcons;

	public UIButton PurchaseBtn;

	public UIButton ContinueBtn;

	public SpriteText[] PuchasedBattingPowerUp;

	public SpriteText[] PuchasedBowlingPowerUp;

	private GameModel gameModelScript;
}
