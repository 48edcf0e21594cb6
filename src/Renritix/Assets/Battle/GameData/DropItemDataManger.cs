/*
 * Process-wide tally of battle drops, kept in one eagerly built singleton. One dictionary counts
 * by drop category enum, and another counts by concrete item id. Both start empty and are emptied
 * again only by ClearItemNum.
 */
using UnityEngine;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

public class DropItemDataManger
{
    public enum EN_DropItemType
    {
        e_null = 0,
        e_diamond = 8888,
        e_equip = 2,
        e_kill = 5001,
        e_head = 5002,
        e_goldenGold = 99999,
    }

    /// <summary>
    /// Instance field initializers run before this body, so both dictionaries exist when
    /// ClearItemNum runs.
    /// </summary>
    private DropItemDataManger()
    {
        ClearItemNum();
    }

    private static DropItemDataManger m_instance = new DropItemDataManger();

    public static DropItemDataManger Instance
    {
        get
        {
            return m_instance;
        }
    }

    private Dictionary<EN_DropItemType, DropItemStru> m_dropItemList = new Dictionary<EN_DropItemType, DropItemStru>();

    public class DropItemStru
    {
        public EN_DropItemType type;
        /// <summary>
        /// The count is held in an ObscuredInt from the anti-cheat library.
        /// </summary>
        public ObscuredInt num;
    }

    public void ClearItemNum()
    {
        m_dropItemList.Clear();
        m_dropRealItemDic.Clear();
    }

    /// <summary>
    /// Creates a zero entry on first use, then adds num; a negative num lowers the total.
    /// </summary>
    public void AddDropItemNumByType(EN_DropItemType type,int num)
    {
        DropItemStru sub;
        m_dropItemList.TryGetValue(type, out sub);
        if(sub == null)
        {
            sub = new DropItemStru();
            sub.type = type;
            sub.num = 0;
            m_dropItemList.Add(type, sub);
        }
        if(type == sub.type)
        {
            sub.num = sub.num + num;
        }
    }

    /// <summary>
    /// Categories that were never added report 0.
    /// </summary>
    public ObscuredInt GetDropItemNumByType(EN_DropItemType type)
    {
        DropItemStru sub;
        m_dropItemList.TryGetValue(type, out sub);
        if(sub == null)
        {
            return 0;
        }
        else
        {
            return sub.num;
        }
    }

    private Dictionary<int, DropItem> m_dropRealItemDic = new Dictionary<int, DropItem>();

    /// <summary>
    /// Keyed by item id, and the stored DropItem's itemCount accumulates: adding 3 and then 2 for
    /// one id leaves 5.
    /// </summary>
    public void AddDropRealItemNumByType(int type, int num)
    {
        DropItem sub;
        m_dropRealItemDic.TryGetValue(type, out sub);
        if (sub == null)
        {
            sub = new DropItem();
            sub.itemId = type;
            sub.itemCount = 0;
            m_dropRealItemDic.Add(type, sub);
        }
        sub.itemCount = num + sub.itemCount;
    }

    public ObscuredInt GetDropRealItemNumByType(int type)
    {
        DropItem sub;
        m_dropRealItemDic.TryGetValue(type, out sub);
        if (sub == null)
        {
            return 0;
        }
        else
        {
            return sub.itemCount;
        }
    }

    /// <summary>
    /// Returns the live dictionary, so changes made by callers alter the stored tallies.
    /// </summary>
    public Dictionary<int, DropItem> GetItems()
    {
        return m_dropRealItemDic;
    }
}
