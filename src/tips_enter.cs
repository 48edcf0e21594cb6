/// <summary>
/// Lazily fetches the "tips_enter" CSV table once from ConfigManager under a double-checked lock,
/// then returns the cached reader.
/// </summary>
public class tips_enter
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
					_instance = ConfigManager.GetCsvData("tips_enter");
				}
			}
		}
		return _instance;
	}
}
