public static class AchievementList {

	public static int RunMargin, HatrickFours, MaidenOverWicket, GoodRunRate, Century, StrikeRate, OverMargin, HalfCentury, HatrickSixes,
		WonOneMatch, SixWickets, HatrickWickets, MaxSixes, SixFours, SixSixes, NoLossWin, WonInARow, LostOneMatch, MaidenOver, GoldenDuck,
		MaxRunsInAOver, GivenHatrickSixes, WithoutBoundary, MaxNoball, MaxWides, AllOut, LoseInARow, NoOfWinInRow, NoOfLoseInRow,
		fameCount, shameCount, tempFameCount, tempShameCount;
}
