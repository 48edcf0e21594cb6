/*
 * Singleton inventory that keeps item counts in five sorted dictionaries: one each for items_type
 * 1, 2, 3 and 5, and one for every other type. Each dictionary is persisted to PlayerPrefs under
 * its own key. GetDicItems maps an item id to its dictionary through the items table, and adding,
 * setting, removing and lookups all route through it. initItems must run before any other call,
 * since it creates the dictionaries and then load replays the saved arrays through AddItem. The
 * selected item lives in m_curItem, and changes are announced through vp_GlobalEvent.
 */
using System.Collections.Generic;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class ItemManager
{
    /// <summary>
    /// Values match the items_type codes used by GetDicItems and save.
    /// </summary>
    public enum TYPE_ITEM
    {
        TACTICITEM = 1,
        WEAPONITEM = 2,
        WARMEDAL = 3,
        LEASEWEAPON = 5,
        FRAG = 6,
        PVEDEBRIS = 7,
        TIME_WEAPON = 8,
        EDEBRIS = 9,    
        OTHER = 999
    }

    public SortedDictionary<int, ItemMember> m_dicTacticItems;
    public SortedDictionary<int, ItemMember> m_dicWeaponItems;
    public SortedDictionary<int, ItemMember> m_dicWarMedal;
    public SortedDictionary<int, ItemMember> m_dicLeaseWeapon;
    public SortedDictionary<int, ItemMember> m_dicOther;

    /// <summary>
    /// PlayerPrefs key prefixes; saveDiction and loadDiction append Num, Id and IdofNum to them.
    /// </summary>
    private string KeyTactic = "tactic";
    private string KeyWeaponItem = "weaponItem";
    private string KeyWarMedal = "warMedalItem";
    private string KeyLeaseWeapon = "leaseWeapon";
    private string KeyOther = "avatarBomb";


    public ItemMember m_curItem;
    public static readonly ItemManager instance = new ItemManager();
    private ItemManager() { }

    public void initItems() {
        m_dicTacticItems = new SortedDictionary<int, ItemMember>();
        m_dicWeaponItems = new SortedDictionary<int, ItemMember>();
        m_dicWarMedal = new SortedDictionary<int, ItemMember>();
        m_dicLeaseWeapon = new SortedDictionary<int, ItemMember>();
        m_dicOther = new SortedDictionary<int, ItemMember>();
        load();
    }

    /// <summary>
    /// Deselects the old item's control, selects the new one and fires ITEMUPDATEUI. An id of 0 or
    /// less clears the selection, while a positive id absent from its dictionary makes the indexer
    /// throw.
    /// </summary>
    public void setCurrentItemId(int id)
    {
        if (m_curItem != null && m_curItem.getConrtol())
        {
            m_curItem.getConrtol().GetComponent<ItemSingleControl>().setSelected(false);           
        }
        SortedDictionary<int, ItemMember> m_dicItems = null;
        GetDicItems(id,ref m_dicItems);
        if (m_dicItems != null)
        {
            m_curItem = m_dicItems[id];
            
            if (m_curItem.getConrtol())
            {
                m_curItem.getConrtol().GetComponent<ItemSingleControl>().setSelected(true);
            }
        }
        else
        {
            m_curItem = null;
        }
        vp_GlobalEvent.Send(EventName.ITEMUPDATEUI);
    }

    /// <summary>
    /// Returns 0 for ids of 0 or below and for items not held.
    /// </summary>
    public int getItemNumById(int id)
    {
        SortedDictionary<int, ItemMember> m_dicItems = null;
        GetDicItems(id, ref m_dicItems);
        if (m_dicItems != null && m_dicItems.ContainsKey(id))
        {
            return m_dicItems[id].getNum();
        }
        return 0;
    }

    /// <summary>
    /// Parses the '|'-separated items_get field into level ids, so "101|102" gives {101, 102}; a
    /// non-numeric part makes int.Parse throw.
    /// </summary>
    public int[] getItemGetLevels(int id)
    {
        int[] getLevels;
        string mm = items.Instance().getById(id.ToString(), "items_get");
        string[] ss = mm.Split('|');
        getLevels = new int[ss.Length];
        for (int i = 0; i < ss.Length; i++)
        {
            getLevels[i] = int.Parse(ss[i]);
        }
        return getLevels;
    }

    public int getCurrentItemId()
    {
        if (m_curItem == null)
        {
            return 0;
        }
        return m_curItem.getId();
    }

    public int getCurrentItemNum()
    {
        if (m_curItem == null)
        {
            return 0;
        }
        return m_curItem.getNum();
    }

    /// <summary>
    /// Ids from 1000 to 3999, from 6000 to 6999, from 50000 to 59999 and above 100000 are ignored
    /// and never stored.
    /// </summary>
    public void AddItem(int id, int num)
    {
        if (id >= 1000 && id < 4000)
        {
            return;
        }
        if (id >= 6000 && id < 7000)
        {
            return;
        }
        if (id >= 50000 && id < 60000)
        {
            return;
        }
        if (id>100000)
        {
            return;
        }
        SortedDictionary<int, ItemMember> m_dicItems = null;
        int sType = GetDicItems(id, ref m_dicItems);
        if (m_dicItems != null)
        {
            if (m_dicItems.ContainsKey(id))
            {
                // num may be negative, and an entry whose count reaches 0 or less is removed: 3
                // plus -3 leaves nothing.
                m_dicItems[id].addNum(num);
                int getNum = m_dicItems[id].getNum();
                if (getNum <= 0)
                {
                    removeItem(id);
                }
            }
            else
            {
                // A new entry is stored with num as given, even when it is zero or negative.
                ItemMember item = new ItemMember(id, num);
                m_dicItems.Add(id, item);
            }
            // Only the dictionary for this item's type is written back.
            save(sType);
        }
    }

    /// <summary>
    /// Unlike AddItem, applies no id range filter; a num of 0 removes the entry after it has been
    /// set or created.
    /// </summary>
    public void SetItemNum(int id, int num)
    {
        SortedDictionary<int, ItemMember> m_dicItems = null;
        int sType = GetDicItems(id, ref m_dicItems);
        if (m_dicItems != null)
        {
            if (m_dicItems.ContainsKey(id))
            {                
                m_dicItems[id].setNum(num);
            }
            else
            {
                ItemMember item = new ItemMember(id, num);
                m_dicItems.Add(id, item);
            }

            if (num == 0)
            {
                removeItem(id);
            }
            save(sType);
        }
    }




    public void removeItem(int id)
    {
        SortedDictionary<int, ItemMember> m_dicItems = null;
        GetDicItems(id, ref m_dicItems);
        if (m_dicItems != null)
        {
            m_dicItems.Remove(id);
        }
    }

    /// <summary>
    /// Credits sellNum times the items_sell price as gold, then subtracts sellNum from the current
    /// item; m_curItem must be set.
    /// </summary>
    public void sell(int sellNum)
    {
        int sellPrice = sellNum * items.Instance().getIntById(m_curItem.getId().ToString(), "items_sell");

        GameDefine.ObjectInfo info = new GameDefine.ObjectInfo();
        info.objectType = GameDefine.EN_ObjectType.ObjectGold;
        info.objectNum = sellPrice;
        AddObjectManager.Instance.AddObjectByObjectInfo(info, 6);
        AddItem(m_curItem.getId(), -sellNum);
        if (m_curItem.getConrtol())
        {            
            m_curItem.getConrtol().GetComponent<ItemSingleControl>().setItemNum(m_curItem.getNum());
            // The selection is cleared only when the item has a control and its count has fallen
            // to 0 or below.
            if (m_curItem.getNum() <= 0)
            {
                m_curItem = null;
                vp_GlobalEvent.Send(EventName.ITEMSELLUPDATE);
            }
        }
        vp_GlobalEvent.Send(EventName.ITEMUPDATEUI);
    }

    public void buy()
    {
    }

    public void use() { }

    /// <summary>
    /// Items of types 7 and 9 are kept in m_dicOther but not saved. Types other than 1, 2, 3, 5, 7
    /// and 9 share the avatarBomb key.
    /// </summary>
    public void save(int sType)
    {
        switch (sType)
        {
            case 1:
                saveDiction(m_dicTacticItems, KeyTactic);
                break;
            case 2:
                saveDiction(m_dicWeaponItems, KeyWeaponItem);
                break;
            case 3:
                saveDiction(m_dicWarMedal, KeyWarMedal);
                break;
            case 5:
                saveDiction(m_dicLeaseWeapon, KeyLeaseWeapon);
                break;
            case 9:
            case 7:
                break;            
            default:
                saveDiction(m_dicOther, KeyOther);
                break;

        }
    }

    public void load()
    {
        loadDiction(m_dicTacticItems, KeyTactic);
        loadDiction(m_dicWeaponItems, KeyWeaponItem);
        loadDiction(m_dicWarMedal, KeyWarMedal);
        loadDiction(m_dicLeaseWeapon, KeyLeaseWeapon);
        loadDiction(m_dicOther, KeyOther);
    }

    /// <summary>
    /// Stores the entry count, then ids and counts as parallel arrays in ascending key order
    /// through SaveUtilty.
    /// </summary>
    public void saveDiction(SortedDictionary<int, ItemMember> m_dic, string key)
    {
        int dicNum = m_dic.Count;
        PlayerPrefs.SetInt(key + "Num", dicNum);
        int[] idArry = new int[dicNum];
        int[] numArry = new int[dicNum];
        int i = 0;
        foreach (var item in m_dic)
        {
            idArry[i] = item.Value.getId();
            numArry[i] = item.Value.getNum();
            i++;
        }

        SaveUtilty.SetIntArray(key + "Id", idArry);
        SaveUtilty.SetIntArray(key + "IdofNum", numArry);
    }

    /// <summary>
    /// Replays the saved pairs through AddItem, so the id filters and type routing apply again and
    /// each add saves its dictionary.
    /// </summary>
    public void loadDiction(SortedDictionary<int, ItemMember> m_dic, string key)
    {
        int dicNum = PlayerPrefs.GetInt(key + "Num");
        int[] idArry = SaveUtilty.GetIntArray(key + "Id");
        int[] numArry = SaveUtilty.GetIntArray(key + "IdofNum");
        for (int i = 0; i < dicNum; i++)
        {
            AddItem(idArry[i], numArry[i]);
        }        
    }

    /// <summary>
    /// Writes the target dictionary into the ref argument and returns the items_type code. For ids
    /// of 0 or below it returns -1 and leaves the argument unchanged.
    /// </summary>
    private int GetDicItems(int id, ref SortedDictionary<int, ItemMember> m_dicItems)
    {
        int type = -1;
        if (id > 0)
        {
            type = items.Instance().getIntById(id.ToString(), "items_type");
            switch (type)
            {
                case 1:
                    m_dicItems = m_dicTacticItems;
                    break;
                case 2:
                    m_dicItems = m_dicWeaponItems;
                    break;
                case 3:
                    m_dicItems = m_dicWarMedal;
                    break;
                case 5:
                    m_dicItems = m_dicLeaseWeapon;
                    break;
                default:
                    m_dicItems = m_dicOther;
                    break;
            }
        }       
        return type;
    }

    /// <summary>
    /// Builds one LeaseWeaponData per held item of the given type, holding its id and its id_star
    /// field; any type other than the four named ones reads m_dicOther.
    /// </summary>
    public List<LeaseWeaponData> GetDataID(TYPE_ITEM type)
    {
        List<LeaseWeaponData> listID = new List<LeaseWeaponData>();
        SortedDictionary<int, ItemMember>  m_dicItems = null;

        switch (type)
        {
            case TYPE_ITEM.TACTICITEM:
                m_dicItems = m_dicTacticItems;
                break;
            case TYPE_ITEM.WEAPONITEM:
                m_dicItems = m_dicWeaponItems;
                break;
            case TYPE_ITEM.WARMEDAL:
                m_dicItems = m_dicWarMedal;
                break;
            case TYPE_ITEM.LEASEWEAPON:
                m_dicItems = m_dicLeaseWeapon;
                break;
            default:
                m_dicItems = m_dicOther;
                break;
        }

        foreach (KeyValuePair<int, ItemMember> pair in m_dicItems)
        {
            LeaseWeaponData leaseData = new LeaseWeaponData();
            leaseData.ItemID = pair.Value.getId();
            leaseData.wpnStarID = items.Instance().getById(pair.Value.getId().ToString(), "id_star");
            listID.Add(leaseData);
        }
        return listID;
    }

}
