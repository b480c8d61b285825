public static class PowerUpPoints {

	public static int TotalAstroBalls, TotalZombielders, TotalBadCalls, TotalVeteransCalls, TotalSuperEleven, TotalGooglyballs,
		TotalPsychOuts, TotalBallOPhobia, TotalFireballs;
}
