public static class GoogleNW {

	public static GoogleNWAnalytics analytics = new GoogleNWAnalytics();
}
