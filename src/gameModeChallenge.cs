public class gameModeChallenge {

	public goCricketChallenge[] goCricket;
}
