/*
 * Lists the exchange shop entries from NewYearsMag as clones of a template row under the scroll
 * grid. The entry list is read again on every enable. Rows are added but never removed, so
 * reopening the board reuses earlier rows.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class NewYearsShopBoard : MonoBehaviour {
    Transform _transform;

    GameObject m_grid;
    GameObject m_prizeItem;

    private List<NewYearsMag.NewYearsShopInfo> m_ShopList;
    private List<NewYearsShopPrizeItem> m_ShopItemList;

    void Awake()
    {
        init();
        RegisterAllMessages();
        executeInit();

    }

    void OnEnable() {
        mReset();
    }
   
    void OnDisable()
    {
        UnregisterAllMessages();
    }


    void OnDestroy()
    {
    }

    void init()
    {
        _transform = this.transform;

        m_grid = _transform.Find("scroll/Grid").gameObject;
        m_prizeItem = _transform.Find("scroll/Grid/PrizeItem").gameObject;
    }
    void RegisterAllMessages()
    {
    }
    void UnregisterAllMessages()
    {
    }
    void executeInit() {
        m_ShopList = new List<NewYearsMag.NewYearsShopInfo>();
        m_ShopItemList = new List<NewYearsShopPrizeItem>();
    }

    void mReset()
    {
        m_ShopList = NewYearsMag.Internals.GetShopList();
        ResetItem();
    }
    /// <summary>
    /// 二次打开方法
    /// </summary>
    void ResetItem()
    {
        // Only the shortfall is cloned: 3 entries on first open make 3 rows, and 5 entries later
        // add 2 more. Then every row is refreshed with the entry at its index.
        int addNum = m_ShopList.Count - m_ShopItemList.Count;
        if (addNum > 0)
        {
            for (int i = 0; i < addNum; i++)
            {
                // The clone copies the template's active state, so it is activated explicitly.
                // Local position and scale are reset because SetParent keeps the world transform.
                GameObject itemObj = GameObject.Instantiate(m_prizeItem) as GameObject;
                itemObj.transform.SetParent(m_grid.transform);
                itemObj.SetActive(true);
                itemObj.transform.localPosition = Vector3.zero;
                itemObj.transform.localScale = Vector3.one;

                NewYearsShopPrizeItem itemSc = itemObj.GetComponent(typeof(NewYearsShopPrizeItem)) as NewYearsShopPrizeItem;
                itemSc.zAwake();
                m_ShopItemList.Add(itemSc);
            }
        }

        for (int i = 0; i < m_ShopItemList.Count; i++)
        {
            m_ShopItemList[i].mReset(m_ShopList[i]);
        }
    }
}
