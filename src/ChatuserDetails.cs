public class ChatuserDetails {

	public string userID;
	public int messageID;
}
