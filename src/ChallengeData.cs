public class ChallengeData {

	public string MatchID, ChallengerUserID, ChallengerName, ChallengerProfilePicture, ChallengerComment, ChallengeMode, ChallengeType, Result;
	public int ChallengeOvers, ChallengeReward, ChallengerScore, ChallengerTeam, OpponentTeam, isBuddy;
	public long ChallengeDate;
}
