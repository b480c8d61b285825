using UnityEngine;

public class GroundController : MonoBehaviour {

	public bool ballReleased;
	public bool gamePaused;
	public bool canShowFCLPowers = true;
	public GameObject batsman;

	private GameObject ground;

	protected void Awake()
	{
		ground = Instantiate(Resources.Load("Ground/" + CONTROLLER.gameMode + "_Ground") as GameObject) as GameObject;
		ground.name = CONTROLLER.gameMode + "_Ground";
		LoadGroundBanners groundBanners = GameObject.Find("LoadGroundBanners").GetComponent<LoadGroundBanners>();
		groundBanners.ApplyBannerImages();
		groundBanners.PostToGoogleAnalytics();
	}

	public Vector3 UpdateCameraPosition()
	{
		return batsman.transform.position;
	}

	public void removeGround()
	{
		Destroy(ground);
	}
}
