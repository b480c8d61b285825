public class GoodiesInfo {

	public string AdID, AdType, ImgUrl, AppUrl, CName, GATrackingID;
}
