public class GangDetail {

	public string Username, ProfilePic, MissionStatus;
}
