/// <summary>
/// Is itself a CSVReader: the first call creates the single instance and loads the "wpn_rising"
/// table into it under a lock; later calls reuse it.
/// </summary>
public class wpn_rising : CSVReader
{
	private static volatile wpn_rising _instance = null;
	private static readonly object lockHelper = new object();
	public static wpn_rising Instance()
	{
		if (_instance == null)
		{
			lock (lockHelper)
			{
				if (_instance == null)
				{
					_instance = new wpn_rising();
				}
				_instance.Load("wpn_rising");
			}
		}
		return _instance;
	}
}
