/*
 * Builds the credit-shop catalogue from the creditshop table, grouped by goods type, and passes
 * credit balance queries and changes to SaveManager. GetData must run before the lookups, because
 * GetListByType and GetAllList only read GoodsDict as GetData last filled it. Instance is created
 * lazily under a lock with a second null check, so threads that race on first use still share one
 * object.
 */
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

public class CreditGoodsMgr
{
    private static CreditGoodsMgr m_instance;

    public Dictionary<int, List<HonorGoods>> GoodsDict = new Dictionary<int, List<HonorGoods>>();

    private static readonly object lockHelper = new object();

    public static CreditGoodsMgr Instance
    {
        get
        {
            if (m_instance == null)
            {
                lock (lockHelper)
                {
                    if (m_instance == null)
                    {
                        m_instance = new CreditGoodsMgr();
                    }
                }
            }
            return m_instance;
        }
    }

    public void GetData()
    {
        // Clearing first lets GetData be called again without stacking rows from an earlier load.
        GoodsDict.Clear();

        int num = creditshop.Instance().num();
        int tempType = 0;

        for (int i = 0; i < num; i++)
        {
            int type = creditshop.Instance().getInt(i, "type");

            // A new list is created each time a row's type differs from the row before it. For
            // example, rows typed 1, 1, 2 give keys 1 and 2.
            if (type != tempType)
            {
                List<HonorGoods> temlist = new List<HonorGoods>();
                tempType = type;
                GoodsDict.Add(type, temlist);
            }
        }

        for (int i = 0; i < num; i++)
        {
            HonorGoods hGoods = new HonorGoods();
            hGoods.ID = creditshop.Instance().get(i, "ID");
            hGoods.GoodsType = creditshop.Instance().getInt(i, "type");
            hGoods.Name = creditshop.Instance().get(i, "name");
            hGoods.MaxFire = creditshop.Instance().get(i, "manjihuoli");
            hGoods.OriginalPrice = creditshop.Instance().getFloat(i, "price");
            hGoods.FrameName = creditshop.Instance().get(i, "object_frame");
            hGoods.DataID = creditshop.Instance().get(i, "data_ID");
            hGoods.GoodsID = creditshop.Instance().getInt(i, "goods_ID");
            // SortID is the item's 1-based position within its own type. For example, the third
            // row of type 2 gets SortID 3.
            GoodsDict[hGoods.GoodsType].Add(hGoods);
            hGoods.SortID = GoodsDict[hGoods.GoodsType].Count;
        }
    }
    public List<HonorGoods> GetListByType(int type)
    {
        if (GoodsDict.ContainsKey(type))
        {
            return GoodsDict[type];
        }
        // A type with no rows gives null rather than an empty list.
        return null;
    }

    public List<HonorGoods> GetAllList()
    {
        List<HonorGoods> temlist = new List<HonorGoods>();

        int totalCount = GoodsDict.Count;

        // The lists are joined in key order 1 through GoodsDict.Count. For example, three types
        // produce the lists for keys 1, 2 and 3, one after another.
        for (int i = 0; i < totalCount; i++)
        {
            temlist.AddRange(GoodsDict[i + 1]);
        }

        return temlist;
    }

    public ObscuredInt GetCreditNum()
    {
        return SaveManager.Instance.GetCredit();
    }

    public void AddCredit(ObscuredInt num)
    {
        SaveManager.Instance.AddCredit(num);
    }
}
