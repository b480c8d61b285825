public class CloudConnect {

	private static CloudConnect _instance;

	public static CloudConnect GetInstance()
	{
		if(_instance == null)
		{
			_instance = new CloudConnect();
		}
		return _instance;
	}

	public void FilterDB(string data, bool replace)
	{
		// filled by the issue for J61
	}
}
