/*
 * A singleton that holds the current collection activity info and exchange count, and reconciles
 * locally saved values with a server activity response. NewActJudge runs in a fixed order: on a
 * new activity id it saves the id, zeroes the old drop items and clears the per-level exchange
 * flags. Next it zeroes the old drop items if the drop item id changed. Last it saves the range of
 * drop ids. InDropIDRange tests an id against that saved range.
 */
using System.Collections.Generic;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class CollectionManager
{
    static CollectionManager m_instance;
    pvp.CollectActiveInfo m_collectActivityInfo;
    ObscuredInt m_awardCount;              //兑换奖品次数
    public pvp.CollectActiveInfo CollectActivityInfo { get { return m_collectActivityInfo; } set { m_collectActivityInfo = value; } }
    public ObscuredInt AwardCount { get { return m_awardCount; } set { m_awardCount = value; } }

    private static readonly object lockHelper = new object();
    /// <summary>
    /// This is lazy creation with a double check: the lock is taken only while the instance is
    /// still null, and the second check stops two threads from both creating one.
    /// </summary>
    public static CollectionManager Instance
    {
        get
        {
            if (m_instance == null)
            {
                lock (lockHelper)
                {
                    if (m_instance == null)
                    {
                        m_instance = new CollectionManager();
                    }
                }
            }
            return m_instance;
        }
    }

    public void NewActJudge(pvp.GetActiveInfoRes res)
    {
        //新活动ID判断
        if (SaveManager.Instance.GetCollectActID() != res.newest_active_id)  //新活动
        {
            SaveManager.Instance.SaveCollectActID(res.newest_active_id);
            SetCollectDropItemZero(res.collect_info.collect_goods_id); //清空上一期活动的战斗道具
            // Levels 1 to 5 are cleared, which matches the keys CollectionItem writes with its
            // reward level.
            for (int i = 1; i <= 5; i++)
                PlayerPrefs.SetInt("CollectReward" + i, 0);  //清空上一期领取记录
        }

        //战斗掉落ID判断
        if (SaveManager.Instance.GetCollectDropID() != res.collect_info.collect_goods_id)
        {
            SetCollectDropItemZero(res.collect_info.collect_goods_id);  //清零上一期战斗道具，不影响新活动起始战斗
        }

        // The range is saved last, so any zeroing done earlier in this call still uses the range
        // saved from the previous response.
        DropIDRangeJudge(res.collect_info.all_goods_id); //战斗道具范围判定
    }

    //清零上一期战斗资源
    public void SetCollectDropItemZero(int _id)
    {
        // The previously saved id is read and zeroed before SaveCollectDropID overwrites it; after
        // that the old id can no longer be read.
        ItemManager.instance.SetItemNum(SaveManager.Instance.GetCollectDropID(), 0);  //把存储的旧ID播放战斗资源清零
        SaveManager.Instance.SaveCollectDropID(_id);  //存储新ID
        List<int> dropIDRangeList = SaveManager.Instance.GetCollectDropIDRangeList();
        // With no saved range, only the newly saved id is zeroed. Otherwise every id in the saved
        // range is zeroed.
        if (dropIDRangeList.Count == 0)
            ItemManager.instance.SetItemNum(SaveManager.Instance.GetCollectDropID(), 0);
        else
            foreach (int id in dropIDRangeList)
            {
                ItemManager.instance.SetItemNum(id, 0);
            }

    }

    public void DropIDRangeJudge(List<int> _range)
    {
        // The list is stored as a comma-terminated string: [3,5,7] becomes "3,5,7," and an empty
        // list gives an empty string. It is saved only when it differs from the stored value.
        string strRange = string.Empty;
        foreach (int i in _range)
            strRange += i + ",";

        if (SaveManager.Instance.GetCollectDropIDRange() != strRange)
            SaveManager.Instance.SaveCollectDropIDRange(strRange);
    }

    public bool InDropIDRange(int _dropID)
    {
        // This is a linear search over the saved list; an empty list always returns false.
        List<int> dropIDRange = SaveManager.Instance.GetCollectDropIDRangeList();
        if (dropIDRange.Count == 0)
            return false;

        foreach (int id in dropIDRange)
        {
            if (_dropID == id)
                return true;
        }
        return false;
    }
}
