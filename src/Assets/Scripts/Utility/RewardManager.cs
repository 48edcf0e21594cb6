/*
 * Static helpers that read reward entries from the reward config table and spawn award boards on
 * the UI. GetReward reads the reward count, then the reward_type, reward_ID and reward_number
 * columns numbered from 1, into a zero-based array. The ShowReward and ShowTenReward overloads
 * load a board prefab and attach it under the given parent or a canvas under MainFunc.TurnCanvas.
 * They then reset its local transform, fill it, and return its component to the caller.
 */
using System;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using UnityEngine.UI;

public partial class RewardManager
{
    public RewardManager()
    {
    }

    public static GameDefine.ObjectInfo[] GetReward(int confID)
    {
        int rewardCount = reward.Instance().getIntById(confID.ToString(), "reward_nub");
        GameDefine.ObjectInfo[] rewardArray = new GameDefine.ObjectInfo[rewardCount];
        // Columns are 1-based: for a count of 2, reward_type1 and reward_type2 fill slots 0 and 1.
        for (int i = 1; i <= rewardCount; i += 1)
        {
            rewardArray[i - 1].objectType = (GameDefine.EN_ObjectType)reward.Instance().getIntById(confID.ToString(), string.Format("reward_type{0}", i));
            rewardArray[i - 1].objectId = reward.Instance().getIntById(confID.ToString(), string.Format("reward_ID{0}", i));
            // The number is wrapped as ObscuredInt, while type and ID are stored as read.
            rewardArray[i - 1].objectNum = (ObscuredInt)reward.Instance().getIntById(confID.ToString(), string.Format("reward_number{0}", i));
        }

        return rewardArray;
    }

    public static GameDefine.ObjectInfo[] GetReward(string confID)
    {
        int rewardCount = reward.Instance().getIntById(confID, "reward_nub");
        // A zero or negative count yields an empty array, and the loop does not run.
        rewardCount = (rewardCount > 0 ? rewardCount : 0);
        GameDefine.ObjectInfo[] rewardArray = new GameDefine.ObjectInfo[rewardCount];
        for (int i = 1; i <= rewardCount; i += 1)
        {
            rewardArray[i - 1].objectType = (GameDefine.EN_ObjectType)reward.Instance().getIntById(confID.ToString(), string.Format("reward_type{0}", i));
            rewardArray[i - 1].objectId = reward.Instance().getIntById(confID.ToString(), string.Format("reward_ID{0}", i));
            rewardArray[i - 1].objectNum = (ObscuredInt)reward.Instance().getIntById(confID.ToString(), string.Format("reward_number{0}", i));
        }

        return rewardArray;
    }

    public static AwardUI ShowReward(GameDefine.ObjectInfo[] rewards, string rewardName, EN_REWARDSHOW showType, string picName, int reason, Transform parent = null)
    {
        GameObject gameObject = UnityEngine.Object.Instantiate(Resources.Load("common/AwardBoard")) as GameObject;
        // Without a parent, the board goes under the first Canvas found at or below
        // MainFunc.TurnCanvas.
        if (parent == null)
        {
            parent = MainFunc.TurnCanvas.GetComponentInChildren<Canvas>().transform;
        }
        gameObject.transform.SetParent(parent);
        // Position, rotation and scale are reset after parenting, so the board sits at the
        // parent's origin at unit scale.
        gameObject.transform.localPosition = Vector3.zero;
        gameObject.transform.localEulerAngles = Vector3.zero;
        gameObject.transform.localScale = Vector3.one;
        AwardUI component = gameObject.GetComponent<AwardUI>();
        // ShowAward fills the board before the mode call, so Get, Show or ShowPhone act on the
        // filled rewards.
        component.ShowAward(rewards, rewardName, picName, reason);
        switch (showType)
        {
        case EN_REWARDSHOW.e_ShowAndGet:
            component.Get();
            break;
        case EN_REWARDSHOW.e_ShowNoGet:
            component.Show();
            break;
        case EN_REWARDSHOW.e_ShowPhone:
            component.ShowPhone();
            break;
        }
        return component;
    }

    public static AwardUI ShowReward(LuckBoxData data, string rewardName, EN_REWARDSHOW showType, string picName, int reason, Transform parent = null)
    {
        GameObject gameObject = UnityEngine.Object.Instantiate(Resources.Load("common/AwardBoard")) as GameObject;
        if (parent == null)
        {
            parent = MainFunc.TurnCanvas.GetComponentInChildren<Canvas>().transform;
        }
        gameObject.transform.SetParent(parent);
        gameObject.transform.localPosition = Vector3.zero;
        gameObject.transform.localEulerAngles = Vector3.zero;
        gameObject.transform.localScale = Vector3.one;
        AwardUI component = gameObject.GetComponent<AwardUI>();
        component.ShowAward(data, rewardName, picName, reason);
        // This overload has no e_ShowPhone branch, so any mode other than the two below gets only
        // ShowAward.
        switch (showType)
        {
        case EN_REWARDSHOW.e_ShowAndGet:
            component.Get();
            break;
        case EN_REWARDSHOW.e_ShowNoGet:
            component.Show();
            break;
        }
        return component;
    }

    public static TenAwardUI ShowTenReward(List<LotteryData> dataList, string rewardName, int reason, Transform parent = null)
    {
        GameObject gameObject = UnityEngine.Object.Instantiate(Resources.Load("common/TenAwardBoard")) as GameObject;
        if (parent == null)
        {
            parent = MainFunc.TurnCanvas.GetComponentInChildren<Canvas>().transform;
        }
        gameObject.transform.SetParent(parent);
        gameObject.transform.localPosition = Vector3.zero;
        gameObject.transform.localEulerAngles = Vector3.zero;
        gameObject.transform.localScale = Vector3.one;
        TenAwardUI component = gameObject.GetComponent<TenAwardUI>();
        // There is no show mode here; TenAwardUI.ShowAward both fills the slots and grants the
        // rewards.
        component.ShowAward(dataList, rewardName, reason);
        return component;
    }

    public static TenAwardUI ShowTenReward(List<GameDefine.ObjectInfo> dataList, string rewardName, int reason, Transform parent = null)
    {
        GameObject gameObject = UnityEngine.Object.Instantiate(Resources.Load("common/TenAwardBoard")) as GameObject;
        if (parent == null)
        {
            parent = MainFunc.TurnCanvas.GetComponentInChildren<Canvas>().transform;
        }
        gameObject.transform.SetParent(parent);
        gameObject.transform.localPosition = Vector3.zero;
        gameObject.transform.localEulerAngles = Vector3.zero;
        gameObject.transform.localScale = Vector3.one;
        TenAwardUI component = gameObject.GetComponent<TenAwardUI>();
        // Same flow as the lottery overload, but it takes ready-made reward entries instead of
        // reward IDs.
        component.ShowAward(dataList, rewardName, reason);
        return component;
    }
}
