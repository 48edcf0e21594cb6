/*
 * Drives one row of the mid-autumn exchange panel, which turns a cost material plus a diamond or
 * gold fee into a higher-grade item. zAwake must run first: it caches the child widgets, hooks up
 * the button, and picks the icons and exchange type from the grade index (0 or 1). mReset then
 * fills the texts from a MidAutumnInfo and keeps it for later use. A click sends the player's
 * current holdings to MidAutumnMag. OnMoonCakeExchange then deducts the costs locally, grants the
 * returned items and triggers MidAutumnMag's reset delegates.
 */
using UnityEngine;
using static GameDefine;
using System.Collections.Generic;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;
using BestHTTP;
using System;


public class   MoonCakePrizeItem : MonoBehaviour
{


    /// <summary>
    /// Cached transform. It stays null until init runs, and zAwake compares against it so that
    /// setup runs only once.
    /// </summary>
    Transform _transform;
    //领取按钮
    Button m_receiveB;
    //奖励图片（中秋节活动图片）
    Image m_giftImgI;

    //消耗部分图片（中秋节活动图片）
    Image m_materialImgI;
    //已有物品数量
    Text m_haveTextT;
    Text m_haveTextT_2;
    //兑换要求
    Text m_requireTextT;
    //需消耗数量
    Text m_numTextT;

    //道具档次（第一次、第二次）
    int m_moonCakeDesgrage;

    //网络请求结构
    MidAutumnMag.MidAutumnInfo m_MidAutumnInfoStrcut;

    /// <summary>
    /// Scratch holder that ResponseExchange reuses while it builds each entry of m_owngoodsList.
    /// </summary>
    pvp.GoodsInfo m_owngoodStruct;

    /// <summary>
    /// Holdings sent with the last exchange request, one entry per Cost_list entry in the same
    /// order. OnMoonCakeExchange reads each entry's type field by the same index.
    /// </summary>
    List<pvp.GoodsInfo> m_owngoodsList;

    /// <summary>
    /// Items the server returned for the last successful exchange; OnMoonCakeExchange grants them
    /// to the player.
    /// </summary>
    List<ObjectInfo> m_ExchangeDataList;

    /// <summary>
    /// Exchange type sent to the server, chosen from the grade index in executeInit.
    /// </summary>
    MidAutumnMag.E_MoonCakeType m_MoonCakeType;

    HTTPRequest request;

    string m_message;

    /// <summary>
    /// Server time captured by OnGetMoonCakeButtonTime; it is saved as the time of the
    /// daily-limited exchange.
    /// </summary>
    System.DateTime m_curtime;
    /// <summary>
    /// Only the first call does anything: _transform starts null and init sets it to
    /// this.transform, so later calls with a different i leave the grade unchanged. The grade must
    /// be stored before executeInit, which branches on it.
    /// </summary>
    public void zAwake(int i)
    {
        if (_transform != this.transform)
        {

            m_moonCakeDesgrage = i;
            init();
            RegisterAllMessages();
            executeInit();
        }
    }

    private void OnDisable()
    {

    }

    private void OnDestroy()
    {
        // Removes the button listener that RegisterAllMessages added.
        UnregisterAllMessages();
    }

    void init()
    {
        // Child paths are fixed. If a child is missing, Find returns null and the GetComponent
        // call on it throws.
        _transform = transform;
        m_receiveB = _transform.Find("Receive").GetComponent(typeof(Button)) as Button;
        m_giftImgI = _transform.Find("GiftImg").GetComponent(typeof(Image)) as Image;
        m_materialImgI = _transform.Find("MaterialImg").GetComponent(typeof(Image)) as Image;
        m_haveTextT = _transform.Find("HaveText").GetComponent(typeof(Text)) as Text;
        m_haveTextT_2 = _transform.Find("HaveText_2").GetComponent(typeof(Text)) as Text;
        m_requireTextT = _transform.Find("RequireText").GetComponent(typeof(Text)) as Text;
        m_numTextT = _transform.Find("NumText").GetComponent(typeof(Text)) as Text;
    }
    //注册按钮时间
    void RegisterAllMessages()
    {
        m_receiveB.onClick.AddListener(ResponseExchange);
       
    }

    void UnregisterAllMessages()
    {

        m_receiveB.onClick.RemoveAllListeners();
    }

    void executeInit()
    {
        m_ExchangeDataList = new List<ObjectInfo>();
        // Grade 0 and grade 1 each set their own exchange type and their own cost and reward
        // icons. Any other value leaves the type at its enum default and the sprites untouched.
        switch (m_moonCakeDesgrage)
        {
            case 0:
                m_MoonCakeType = MidAutumnMag.E_MoonCakeType.EnmCommonMoonCake;

                m_materialImgI.sprite = IconManager.Instance.GetSpriteByImgName("Activity/MidAutumnUI/icon_gather_nangua");
                m_giftImgI.sprite = IconManager.Instance.GetSpriteByImgName("Activity/MidAutumnUI/icon_gather_maozi");
                // SetNativeSize resizes each image to its new sprite's pixel size.
                m_materialImgI.SetNativeSize();
                m_giftImgI.SetNativeSize();


                break;

            case 1:
                m_MoonCakeType = MidAutumnMag.E_MoonCakeType.EnmMiddleMoonCake;
                m_materialImgI.sprite = IconManager.Instance.GetSpriteByImgName("Activity/MidAutumnUI/icon_gather_maozi");
                m_giftImgI.sprite = IconManager.Instance.GetSpriteByImgName("Activity/MidAutumnUI/icon_gather_guihun");
                m_materialImgI.SetNativeSize();
                m_giftImgI.SetNativeSize();

                break;
        }

    }

    /// <summary>
    /// 重置数据
    /// </summary>
    /// <param name="_midAutumnStruct"></param>
    public void mReset(MidAutumnMag.MidAutumnInfo _midAutumnStruct)
    {

     

        // Kept so that mResetHaveText, ResponseExchange and OnMoonCakeExchange all work from the
        // same cost list.
        m_MidAutumnInfoStrcut = _midAutumnStruct;

        switch (m_moonCakeDesgrage)
        {
            case 0:
                // Example: Cost_list[0].objectNum 10 and Good_list[0].objectNum 1 put 10 and 1
                // into the requirement sentence.
                m_requireTextT.text = string.Format("{0}个南瓜灯可晋升为{1}个巫帽", _midAutumnStruct.Cost_list[0].objectNum, _midAutumnStruct.Good_list[0].objectNum);
                break;

            case 1:
                m_requireTextT.text = string.Format("{0}个巫帽可晋升为{1}个鬼魂（每日升级上限次数为3次）",_midAutumnStruct.Cost_list[0].objectNum,_midAutumnStruct.Good_list[0].objectNum);
                // Grade 1 has a daily limit of 3. The server time request runs asynchronously, and
                // its callback may reset the stored count.
                PopGiftManager.Internals.GetTime(OnGetMoonCakeButtonTime);

                // With 3 or more exchanges counted, the button is tinted grey and disabled so
                // clicks do nothing. Otherwise it is restored to white and enabled.
                if (MidAutumnMag.Internals.GetMoonCakeNum() >= 3)
                {
                    m_receiveB.GetComponent<Image>().color = new Color(0.5f, 0.5f, 0.5f);
                    m_receiveB.enabled = false;
                }
                else
                {
                    m_receiveB.GetComponent<Image>().color = new Color(1.0f, 1.0f, 1.0f);
                    m_receiveB.enabled = true;
                }

                break;
        }


        // Cost_list must hold at least two entries: index 0 is the material and index 1 the fee.
        // Example: a diamond fee of 50 shows "50钻石"; gold uses 金币, and any other type uses a
        // fallback label.
        if (_midAutumnStruct.Cost_list[1].objectType == EN_ObjectType.ObjectDiamond)
        {
            m_numTextT.text = string.Format("{0}钻石", _midAutumnStruct.Cost_list[1].objectNum);
        }
        else if (_midAutumnStruct.Cost_list[1].objectType == EN_ObjectType.ObjectGold)
        {
            m_numTextT.text = string.Format("{0}金币", _midAutumnStruct.Cost_list[1].objectNum);
        }
        else
        {
            m_numTextT.text = string.Format("{0}除了钻石和金币之外的鬼", _midAutumnStruct.Cost_list[1].objectNum);
        }

        mResetHaveText();
    }

    /// <summary>
    /// 重置已有道具文本
    /// </summary>
    private void mResetHaveText()
    {
        switch (m_moonCakeDesgrage)
        {
            case 0:
                // Grade 0 counts the item whose id comes from GetNewCollectDropId; grade 1 counts
                // the item m_MiddleMoonCakeId.
                m_haveTextT.text = ItemManager.instance.getItemNumById(MidAutumnMag.Internals.GetNewCollectDropId()).ToString();
                break;

            case 1:

                m_haveTextT.text = ItemManager.instance.getItemNumById(MidAutumnMag.Internals.m_MiddleMoonCakeId).ToString();
                break;
        }

        // Shown after the owned count as the required amount; a requirement of 10 reads "/10".
        m_haveTextT_2.text = string.Format("/{0}", m_MidAutumnInfoStrcut.Cost_list[0].objectNum.ToString());
    }
    /// <summary>
    /// 兑换东西，领取奖励
    /// </summary>
     void ResponseExchange()
    {
        // A fresh list is built on each click, so the request carries only current amounts.
        m_owngoodsList = new List<pvp.GoodsInfo>();
        for (int i = 0; i < m_MidAutumnInfoStrcut.Cost_list.Count; ++i)
        {
            m_owngoodStruct = new pvp.GoodsInfo();
            m_owngoodStruct.id = m_MidAutumnInfoStrcut.Cost_list[i].objectId;
            m_owngoodStruct.type = (int)m_MidAutumnInfoStrcut.Cost_list[i].objectType;
            // Diamonds and gold come from PlayerDataManager, cast to int. Every other cost is
            // counted in the inventory by its id.
            if (m_MidAutumnInfoStrcut.Cost_list[i].objectType == EN_ObjectType.ObjectDiamond)
            {
                m_owngoodStruct.num = (int)PlayerDataManager.GetInstance().Diamonds;
            }
            else if (m_MidAutumnInfoStrcut.Cost_list[i].objectType == EN_ObjectType.ObjectGold)
            {
                m_owngoodStruct.num = (int)PlayerDataManager.GetInstance().GoldMoney;
            }
            else
            {
                m_owngoodStruct.num = ItemManager.instance.getItemNumById(m_MidAutumnInfoStrcut.Cost_list[i].objectId);
            }
            m_owngoodsList.Add(m_owngoodStruct);

        }
        // The result arrives through OnMoonCakeExchange, which reuses m_owngoodsList.
        MidAutumnMag.Internals.AutumunExchange(OnMoonCakeExchange, 1, (int)m_MoonCakeType, m_owngoodsList, PopGiftManager.ActiveType.EnmActiveTypeNewCollect);
    }
    #region NetResponse
    /// <summary>
    /// Runs when the exchange request finishes. On success it deducts each cost locally, records
    /// the daily exchange when the first returned item has id 8035, shows a tip, grants the
    /// returned items and refreshes the texts. A failed condition only shows a tip; any other
    /// status shows the network error popup.
    /// </summary>
    void OnMoonCakeExchange(PopGiftManager.ActiveNetStatus NetStatus)
    {
        if (NetStatus == PopGiftManager.ActiveNetStatus.Successful)
        {
            m_ExchangeDataList = MidAutumnMag.Internals.GetExchangeList();
            for (int i = 0; i < m_MidAutumnInfoStrcut.Cost_list.Count; ++i)
            {
                // Uses the type recorded in m_owngoodsList at the same index: 1 deducts diamonds,
                // 2 deducts gold, and anything else deducts the item by its id.
                if (m_owngoodsList[i].type == 1)
                {
                    PlayerDataManager.GetInstance().DiamondsChange(-(int)m_MidAutumnInfoStrcut.Cost_list[i].objectNum);
                }
                else if (m_owngoodsList[i].type == 2)
                {
                    PlayerDataManager.GetInstance().MoneyChange(-(int)m_MidAutumnInfoStrcut.Cost_list[i].objectNum);
                }
                else
                {
                    ItemManager.instance.AddItem(m_MidAutumnInfoStrcut.Cost_list[i].objectId, -(int)m_MidAutumnInfoStrcut.Cost_list[i].objectNum);
                }
            }

            // The saved time is m_curtime, taken in OnGetMoonCakeButtonTime.
            if (m_ExchangeDataList[0].objectId == 8035)
            {
                MidAutumnMag.Internals.SaveMoonCakeNum(1);
      
                SaveManager.Instance.SaveMoonCakeTime(m_curtime.ToString());
               
            }

            m_message = "恭喜您成功升级道具！";

            PopUiManager.GetInstance().ShowMidAutumnTip(m_message, string.Empty);

            // Grants every returned item; 84 is passed along as given.
            AddObjectManager.Instance.AddObjectByObjectInfoList(m_ExchangeDataList, 84);
            mResetHaveText();
            // Both delegates are optional and are checked for null before they are invoked.
            if (MidAutumnMag.Internals.m_moonCakeTextReset != null)
            {
                MidAutumnMag.Internals.m_moonCakeTextReset();
            }
            if (MidAutumnMag.Internals.m_moonCakeReset != null)
            {
                MidAutumnMag.Internals.m_moonCakeReset();
            }
        }
        //未满足升级条件
        else if (NetStatus == PopGiftManager.ActiveNetStatus.EnmConditionFaild)
        {
            m_message = "您未满足升级条件！";
            PopUiManager.GetInstance().ShowMidAutumnTip(m_message, string.Empty);
        }
        else
        {
            PopUiManager.GetInstance().ShowPopUI(PopUiManager.EN_PopType.e_NetError, () => { CloseAttendance(); });
        }
    }
    #endregion NetResponse
    /// <summary>
    /// Callback for the time request made in mReset. On success it stores the current server time
    /// and clears the stored exchange count when IsSetMoonCake returns true for that time. Any
    /// other status shows the network error popup.
    /// </summary>
    void OnGetMoonCakeButtonTime(PopGiftManager.ActiveNetStatus NetStatus)
    {
        if (NetStatus == PopGiftManager.ActiveNetStatus.Successful)
        {
            m_curtime = GlobalData.CurrentTime;
            if (MidAutumnMag.Internals.IsSetMoonCake(m_curtime))
            {
                MidAutumnMag.Internals.ResetMoonCakeNum();
            }
        }

        else
        {
            PopUiManager.GetInstance().ShowPopUI(PopUiManager.EN_PopType.e_NetError, () => { CloseAttendance(); });
        }
    }

    /// <summary>
    /// Detaches the callback from any held request and drops the reference; does nothing when no
    /// request is held.
    /// </summary>
    public void CloseAttendance()
    {
        if (request != null)
        {
            request.Callback = null;
            request = null;
        }
    }
}
