/// <summary>
/// Is itself a CSVReader: the first call creates the single instance and loads the "wpn_hero" table
/// into it under a lock.
/// </summary>
public class wpn_hero : CSVReader
{
	private static volatile wpn_hero _instance = null;
	private static readonly object lockHelper = new object();
	public static wpn_hero Instance()
	{
		if (_instance == null)
		{
			lock (lockHelper)
			{
				if (_instance == null)
				{
					_instance = new wpn_hero();
				}
				_instance.Load("wpn_hero");
			}
		}
		return _instance;
	}
}
