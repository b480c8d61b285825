public static class CurrencyPoints {

	public static int RunPoints, FourPoints, SixPoints, WicketPoints, MaidenPoints, HOFPoints, RoundEntryPoints, WinningPoints, inMatchPoints;
}
