public class ChallengeDetail {

	public string challengeID, orderID, challengeType, description, diffCulty, rewards, targetwicketType;
	public int gameMode, confiDence, duRation, lossingStreak, winningStreak, totalBoundary, totalExtraRuns, totalFour, totalSix,
		totalMaidenOvers, totalMaidenWickets, totalMatches, totalMembers, totalRuns, totalSingleRuns, totalWickets;
}
