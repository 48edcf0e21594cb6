// Tells the SDK of the player's progress (a level passed, a payment made), on which it may ask for a store rating.
public class LevelEvaluating
{
    private static LevelEvaluating m_instance;
    public static LevelEvaluating Instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new LevelEvaluating();
            }
            return m_instance;
        }
    }

    public void SendLeveltoSDK()
    {
        SdkManager.GetInstance().CallSDKMethod("levelEvaluating");
    }

    public void SendPaytoSDK()
    {
        SdkManager.GetInstance().CallSDKMethod("payEvaluating");
    }
}
