public class StatusDetailsUpdate {

	public string missionId, missionStatus;
}
