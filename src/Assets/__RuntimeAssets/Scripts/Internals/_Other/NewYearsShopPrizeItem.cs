/*
 * A prize tile for a New Year event shop: it shows one reward entry and lets the player exchange
 * points for it. zAwake must run first: it caches child UI components, hooks the exchange button
 * and creates the exchange list and reward objects that mReset and OnShopExchange use. mReset
 * fills the tile from a NewYearsShopInfo, picking background, name, icon and stock text by reward
 * type, while Update re-runs the phone-prize check on a timer. A click checks the clock, then
 * sends the exchange request through NewYearsMag, and OnShopExchange deducts the cost, grants the
 * reward, greys the button and records the exchange in SaveManager.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Diagnostics;
using Debug = UnityEngine.Debug;
using Ionic.Zip;
using DG.Tweening;
using CodeStage.AntiCheat.ObscuredTypes;
using BestHTTP;

/// <summary>
/// 元旦活动 奖品子页 脚本
/// </summary>
public class NewYearsShopPrizeItem : MonoBehaviour {
    Transform _transform;

    Button m_changeBtnB;//前往按钮
    Image m_prizeObjectImgI;//奖品物品图片
    Text m_nameTxtT;//奖品名Text
    Text m_requireMoonTxtT;//月饼Text
    /// <summary>
    /// Copied from m_ShopStruct.Id by mReset and Update; it is both the SaveManager key for the
    /// exchange record and the id sent with the exchange request.
    /// </summary>
    int m_Id;//当前ID
    Button m_UnlockBtn;

    /// <summary>
    /// The entry last given to mReset; Update, the click handler and the result handler all read
    /// it.
    /// </summary>
    NewYearsMag.NewYearsShopInfo m_ShopStruct;
    GameDefine.ObjectInfo m_exchangeStruct = new GameDefine.ObjectInfo();
    pvp.GoodsInfo m_owngoodStruct;
    List<pvp.GoodsInfo> m_owngoodsList;
    /// <summary>
    /// Each successful virtual exchange appends to this list, and the whole list is handed to
    /// AddObjectManager; only executeInit recreates it.
    /// </summary>
    List<GameDefine.ObjectInfo> m_ExchangeDataList;
    string m_message;
    HTTPRequest request = null;
    GameDefine.GetTruthRewardInfo m_getTruthRewardstruct = new GameDefine.GetTruthRewardInfo();
    Text m_RemainExchangeTxt;
    Image m_BG;

    GameDefine.GetTruthRewardInfo m_getTruthRewardStuct = new GameDefine.GetTruthRewardInfo();
    /// <summary>
    /// Set true when the reward id matches one of the four CatDagMag prize ids; no shown code sets
    /// it back to false.
    /// </summary>
    bool m_iphoneSwitch;
    /// <summary>
    /// Limits the id check in IphoneBtnReset to the first call, so a later mReset with a different
    /// entry keeps the first result.
    /// </summary>
    bool m_checkIphone = true;

    /// <summary>
    /// Seconds summed from Time.deltaTime, set back to 0 each time it reaches
    /// CatDagMag.Internals.m_resetTime.
    /// </summary>
    float m_time = 0;
    
    /// <summary>
    /// The owner calls this in place of Unity's Awake; the order matters because
    /// RegisterAllMessages uses the button that init finds.
    /// </summary>
    public void zAwake()
    {
        init();
        RegisterAllMessages();
        executeInit();
    }

    private void OnDisable()
    {
    }

    void OnDestroy()
    {
        // RemoveAllListeners also drops any click listeners added outside this class.
        UnregisterAllMessages();
    }

    //变量数值初始化
    void init()
    {
        _transform = transform;
        // Find returns null when a path is missing, and the GetComponent call then throws, so
        // these paths must match the prefab hierarchy.
        m_changeBtnB = _transform.Find("ChangeBtn").GetComponent(typeof(Button)) as Button;
        m_prizeObjectImgI = _transform.Find("PrizeObjectImg").GetComponent(typeof(Image)) as Image;
        m_nameTxtT = _transform.Find("titleImg/NameTxt").GetComponent(typeof(Text)) as Text;
        m_requireMoonTxtT = _transform.Find("RequireMoonTxt").GetComponent(typeof(Text)) as Text;
        m_RemainExchangeTxt = _transform.Find("titleImg/RemainText").GetComponent(typeof(Text)) as Text;
        m_BG = _transform.Find("titleImg").GetComponent(typeof(Image)) as Image;
        m_UnlockBtn = _transform.Find("UnlockBtn").GetComponent(typeof(Button)) as Button;

    }

    //注册事件
    void RegisterAllMessages()
    {
        m_changeBtnB.onClick.AddListener(ResponseChangeBtn);
    }

    //反注册事件
    void UnregisterAllMessages()
    {
        m_changeBtnB.onClick.RemoveAllListeners();
    }



    //内容初始化
    void executeInit()
    {
        m_ExchangeDataList = new List<GameDefine.ObjectInfo>();
        m_getTruthRewardstruct = new GameDefine.GetTruthRewardInfo();
        m_exchangeStruct = new GameDefine.ObjectInfo();
    }
    /// <summary>
    /// 更新替客户刷新
    /// </summary>
    void Update()
    {
        m_time += Time.deltaTime;
        // With m_resetTime at 5, the phone check and button state are refreshed about every 5
        // seconds.
        if (m_time >= CatDagMag.Internals.m_resetTime)
        {
            m_Id = (int)m_ShopStruct.Id;
            IphoneBtnReset();
            m_time = 0;
        }
    }

    /// <summary>
    /// If SaveManager reports true for m_Id, the button is tinted white; otherwise it is greyed and
    /// disabled. This method never sets enabled back to true.
    /// </summary>
    void NormalBtnReset()
    {
        if (SaveManager.Instance.GetNewYearShopExchange(m_Id))
        {
            m_changeBtnB.GetComponent<Image>().color = new Color(1f, 1f, 1f);
        }
        else
        {
            m_changeBtnB.GetComponent<Image>().color = new Color(0.5f, 0.5f, 0.5f);
            m_changeBtnB.enabled = false;
        }
    }
    // 重置
    public void mReset(NewYearsMag.NewYearsShopInfo _midNewYearsShopStruct)
    {
        m_ShopStruct = _midNewYearsShopStruct;
        m_Id = (int)m_ShopStruct.Id;
        // IphoneBtnReset runs first so m_iphoneSwitch is known; phone prizes skip NormalBtnReset
        // here because IphoneBtnReset calls it itself once unlocked.
        IphoneBtnReset();
        if (!m_iphoneSwitch)
        {
            NormalBtnReset();
        }

        // A reward type outside these five branches keeps the previous background, name, icon and
        // stock text; only the cost line below is updated.
        if (m_ShopStruct.rewardObj.objectType == GameDefine.EN_ObjectType.ObjectWeapen)
        {
            m_BG.sprite = IconManager.Instance.GetSpriteByImgName("Activity/NewYearsUI/jifen_diban1");
            m_RemainExchangeTxt.text = "库存充足";
            // Weapon and physical prizes share this stock-text colour; diamond, gold and item
            // rewards share the other one.
            m_RemainExchangeTxt.color = new Color(0.54117647058823529411764705882353f, 0.043137254901960784313725490196078f, 0f);
            string weaponname = wpnConfig.Instance().getById(m_ShopStruct.rewardObj.objectId.ToString(), "wpn_name");
            m_nameTxtT.text = weaponname;
            m_prizeObjectImgI.sprite = IconManager.Instance.GetSpriteOfWeaponByWeaponID(m_ShopStruct.rewardObj.objectId);
            m_prizeObjectImgI.SetNativeSize();
             // After SetNativeSize, weapon icons are shrunk to 70%; the other branches leave the
             // scale as it is.
             m_prizeObjectImgI.transform.localScale = Vector3.one *0.7f;
        }
        else if (m_ShopStruct.rewardObj.objectType == GameDefine.EN_ObjectType.ObjectDiamond)
        {
            m_BG.sprite = IconManager.Instance.GetSpriteByImgName("Activity/NewYearsUI/jifen_diban");
            m_RemainExchangeTxt.text = "库存充足";
            m_RemainExchangeTxt.color = new Color(0.0235294117647058823529411764705882f, 0.980392156862745098039215686275f, 0.250980392156862745098039215686275f);
            // The count comes before the label, so objectNum 100 shows "100" followed by the
            // diamond word.
            m_nameTxtT.text = $"{m_ShopStruct.rewardObj.objectNum}{"钻石"}";
            m_prizeObjectImgI.sprite = IconManager.Instance.GetSpriteByImgName("z_diamond1");
            m_prizeObjectImgI.SetNativeSize();
        }
        else if (m_ShopStruct.rewardObj.objectType == GameDefine.EN_ObjectType.ObjectGold)
        {
            m_BG.sprite = IconManager.Instance.GetSpriteByImgName("Activity/NewYearsUI/jifen_diban");
            m_RemainExchangeTxt.text = "库存充足";
            m_RemainExchangeTxt.color = new Color(0.0235294117647058823529411764705882f, 0.980392156862745098039215686275f, 0.250980392156862745098039215686275f);
            m_nameTxtT.text = $"{m_ShopStruct.rewardObj.objectNum}{"金币"}";
            m_prizeObjectImgI.sprite = IconManager.Instance.GetSpriteByImgName("z_gold3");
            m_prizeObjectImgI.SetNativeSize();
        }

        else if (m_ShopStruct.rewardObj.objectType == GameDefine.EN_ObjectType.ObjectTrueThing)
        {
            m_BG.sprite = IconManager.Instance.GetSpriteByImgName("Activity/NewYearsUI/jifen_diban1");

            // Physical prizes that are not phones show remindNum from the entry; phones show 0
            // once SaveManager.GetNewYearsIphone is true, else 1.
            if (!m_iphoneSwitch)
            {
                m_RemainExchangeTxt.text = $"{"剩余："}{m_ShopStruct.remindNum.ToString()}";
            }
            else
            {
                if (SaveManager.Instance.GetNewYearsIphone())
                {
                    m_RemainExchangeTxt.text = $"{"剩余："}{ 0}";
                }
                else
                {
                    m_RemainExchangeTxt.text = $"{"剩余："}{1}";
                }
                
            }
            m_RemainExchangeTxt.color = new Color(0.54117647058823529411764705882353f, 0.043137254901960784313725490196078f, 0f);
            m_nameTxtT.text = active_object.Instance().getById(m_ShopStruct.rewardObj.objectId.ToString(), "object_name");
            m_prizeObjectImgI.sprite = IconManager.Instance.GetSpriteOfTruthAwardName(m_ShopStruct.rewardObj.objectId);
            m_prizeObjectImgI.SetNativeSize();
        }
        else if (m_ShopStruct.rewardObj.objectType == GameDefine.EN_ObjectType.ObjectItem)
        {
            m_BG.sprite = IconManager.Instance.GetSpriteByImgName("Activity/NewYearsUI/jifen_diban");
            m_RemainExchangeTxt.text = "库存充足";
            m_RemainExchangeTxt.color = new Color(0.0235294117647058823529411764705882f, 0.980392156862745098039215686275f, 0.250980392156862745098039215686275f);
            // The name from the items table, then "x" and the count; objectNum 3 gives the name
            // followed by "x3".
            m_nameTxtT.text = $"{items.Instance().getById(m_ShopStruct.rewardObj.objectId.ToString(), "items_name")}x{m_ShopStruct.rewardObj.objectNum}";
            m_prizeObjectImgI.sprite = IconManager.Instance.GetSpriteOfItemByItemId(m_ShopStruct.rewardObj.objectId);
            m_prizeObjectImgI.SetNativeSize();
        }
        // Set for every reward type.
        m_requireMoonTxtT.text = $"{"消耗："}{m_ShopStruct.costNum}";
    }
    /// <summary>
    /// Decides for phone prizes whether the unlock button or the exchange button shows; other
    /// prizes skip everything after the first check.
    /// </summary>
    void IphoneBtnReset()
    {
        if (m_checkIphone)
        {
            if (m_ShopStruct.rewardObj.objectId == CatDagMag.Internals.m_iphone6s_Id
                || m_ShopStruct.rewardObj.objectId == CatDagMag.Internals.m_iphone7_Id
                || m_ShopStruct.rewardObj.objectId == CatDagMag.Internals.m_iphone7Plus_Id
                || m_ShopStruct.rewardObj.objectId == CatDagMag.Internals.m_jinliS9_Id)
            {
                m_iphoneSwitch = true;
            }
            m_checkIphone = false;
        }
        //首先判断是不是iphone
        if (m_iphoneSwitch)
        {
            DateTime currentTime = DateTime.Now;        
            // Only the day of the month is compared, not the month or year, and the local
            // DateTime.Now is used rather than GlobalData.CurrentTime.
            if(currentTime.Day== NewYearsMag.Internals.m_endTime.Day)
            { 
              // With m_unLockTime 20, the exchange button replaces the unlock button from 20:00 on
              // that day; before then the unlock button stays.
              if(DateTime.Now.Hour>= NewYearsMag.Internals.m_unLockTime)
              {
                 m_UnlockBtn.gameObject.SetActive(false);
                 m_changeBtnB.gameObject.SetActive(true);
                  m_RemainExchangeTxt.text = $"{"剩余："}{0}";
                  // Saving this makes later mReset calls show 0 remaining for phone prizes.
                  SaveManager.Instance.SetNewYearsIphone();
                    // Then the usual tint and disable rule is applied to the newly shown button.
                    NormalBtnReset();
                }
                else
                {
                    m_UnlockBtn.gameObject.SetActive(true);
                    m_changeBtnB.gameObject.SetActive(false);
                }
            }
            else
            {
                m_UnlockBtn.gameObject.SetActive(true);
                m_changeBtnB.gameObject.SetActive(false);
            }      
        }
    }
    void ResponseChangeBtn()
    {     
        System.DateTime clientDateTime = GlobalData.CurrentTime;
        // The request is blocked only when both the minute and the day differ. Server time 10:05
        // on the 2nd with local 10:07 on the 2nd goes ahead; local 10:07 on the 3rd shows the
        // dialog.
        if (clientDateTime.Minute != DateTime.Now.Minute)
        {            
            if (clientDateTime.Day != DateTime.Now.Day)
            {
                PopUiManager.GetInstance().ShowPresentPopUI(PopUiManager.EN_PopType.e_CustomDialog, "本地时间和服务器时间不同步\n\n请获取网络时间后重试", false);
                return;
            }           
        }
        // The result comes back through OnShopExchange; 2 and m_Id are passed as given.
        NewYearsMag.Internals.NewYearsExchange(OnShopExchange, 2, m_Id);
    }
    void OnShopExchange(PopGiftManager.ActiveNetStatus NetStatus)
    {
        if (NetStatus == PopGiftManager.ActiveNetStatus.Successful)
        {
            // The cost is deducted by adding a negative amount to the item whose id
            // SaveManager.GetCollectID returns.
            ItemManager.instance.AddItem(SaveManager.Instance.GetCollectID(), -(int)m_ShopStruct.costNum);
            if (m_ShopStruct.rewardObj.objectType == GameDefine.EN_ObjectType.ObjectTrueThing)//处理实物
            {
                // For a physical prize, the truth-reward info is fetched for the New Year activity
                // and channel, GetAwardGirdId is called, and the phone UI is opened with that
                // info.
                m_getTruthRewardStuct = MidAutumnMag.Internals.GetTruthReward(m_ShopStruct.rewardObj.objectId, PopGiftManager.ActiveType.EnmActiveTypeNewYearDay,
                    GameDefine.PHONE_CHANNEL.p_NewYearsDay);
                    MidAutumnMag.Internals.GetAwardGirdId(m_ShopStruct.rewardObj.objectId, m_ShopStruct.rewardObj.objectType, PopGiftManager.ActiveType.EnmActiveTypeNewYearDay);
                PopUiManager.GetInstance().ShowPhoneUI(m_getTruthRewardStuct);
                // Only the text shows remindNum minus one; m_ShopStruct.remindNum itself is left
                // unchanged.
                m_RemainExchangeTxt.text = $"{"剩余兑换次数："}{(m_ShopStruct.remindNum-1).ToString()}";
            }//处理虚拟物品
            else
            {
                // The reward fields are copied into m_exchangeStruct, which is appended to the
                // list before the whole list is granted with code 84.
                m_exchangeStruct.objectId = m_ShopStruct.rewardObj.objectId;
                m_exchangeStruct.objectNum = m_ShopStruct.rewardObj.objectNum;
                m_exchangeStruct.objectType = m_ShopStruct.rewardObj.objectType;
                m_ExchangeDataList.Add(m_exchangeStruct);
                m_message = "恭喜您成功领取道具!";               
                PopUiManager.GetInstance().ShowMidAutumnTip(m_message);            
                AddObjectManager.Instance.AddObjectByObjectInfoList(m_ExchangeDataList, 84);
            }
            // Both reward kinds end here: the button is greyed, disabled and the exchange is
            // recorded for m_Id.
            m_changeBtnB.GetComponent<Image>().color = new Color(0.5f, 0.5f, 0.5f);
            m_changeBtnB.enabled = false;
            SaveManager.Instance.SetNewYearShopExchange(m_Id);
        }
        else if (NetStatus == PopGiftManager.ActiveNetStatus.EnmExchangeNoNum)
        {
            m_message = "非常抱歉,奖品在上一秒已经被抢光了哦！";
            PopUiManager.GetInstance().ShowMidAutumnTip(m_message);                               
        }
        else if (NetStatus == PopGiftManager.ActiveNetStatus.EnmConditionFaild)
        {
            // The sold-out text is used only for a physical prize with remindNum at 0 or below;
            // every other failed condition gets the not-met text.
            if (m_ShopStruct.remindNum <= 0 && m_ShopStruct.rewardObj.objectType== GameDefine.EN_ObjectType.ObjectTrueThing)
            {
                m_message = "非常抱歉,奖品在上一秒已经被抢光了哦！";
            }
            else
            {
                m_message = "您未满足兑换条件!";
            }           
            PopUiManager.GetInstance().ShowMidAutumnTip(m_message);
        }     
        else
        {
            // Any other status shows the network-error popup, whose callback runs CloseAttendance.
            PopUiManager.GetInstance().ShowPopUI(PopUiManager.EN_PopType.e_NetError, () => { CloseAttendance(); });
        }
    }


    //关闭活动的时候记得调用一下
    public void CloseAttendance()
    {
        if (request != null)
        {
            request.Callback = null;
            request = null;
        }
    }

}
