public class ChallengeLoginInfo {

	public bool InitialLogin;
	public string UserName = string.Empty, Email = string.Empty, LoginMode = string.Empty;
}
