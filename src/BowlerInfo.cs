public class BowlerInfo {

	public string Style, BowlingHand, bowlingRank, Wickets, Best, Average, Economy;
	public int bowlingOrder;
}
