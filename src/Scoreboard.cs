/*
 * Drives the in-match scoreboard overlay and the batsman power-up effects, reading match state
 * from the static CONTROLLER and PowerUpController values and writing text, toggle states and
 * positions into the UI widgets. Awake caches the scene objects and hides the board,
 * addEventListener wires the pause button and records its screen position, and Hide(false) slides
 * the board in; most other methods are called from outside to refresh scores, target, strip and
 * challenge info. The confidence chain runs increaseConfidence, instantiateTheRings,
 * emitThePowerRings, startEmitting, then fireThePowerRings, FadetheRings, DestroyTheRings and
 * glowFade, sharing the glow objects and the stick counters.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Scoreboard : MonoBehaviour
{
	private GameModel gameModelScript;
	private GroundController groundControllerScript;

	/// <summary>
	/// Aim point the spawned sticks are angled toward in startEmitting; also added to an argument
	/// dictionary in emitThePowerRings.
	/// </summary>
	Vector3 targetVector = new Vector3(0.2f, 0.1f, 8.8f);
	/// <summary>
	/// Final local scale for the two upper glows; targetSize2 is the larger scale for the bottom
	/// glow.
	/// </summary>
	Vector3 targetSize = new Vector3(2.5f, 2.5f, 2.5f);
	Vector3 targetSize2 = new Vector3(5f, 5f, 5f);

	public UIStateToggleBtn LogoFlag;
	public SpriteText LogoText;
	public UIProgressBar confidenceLevel;
	
	public UIStateToggleBtn pauseBtn;

	public SpriteText ScoreTxt;
	public SpriteText OverTxt;

	public UIStateToggleBtn TargetBG;
	public SpriteText TargetTxt;

	public SpriteText StrikerName;
	public SpriteText StrikerScore;
	public SpriteText NonStrikerName;
	public SpriteText NonStrikerScore;

	public UIStateToggleBtn StripBG;
	public SpriteText StripTxt;

	public Camera RenderCamera;

	public SpriteText PointsTxt;
	public SpriteText CapsTxt;
	public SpriteText[] BallInfo;

	public GameObject PointsPanel, CapsPanel;
	public UIStateToggleBtn OpponentBg;
	public SpriteText OpponentLabel, OpponentName;
 	public GameObject OpponentImg,freeHitGO;
	GameObject PointsGO, CapsGO;
	Vector3 PointPanelPos, CapPanelPos;

	Texture2D OpponentImg2D;
	bool CanPositionConfidenceMeter;
	Vector3 pausePos;
	Vector2 pauseSize;
	Transform _transform;
	 /// <summary>
	 /// Set by ShowTargetScreen so showFreeHitBg can restore the target banner to its last state
	 /// when the free-hit banner closes.
	 /// </summary>
	 bool canShowTargetBg= false;
	Renderer OpponentLabelRenderer, OpponentNameRenderer, OpponentBgRenderer, OpponentImgRenderer;

	public Quaternion rotations = Quaternion.identity;

	/// <summary>
	/// Makes the ring burst fire once when confidence reaches 1; glowFade clears it.
	/// </summary>
	bool theRingIsFired = false;
	GameObject GO, GOII, GOIII;
	Vector3 previousPos;
	GameObject glow;
	GameObject glow2;
	GameObject bottomGlow;
	public GameObject batsman; 
	public Transform cam;
	GameObject strips;
	/// <summary>
	/// Sticks are named "stick" plus counter; firstPos and currentPos bound the live range, so Find
	/// and Destroy can reach them by name later.
	/// </summary>
	int counter = 0;
	bool instantiated = false;
	bool glowFired = false;
	bool activateStripes = false;
	int firstPos;
	int currentPos;
	int diff;


	#region MONOBEHAVIOUR METHODS
	/// <summary>
	/// Looks up the objects named "GUIContainer" and "GroundController", so both must exist when
	/// this component wakes. HideStrip reads TeamList at the batting and bowling indexes, so the
	/// team list must already be filled.
	/// </summary>
	protected void Awake ()
	{
		_transform = transform;
		gameModelScript = GameObject.Find ("GUIContainer").GetComponent<GameModel> ();
		groundControllerScript = GameObject.Find("GroundController").GetComponent<GroundController>();
		OpponentLabelRenderer = OpponentLabel.gameObject.GetComponent<Renderer>();
		OpponentNameRenderer = OpponentName.gameObject.GetComponent<Renderer>();
		OpponentBgRenderer = OpponentBg.gameObject.GetComponent<Renderer>();
		OpponentImgRenderer = OpponentImg.gameObject.GetComponent<Renderer>();
		Hide (true);
		HideStrip (true);

	}

	/// <summary>
	/// Must run before GetPausePos or GetPauseSize is used, since those only return what is stored
	/// here. Also zeroes the points award and hides the confidence meter.
	/// </summary>
	public void addEventListener()
	{
		pauseBtn.SetValueChangedDelegate(pauseGame);
		UpdatePointsCaps (0, 0);

		//this is making LogoFlag not clickable. otherwise we get the event of  showing flag i.e, msgBox goin on a teams flag click.
		LogoFlag.controlIsEnabled = false;
		HideConfidence (true);

		pausePos = pauseBtn.gameObject.transform.position;
		// The world position is converted to a screen point by GameModel and stored for
		// GetPausePos.
		pausePos = gameModelScript.GetScreenPoint (pausePos);
		pauseSize=pauseBtn.PixelSize;
	}

	#endregion 
	
	public void pauseGame(IUIObject Control)
	{
		gameModelScript.GamePaused (true);
	}
	/// <summary>
	/// Called 3 seconds after the free-hit banner closes. The flag is left false while a replay
	/// shows and true otherwise, and any of the nine listed power-ups being active forces it true.
	/// </summary>
	void resetFreeHit()
	{
		if(CONTROLLER.ReplayShowing)
		{
			CONTROLLER.isLineFreeHitBallCompleted = false;
		}
		else
		{
			CONTROLLER.isLineFreeHitBallCompleted = true;
		}
		if(PowerUpController.AstroBallActive || PowerUpController.VeteransCallActive || PowerUpController.ZombieldersActive || PowerUpController.BadCallActive || PowerUpController.FireBallActive || PowerUpController.GooglyBallActive || PowerUpController.PsychOutActive || PowerUpController.BallOPhobiaActive || PowerUpController.Super11Active){
			CONTROLLER.isLineFreeHitBallCompleted = true;
		}
	}
	/// <summary>
	/// Showing the free-hit banner hides the target banner and clears the completion flag. Hiding
	/// it schedules resetFreeHit and brings back the target banner only if ShowTargetScreen last
	/// left it visible.
	/// </summary>
	public void showFreeHitBg(bool canShow)
	{
		if(canShow)
		{
			CONTROLLER.isLineFreeHitBallCompleted = false;
			TargetBG.Hide(true);
			TargetTxt.Hide(true);
			freeHitGO.SetActive(true);
		}
		else
		{
			Invoke("resetFreeHit", 3f);
			
			if(canShowTargetBg)
			{
				TargetBG.Hide(false);
				TargetTxt.Hide(false);
			}
			else
			{
				TargetBG.Hide(true);
				TargetTxt.Hide(true);
			}
			freeHitGO.SetActive(false);
		}
	}

	/// <summary>
	/// Only shown when a challenge is on and PlayModeSelected is 2. The default picture is applied
	/// first, so the opponent always has an image while the coroutine downloads the real one.
	/// </summary>
	public void ShowChallengeOpponent () 
	{ 
		if (CONTROLLER.isChallengeOn && CONTROLLER.PlayModeSelected == 2)
		{ 
			OpponentBg.gameObject.transform.localPosition = new Vector3(-277f,-193f,1f);
			OpponentLabelRenderer.enabled = true;
			OpponentNameRenderer.enabled = true;
			OpponentImgRenderer.enabled = true;
			OpponentBgRenderer.enabled = true;
		    OpponentImgRenderer.material.mainTexture = CONTROLLER.DefaultFbpic;
			OpponentName.Text = string.Empty+CONTROLLER.RandomOppUsername.ToLower();
			StartCoroutine (LoadfacebookImages ());

		}
		else
		{
			OpponentLabelRenderer.enabled = false;
			OpponentNameRenderer.enabled = false;
			OpponentImgRenderer.enabled = false;
			OpponentBgRenderer.enabled = false;
		}
	}

	public void HideChallengeOpponent () 
	{ 
		OpponentLabelRenderer.enabled = false;
		OpponentNameRenderer.enabled = false;
		OpponentImgRenderer.enabled = false;
		OpponentBgRenderer.enabled = false;
	}

	/// <summary>
	/// Starts from a 4x4 placeholder texture that LoadImageIntoTexture replaces with the downloaded
	/// image. An empty URL or any download error falls back to the default picture.
	/// </summary>
	IEnumerator LoadfacebookImages ()
	{
		OpponentImg2D = new Texture2D (4, 4, TextureFormat.ARGB32, false);
		if (CONTROLLER.RandomOppFbpic != null && CONTROLLER.RandomOppFbpic != string.Empty)
		{
			WWW www = new WWW (CONTROLLER.RandomOppFbpic);
			yield return www;
			if (www.isDone && (www.error == null || www.error == string.Empty))
			{
				www.LoadImageIntoTexture (OpponentImg2D);
				OpponentImgRenderer.material.mainTexture =OpponentImg2D;
			}
			else
			{
				OpponentImgRenderer.material.mainTexture = CONTROLLER.DefaultFbpic;
			}
		}
		else
		{
			OpponentImgRenderer.material.mainTexture = CONTROLLER.DefaultFbpic;
		}
	}

	/// <summary>
	/// After a 2 second delay, slides the opponent panel left by its width minus 20. With a width
	/// of 200 it moves 180 units.
	/// </summary>
	public void HideOppBg () 
	{ 
		Vector3 OppLocalPos = new Vector3(OpponentBg.gameObject.transform.localPosition.x-OpponentBg.width+20f, OpponentBg.gameObject.transform.localPosition.y, OpponentBg.gameObject.transform.localPosition.z);
		iTween.MoveTo (OpponentBg.gameObject, iTween.Hash("position", OppLocalPos, "delay",2, "time", .5, "islocal", true, "easetype", iTween.EaseType.easeOutBack));
	}

	/// <summary>
	/// Slides the panel right by its width minus 10 at once. With a width of 200 it moves 190
	/// units.
	/// </summary>
	public void ShowOppBg () 
	{
		Vector3 OppLocalPos = new Vector3(OpponentBg.gameObject.transform.localPosition.x+OpponentBg.width-10f, OpponentBg.gameObject.transform.localPosition.y, OpponentBg.gameObject.transform.localPosition.z);
		iTween.MoveTo (OpponentBg.gameObject, iTween.Hash("position", OppLocalPos, "delay", 0, "time", .5, "islocal", true, "easetype", iTween.EaseType.easeOutBack));
	}
	/// <summary>
	/// The logo toggle is set in up to three passes and the last one wins. First comes "State" plus
	/// the batting index, then the mode name for WPL and FCL, then, for the matching store, "State"
	/// or "Custom" plus the logo of whichever team is batting.
	/// </summary>
	public void UpdateScoreCard () 
	{
		string bat = "State " + CONTROLLER.BattingTeamIndex;
		LogoFlag.SetToggleState(bat);

		if(CONTROLLER.gameMode == "WPL" || CONTROLLER.gameMode == "FCL")
		{
			LogoFlag.SetToggleState(CONTROLLER.gameMode);
		}

		if (CONTROLLER.STORE == "facebook")
		{
			if(CONTROLLER.BattingTeamIndex == CONTROLLER.myTeamIndex)
			{
				if(CONTROLLER.gameMode=="WCC")
				{
					bat = "State " + CONTROLLER.fbMyTeamLogo;
				}
				else
				{
					bat = "Custom " + CONTROLLER.fbMyTeamLogo;
				}
				LogoFlag.SetToggleState(bat);
			}
			else
			{
				if(CONTROLLER.gameMode=="WCC")
				{
					bat = "State " + CONTROLLER.fbOppTeamLogo;
				}
				else
				{
					bat = "Custom " + CONTROLLER.fbOppTeamLogo;
				}
				LogoFlag.SetToggleState(bat);
			}
		}

		bat = CONTROLLER.TeamList [CONTROLLER.BattingTeamIndex].abbrevation;
		// In WCC mode the abbreviation "Net" is shown as "Ned".
		if (bat == "Net" && CONTROLLER.gameMode == "WCC")
			bat = "Ned";
		LogoText.Text = bat.ToUpper ();

		ScoreTxt.Text = gameModelScript.ScoreStr;
		OverTxt.Text = gameModelScript.OversStr;
		string name;
		int runScore, balls;
		// An out-of-range striker index shows an empty name and "0(0)" rather than reading the
		// player list.
		if (CONTROLLER.StrikerIndex >= 0 && CONTROLLER.StrikerIndex < CONTROLLER.TeamList [CONTROLLER.BattingTeamIndex].PlayerList.Length)
		{
			name = CONTROLLER.TeamList [CONTROLLER.BattingTeamIndex].PlayerList [CONTROLLER.StrikerIndex].ScoreboardName;
			runScore = CONTROLLER.TeamList [CONTROLLER.BattingTeamIndex].PlayerList [CONTROLLER.StrikerIndex].BatsmanList.RunsScored;
			balls =   CONTROLLER.TeamList [CONTROLLER.BattingTeamIndex].PlayerList [CONTROLLER.StrikerIndex].BatsmanList.BallsPlayed;
		}
		else
		{
			name = string.Empty;
			runScore = 0;
			balls=0;
		}
		// Names are cut to 10 characters, so "Abcdefghijkl" shows as "Abcdefghij".
		if (name.Length > 10)
		{
			name = name.Substring (0, 10);
		}
		StrikerName.Text = name;
		// Shown as runs followed by balls faced in brackets, e.g. 34 runs off 27 balls gives
		// "34(27)".
		StrikerScore.Text = runScore + "(" + balls + ")";
		if(CONTROLLER.NonStrikerIndex >= 0 && CONTROLLER.NonStrikerIndex < CONTROLLER.TeamList [CONTROLLER.BattingTeamIndex].PlayerList.Length)
		{
			name = CONTROLLER.TeamList [CONTROLLER.BattingTeamIndex].PlayerList [CONTROLLER.NonStrikerIndex].ScoreboardName;
			runScore = CONTROLLER.TeamList [CONTROLLER.BattingTeamIndex].PlayerList [CONTROLLER.NonStrikerIndex].BatsmanList.RunsScored;
			balls = CONTROLLER.TeamList [CONTROLLER.BattingTeamIndex].PlayerList [CONTROLLER.NonStrikerIndex].BatsmanList.BallsPlayed;
		}
		else
		{
			name = string.Empty;
			runScore = 0;
			balls = 0;
		}
		if (name.Length > 10)
		{
			name = name.Substring (0, 10);
		}
		NonStrikerName.Text = name;
		NonStrikerScore.Text = runScore + "(" + balls + ")";
		// The six slots mirror ballUpdate for the current over; NewOver clears them.
		BallInfo [0].Text = CONTROLLER.TeamList [CONTROLLER.BattingTeamIndex].ballUpdate [0];
		BallInfo [1].Text = CONTROLLER.TeamList [CONTROLLER.BattingTeamIndex].ballUpdate [1];
		BallInfo [2].Text = CONTROLLER.TeamList [CONTROLLER.BattingTeamIndex].ballUpdate [2];
		BallInfo [3].Text = CONTROLLER.TeamList [CONTROLLER.BattingTeamIndex].ballUpdate [3];
		BallInfo [4].Text = CONTROLLER.TeamList [CONTROLLER.BattingTeamIndex].ballUpdate [4];
		BallInfo [5].Text = CONTROLLER.TeamList [CONTROLLER.BattingTeamIndex].ballUpdate [5];
	}

	/// <summary>
	/// True shows the target banner with TargetToChase. False still shows it, one run higher, when
	/// PlayModeSelected is 2 and PrefabCallingType is 1, so 149 displays "Target 150". Otherwise
	/// the background is hidden and the text set to a single space.
	/// </summary>
	public void ShowTargetScreen (bool boolean) 
	{
		if (boolean)
		{
			canShowTargetBg=true;
			TargetBG.Hide(false);
			TargetTxt.Hide(false);
			TargetTxt.Text = "Target " + CONTROLLER.TargetToChase;
		}
		else
		{
			if(CONTROLLER.PlayModeSelected == 2 && CONTROLLER.PrefabCallingType == 1)
			{
				canShowTargetBg = true;
				TargetBG.Hide(false);
				TargetTxt.Hide(false);
				TargetTxt.Text = "Target " + (CONTROLLER.TargetToChase+1);
			}
			else
			{
				canShowTargetBg=false;
				TargetBG.Hide(true);
				TargetTxt.Text = " ";
			}
		}
	}

	public void UpdateStripText (string str) 
	{
		StripTxt.Text = str;
	}

	/// <summary>
	/// The strip text is always reset to "batting Vs bowling" abbreviations, but the strip
	/// background is only changed when asked to show.
	/// </summary>
	public void HideStrip (bool boolean) 
	{
		UpdateStripText (CONTROLLER.TeamList [CONTROLLER.BattingTeamIndex].abbrevation + " Vs " + CONTROLLER.TeamList [CONTROLLER.BowlingTeamIndex].abbrevation);
		if (boolean)
		{
		}
		else
		{
			StripBG.Hide (false);
		}
	}

	/// <summary>
	/// The color values are turned into strings and placed between the parts: yellow (1,1,0) before
	/// each name and white (1,1,1) before " to ".
	/// </summary>
	public void BowlerToBatsman () 
	{
		string bowler = CONTROLLER.TeamList [CONTROLLER.BowlingTeamIndex].PlayerList [CONTROLLER.CurrentBowlerIndex].PlayerName;
		string batsman = CONTROLLER.TeamList [CONTROLLER.BattingTeamIndex].PlayerList [CONTROLLER.StrikerIndex].PlayerName;
		string str = (new Color (1f, 1f, 0f)) + bowler + (new Color (1f, 1f, 1f)) + " to " +
										   (new Color (1f, 1f, 0f)) + batsman;
		UpdateStripText (str);
	}

	/// <summary>
	/// Balls left are the selected overs times 6 minus balls faced. With target 150, score 120, 20
	/// overs and 90 balls faced, the strip reads 30 needed from 30 balls, and 30 is stored as
	/// RequiredRun.
	/// </summary>
	public void TargetToWin () 
	{
		int runsNeeded = CONTROLLER.TargetToChase - CONTROLLER.TeamList [CONTROLLER.BattingTeamIndex].currentMatchScores;
		int ballsNeeded = (CONTROLLER.Overs [CONTROLLER.oversSelectedIndex] * 6) - CONTROLLER.TeamList [CONTROLLER.BattingTeamIndex].currentMatchBalls;
		string str = "Need " + (new Color (1f, 1f, 0f)) + runsNeeded + (new Color (1f, 1f, 1f)) + " from " +
						   (new Color (1f, 1f, 0f)) + ballsNeeded + (new Color (1f, 1f, 1f)) + " balls";
		CONTROLLER.RequiredRun = runsNeeded;
		UpdateStripText (str);
	}

	public void NewOver () 
	{
		CONTROLLER.TeamList [CONTROLLER.BattingTeamIndex].ballUpdate [0] = string.Empty;
		CONTROLLER.TeamList [CONTROLLER.BattingTeamIndex].ballUpdate [1] = string.Empty;
		CONTROLLER.TeamList [CONTROLLER.BattingTeamIndex].ballUpdate [2] = string.Empty;
		CONTROLLER.TeamList [CONTROLLER.BattingTeamIndex].ballUpdate [3] = string.Empty;
		CONTROLLER.TeamList [CONTROLLER.BattingTeamIndex].ballUpdate [4] = string.Empty;
		CONTROLLER.TeamList [CONTROLLER.BattingTeamIndex].ballUpdate [5] = string.Empty;
	}

	/// <summary>
	/// To show, the board is set to SHOWPOS and then its x is replaced by xOffSet. HidePause and
	/// AnimatePanel compare x with xOffSet, so position must be set before HidePause runs, and the
	/// panel positions are recorded after.
	/// </summary>
	public void Hide (bool boolean)
	{
		if (boolean)
		{
			_transform.localPosition = CONTROLLER.HIDEPOS;
			HidePause(true);
		}
		else
		{

			_transform.localPosition = CONTROLLER.SHOWPOS;

			_transform.localPosition=new Vector3(CONTROLLER.xOffSet, _transform.localPosition.y,_transform.localPosition.z);
			HidePause(false);
			PointPanelPos = PointsPanel.transform.position;
			CapPanelPos = CapsPanel.transform.position;		
		}
	
	}
	/// <summary>
	/// Only acts in FCL mode. Hiding pushes the power-up page to z -10000 and showing brings it
	/// back to z -0.01. The page is instantiated under GUIContainer if it doesn't exist yet.
	/// Showing is allowed only before ball release, while not paused, when the ground controller
	/// permits it and none of the power-ups for the current innings side is active.
	/// </summary>
	public void HidePowerUps(bool boolean)
	{
		if(CONTROLLER.gameMode == "FCL")
		{
			bool canHide=false;
			// Which power-up set blocks the page depends on meFirstBatting: four when it is 1, the
			// other five otherwise.
			if(CONTROLLER.meFirstBatting ==1)
			{
				if(PowerUpController.AstroBallActive||PowerUpController.VeteransCallActive||PowerUpController.ZombieldersActive || PowerUpController.BadCallActive)
				{
					canHide=true;
				}
			}
			else
			{
				if(PowerUpController.FireBallActive|| PowerUpController.GooglyBallActive || PowerUpController.PsychOutActive||PowerUpController.BallOPhobiaActive||PowerUpController.Super11Active)
				{
					canHide=true;
				}
			}

			GameObject prefabObj = Resources.Load ("Prefabs/ChoosePowerupPage2") as GameObject;				
			GameObject ap = GameObject.Find ("GUIContainer/ChoosePowerupPage2(Clone)");
			GameObject guiCon = GameObject.Find ("GUIContainer");



			if(!groundControllerScript.ballReleased && !canHide && !groundControllerScript.gamePaused && groundControllerScript.canShowFCLPowers)
			{
				if (boolean)
				{
					if (!(ap == null))
					{
						ap.transform.localPosition = new Vector3 (ap.transform.localPosition.x , ap.transform.localPosition.y , -10000);
					}
				}
				else
				{
					bool canShow=canShowPowerUps();
					
					if (ap == null)
					{
						if(canShow==true)
						{
							GameObject prefabInGame= GameObject.Instantiate(prefabObj) as GameObject;
							prefabInGame.transform.parent = guiCon.transform;
						}
					}
					else
					{
						if (!(ap == null))
						{
							if(canShow)
								ap.transform.localPosition = new Vector3 (ap.transform.localPosition.x , ap.transform.localPosition.y , -0.01f);
						}
					}
					
				}
			}
			else
			{
				if (!(ap == null))
				{
					ap.transform.localPosition = new Vector3 (ap.transform.localPosition.x , ap.transform.localPosition.y , -10000);
				}
			}
			
		}
	}

	/// <summary>
	/// Returns false when any of the nine power-ups is active, true only when none is.
	/// </summary>
	bool canShowPowerUps()
	{
		if(PowerUpController.AstroBallActive||PowerUpController.VeteransCallActive||PowerUpController.ZombieldersActive||PowerUpController.BadCallActive ||
		   	PowerUpController.FireBallActive || PowerUpController.GooglyBallActive || PowerUpController.PsychOutActive||PowerUpController.BallOPhobiaActive||PowerUpController.Super11Active)
		{
			return false;
		}
		else
		{
			return true;
		}
		
	}
	

	/// <summary>
	/// Showing only takes effect when the board's x equals xOffSet, i.e. after Hide(false) has
	/// placed it.
	/// </summary>
	public void HidePause (bool boolean)
	{
		if (boolean)
		{
			if (!(pauseBtn == null))
			{
				pauseBtn.Hide (true);
			}
		}
		else
		{
			if (!(pauseBtn == null))
			{
				if (_transform.localPosition.x == CONTROLLER.xOffSet)
				{
					pauseBtn.Hide (false);
				}
				if (_transform.localPosition.x == CONTROLLER.xOffSet)
				{
					pauseBtn.Hide (false);
				}
				
				
			}
		}
	}

	/// <summary>
	/// Sets whether PositionConfidenceLevel may move the meter before calling it. The bar value is
	/// the striker's ConfidenceVal divided by 10, so 7 shows as 0.7.
	/// </summary>
	public void HideConfidence (bool boolean)
	{
		CanPositionConfidenceMeter = !boolean;
		PositionConfidenceLevel ();
		confidenceLevel.Hide (boolean);
		if (CONTROLLER.StrikerIndex < 11)
		{
			if (!boolean)
			{
				float Val = CONTROLLER.TeamList [CONTROLLER.BattingTeamIndex].PlayerList [CONTROLLER.StrikerIndex].ConfidenceVal/10f;
				confidenceLevel.Value =Val ;
			}
		}
	}

	/// <summary>
	/// The player point goes to screen space and back to world through the same camera, then is
	/// shifted by half the screen, xOffSet and half the bar width. With a screen height of 768,
	/// (768-600)/2 = 84 extra units come off y. For a left-handed striker the bar moves left by its
	/// own width.
	/// </summary>
	public void PositionConfidenceLevel ()
	{
		if (CanPositionConfidenceMeter)
		{
			Vector3 playerInitialState = RenderCamera.WorldToScreenPoint(groundControllerScript.UpdateCameraPosition());
			Vector3 playerLocalPos = RenderCamera.ScreenToWorldPoint (playerInitialState);
			confidenceLevel.gameObject.transform.localPosition = new Vector3 (playerLocalPos.x - Screen.width / 2 - CONTROLLER.xOffSet + confidenceLevel.width / 2, playerLocalPos.y - Screen.height / 2-(Screen.height-600)/2, 0);
			if (CONTROLLER.StrikerHand == "left")
			{
				confidenceLevel.gameObject.transform.localPosition = new Vector3 (confidenceLevel.gameObject.transform.localPosition.x - confidenceLevel.width, confidenceLevel.gameObject.transform.localPosition.y, confidenceLevel.gameObject.transform.localPosition.z);
			}
		}
	}

	/// <summary>
	/// Each call below 1 adds 0.25 times the frame time, so at 60 fps about 0.0042 per frame, or 4
	/// seconds from 0 to 1 if the caller feeds the result back. The striker's ConfidenceVal is
	/// stored on a 0 to 10 scale. Past 0.75 the veteran camera spot flag is raised; at 1 the ring
	/// burst fires once and the glow flags reset.
	/// </summary>
	public void increaseConfidence(float confidencePercent)
	{
		if(confidencePercent<1)
		{
			confidencePercent+=0.25f*Time.deltaTime;
			confidenceLevel.Value=confidencePercent;
			CONTROLLER.TeamList[CONTROLLER.BattingTeamIndex].PlayerList[CONTROLLER.StrikerIndex].ConfidenceVal=confidencePercent*10;
			instantiateTheRings();
			emitThePowerRings();
		
			if(confidencePercent>0.75f)
			{
				PowerUpController.changeVeteranCamSpot = true;
			}
		}
		else
		{
			if(!theRingIsFired)
			{
				fireThePowerRings();
				theRingIsFired=true;
				instantiated = false;
				glowFired = false;
			}
		}
	}

	/// <summary>
	/// Creates three glow clones under the batsman once per cycle. The two upper ones get the
	/// camera as their SmoothLookAt target; the bottom one is tilted 90 degrees on x.
	/// </summary>
	public void instantiateTheRings()
	{
		if(!instantiated)
		{
			glow =  Instantiate(Resources.Load("PowerUps/glow")) as GameObject;
			glow.transform.parent = batsman.transform;
			glow.transform.localPosition = new Vector3(0.65f,1.10f,-0.05f);
			glow.transform.localEulerAngles = new Vector3(0,90,0);
			SmoothLookAt slaGlow=glow.GetComponent<SmoothLookAt>();
			slaGlow.target = cam;


			glow2 =  Instantiate(Resources.Load("PowerUps/glow")) as GameObject;
			glow2.transform.parent = batsman.transform;
			glow2.transform.localPosition = new Vector3(1.00f,1.10f,0.75f);
			glow2.transform.localEulerAngles = new Vector3(0,90,0);
			SmoothLookAt slaGlow2=glow2.GetComponent<SmoothLookAt>();
			slaGlow2.target = cam;

			bottomGlow =  Instantiate(Resources.Load("PowerUps/glow")) as GameObject;
			bottomGlow.transform.parent = batsman.transform;
			bottomGlow.transform.localPosition = new Vector3(0.00f,0.10f,0.35f);
			bottomGlow.transform.localEulerAngles = new Vector3(90,90,0);

			instantiated = true;
		}
	}

	/// <summary>
	/// The glow scale-ups run once per cycle. The first glow's tween calls activateStrips on this
	/// object after 0.25 + 0.15 = 0.4 seconds, and from then on each call spawns sticks.
	/// </summary>
	public void emitThePowerRings()
	{
		if(!glowFired)
		{
			Dictionary<string,object> iTweenArgs=new Dictionary<string, object>();
			iTweenArgs.Add("position",targetVector);
			iTweenArgs.Add("delay",0);
			iTweenArgs.Add("time",0.15);
			iTweenArgs.Add("islocal",true);

			iTween.ScaleTo(glow,iTween.Hash("scale" ,targetSize, "delay", 0.25, "time", 0.15, "islocal", true, "oncomplete", "activateStrips", "oncompletetarget", gameObject, "easetype" , iTween.EaseType.linear));
			iTween.ScaleTo(glow2,iTween.Hash("scale" ,targetSize, "delay", 0.25, "time", 1, "islocal", true, "easetype" , iTween.EaseType.linear));
			iTween.ScaleTo(bottomGlow,iTween.Hash("scale" ,targetSize2, "delay", 0.35, "time", 1, "islocal", true, "easetype" , iTween.EaseType.linear));

			glowFired = true;
		}

		if(activateStripes)
		{
			startEmitting();
		}

		}

	public void activateStrips()
	{
		activateStripes = true;
	}

	/// <summary>
	/// While fewer than 50 sticks are live, one stick is spawned per call. At 50 the eleven oldest
	/// (k from 0 to 10) are destroyed. With counter 50 and firstPos 0, sticks 0 to 10 go and
	/// firstPos becomes 11, so the next diff is 39.
	/// </summary>
	void startEmitting()
	{
		diff = currentPos - firstPos;
		if(diff < 50)
		{

		// Integer Random.Range excludes its upper bound, so z is 8 or 9 here and 4 to 8 below.
		Vector3 tempPosition1 = new Vector3(0f,1f,Random.Range(8,10));

		if(previousPos.x > 0)
		{
			tempPosition1 = new Vector3(0f,1f,Random.Range(4,9));
		}

		GO = Instantiate(Resources.Load("PowerUps/white stick"),tempPosition1,rotations) as GameObject;
		float dx = targetVector.x - tempPosition1.x;
		float dz = targetVector.z - tempPosition1.z;
		// Converts the Atan2 result from radians to degrees to turn the stick toward targetVector.
		float angle = Mathf.Atan2(dx, dz) * 57.29578f;
		GO.transform.eulerAngles = new Vector3(Random.Range(0,90),angle+90,Random.Range(-10,190));

		GO.name = "stick"+counter;
		counter++;
		currentPos = counter;
		previousPos = tempPosition1;
		}
		else
		{
			for(int k=0;k<=10;k++)
			{
				strips = GameObject.Find("stick"+firstPos);
				Destroy(strips);
				firstPos++;
			}
		}
	}

	/// <summary>
	/// Removes the three glows and clears the veteran's-call flag and theRingIsFired, so a new
	/// cycle can start.
	/// </summary>
	public void glowFade()
	{
		if(glow != null)
		iTween.FadeTo(glow,0f,.5f);
		if(glow2 != null)
		iTween.FadeTo(glow2,0f,.5f);
		if(bottomGlow != null)
		iTween.FadeTo(bottomGlow,0f,.5f);

		if(glow != null)
			Destroy(glow);
		if(glow2 != null)
			Destroy(glow2);
		if(bottomGlow != null)
			Destroy(bottomGlow);

		PowerUpController.VeteransCallActive = false;
		theRingIsFired = false;
	}

	/// <summary>
	/// Spawns the wave at (0, 0.75, 8.3), grows it to scale 15 over 3 seconds and fades its "plane"
	/// child over 2 seconds. FadetheRings runs after 1 second and DestroyTheRings 1 second after
	/// that.
	/// </summary>
	public void fireThePowerRings()
	{
		GO = Instantiate(Resources.Load("PowerUps/PowerWave-II")) as GameObject;
		GO.gameObject.transform.localPosition = new Vector3(0 , 0.75f, 8.3f);
		iTween.ScaleTo(GO , new Vector3(15f, 15f, 15f), 3f );
		GOII = GameObject.Find("PowerWave-II(Clone)/plane");
		if(GOII!=null)
		iTween.FadeTo(GOII , 0f, 2f );
		Invoke("FadetheRings",1f); 
	}

	public void FadetheRings()
	{
		for(int i = firstPos; i < currentPos ; i++)
		{
			strips = GameObject.Find("stick"+i);
			if(strips != null)
			{
			}
		}
		Invoke("DestroyTheRings",1f);
	}

	/// <summary>
	/// Destroys every stick from firstPos up to currentPos minus 1, resets the counters to 0 so
	/// names restart at "stick0", removes the wave objects, then clears the glows.
	/// </summary>
	public void DestroyTheRings()
	{
		for(int j = firstPos; j< currentPos ; j++)
		{
			strips = GameObject.Find("stick"+j);
			if(strips != null)
			{
				Destroy(strips);
			}
		}
		counter = 0;
		firstPos = 0;
		currentPos = 0;

		if(GOII != null)
		{
			Destroy(GOII);
		}

		if(GO != null)
		{
			Destroy(GO);
		}
		glowFade();
	}
	#region POINTS/CAPS


	/// <summary>
	/// Only points change the stored totals here: they are added to earnedPoints and PowerUpPoints
	/// and saved. The caps text shows the before-match plus in-match caps, and a positive caps
	/// value only triggers the caps animation and sound.
	/// </summary>
	public void UpdatePointsCaps (int pointsEarned, int capsEarned) 
	{
		if (capsEarned > 0)
		{
			AnimatePanel (1);
			gameModelScript.PlayCollectionSound ("Sound/CapsCollect");
		}
		if (pointsEarned > 0)
		{
			AnimatePanel (0);
			gameModelScript.PlayCollectionSound ("Sound/PointsCollect");
		}
		
		CONTROLLER.earnedPoints += pointsEarned;
		SavePlayerPrefs.saveUnSyncedPointsInPlayerPrefs();
		
		CONTROLLER.PowerUpPoints += pointsEarned;
		
		PointsTxt.Text = string.Empty+CONTROLLER.PowerUpPoints;
		CapsTxt.Text = string.Empty+(UserStarCaps.beforeMatchCaps + UserStarCaps.inMatchCaps);

		SavePlayerPrefs.SetPowerUpPoints ();
		SavePlayerPrefs.SetUserCaps ();
	}

	/// <summary>
	/// Does nothing unless the board sits at xOffSet. A punch is skipped if the panel already has
	/// an iTween, so punches don't stack. ignoretimescale lets it play while time is scaled.
	/// </summary>
	void AnimatePanel (int id)
	{
		if (_transform.localPosition.x != CONTROLLER.xOffSet)
		{
			return;
		}
		
		if (!(PointsPanel == null) && id == 0)
		{
			iTween pointTween = PointsPanel.GetComponent<iTween> ();
			if (pointTween == null)
			{
				iTween.PunchPosition (PointsPanel, iTween.Hash ("amount", new Vector3 (5, 5, 5),"time", 1,"ignoretimescale",true));
			}
		}
		if (!(CapsPanel == null) && id == 1) 
		{
			
			
			iTween capTween = CapsPanel.GetComponent<iTween> ();
			if (capTween == null)
			{
				iTween.PunchPosition (CapsPanel, iTween.Hash ("amount", new Vector3 (5, 5, 5),"time", 1,"ignoretimescale",true));
			}
		}
	}

	/// <summary>
	/// The argument is cast to GameObject before destroying it.
	/// </summary>
	public void DeleteMe (Object Vals)
	{
		GameObject go = Vals as GameObject;
		Destroy (go);
	}
	#endregion
	
	public Vector3 GetPausePos()
	{
		return pausePos;
	}

	public Vector2 GetPauseSize()
	{
		return pauseSize;
	}
}
