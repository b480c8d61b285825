public class MatchInfo {

	public int teamID;
}
