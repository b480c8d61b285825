/*
 * Loading screen that keeps spinning an object and shows status text; a newer instance destroys
 * the previous one and takes the static slot, and HideMe removes it.
 */
using UnityEngine;

public class LoadingPage : MonoBehaviour {
	public static LoadingPage instance;
	public UIStateToggleBtn fade;
	public GameObject RotatingObj;
	public SpriteText _preloadText;
	
	private float runningTime;
	private float lastRealTime;
	
	
	protected void Awake () {
		if(instance!=null){
			Destroy(LoadingPage.instance.gameObject);
		}
		instance=this;
		_preloadText.Text=string.Empty;
	}
	
	protected void Start () {
		fade.gameObject.GetComponent<Renderer>().material.color=new Color(0.0f,0.0f,0.0f,1.0f);
	}
	
	void Update ()
	{
		if(Time.timeScale > 0)
		{
			runningTime = Time.deltaTime;
		}else{
			// While paused, deltaTime is zero, so real time since the last frame keeps the spinner
			// turning at 200 degrees per second.
			runningTime = Time.realtimeSinceStartup - lastRealTime;
		}
		RotatingObj.transform.Rotate(-Vector3.forward*runningTime*200);
		lastRealTime = Time.realtimeSinceStartup;
	}
	

	public	void HideMe()
	{
	
		Destroy(gameObject);
		Resources.UnloadUnusedAssets();	
	}
	
	
	public void UpdateText(string str){
		_preloadText.Text=string.Empty+str;
	}
}
