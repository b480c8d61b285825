public static class challengeCONTROLLER {

	public static gameModeChallenge[] challenge;
}
