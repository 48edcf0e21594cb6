public class LotteryData
{
    public string ID;
    public string NickName;
    public float Weight;
    public string PicName;
    public string FrameName;
    public string RewardID;
    public string SpareRewardID;
    public bool FinalReward;
}
