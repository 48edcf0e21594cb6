/*
 * Builds the two prize tables (Type 1 and Type 2) from the lottery, lucky and lottery_cost config
 * tables and runs draws against them. InitData gives each TurnTableData its prize list, luck boxes
 * and cost list, then syncs the box states with the stored luck value. The UI charges a draw
 * through CostByItem and then calls TakeOnce or TakeTen. Both draw methods use TakeLottery's
 * weighted pick and reroll final-reward entries and weapons the player already owns. The luck
 * value kept by SaveManager decides when GetFinalReward takes over at 100, and box states and the
 * final-reward flag live in PlayerPrefs, so they persist between sessions.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class TurnTableManager
{
    /// <summary>
    /// Single shared instance, created on first access to Instance.
    /// </summary>
    private static TurnTableManager m_instance;
    private static readonly object lockHelper = new object();

    public TurnTableManager() { }

    public static TurnTableManager Instance
    {
        get
        {
            // Double-checked locking: the outer test skips the lock once the instance exists, and
            // the inner test stops two threads that both passed the outer test from each creating
            // an instance.
            if (m_instance == null)
            {
                lock (lockHelper)
                {
                    if (m_instance == null)
                        m_instance = new TurnTableManager();
                }
            }

            return m_instance;
        }
    }

    /// <summary>
    /// Holds the array from the latest InitData call; every call replaces it.
    /// </summary>
    private TurnTableData[] TurnTableDatas;
    private int TurnTableDataNum;
    /// <summary>
    /// Rebuilds both tables from config on every call, so each caller gets new objects. Type 1 sits
    /// at index 0 and Type 2 at index 1; the UI relies on this pairing and on Type - 1 as a sprite
    /// index.
    /// </summary>
    public TurnTableData[] InitData()
    {
        TurnTableDataNum = 2;
        TurnTableDatas = new TurnTableData[TurnTableDataNum];
        TurnTableDatas[0] = new TurnTableData();
        TurnTableDatas[0].Type = 1;
        TurnTableDatas[0].NickName = "钻石靶场";
        TurnTableDatas[0].Lotteries = GetLotteryConf(1);
        TurnTableDatas[0].LuckBoxs = GetLuckConf(1);
        TurnTableDatas[0].NeedObjs = GetNeedConf(1);
        // Runs after LuckBoxs is loaded because it compares each box's RequestPoint with the
        // table's current luck value.
        RefreshLuckBoxState(TurnTableDatas[0]);

        TurnTableDatas[1] = new TurnTableData();
        TurnTableDatas[1].Type = 2;
        TurnTableDatas[1].NickName = "金币靶场";
        TurnTableDatas[1].Lotteries = GetLotteryConf(2);
        TurnTableDatas[1].LuckBoxs = GetLuckConf(2);
        TurnTableDatas[1].NeedObjs = GetNeedConf(2);
        RefreshLuckBoxState(TurnTableDatas[1]);
        return TurnTableDatas;
    }

    /// <summary>
    /// Returns true only when the first weapon-type reward in the entry is a gun the player already
    /// has. Entries with no weapon reward give false, and the break means later weapons are
    /// ignored. The draw loops use this to skip weapons the player owns.
    /// </summary>
    public bool IsHaveWeapon(LotteryData data)
    {
        GameDefine.ObjectInfo[] rewards = RewardManager.GetReward(data.RewardID);
        bool isCanUse = false;

        for (int i = 0; i < rewards.Length; i++)
        {
            if (rewards[i].objectType == GameDefine.EN_ObjectType.ObjectWeapen)
            {
                if (WeaponDataManager.instance.IsNoHaveGunById(rewards[i].objectId))
                {
                    isCanUse = false;
                }
                else
                {
                    isCanUse = true;
                }
                break;
            }
        }

        return isCanUse;
    }

    /// <summary>
    /// Same scan as IsHaveWeapon, but it reports any weapon reward whether or not the player owns
    /// it.
    /// </summary>
    private bool IsWeapon(LotteryData data)
    {
        GameDefine.ObjectInfo[] rewards = RewardManager.GetReward(data.RewardID);

        for (int i = 0; i < rewards.Length; i++)
        {
            if (rewards[i].objectType == GameDefine.EN_ObjectType.ObjectWeapen)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Reports a spend with its price and the balance. CostByItem calls it after CostMoney, so the
    /// reported balance is the amount left after the charge. Sources not listed here report
    /// nothing.
    /// </summary>
    private void Recode(DataReportManager.EN_ITEMSOURCE source, int price)
    {
        switch (source)
        {
            case DataReportManager.EN_ITEMSOURCE.ITEM_GOLDLOTTERYTEN:
                DataReportManager.instance.useGold(76, price, int.Parse(PlayerDataManager.GetInstance().GoldMoney.ToString()));
                break;
            case DataReportManager.EN_ITEMSOURCE.ITEM_GOLDLOTTERYONCE:
                DataReportManager.instance.useGold(75, price, int.Parse(PlayerDataManager.GetInstance().GoldMoney.ToString()));
                break;
            case DataReportManager.EN_ITEMSOURCE.ITEM_DIAMONDLOTTERYTEN:
                DataReportManager.instance.useDiamond(BuyManager.EN_KindType.e_DiamondLotteryTen, price, int.Parse(PlayerDataManager.GetInstance().Diamonds.ToString()));
                break;
            case DataReportManager.EN_ITEMSOURCE.ITEM_DIAMONDLOTTERYONCE:
                DataReportManager.instance.useDiamond(BuyManager.EN_KindType.e_DiamondLotteryOnce, price, int.Parse(PlayerDataManager.GetInstance().Diamonds.ToString()));
                break;
        }
    }

    /// <summary>
    /// Checks the balance before charging and returns true only when the cost was actually taken.
    /// If diamonds or gold are short, it sets the deficiency flag, records the source as the popup
    /// origin and opens the matching gift popup. A short item stack or any other cost type just
    /// returns false with no popup.
    /// </summary>
    public bool CostByItem(GameDefine.ObjectInfo item, DataReportManager.EN_ITEMSOURCE source)
    {
        switch (item.objectType)
        {
            case GameDefine.EN_ObjectType.ObjectDiamond:
                if (BuyManager.GetInstance().MoneyCheck(GameDefine.EN_UnitType.UnitDiamond, (float)item.objectNum, false))
                {
                    BuyManager.GetInstance().CostMoney(GameDefine.EN_UnitType.UnitDiamond, item.objectNum);
                    Recode(source, (int)item.objectNum);
                    return true;
                }
                else
                {
                    PresentModel.m_isDeficiency = true;
                    DataReportManager.instance.POP_PLACE = source;
                    PopUiManager.GetInstance().ShowDiamondGift(int.MaxValue);
                    return false;
                }
            case GameDefine.EN_ObjectType.ObjectGold:
                if (BuyManager.GetInstance().MoneyCheck(GameDefine.EN_UnitType.UnitGold, (float)item.objectNum, false))
                {
                    BuyManager.GetInstance().CostMoney(GameDefine.EN_UnitType.UnitGold, item.objectNum);
                    Recode(source, (int)item.objectNum);
                    return true;
                }
                else
                {
                    PresentModel.m_isDeficiency = true;
                    DataReportManager.instance.POP_PLACE = source;
                    PopUiManager.GetInstance().ShowGoldGift();
                    return false;
                }
            case GameDefine.EN_ObjectType.ObjectItem:
                int AllNum = ItemManager.instance.getItemNumById(item.objectId);
                // For example, holding 3 items against a cost of 5 returns false and removes
                // nothing; holding 5 removes all 5 through a negative AddItem, leaving 0.
                if (AllNum >= (int)item.objectNum)
                {
                    ItemManager.instance.AddItem(item.objectId, -(int)item.objectNum);
                    return true;
                }
                else
                {
                    return false;
                }
            default:
                return false;
        }

    }

    /// <summary>
    /// The luck check adds 1 to match the 1 passed to SaveLuckyValue: a stored 99 gives 100 and
    /// takes the final-reward path. Otherwise the draw is rerolled until it is neither an owned
    /// weapon nor a final entry, so a single draw reaches the final reward only through luck.
    /// </summary>
    public LotteryData TakeOnce(TurnTableData tableData)
    {
        LotteryData data = null;

        if (SaveManager.Instance.GetLuckyValue(tableData.Type) + 1 >= 100)
        {
            data = GetFinalReward(tableData);
        }
        else
        {
            data = TakeLottery(tableData);
            while (IsHaveWeapon(data) || data.FinalReward)
            {
                data = TakeLottery(tableData);
            }
        }

        // Luck is saved after the draw, then the boxes are resynced so any box this draw reached
        // moves to state 1.
        SaveManager.Instance.SaveLuckyValue(tableData.Type, 1);
        RefreshLuckBoxState(tableData);
        return data;
    }

    /// <summary>
    /// Collects ten regular draws, filtered the same way as TakeOnce. If luck plus 10 reaches 100,
    /// one random slot is then overwritten with GetFinalReward. For example, a luck of 93 gives 103
    /// and a slot is replaced; a luck of 89 gives 99 and none is.
    /// </summary>
    public List<LotteryData> TakeTen(TurnTableData tableData)
    {
        List<LotteryData> datas = new List<LotteryData>();
        datas.Clear();
        LotteryData data = null;

        while (datas.Count < 10)
        {
            data = TakeLottery(tableData);
            if (IsHaveWeapon(data) || data.FinalReward)
            {
                continue;
            }

            datas.Add(data);
        }

        if (SaveManager.Instance.GetLuckyValue(tableData.Type) + 10 >= 100)
        {
            data = GetFinalReward(tableData);
            // Random.Range with int arguments excludes the upper bound, so the index is 0 to 9.
            datas[UnityEngine.Random.Range(0, datas.Count)] = data;
        }

        SaveManager.Instance.SaveLuckyValue(tableData.Type, 10);
        RefreshLuckBoxState(tableData);
        return datas;
    }

    /// <summary>
    /// Returns the first final-reward entry with no flag handling or rerolling, or null if the
    /// table has none; the UI uses it for the banner text.
    /// </summary>
    public LotteryData GetFianlRewardNoLogic(TurnTableData tableData)
    {
        LotteryData data = null;
        for (int i = 0; i < tableData.Lotteries.Count; i++)
        {
            if (tableData.Lotteries[i].FinalReward)
            {
                data = tableData.Lotteries[i];
                break;
            }
        }

        return data;
    }

    /// <summary>
    /// Starts from the first final-reward entry and decides between it and an ordinary draw using a
    /// per-type PlayerPrefs flag. On first use, the flag is 0 and the final item's weapon is not
    /// owned, so the final entry is returned and the flag becomes 1. On later calls, if that weapon
    /// is now owned, the flag stays 1 and an ordinary non-final draw is made instead.
    /// </summary>
    private LotteryData GetFinalReward(TurnTableData tableData)
    {
        LotteryData data = null;
        for (int i = 0; i < tableData.Lotteries.Count; i++)
        {
            if (tableData.Lotteries[i].FinalReward)
            {
                data = tableData.Lotteries[i];
                break;
            }
        }

        // The flag is cleared whenever the player does not hold the final entry's weapon. That
        // includes entries with no weapon reward, so such a final entry is handed out every time
        // luck is full.
        if (PlayerPrefs.GetInt("GetFinalReward" + tableData.Type.ToString()) == 1 && !IsHaveWeapon(data))
        {
            PlayerPrefs.SetInt("GetFinalReward" + tableData.Type.ToString(), 0);
        }

        // A missing key reads as 0. When the flag is 0, the final entry is kept unless its weapon
        // is already owned; in that case it is rerolled until the draw is not an owned weapon. The
        // flag is then set to 1.
        if (PlayerPrefs.GetInt("GetFinalReward" + tableData.Type.ToString()) == 0)
        {
            while (IsHaveWeapon(data))
            {
                data = TakeLottery(tableData);
            }
            PlayerPrefs.SetInt("GetFinalReward" + tableData.Type.ToString(), 1);
        }
        else
        {
            // The flag is still 1 only when the final weapon is owned, so a regular draw is made
            // that excludes owned weapons and final entries.
            while (IsHaveWeapon(data) || data.FinalReward)
            {
                data = TakeLottery(tableData);
            }
        }

        return data;
    }

    /// <summary>
    /// Weighted roulette pick. With weights 1, 3 and 6, the total is 10; a Random.value of 0.35
    /// gives 3.5. That is over 1, so 1 is subtracted to leave 2.5, which is at most 3, so the
    /// second entry wins. If every weight is 0, the first entry matches 0 &lt;= 0; an empty list
    /// returns null.
    /// </summary>
    private LotteryData TakeLottery(TurnTableData tableData)
    {
        float allWeight = 0;
        int i = 0;
        for (i = 0; i < tableData.Lotteries.Count; i++)
        {
            allWeight += tableData.Lotteries[i].Weight;
        }

        // Random.value lies in [0, 1] inclusive, so the result can equal the total and then lands
        // on the last entry with a positive weight.
        float weight = UnityEngine.Random.value * allWeight;

        LotteryData data = null;

        for (i = 0; i < tableData.Lotteries.Count; i++)
        {
            if (weight <= tableData.Lotteries[i].Weight)
            {
                data = tableData.Lotteries[i];
                break;
            }
            weight -= tableData.Lotteries[i].Weight;
        }

        return data;
    }

    /// <summary>
    /// Keeps the rows whose lottery_type matches, in table order. Order matters because the UI
    /// fills prize slot i from entry i.
    /// </summary>
    private List<LotteryData> GetLotteryConf(int type)
    {
        List<LotteryData> datas = new List<LotteryData>();

        int len = lottery.Instance().num();
        for (int i = 0; i < len; i++)
        {
            int dataType = lottery.Instance().getInt(i, "lottery_type");
            if (type == dataType)
            {
                var data = new LotteryData();
                data.ID = lottery.Instance().get(i, "ID");
                data.NickName = lottery.Instance().get(i, "lottery_name");
                data.Weight = lottery.Instance().getFloat(i, "lottery_weight");
                data.PicName = lottery.Instance().get(i, "lottery_pic");
                data.FrameName = lottery.Instance().get(i, "object_frame");
                data.RewardID = lottery.Instance().get(i, "lottery_ID");
                // An entry counts as a final reward only when the column text is exactly "1".
                // SpareRewardID is read only for final rows; other rows keep the default.
                data.FinalReward = lottery.Instance().get(i, "final_reward").Equals("1");
                if (data.FinalReward)
                {
                    data.SpareRewardID = lottery.Instance().get(i, "lottery_ID2");
                }

                datas.Add(data);
            }
        }

        return datas;
    }

    /// <summary>
    /// Each box's State is read from PlayerPrefs with a default of 0, so claimed or unlocked states
    /// survive each InitData rebuild.
    /// </summary>
    private List<LuckBoxData> GetLuckConf(int type)
    {
        List<LuckBoxData> datas = new List<LuckBoxData>();

        int len = lucky.Instance().num();

        for (int i = 0; i < len; i++)
        {
            int dataType = lucky.Instance().getInt(i, "lucky_type");

            if (type == dataType)
            {
                var data = new LuckBoxData();
                data.ID = lucky.Instance().get(i, "ID");
                data.RequestPoint = lucky.Instance().getInt(i, "lucky_nub");
                data.RewardID = lucky.Instance().get(i, "lucky_ID");
                data.PicName = lucky.Instance().get(i, "lucky_pic");
                data.NickName = lucky.Instance().get(i, "lucy_name");
                data.State = PlayerPrefs.GetInt("LuckBox" + data.ID, 0);
                datas.Add(data);
            }
        }

        return datas;
    }

    /// <summary>
    /// Makes two passes over the table: one to count matching rows and size the array, one to fill
    /// it in table order. The UI reads index 0 as the red bag item cost, index 1 as the single-draw
    /// cost and index 2 as the ten-draw cost.
    /// </summary>
    private GameDefine.ObjectInfo[] GetNeedConf(int type)
    {
        int len = lottery_cost.Instance().num();
        int count = 0;

        int i = 0, dataType;
        for (i = 0; i < len; i++)
        {
            dataType = lottery_cost.Instance().getInt(i, "lottery_type");
            if (dataType == type)
            {
                count++;
            }
        }

        GameDefine.ObjectInfo[] objectInfos = new GameDefine.ObjectInfo[count];

        int tmp = 0;
        for (i = 0; i < len; i++)
        {
            dataType = lottery_cost.Instance().getInt(i, "lottery_type");
            if (dataType == type)
            {
                objectInfos[tmp].objectType = (GameDefine.EN_ObjectType)lottery_cost.Instance().getInt(i, "cost_type");
                objectInfos[tmp].objectId = lottery_cost.Instance().getInt(i, "cost_ID");
                objectInfos[tmp].objectNum = lottery_cost.Instance().getInt(i, "cost_nub");
                tmp++;
            }
        }

        return objectInfos;
    }

    /// <summary>
    /// Syncs box states with luck. For example, with luck 60, a box needing 50 goes from 0 to 1,
    /// and a box needing 80 that is nonzero is reset to 0.
    /// </summary>
    private void RefreshLuckBoxState(TurnTableData tableData)
    {
        float luckValue = SaveManager.Instance.GetLuckyValue(tableData.Type);
        for (int i = 0; i < tableData.LuckBoxs.Count; i++)
        {
            if (luckValue >= tableData.LuckBoxs[i].RequestPoint)
            {
                if (tableData.LuckBoxs[i].State == 0)
                {
                    RefreshLuckBoxState(tableData.LuckBoxs[i], 1);
                }
            }
            else
            {
                // Below the threshold, any nonzero state is reset to 0. At or above it, only 0 is
                // changed, so other nonzero states are kept.
                if (tableData.LuckBoxs[i].State != 0)
                {
                    RefreshLuckBoxState(tableData.LuckBoxs[i], 0);
                }
            }
        }
    }

    /// <summary>
    /// Writes the in-memory state and the PlayerPrefs key together, so the next InitData reads back
    /// the same value.
    /// </summary>
    public void RefreshLuckBoxState(LuckBoxData boxData, ObscuredInt state)
    {
        boxData.State = state;
        PlayerPrefs.SetInt("LuckBox" + boxData.ID, boxData.State);
    }
}
