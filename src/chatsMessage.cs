public class chatsMessage {

	public string id, userid, userName, chatMessage = string.Empty, messageTime, profilePicture;
	public int isBuddy;
	public UIListButton localButton;
}
