public class HelpInfo {

	public string title, desc;
}
