public class guide
{
    public enum GuideStartType
    {
        Goto = 4,
        Crouch = 6,
    }

    public enum ItemsType
    {
        weapon = 1,
        armor = 2,
    }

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
                    _instance = ConfigManager.GetCsvData("guide");
                }
            }
        }
        return _instance;
    }
}
