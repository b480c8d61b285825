/*
 * Flashes this object's renderer off and on while Update runs, toggling whenever more than 0.15
 * seconds of game time have passed since the last toggle. After 100 toggles it deactivates the
 * object. EnableObject restarts the cycle by reactivating the object and resetting the counter and
 * timer.
 */
using UnityEngine;

public class NewBlinker : MonoBehaviour {


	private int counter ;
	private float timeOutTextBlinkTime;
	private int blinkStatus;
	private Renderer GORenderer;
	// Use this for initialization
	void Start () {
		GORenderer = this.gameObject.GetComponent<Renderer>();
	}
	
	// Update is called once per frame
	void Update () {
		BlinkActionReplay ();
	}

	public void BlinkActionReplay()
	{
		// The toggle count is even at 100, so the renderer ends up enabled just before the object
		// is switched off.
		if( counter < 100)
		{
			if (timeOutTextBlinkTime + 0.15f < Time.time)
			{
				timeOutTextBlinkTime = Time.time;
				if(blinkStatus == 0)
				{
					GORenderer.enabled = false;
					blinkStatus = 1;
				}
				else
				{
					blinkStatus = 0;
					GORenderer.enabled = true;
				}
				counter++;
			}
		}
		else
		{
			DisableObject();
		}
			
	}

	public void EnableObject()
	{
		this.gameObject.SetActive (true);
		counter = 0;
		timeOutTextBlinkTime =  Time.time;
	}

	private void DisableObject()
	{
		// Specific label names also clear matching slots 0 to 2 of the shared isMissionCompleted
		// array.
		this.gameObject.SetActive(false);
		if (this.gameObject.name == "03_M1_NewLabel") {
						MissionsPage.instance.isMissionCompleted [0] = false;
				}

		if (this.gameObject.name == "03_M2_NewLabel") {
			MissionsPage.instance.isMissionCompleted [1] = false;
		}

		if (this.gameObject.name == "03_M3_NewLabel") {
			MissionsPage.instance.isMissionCompleted [2] = false;
		}
	}
}
