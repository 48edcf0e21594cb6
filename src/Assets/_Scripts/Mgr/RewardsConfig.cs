// Reasons of a reward that are not shop item sources (DataReportManager.EN_ITEMSOURCE), passed as the int reason.
public class RewardsConfig
{
    public enum type
    {
        DRONEGET = 100
    }
}
