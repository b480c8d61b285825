public class GangRequestDetail {

	public string receiverId, receiverReqId, receiverName, receiverProfilePic;
}
