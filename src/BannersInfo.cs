public class BannersInfo {

	public string ImgUrl, Link, CampaignName, GATrackingID;
}
