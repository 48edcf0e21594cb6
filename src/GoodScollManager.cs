/*
 * Builds the shop's tabbed goods lists and keeps them sorted and scrolled. Awake reads every shop
 * table row, groups the IDs by the types in m_types, and creates one GoodModel view per item under
 * the matching "scollN/content" grid. Three collections run in parallel by position:
 * m_contents[i], m_infos[i] and m_goods[m_types[i]] all belong to m_types[i]. Refresh re-sorts the
 * data lists and writes the data back into the same views, so a view shows different data after a
 * sort. It runs on every enable and on each PLAYERDATACHANGE event while the object is active.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/*
    func:商城界面各个子界面统一管理，武器，配件，挂饰，炸弹，人物，道具 子界面统一管理
*/
public class GoodScollManager : MonoBehaviour
{
    

    /// <summary>
    /// 武器，配件，挂饰，炸弹，人物，道具 类型名字存储
    /// </summary>
    public List<int> m_types;

    public GameObject m_goodPrefab;                                                              //goodPrioto实例模板

    public GameObject m_waitSellPrefab;                                                       //期待品数量以及布局内容

    //总大分类物品存储对象数组字典
    private Dictionary<int, List<GoodModel>> m_goods;

    private List<UGoodData>[] m_infos;
    //根据类型分类的商品条目容器
    private Dictionary<int, List<int>> m_goodTypes;

    //根据类型分类容器列表存储
    private List<GridLayoutGroup> m_contents;

    //滚动条列表
    private List<ScrollRect> m_rects;

    private Animation m_ani;
    void Awake()
    {
        m_ani = transform.GetComponent<Animation>();
        m_contents = new List<GridLayoutGroup>();
        m_goodTypes = new Dictionary<int, List<int>>();
        m_goods = new Dictionary<int, List<GoodModel>>();
        // Sized from m_types in Awake, so m_types must be filled in the Inspector before the
        // object wakes.
        m_infos = new List<UGoodData>[m_types.Count];
        m_rects = new List<ScrollRect>();

        for (int i = 0; i < m_types.Count; ++i)
        {
            // Grid i is read from the child "scoll{i+1}/content", so for i = 0 the path is
            // "scoll1/content"; a missing child makes Find return null and the GetComponent call
            // throw.
            m_contents.Add(transform.Find(string.Format("{0}{1}{2}", "scoll", i + 1, "/content")).GetComponent<GridLayoutGroup>());
            // Only the third scroll (i == 2) has its ScrollRect collected.
            if (i == 2)
            {
                m_rects.Add(transform.Find("scoll" + (i + 1)).GetComponent<ScrollRect>());
            }
            // Dictionary.Add throws on a key that is already present, so the values in m_types
            // must be distinct.
            m_goodTypes.Add(m_types[i], new List<int>());
        }

        for (int i = 0; i < shop.Instance().num(); ++i)
        {
            int type = shop.Instance().getInt(i, "type");
            int ID = shop.Instance().getInt(i, "ID");
            int goods_Id = shop.Instance().getInt(i, "goods_ID");            //特殊商品类型（礼包，电池等）
            // Rows whose goods_ID PushManager reports as needing to close are left out of every
            // tab.
            if (PushManager.Instance.IsNeedClose(goods_Id))
            {
                continue;
            }
            if (m_types.Contains(type))
            {
                // IDs keep shop table order, and that order becomes each item's starting sortID
                // below.
                m_goodTypes[type].Add(ID);
            }
        }

        //根据类型分类的商品每个条目的初始化
        for (int i = 0; i < m_goodTypes.Count; ++i)
        {
            // m_goods is keyed by the type value, while m_infos is indexed by position; both get
            // one entry per type, in m_types order.
            m_goods.Add(m_types[i], new List<GoodModel>());
            m_infos[i] = new List<UGoodData>(); 
            for (int j = 0; j < m_goodTypes[m_types[i]].Count; ++j)
            {
                UGoodData info = new UGoodData();
                // The starting sortID is the position in table order, which puts unowned items
                // before any item Refresh later pushes to the tail.
                info.sortID = j;                
                info.data = getGoodInforById(m_goodTypes[m_types[i]][j]);
                m_infos[i].Add(info);
                CreateGoodModel(info, m_contents[i].transform, m_types[i]);              //创建商品条目并且前端显示
            }
        }

        //添加期待品数量框
        if (m_types.Count != 1)
        {
            // The wait-sell box is created after every good, so it is the last child of the last
            // grid; it is skipped when there is only one tab.
            GameObject obj = Instantiate(m_waitSellPrefab) as GameObject; 
            obj.transform.SetParent(m_contents[m_types.Count - 1].transform);
            obj.transform.localPosition = Vector3.zero;
            obj.transform.localScale = Vector3.one;
        }
    }

    void OnEnable()
    {
        Refresh();

        // Only grids from index 2 up to the one before the last are reset; with six tabs that is
        // indices 2, 3 and 4.
        for (int i = 2; i < m_contents.Count - 1; i++)
        {
            m_contents[i].transform.GetComponent<RectTransform>().anchoredPosition3D = Vector3.zero;
        }
        // Registered here and removed in OnDisable, so a hidden shop does not re-sort on player
        // data changes.
        vp_GlobalEvent.Register(EventName.PLAYERDATACHANGE, Refresh);
    
    }

    void OnDisable()
    {
        vp_GlobalEvent.Unregister(EventName.PLAYERDATACHANGE, Refresh);
    }

    /*创建对应类型条目*/
    public void CreateGoodModel(UGoodData good, Transform trParent, int type)
    {
        //创建模型
        GameObject model = Instantiate(m_goodPrefab) as GameObject;
        // SetParent keeps world position by default, so local position and scale are reset
        // afterwards so the grid lays out the cell.
        model.transform.SetParent(trParent);
        model.transform.localPosition = Vector3.zero;
        model.transform.localScale = Vector3.one;
        GoodModel info = model.GetComponent<GoodModel>();
        info.CreateGood(good.data, type);
        //添加不同类型的goods条目
        m_goods[type].Add(info);
    }

    /// <summary>
    /// 商品数据刷新
    /// </summary>
    public void Refresh()
    {
       
        for (int i = 0; i < m_infos.Length; ++i)
        {
            int num = 0;
            //先根据是否拥有进行排序
            for (int j = 0; j < m_infos[i].Count; ++j)
            {
                // An owned item gets a sortID of Count plus a running counter, which moves it
                // after every item that still has its position-based sortID. Example with 4 items
                // where items 1 and 3 are owned: the sortIDs become 0, 4, 2, 5, and the sorted
                // order is 0, 2, 1, 3.
                if (BuyManager.GetInstance().IsHavedByKindId(m_infos[i][j].data.kindsId))
                {
                    m_infos[i][j].sortID = m_infos[i].Count + num;
                    ++num;
                }

                //如果是武器，并且不是期待品,并且没有当前武器，需要放在排序队尾
                if (m_infos[i][j].data.goodType == GameDefine.EN_GoodType.GoodWeapen && m_infos[i][j].data.nosell && WeaponDataManager.instance.IsNoHaveGunById(int.Parse(m_infos[i][j].data.dataID)))
                {
                    m_infos[i][j].sortID = m_infos[i].Count + num;
                    ++num;
                }

            }
            m_infos[i].Sort((left, right) =>
            {
                return left.sortID.CompareTo(right.sortID);
            });
        }
        // The views keep their places; view j is given the data now at sorted position j, which
        // keeps m_goods[m_types[i]][j] and m_infos[i][j] paired for CenterGood.
        for (int i = 0; i < m_goods.Count; ++i)
        {
            for (int j = 0; j < m_goods[m_types[i]].Count; ++j)
            {
                m_goods[m_types[i]][j].CreateGood(m_infos[i][j].data, m_types[i]);
            }
        }
    }

    /// <summary>
    /// 根据ID获取详细信息
    /// </summary>
    /// <param name="id"></param>
    public ShopManager.GoodInfor getGoodInforById(int id)
    {
        // Every field is looked up in the shop table by the ID as a string. Level, star level and
        // the owned flag start with fixed values, and nosell is true only when sell_icon is 1.
        ShopManager.GoodInfor info = new ShopManager.GoodInfor
        {
            goodId = id,
            goodType = (GameDefine.EN_GoodType)shop.Instance().getIntById(id.ToString(),"type"),
            goodName = shop.Instance().getById(id.ToString(), "name"),
            goodDescribe = shop.Instance().getById(id.ToString(),"describe"),
            goodIcon = shop.Instance().getById(id.ToString(),"pic"),
            goodDiscount = shop.Instance().getIntById(id.ToString(), "discount_nub"),
            goodHaveNum = false,
            goodLv = 1,
            starLv = 1,          
            typeName = shop.Instance().getById(id.ToString(),"wpn_type_describe"),  //武器类型内容
            kindsId = (BuyManager.EN_KindType)shop.Instance().getIntById(id.ToString(),"goods_ID"),
            goodTag  = shop.Instance().getIntById(id.ToString(),"shop_type"),
            maxFire = shop.Instance().getById(id.ToString(),"manjihuoli"),
            price = shop.Instance().getById(id.ToString(),"price"),
            dataID = shop.Instance().getById(id.ToString(),"data_ID"),
            nosell = shop.Instance().getIntById(id.ToString(), "sell_icon") == 1 ? true : false,
            goodBgName = shop.Instance().getById(id.ToString(), "object_frame"),
            Description = shop.Instance().getById(id.ToString(), "description"),

        };
        return info;
    }

    /*
        显示当前类型的模块
    */
    public void ShowCurrentScoll(GameDefine.EN_GoodType scollId)
    {
        // The enum value is used directly as the child number, so value N shows "scollN" and hides
        // the other five. A value outside 1 to 6 hides all of them, and a missing scoll1 to scoll6
        // child throws.
        int c = (int)scollId;
        for (int i = 1; i < 7; ++i)
        {
            Transform tran = transform.Find("scoll" + i.ToString());
            if (i == c)
                tran.gameObject.SetActive(true);
            else
                tran.gameObject.SetActive(false);
        }

        //这里给前端显示武器类型发送当前的类型
        vp_TargetEvent<GameDefine.EN_GoodType>.Send(transform.parent.Find("dragEvent"), EventName.CURRENTSHOPCONTENT, scollId, vp_TargetEventOptions.DontRequireReceiver);

    }

    /// <summary>
    /// Editor-only context menu entry that centers one fixed kind on the tab at index 2.
    /// </summary>
    [ContextMenu("Test")]
    void Test()
    {
        CenterGood(2, BuyManager.EN_KindType.e_YellowAK47);
    }

    /// <summary>
    /// 居中显示
    /// </summary>
    public void Center(int index, BuyManager.EN_KindType kindID)
    {
        // Defers CenterGood through TimerUtil by one frame's deltaTime instead of running it right
        // away.
        TimerUtil.In(Time.deltaTime, () =>
        {
            CenterGood(index, kindID);
        });
    }

    /// <summary>
    /// 显示某个物品--所有物品排序之后需要重新定位
    /// </summary>
    /// <param name="index"></param>
    /// <param name="kindID"></param>
    public void CenterGood(int index, BuyManager.EN_KindType kindID)
    {
        if (m_infos == null || m_infos.Length <= 0)
            return;

        // index is a tab position in m_types, not a type value, and it is not range-checked.
        for (int i = 0; i < m_infos[index].Count; ++i)
        {
            if (m_infos[index][i].data.kindsId == kindID)
            {
                var rect = m_goods[m_types[index]][i].transform as RectTransform;
                // Puts the matching cell's left edge one cell width past the left padding.
                // Example: with cellSize.x 200, the cell at x 700 and padding.left 10, x = 200 -
                // 700 - 10 = -510. If several items share the kind, the last one wins.
                float x = m_contents[index].cellSize.x - rect.anchoredPosition.x - m_contents[index].padding.left;
                rect = m_contents[index].transform as RectTransform;
                rect.anchoredPosition = new Vector2(x, 0);
            }
        }
    }
}
