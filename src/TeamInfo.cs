public class TeamInfo {

	public string teamName, abbrevation, teamGroup, rank, controlType;
	public int CaptainIndex, KeeperIndex, currentMatchExtras, currentMatchScores, currentMatchWickets, currentMatchBalls;
	public PlayerInfo[] PlayerList;
	public MatchInfo[] MatchList;
	public string[] ballUpdate = new string[] { "", "", "", "", "", "" };
}
