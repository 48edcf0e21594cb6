/*
 * Builds a scrolling grid with one prize row per shop entry. Awake finds the grid and a template
 * row and creates empty lists. Each OnEnable fetches the current shop list, clones the template
 * until there are enough rows, and then fills or hides them.
 */
using UnityEngine;
using System.Collections.Generic;

public class AutumnShopBoard : MonoBehaviour {

    Transform _transform;

    GameObject m_grid;
    GameObject m_prizeItem;

    List<MidAutumnMag.MidAutumnInfo> m_ShopList;
    List<AutumnShopPrizeItem> m_ShopItemList;

    void Awake()
    {
        init();
        RegisterAllMessages();

        executeInit();
    }
    void OnEnable()
    {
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
        _transform = transform;
        m_grid = _transform.Find("scroll/Grid").gameObject;
        m_prizeItem = _transform.Find("scroll/Grid/PrizeItem").gameObject;
    }
    void RegisterAllMessages()
    {
    }

    void UnregisterAllMessages()
    {
    }

    void executeInit()
    {
        m_ShopList = new List<MidAutumnMag.MidAutumnInfo>();
        m_ShopItemList = new List<AutumnShopPrizeItem>();
    }
    void mReset()
    {
        m_ShopList = MidAutumnMag.Internals.GetShopList();

        ResetItem();
    }

    void ResetItem()
    {
        // Only the shortfall is cloned. For example, 5 entries and 3 pooled rows make 2 new rows,
        // while a shorter list gives a negative count and nothing is built.
        int count = m_ShopList.Count - m_ShopItemList.Count;
        if(count >0)
        {
            for(int i =0;i<count;i++)
            {
                GameObject obj = MonoBehaviour.Instantiate(m_prizeItem) as GameObject;
                obj.transform.SetParent(m_grid.transform);
                obj.SetActive(true);
                // Local position and scale are reset after reparenting so the clone lines up with
                // its grid parent.
                obj.transform.localPosition = Vector3.zero;
                obj.transform.localScale = Vector3.one;
                AutumnShopPrizeItem item = obj.GetComponent(typeof(AutumnShopPrizeItem)) as AutumnShopPrizeItem;
                item.zAwake();
                m_ShopItemList.Add(item);
            }
        }

        for(int i = 0;i<m_ShopItemList.Count;i++)
        {
            // Rows past the list length are hidden rather than removed, so a later enable can
            // reuse them.
            bool show = i < m_ShopList.Count;
            m_ShopItemList[i].gameObject.SetActive(show);
            if(show)
                m_ShopItemList[i].mReset(m_ShopList[i]);
        }
    }
}
