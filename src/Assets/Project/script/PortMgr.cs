/*
 * Relative endpoint paths, each with its port prefix, kept as shared static strings.
 */
using UnityEngine;

public class PortMgr
{
    public static string CollectGetReward = "9080/collect_get_reward";
    public static string CollectRewardStatus = "9080/collect_reward_status";
    public static string FpsUserInfo = "9080/fps_user_info";
}
