using UnityEngine;

public class ChoosePowerup : MonoBehaviour {

	public static ChoosePowerup instance;
	public UIButton[] PowerBtns;
	public SpriteText[] CountTxt;

	protected void Awake()
	{
		instance = this;
	}

	protected void Start()
	{
		for(int i = 0; i < PowerBtns.Length; i++)
		{
			PowerBtns[i].Data = i;
			PowerBtns[i].SetValueChangedDelegate(PowerSelected);
		}
		SetChoosePowerupPage();
	}

	public void SetChoosePowerupPage()
	{
		int[] counts = new int[] { PowerUpPoints.TotalAstroBalls, PowerUpPoints.TotalZombielders, PowerUpPoints.TotalBadCalls, PowerUpPoints.TotalVeteransCalls,
			PowerUpPoints.TotalFireballs, PowerUpPoints.TotalGooglyballs, PowerUpPoints.TotalPsychOuts, PowerUpPoints.TotalBallOPhobia, PowerUpPoints.TotalSuperEleven };
		for(int i = 0; i < CountTxt.Length; i++)
		{
			CountTxt[i].Text = string.Empty + counts[i];
		}
	}

	private void PowerSelected(IUIObject Control)
	{
		CONTROLLER.SelectedPowerup = (int)(Control as UIButton).Data;
		Scoreboard scoreboardScript = GameObject.Find("GUIContainer/03_Scoreboard").GetComponent<Scoreboard>();
		scoreboardScript.Hide(true);
		scoreboardScript.HidePowerUps(true);
		GameObject popup = Instantiate(Resources.Load("Prefabs/PowerupPopup2") as GameObject) as GameObject;
		popup.name = "PowerupPopup";
	}
}
