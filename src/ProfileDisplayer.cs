/*
 * Shows a name and picture label from the FBProfile prefab over the batsmen, bowler, keeper and
 * fielders, and moves each label to follow its player on screen. All labels are parented under one
 * holder on the FBProfile layer, and RemoveFielderProfile destroys that holder with its labels and
 * builds a new one. The Position methods take a player's world point through the first enabled
 * game camera to a screen pixel, then pass it through RenderCamera. They shift the result by half
 * the screen so the screen centre sits at the origin. Fielder labels are matched to fielders by
 * name.
 */
using UnityEngine;
using System.Collections.Generic;

public class ProfileDisplayer : MonoBehaviour {
	
 	private GameObject fielderProfileHolder;
 	private GameObject WicketKeeperProfileGO;
 	private GameObject BowlerProfileGO;
	private GameObject StrikerProfileGO;
	private GameObject NonStrikerProfileGO;
	private GameObject BatsmanRefPoint;
	private GameObject RunnerRefPoint;
	public Camera mainCamera;
	public Camera rightSideCamera;
	public Camera leftSideCamera;
	public Camera closeUpCamera;
	public Camera replayCamera;
	public Camera RenderCamera;
	private Vector3 replayInitPos;
	private Renderer FBImageRenderer;
	
 	/// <summary>
 	/// Slot 0 holds the wicket keeper and slots 1 to totalWickets hold Fielder1, Fielder2 and so
 	/// on, so totalWickets must stay below 11.
 	/// </summary>
 	private GameObject[] fielder = new GameObject[11];
 	/// <summary>
 	/// Holds the fielder labels made by SetFielderProfile. PositionFielderProfile scans this list,
 	/// and RemoveFielderProfile clears it along with the holder.
 	/// </summary>
 	private List<GameObject> RemoveFielderProfileArray = new List<GameObject>();
	private int nameMaxLength = 8;
	
	// Use this for initialization
	protected void Awake () {
		// Outside the facebook store the object is destroyed, but Destroy takes effect at the end
		// of the frame, so the rest of Awake still runs.
		if(CONTROLLER.STORE != "facebook"){
			Destroy(this.gameObject);
			if(RenderCamera!=null){
				Destroy(RenderCamera.gameObject);
			}
		}
		// Every label is parented here, so destroying this one object removes all of them.
		fielderProfileHolder = new GameObject("FielderProfileHolder");
		fielderProfileHolder.layer = LayerMask.NameToLayer("FBProfile");

	 	BatsmanRefPoint = GameObject.Find("Batsman/Armature/BatsmanRefPoint");
	 	RunnerRefPoint = GameObject.Find("Runner/Armature/BatsmanRefPoint");
	}
	
	// Use this for initialization
	protected void Start () {
		for(int i=1; i<=CONTROLLER.totalWickets; i++)
		{
	 		fielder[i]  = GameObject.Find("/Fielders/Fielder"+i);
		}	
	 	
		fielder[0] = GameObject.Find("WicketKeeper");
		// Uses integer half of the screen height, e.g. 1080 gives 540. Since orthographicSize is
		// half the view height, the view spans one world unit per pixel vertically.
		RenderCamera.orthographicSize=Screen.height/2;
		ActivateCamera(true);
	}
	
	public void ShowStrikerProfile()
	{
		string Name = CONTROLLER.TeamList[CONTROLLER.BattingTeamIndex].PlayerList[CONTROLLER.StrikerIndex].facebookName;
		// The child lookups below go by the name set on the new instance, so the name must be
		// assigned before GameObject.Find is called.
		StrikerProfileGO = Instantiate(Resources.Load("Prefabs/FBProfile")) as GameObject;
 		StrikerProfileGO.transform.parent = fielderProfileHolder.transform;
		StrikerProfileGO.name = "Batsman";
 		string GOname = StrikerProfileGO.name;
 		GameObject Image = GameObject.Find(GOname+"/ProfileImage");
 		SpriteText playerName = GameObject.Find(GOname+"/ProfileName").GetComponent("SpriteText")as SpriteText;
		FBImageRenderer = Image.GetComponent<Renderer>();
		playerName.Text = Name;
        FBImageRenderer.material.mainTexture = CONTROLLER.TeamList[CONTROLLER.BattingTeamIndex].PlayerList[CONTROLLER.StrikerIndex].PlayerProfileImageTexture2D;

		// Showing the striker also creates the non-striker and bowler labels.
		ShowNonStrikerProfile();
		ShowBowlerProfile("Bowler");
	}
	
	public void ShowNonStrikerProfile()
	{
		string Name  = CONTROLLER.TeamList[CONTROLLER.BattingTeamIndex].PlayerList[CONTROLLER.NonStrikerIndex].facebookName;
		NonStrikerProfileGO = Instantiate(Resources.Load("Prefabs/FBProfile")) as GameObject;
		NonStrikerProfileGO.transform.parent = fielderProfileHolder.transform;
		NonStrikerProfileGO.name = "Runner";
		string GOname = NonStrikerProfileGO.name;
		GameObject Image = GameObject.Find(GOname+"/ProfileImage");
		SpriteText playerName = GameObject.Find(GOname+"/ProfileName").GetComponent("SpriteText")as SpriteText;
		FBImageRenderer = Image.GetComponent<Renderer>();
		playerName.Text = Name;
		
        FBImageRenderer.material.mainTexture = CONTROLLER.TeamList[CONTROLLER.BattingTeamIndex].PlayerList[CONTROLLER.NonStrikerIndex].PlayerProfileImageTexture2D;
	}
	
	public void ShowBowlerProfile(string type)
	{
		string Name  = CONTROLLER.TeamList[CONTROLLER.BowlingTeamIndex].PlayerList[CONTROLLER.CurrentBowlerIndex].facebookName;
		GameObject BowlerProfile = (Resources.Load("Prefabs/FBProfile")) as GameObject;
		BowlerProfileGO = Instantiate(BowlerProfile) as GameObject;
		BowlerProfileGO.transform.parent = fielderProfileHolder.transform;
		// Any type other than "Bowler" names the label "Fielder10". Either way it is kept in
		// BowlerProfileGO and is not added to the fielder list.
		if(type=="Bowler")
		{
			BowlerProfileGO.name = "Bowler";
		}
		else
		{
			BowlerProfileGO.name = "Fielder10";
		}
		string GOname = BowlerProfileGO.name;
		GameObject Image = GameObject.Find(GOname+"/ProfileImage");
		SpriteText playerName = GameObject.Find(GOname+"/ProfileName").GetComponent("SpriteText")as SpriteText;
		// FBImageRenderer is shared by all Show and Set methods and holds whichever renderer was
		// assigned last.
		FBImageRenderer = Image.GetComponent<Renderer>();
		playerName.Text = Name;
        
        FBImageRenderer.material.mainTexture = CONTROLLER.TeamList[CONTROLLER.BowlingTeamIndex].PlayerList[CONTROLLER.CurrentBowlerIndex].PlayerProfileImageTexture2D;
	}
	
	public void SetBatsmanPosition(GameObject Bowler)
	{
		// These checks also skip labels already destroyed by RemoveFielderProfile, since a
		// destroyed Unity object compares equal to null.
		if (StrikerProfileGO != null)
		{
			Vector3 localPos = RenderCamera.WorldToScreenPoint(
				mainCamera.WorldToScreenPoint(BatsmanRefPoint.transform.position));
			Vector3 vec = RenderCamera.ScreenToWorldPoint( localPos );
			// Subtracting half the screen size puts the origin at the screen centre: x 1200 on a
			// 1920-wide screen becomes 240. The extra 35 lifts the striker label above the
			// batsman.
			StrikerProfileGO.transform.position = new Vector3(vec.x - Screen.width / 2, vec.y - Screen.height / 2 + 35, 0);  // We use local positions!
		}
		if(NonStrikerProfileGO!=null){
			Vector3 localPos = RenderCamera.WorldToScreenPoint(
				mainCamera.WorldToScreenPoint(RunnerRefPoint.transform.position));
			Vector3 vec = RenderCamera.ScreenToWorldPoint( localPos );
			NonStrikerProfileGO.transform.position = new Vector3(vec.x - Screen.width / 2, vec.y - Screen.height / 2, 0);  // We use local positions!
		}
		if(BowlerProfileGO!=null){
			Vector3 localPos  = RenderCamera.WorldToScreenPoint(
					mainCamera.WorldToScreenPoint(Bowler.transform.position));
			Vector3 vec = RenderCamera.ScreenToWorldPoint( localPos );
			BowlerProfileGO.transform.position = new Vector3( vec.x - Screen.width / 2, vec.y - Screen.height / 2, 0);  // We use local positions!
		}
	}
	
	public void SetFielderProfile(int FielderID)
	{
		// Fielder numbers start at 1 and FielderArray is zero-based, so FielderID 3 reads the
		// player index in FielderArray[2], and FielderID 0 is out of range.
		string Name  = CONTROLLER.TeamList[CONTROLLER.BowlingTeamIndex].PlayerList[CONTROLLER.FielderArray[FielderID-1]].facebookName;
		GameObject FielderGO = fielder[FielderID];
 		string FielderName = FielderGO.name;
 		GameObject refPoint = GameObject.Find(FielderName+"/"+"Ref");
 		GameObject FielderProfile = Instantiate(Resources.Load("Prefabs/FBProfile")) as GameObject;
		FielderProfile.transform.localScale = new Vector3(1f, 1f, 1f);
		// The label starts at the fielder's Ref point and is named FielderN below, which is how
		// PositionFielderProfile finds it again.
		FielderProfile.transform.position = refPoint.transform.position;
 		FielderProfile.transform.parent = fielderProfileHolder.transform;
		RemoveFielderProfileArray.Add(FielderProfile);
		FielderProfile.name = "Fielder"+FielderID;
		string GOname = FielderProfile.name;
 		GameObject Image = GameObject.Find(GOname+"/ProfileImage");
 		SpriteText playerName = GameObject.Find(GOname+"/ProfileName").GetComponent("SpriteText")as SpriteText;
 		FBImageRenderer = Image.GetComponent<Renderer>();
		playerName.Text = Name;
        FBImageRenderer.material.mainTexture = CONTROLLER.TeamList[CONTROLLER.BowlingTeamIndex].PlayerList[CONTROLLER.FielderArray[FielderID-1]].PlayerProfileImageTexture2D;
	}
	public void SetWicketKeeperProfile()
	{
		string Name  = CONTROLLER.TeamList[CONTROLLER.BowlingTeamIndex].PlayerList[CONTROLLER.wickerKeeperIndex].facebookName;
		WicketKeeperProfileGO = Instantiate(Resources.Load("Prefabs/FBProfile")) as GameObject;
		WicketKeeperProfileGO.transform.parent = fielderProfileHolder.transform;
		// The keeper label is not in the fielder list; PositionWicketKeeperProfile moves it
		// through WicketKeeperProfileGO.
		WicketKeeperProfileGO.name = "FBWicketKeeper";
		string GOname = WicketKeeperProfileGO.name;
		GameObject FBImage = GameObject.Find(GOname+"/ProfileImage");
		SpriteText playerName = GameObject.Find(GOname+"/ProfileName").GetComponent("SpriteText")as SpriteText;
		playerName.Text = Name;
		Renderer Renderer = FBImage.GetComponent<Renderer>();
         Renderer.material.mainTexture = CONTROLLER.TeamList[CONTROLLER.BowlingTeamIndex].PlayerList[CONTROLLER.wickerKeeperIndex].PlayerProfileImageTexture2D;
	}
	
	public void RemoveFielderProfile()
	{
		if(fielderProfileHolder!=null)
		{
			Destroy(fielderProfileHolder);
			RemoveFielderProfileArray.Clear();
		}
		fielderProfileHolder = new GameObject("FielderProfileHolder");
		fielderProfileHolder.layer = LayerMask.NameToLayer("FBProfile");
		// replayInitPos records the replay camera's position at each reset.
		replayInitPos = replayCamera.transform.position;
	}
	
	public void PositionFielderProfile(GameObject  fielderGO ,GameObject Ref,GameObject fielderSkin)
	{
		for(int i=0;i<RemoveFielderProfileArray.Count;i++)
		{
			GameObject Profile  = (GameObject)RemoveFielderProfileArray[i];
			Vector3 localPos = Vector3.zero;
			// Only labels whose name equals the fielder object's name move, so fielderGO must be
			// the scene object FielderN.
			if(fielderGO.name == Profile.name )
			{
				// Camera priority runs main, left, right, close-up, then replay; if none is
				// enabled, localPos stays zero.
				if(mainCamera.enabled){
					localPos = RenderCamera.WorldToScreenPoint(
						mainCamera.WorldToScreenPoint(Ref.transform.position));
				}else if(leftSideCamera.enabled){
					localPos = RenderCamera.WorldToScreenPoint(
						leftSideCamera.WorldToScreenPoint(Ref.transform.position));
				}else if(rightSideCamera.enabled){
					localPos = RenderCamera.WorldToScreenPoint(
						rightSideCamera.WorldToScreenPoint(Ref.transform.position));
				}else if(closeUpCamera.enabled){
					localPos = RenderCamera.WorldToScreenPoint(
						closeUpCamera.WorldToScreenPoint(Ref.transform.position));
				}else if(replayCamera.enabled){
					localPos = RenderCamera.WorldToScreenPoint(
						replayCamera.WorldToScreenPoint(Ref.transform.position));
				}
				// When no camera renders the skin, the label is sent to x -5000, off screen,
				// keeping its y and z. A visible one gets z of -i, so each list entry sits at its
				// own depth, e.g. the third label at -2.
				if(fielderSkin.GetComponent<Renderer>().isVisible)
				{
					Vector3 vec = RenderCamera.ScreenToWorldPoint( localPos );
					Profile.transform.position = new Vector3(vec.x - Screen.width / 2, vec.y - Screen.height / 2 + 15, -i );  // We use local positions!
		        }
				else
				{
					Profile.transform.position = new Vector3(-5000, Profile.transform.position.y, Profile.transform.position.z ); 
				}
				
			}
		}
	}
	public void PositionWicketKeeperProfile(GameObject keeperGO,GameObject keeperSkin)
	{
		if(WicketKeeperProfileGO!=null){
			Vector3 localPos = Vector3.zero;
			if(mainCamera.enabled){
					localPos = RenderCamera.WorldToScreenPoint(
						mainCamera.WorldToScreenPoint(keeperGO.transform.position));
			}else if(leftSideCamera.enabled){
					localPos = RenderCamera.WorldToScreenPoint(
						leftSideCamera.WorldToScreenPoint(keeperGO.transform.position));
			}else if(rightSideCamera.enabled){
					localPos = RenderCamera.WorldToScreenPoint(
						rightSideCamera.WorldToScreenPoint(keeperGO.transform.position));
			}else if(closeUpCamera.enabled){
					localPos = RenderCamera.WorldToScreenPoint(
						closeUpCamera.WorldToScreenPoint(keeperGO.transform.position));
			}else if(replayCamera.enabled){
					localPos = RenderCamera.WorldToScreenPoint(
						replayCamera.WorldToScreenPoint(keeperGO.transform.position));
			}
			// Keeper and bowler labels use the player object's own position with no extra lift,
			// and sit at z -2.
			if(keeperSkin.GetComponent<Renderer>().isVisible)
			{
				Vector3 vec = RenderCamera.ScreenToWorldPoint( localPos );
				WicketKeeperProfileGO.transform.position = new Vector3(vec.x - Screen.width / 2, vec.y - Screen.height / 2, -2 );  // We use local positions!
		    }
			else
			{
				WicketKeeperProfileGO.transform.position = new Vector3(-5000, WicketKeeperProfileGO.transform.position.y,WicketKeeperProfileGO.transform.position.z );  // We use local positions!
			}
		}
	}

	public void PositionBowlerProfile(GameObject bowlerGO,GameObject SkinGO)
	{
		if(BowlerProfileGO!=null){
			Vector3 localPos = Vector3.zero;
			
			if(mainCamera.enabled){
					localPos = RenderCamera.WorldToScreenPoint(
						mainCamera.WorldToScreenPoint(bowlerGO.transform.position));
			}else if(leftSideCamera.enabled){
					localPos = RenderCamera.WorldToScreenPoint(
						leftSideCamera.WorldToScreenPoint(bowlerGO.transform.position));
			}else if(rightSideCamera.enabled){
					localPos = RenderCamera.WorldToScreenPoint(
						rightSideCamera.WorldToScreenPoint(bowlerGO.transform.position));
			}else if(closeUpCamera.enabled){
					localPos = RenderCamera.WorldToScreenPoint(
						closeUpCamera.WorldToScreenPoint(bowlerGO.transform.position));
			}else if(replayCamera.enabled){
					localPos = RenderCamera.WorldToScreenPoint(
						replayCamera.WorldToScreenPoint(bowlerGO.transform.position));
			}
			if(SkinGO.GetComponent<Renderer>().isVisible)
			{
				Vector3 vec = RenderCamera.ScreenToWorldPoint( localPos );
				BowlerProfileGO.transform.position = new Vector3(vec.x - Screen.width / 2, vec.y - Screen.height / 2, -2 );  // We use local positions!
		    }
			else
			{
				BowlerProfileGO.transform.position = new Vector3(-5000, BowlerProfileGO.transform.position.y,BowlerProfileGO.transform.position.z );  // We use local positions!
			}
		}
	}
	
	public void ActivateCamera(bool boolean)
	{
		// RenderCamera turns on only when the caller asks for it, profiles are allowed and the
		// store is facebook; if any of these is false it turns off.
		if(boolean && CONTROLLER.canShowProfiler && CONTROLLER.STORE == "facebook")
			RenderCamera.enabled = true;
		else 
			RenderCamera.enabled = false;
	}
	
	/// <summary>
	/// Recomputes the pixel-matched size after a resize. Both branches set the same value, so the
	/// flag does not change the result.
	/// </summary>
	public void ScreenSizeChanged(bool boolean){
		if(!boolean)
		{
			RenderCamera.orthographicSize=Screen.height/2;
		}
		else
		{
			RenderCamera.orthographicSize=Screen.height/2;
		}
	} 
}
