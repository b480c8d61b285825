public static class GOCCONTROLLER {

	public static ChallengeDetail[] challengedetail = new ChallengeDetail[0];
	public static GangDetail[] GangdetailList = new GangDetail[0];
	public static GangRequestDetail[] GangReqList = new GangRequestDetail[0];
	public static string[] updatedStatus = new string[0];
	public static int campaignID, previousCampaignID, challengeCount, gangCount, gangID, requestCount, preloadCount, test, _recursiveCount;
	public static string orderID, missionCompleteId, receiverId, receiverReqId, _offLineChallengeUpdate = string.Empty;
	public static bool isFriendrequest, isFriendRequestTab, isGangTabpressed, isInvitegang, isrequestAccpet;
	public static double realtime;
}
