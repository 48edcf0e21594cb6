/*
 * Builds an in-memory catalog of honor-shop goods from the honorshop config table, grouping rows
 * into lists keyed by their "type" column, and serves it through a lazily created singleton.
 * Per-goods purchase counts are kept by SaveManager. This class reads, increments and zeroes those
 * counts, and SetGoodsBuyNum copies them onto each HonorGoods. ResetHonorShopBuyNum zeroes the
 * limited goods once a full day has passed since the last stored reset.
 */
using System;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// One honorshop row. SortID starts as the item's 1-based position in its type list and is later
/// rewritten by SortList.
/// </summary>
public class HonorGoods
{
    public string ID;
    public int GoodsType = 0;
    public string Name;
    public int GoodsTag = 0;
    public string MaxFire;
    public float OriginalPrice = 0;
    public string FrameName;
    public string GoodsIcon;
    public string GoodsDes;
    public float Discount = 0;
    public string DataID;
    public int GoodsID = 0;
    public int NoSale = 0;
    public string NoSaleDes;
    public string GoodsTypeDes;
    public uint CurBuyNumber = 0;
    public int SortID = 0;
}

public class HonorShopManager
{
    static HonorShopManager m_instance = null;
    public Dictionary<int, List<HonorGoods>> GoodsDict;

    public HonorShopManager()
    {
        GoodsDict = new Dictionary<int, List<HonorGoods>>();
        GetGoodsConfig(); 
    }
    static readonly object lockHelper = new object();
    public static HonorShopManager Instance
    {
        get
        {
            // Double-checked locking: the outer test skips the lock once the instance exists, and
            // the inner test stops two threads from both building it. The first access also reads
            // the whole config table.
            if (m_instance == null)
            {
                lock (lockHelper)
                {
                    if (m_instance == null)
                        m_instance = new HonorShopManager();
                }
            }

            return m_instance;
        }
    }
    private void GetGoodsConfig()
    {
        int count = honorshop.Instance().num();
        // A list is created only when a row's type differs from the previous row's. Rows of one
        // type must therefore be contiguous, or Add throws on a duplicate key. Type must also be
        // nonzero, because tempViewType starts at 0; otherwise the indexer in the second pass
        // finds no list.
        int tempViewType = 0;
        for (int i = 0; i < count; i++)
        {
            int view = honorshop.Instance().getInt(i, "type");
            if (view != tempViewType)
            {
                List<HonorGoods> goodsList = new List<HonorGoods>();
                tempViewType = view;
                GoodsDict.Add(view, goodsList);
            }
        }
        for (int i = 0; i < count; i++)
        {
            HonorGoods honorGoods = new HonorGoods();
            honorGoods.ID = honorshop.Instance().get(i, "ID");
            honorGoods.GoodsType = honorshop.Instance().getInt(i, "type");
            honorGoods.Name = honorshop.Instance().get(i, "name");
            honorGoods.GoodsTag = honorshop.Instance().getInt(i, "shop_type");
            honorGoods.MaxFire = honorshop.Instance().get(i, "manjihuoli");
            honorGoods.OriginalPrice = honorshop.Instance().getFloat(i, "price");
            honorGoods.FrameName = honorshop.Instance().get(i, "object_frame");
            honorGoods.GoodsIcon = honorshop.Instance().get(i, "pic");
            honorGoods.GoodsDes = honorshop.Instance().get(i, "describe");
            honorGoods.Discount = honorshop.Instance().getFloat(i, "discount_nub");
            honorGoods.DataID = honorshop.Instance().get(i, "data_ID");
            honorGoods.GoodsID = honorshop.Instance().getInt(i, "goods_ID");
            honorGoods.NoSale = honorshop.Instance().getInt(i, "sell_icon");
            honorGoods.NoSaleDes = honorshop.Instance().get(i, "sell_describe");
            honorGoods.GoodsTypeDes = honorshop.Instance().get(i, "wpn_type_describe");
            GoodsDict[honorGoods.GoodsType].Add(honorGoods);
            // Set after Add, so the first item of a type gets 1, the second gets 2, and so on.
            honorGoods.SortID = GoodsDict[honorGoods.GoodsType].Count;
        }
    }

    public List<HonorGoods> GetGoddsList(int type)
    {
        List<HonorGoods> list = null;
        if (GoodsDict.TryGetValue(type, out list))
        {
            for (int i = 0; i < list.Count; i++)
            {
                // Only the first match is removed, and it is removed from the cached list itself.
                // It stays gone for later callers, including GetDataByGoodsID.
                if (list[i].GoodsID == 103)
                {
                    SGood sg = SaveManager.Instance.LoadSGoodById(list[i].GoodsID);
					if (sg.m_count > 0)
                    {
                        list.RemoveAt(i);
                        break;
                    }
                }
            }
            return list;
        }
        return null;
    }
    /// <summary>
    /// Moves owned goods to the end and keeps the existing order within each group. Example: five
    /// items with SortIDs 1 to 5 where items 2 and 4 are owned. The owned items get 6 and 7, and
    /// temp becomes 2. After subtracting, the SortIDs are -1, 4, 1, 5, 3, which sort to items 1, 3,
    /// 5, 2, 4. Throws if the type has no list.
    /// </summary>
    public void SortList(int type)
    {
        List<HonorGoods> list=GetGoddsList(type);
        int NumHave = list.Count;
        int temp=0;
        for (int i = 0; i < NumHave; i++)
        {
            if (BuyManager.GetInstance().IsHavedByKindId((BuyManager.EN_KindType)list[i].GoodsID))
            {
                temp++;
                list[i].SortID = NumHave + temp;
            }
        }
        for (int i = 0; i < NumHave; i++)
        {
            list[i].SortID -= temp;
        }
        list.Sort((left, right) => { return left.SortID.CompareTo(right.SortID); });
    }
    public void ResetHonorShopBuyNum()
    {
        // Days counts whole elapsed days, rounded down. A gap of 23 hours gives 0, so no reset
        // happens, and the day is measured from the stored reset time.
        int day = (DateTime.Now - SaveManager.Instance.GetResetHonorShopBuyNum()).Days;
        if (day >= 1)
        {
            SaveManager.Instance.SaveResetHonorShopBuyNum(DateTime.Now);
            Reset();
        }
    }
    public void Reset()
    {
        for (int i = 0; i < honorshop.Instance().num(); i++)
        {
            // goods_ID is read as a string to look up the goods table. int.Parse throws if the
            // value is not numeric.
            ObscuredString ss = honorshop.Instance().get(i, "goods_ID");
            ObscuredInt buyNumEveryD =goods.Instance().getIntById(ss, "buy_limit");
            // Only goods with a positive daily buy_limit are zeroed.
            if (buyNumEveryD > 0)
            {
                SaveHonorShopBuyNum(int.Parse(ss),0);
            }
        }
    }
    public ObscuredInt GetHonorShopBuyNum(ObscuredInt GoodsiD)
    {
        ObscuredInt num = SaveManager.Instance.GetHonorShopBuyNum(GoodsiD);
        return num;
    }
    public void SaveHonorShopBuyNum(ObscuredInt GoodsiD, ObscuredInt Num)
    {
        SaveManager.Instance.SaveHonorShopBuyNum(GoodsiD, Num);
    }
    public void AddHonorShopBuyNum(ObscuredInt GoodsiD)
    {
        // After saving, every cached CurBuyNumber is refreshed and PLAYERDATACHANGE is broadcast
        // so listeners can redraw.
        SaveManager.Instance.SaveHonorShopBuyNum(GoodsiD, (ObscuredInt)(GetHonorShopBuyNum(GoodsiD) + 1));
        SetGoodsBuyNum();
        vp_GlobalEvent.Send(EventName.PLAYERDATACHANGE);

    }
    public void SetGoodsBuyNum()
    {
        List<int> list = new List<int>(GoodsDict.Keys);
        for (int i = 0; i < list.Count; i++)
        {
           for (int j = 0; j < GoodsDict[list[i]].Count; j++)
           {
               GoodsDict[list[i]][j].CurBuyNumber = (uint)(int)GetHonorShopBuyNum(GoodsDict[list[i]][j].GoodsID);
           }
        }
    }
    public HonorGoods GetDataByGoodsID(BuyManager.EN_KindType id)
    {
      // A linear scan over every type list that returns the first match, or null when the id is
      // absent.
      foreach(int i in GoodsDict.Keys)
      {
        int n=GoodsDict[i].Count;
        List<HonorGoods> gList=GoodsDict[i];
        for (int j = 0; j < n; j++ )
        {
          if (gList[j].GoodsID == (int)id)
          {
            return gList[j];
          }
        }
      }
      return null;
    }
}
