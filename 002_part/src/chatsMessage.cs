public class chatsMessage {

	public string id, userid, userName, chatMessage, messageTime, profilePicture;
	public int isBuddy;
	public UIListButton localButton;
}
