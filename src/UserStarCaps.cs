public static class UserStarCaps {

	public static int beforeMatchCaps, inMatchCaps, FourAndSixInOver, AchievementCaps, RestrictingOpponent, AllOutOpponent, MaxRunsInOver,
		ScoringMoreinBoundaries, PartnerShipCaps, NextRoundEntryCaps;
}
