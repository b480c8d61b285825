/*
 * Shows a loading overlay with a spinning icon and optional text, keeping one live instance
 * through the static instance field. In play mode 2 it also acts as a 60-second timeout that shows
 * an error popup and removes itself.
 */
using UnityEngine;
using System.Collections;

public class WaitTime : MonoBehaviour 
{
	public static WaitTime instance;

	public UIStateToggleBtn fade;
	public GameObject RotatingObj;
	public SpriteText _preloadText;
	FacebookIntegrator	FacebookIntegratorScript;
	Renderer	fadeRenderer;
	
	float runningTime, lastRealTime;

	protected void Awake()
	{
		// A new overlay replaces any existing one by destroying the older object before taking
		// over instance.
		if(instance != null)
			Destroy(instance.gameObject);

		instance = this;
		FacebookIntegratorScript	= GameObject.Find("FacebookIntegrator").GetComponent<FacebookIntegrator>();
	}

	protected IEnumerator Start()
	{
		fadeRenderer = fade.gameObject.GetComponent<Renderer>();
		fadeRenderer.material.color = new Color(0,0,0,0.90f);

		// Only play mode 2 arms the timeout. If the overlay is removed first, its destroyed
		// object's coroutine never resumes.
		if(CONTROLLER.PlayModeSelected == 2)
		{
			yield return new WaitForSeconds(60f);
			CONTROLLER.isTimedOut = true;
			ShowErrorPopup("Timed out... Please try again.");

			if(CONTROLLER.isTimedOutDuringLogin)
			{
				CONTROLLER.isTimedOutDuringLogin =false;
				FacebookIntegratorScript.LogOutFB();
			}

			if(gameObject.activeSelf)HideMe();
		}
	}

	//Call Error Popup
	private void ShowErrorPopup(string errorStr)
	{
		GameObject prefabGO 			= Resources.Load("Prefabs/ErrorPopup")			as GameObject;
		GameObject tempGO				= Instantiate(prefabGO) as GameObject;
		tempGO.name						= "ErrorPopup";
		tempGO.transform.localPosition 	= new Vector3(0f, 0f, 0.5f);
	
		ErrorMsg displayErrorScript 	= tempGO.GetComponent("ErrorMsg") as ErrorMsg;
	
		if(displayErrorScript != null)
		{
			displayErrorScript.DisplayError(errorStr);
		}
	}
	
	public void updateText(string str)
	{
		_preloadText.Text = string.Empty + str;
	}

	// ROTATE LOADING ICON IN PAUSE MODE
	void Update()
	{
		if(Time.timeScale>0f)
		{
			// When time is paused, deltaTime is 0, so the real time since the last frame is used
			// instead. At 200 degrees a second, a 0.02 s frame turns the icon 4 degrees.
			runningTime   = Time.deltaTime;
		}
		else
		{
			runningTime   = Time.realtimeSinceStartup - lastRealTime;
		}
		
		RotatingObj.transform.Rotate(-Vector3.forward*runningTime*200f);
		lastRealTime  = Time.realtimeSinceStartup;
	}

	public void HideMe()
	{
		Destroy(this.gameObject);
		// Frees assets that nothing references any more once the overlay goes.
		Resources.UnloadUnusedAssets();
	}
}
