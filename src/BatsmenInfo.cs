public class BatsmenInfo {

	public string Style, BattingHand, Runs, Best, Average, SRate, Fifties, Hundreds;
	public int RunsScored, BallsPlayed;
}
