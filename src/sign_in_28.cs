/// <summary>
/// Lazily fetches the "sign_in_28" CSV table once from ConfigManager under a double-checked lock,
/// then returns the cached reader.
/// </summary>
public class sign_in_28
{
	private static volatile CSVReader _instance = null;
	private static readonly object lockHelper = new object();
	public static CSVReader Instance()
	{
		if (_instance == null)
		{
			lock (lockHelper)
			{
				if (_instance == null)
				{
					_instance = ConfigManager.GetCsvData("sign_in_28");
				}
			}
		}
		return _instance;
	}
}
