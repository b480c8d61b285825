public static class UserProfileList {

	public static int MatchesPlayed, TimeInGame, MatchesWon, MatchesLost, RunsScored, BallsFaced, Sixes, Fours, RunsGiven, BallsBowled,
		WicketsTaken, ExtrasBowled;
	public static int[] BattingPowerUp = new int[4], BowlingPowerUp = new int[5];
}
