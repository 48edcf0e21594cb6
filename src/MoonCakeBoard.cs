/*
 * Moon cake panel that shows how many of each moon cake grade the player holds, plus one prize
 * item per moon cake entry from MidAutumnMag. Awake hooks this panel's refresh methods into
 * MidAutumnMag, caches child UI elements and creates empty lists. Each enable then pulls the
 * current moon cake list and refreshes items and counts. Prize items are cloned from a template
 * child under the grid and reused across refreshes.
 */
using UnityEngine;
using System.Collections.Generic;

public class MoonCakeBoard : MonoBehaviour
{

    private Transform _transform;
    private UnityEngine.UI.Text m_commonNumTxtT;
    private UnityEngine.UI.Text m_numTextT;
    private UnityEngine.UI.Text m_haveTextT;
    private UnityEngine.UI.Text m_requireTextT;
    private UnityEngine.UI.Text m_advanceNumTxtT;
    private UnityEngine.UI.Text m_middleNumTxtT;
    private GameObject m_grid;
    private GameObject m_prizeItem;

    //数据
    private List<MidAutumnMag.MidAutumnInfo> m_MoonCakeList;
    //月饼列表
    private List<MoonCakePrizeItem> m_MoonCakeItemList;

    void Awake()
    {
        // Assigned first so MidAutumnMag can trigger a count or item refresh on this panel; a
        // later board's Awake would overwrite these.
        MidAutumnMag.Internals.m_moonCakeTextReset = mResetMoonCakeNum;
        MidAutumnMag.Internals.m_moonCakeReset = ResetItem;
        init();
        RegisterAllMessages();
        executeInit();
    }

    /// <summary>
    /// Unity runs Awake before the first OnEnable, so the cached texts and lists already exist when
    /// mReset runs.
    /// </summary>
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
        _transform = this.transform;
        m_commonNumTxtT = _transform.Find("titleCommon/CommonNumTxt").GetComponent(typeof(UnityEngine.UI.Text)) as
            UnityEngine.UI.Text;
        // These three texts belong to the template PrizeItem, not to the clones made from it.
        m_numTextT = _transform.Find("scroll/Grid/PrizeItem/NumText").GetComponent(typeof(UnityEngine.UI.Text)) as
            UnityEngine.UI.Text;
        m_haveTextT = _transform.Find("scroll/Grid/PrizeItem/HaveText").GetComponent(typeof(UnityEngine.UI.Text)) as
            UnityEngine.UI.Text;
        m_requireTextT = _transform.Find("scroll/Grid/PrizeItem/RequireText").GetComponent(typeof(UnityEngine.UI.Text)) as
            UnityEngine.UI.Text;
        m_advanceNumTxtT =
            _transform.Find("titleAdvanced/AdvanceNumTxt").GetComponent(typeof(UnityEngine.UI.Text)) as
                UnityEngine.UI.Text;
        m_middleNumTxtT =
            _transform.Find("titleMiddle/MiddleNumTxt").GetComponent(typeof(UnityEngine.UI.Text)) as
                UnityEngine.UI.Text;
        m_grid = _transform.Find("scroll/Grid").gameObject;
        m_prizeItem = _transform.Find("scroll/Grid/PrizeItem").gameObject;
    }

    void RegisterAllMessages()
    {

    }

    void UnregisterAllMessages()
    {

    }

    void Update()
    {

    }

    void executeInit()
    {
        m_MoonCakeList = new List<MidAutumnMag.MidAutumnInfo>();
        m_MoonCakeItemList = new List<MoonCakePrizeItem>();

    }

    public void mReset()
    {
        // Takes MidAutumnMag's own list, so the board shows whatever the last server reply built.
        m_MoonCakeList = MidAutumnMag.Internals.GetMoonCakeList();

        ResetItem();
        mResetMoonCakeNum();

    }

    public void mResetMoonCakeNum()
    {
        m_commonNumTxtT.text = ItemManager.instance.getItemNumById(MidAutumnMag.Internals.m_CommonMoonCakeId).ToString();
        m_middleNumTxtT.text = ItemManager.instance.getItemNumById(MidAutumnMag.Internals.m_MiddleMoonCakeId).ToString();
        m_advanceNumTxtT.text = ItemManager.instance.getItemNumById(MidAutumnMag.Internals.m_AdvanceMoonCakeId).ToString();
    }

    void ResetItem()
    {
        //重置不足的物品
        int subItemCount = m_MoonCakeList.Count - m_MoonCakeItemList.Count;
        // Only the shortfall is cloned, and items are never removed. zAwake gets the index within
        // this batch: with 2 entries and no items, the clones get 0 and 1, and a later refresh
        // with 2 entries clones none.
        if (subItemCount > 0)
        {
            for (int i = 0; i < subItemCount; i++)
            {
                var newItem = GameObject.Instantiate(m_prizeItem) as GameObject;
                newItem.transform.SetParent(m_grid.transform);
                newItem.SetActive(true);
                // SetParent keeps the world position by default, so local position and scale are
                // reset afterwards to seat the clone inside the grid.
                newItem.transform.localPosition = Vector3.zero;
                newItem.transform.localScale = Vector3.one;
                MoonCakePrizeItem m_tempgoodsItemScript = newItem.GetComponent(typeof(MoonCakePrizeItem)) as MoonCakePrizeItem;
                m_tempgoodsItemScript.zAwake(i);
                m_MoonCakeItemList.Add(m_tempgoodsItemScript);
            }
        }
        // Item slots are fixed by type, not by list order: the common moon cake always goes to
        // item 0 and the middle one to item 1, and entries of any other type are skipped.
        for (int i = 0; i < m_MoonCakeList.Count; i++)
        {
            MidAutumnMag.MidAutumnInfo data = m_MoonCakeList[i];
            if (data.moonCakeType == MidAutumnMag.E_MoonCakeType.EnmCommonMoonCake)
            {

                m_MoonCakeItemList[0].mReset(m_MoonCakeList[i]);
            }
            else if (m_MoonCakeList[i].moonCakeType == MidAutumnMag.E_MoonCakeType.EnmMiddleMoonCake)
            {
                m_MoonCakeItemList[1].mReset(m_MoonCakeList[i]);
            }
        }

    }
}
