public class LuckBoxData
{
    public string ID;
    public string NickName;
    public string PicName;
    public string RewardID;
    public int RequestPoint;
    public int State;
}
