public static class PowerUpController {

	public static bool FireBallActive;
	public static bool GooglyBallActive;
	public static bool PsychOutActive;
	public static bool BallOPhobiaActive;
	public static bool Super11Active;
	public static bool AstroBallActive;
	public static bool ZombieldersActive;
	public static bool BadCallActive;
	public static bool VeteransCallActive;
	public static bool changeVeteranCamSpot;
}
