public class FriendData {

	public string Uid, UserName, ProfilePicture;
	public int Stars, isBuddy;
}
