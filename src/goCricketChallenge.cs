public class goCricketChallenge {

	public int totalSix, totalFour, totalBoundary, totalRuns, totalSingleRuns, totalWickets, lBw, bowLed, cauGht, runOut,
		totalExtraRuns, totalMaidenOvers, totalMaidenWickets, totalMatches, winningStreak, lossingStreak, totalWinningTournaments, totalMembers;
	public string wicketType = string.Empty;
}
