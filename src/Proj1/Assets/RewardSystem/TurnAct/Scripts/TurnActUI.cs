/*
 * Drives the turntable activity panel. Awake caches the child widgets and subscribes to button
 * clicks and events, and RefreshData builds the prize grid from a TurntableActiveInfo. A draw runs
 * GetAward, then RequestNetTime, then GetNetTime, which sends a draw request answered by
 * OnGetAward. OnGetAward asks for fresh activity state, and OnGetTurnActConfig answers it by
 * calling RefreshData again. The count of item 7002 gates drawing, and SaveManager holds the daily
 * draw count and the activity id sent with each draw.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using BestHTTP;

public class TurnActUI : MonoBehaviour
{
    private Text m_numText;

    private Text m_ruleText;

    private Button m_awardButtonHave;

    private Button m_awardButtonNone;

    private SnakeGrid m_awardGrid;

    private GameObject m_awardItem;

    /// <summary>
    /// Prize items in grid order; RefreshData pairs index i with jackpot i.
    /// </summary>
    private List<TurnActItem> m_awardList;

    /// <summary>
    /// The time request in flight. While it is non-null, RequestNetTime sends nothing.
    /// </summary>
    private HTTPRequest request;

    void Awake()
    {
        m_numText = transform.Find("Root/NumText").GetComponent<Text>();
        m_ruleText = transform.Find("Root/Rule/scrollrect/RuleText").GetComponent<Text>();
        m_awardButtonHave = transform.Find("Root/TurnTable/AwardButtonHave").GetComponent<Button>();
        m_awardButtonNone = transform.Find("Root/TurnTable/AwardButtonNone").GetComponent<Button>();
        m_awardGrid = transform.Find("Root/TurnTable/AwardGrid").GetComponent<SnakeGrid>();
        m_awardItem = transform.Find("Root/TurnTable/AwardGrid/TurnActItem").gameObject;
        m_awardList = new List<TurnActItem>();

        // Runs after the lookups above, because the listeners are attached to the cached buttons.
        RegisterAllMessages();
    }

    void OnDestroy()
    {
        // Mirrors the registration in Awake, so the target and global event listeners do not
        // outlive this panel.
        UnregisterAllMessages();
        emptyRequest();
    }

    private void RegisterAllMessages()
    {
        // Both buttons lead to GetAward. RefreshButtonStatus shows only one of them, and GetAward
        // checks the item count again itself.
        m_awardButtonHave.onClick.AddListener(GetAward);
        m_awardButtonNone.onClick.AddListener(GetAward);
        vp_TargetEvent<pvp.TurntableActiveInfo>.Register(transform, EventName.REFRESH_TURN_ACT, RefreshData);
        vp_GlobalEvent<BuyManager.EN_KindType, EN_PAYSTATE>.Register(EventName.SDKPAYHANDLE, OnSdkCallBack);
        vp_TargetEvent.Register(transform, EventName.MAINMENUBACK, OnBackMain);
    }

    private void UnregisterAllMessages()
    {
        m_awardButtonHave.onClick.RemoveAllListeners();
        m_awardButtonNone.onClick.RemoveAllListeners();
        vp_TargetEvent<pvp.TurntableActiveInfo>.Unregister(transform, EventName.REFRESH_TURN_ACT, RefreshData);
        vp_GlobalEvent<BuyManager.EN_KindType, EN_PAYSTATE>.Unregister(EventName.SDKPAYHANDLE, OnSdkCallBack);
        vp_TargetEvent.Unregister(transform, EventName.MAINMENUBACK, OnBackMain);
    }

    private void OnBackMain()
    {
        MainFunc.back();
    }
    private void RefreshData(pvp.TurntableActiveInfo _data)
    {
        // Reads the current count of item 7002 again on each refresh.
        m_numText.text = ItemManager.instance.getItemNumById(7002).ToString();
        m_ruleText.text = _data.rule;
        RefreshButtonStatus();
        // Items are created lazily. While the list is shorter than the jackpot list, each pass
        // adds one item before updating index i. Starting with 0 items and 8 jackpots, every pass
        // creates one; starting with 2 items, only the first six passes do.
        for (var i = 0; i < _data.jockpots.Count; i++)
        {
            if (m_awardList.Count != _data.jockpots.Count)
            {
                CreateAwardItem();
            }
            UpdateAward(m_awardList[i], _data.jockpots[i]);
        }
    }

    private void CreateAwardItem()
    {
        // Clones the template item that already sits under AwardGrid; the template itself is not
        // added to m_awardList.
        GameObject _itemObj = Instantiate(m_awardItem) as GameObject;
        m_awardGrid.AddItem(_itemObj.transform);
        m_awardList.Add(_itemObj.transform.GetComponent<TurnActItem>());
    }

    private void UpdateAward(TurnActItem _item, pvp.JackpotGoodsInfo _data)
    {
        _item.UpdateItem(_data);
    }

    private void DestroyAwardItem()
    {
        // Clears the list and the grid together, so the next RefreshData rebuilds from empty.
        m_awardList.Clear();
        m_awardGrid.ClearAll();
    }

    /// <summary>
    /// 请求网络时间戳 
    /// </summary>
    public void RequestNetTime(OnRequestFinishedDelegate call)
    {
        // Allows one time request at a time, so clicks made while one is pending are ignored.
        // GetNetTime or emptyRequest sets the field back to null.
        if (request == null)
        {
            request = HttpUtility.Instance.GetTimeHttp();
            request.MethodType = HTTPMethods.Post;
            // Both the connect timeout and the total timeout are 3 seconds.
            request.ConnectTimeout = System.TimeSpan.FromSeconds(3);
            request.Timeout = System.TimeSpan.FromSeconds(3);
            request.Callback = call;
            request.Send();
        }
    }

    /// <summary>
    /// 清空请求
    /// </summary>
    public void emptyRequest()
    {
        if (request != null)
        {
            request.Callback = null;
            request = null;
        }
    }

    /// <summary>
    /// 网络时间回调
    /// </summary>
    /// <param name="originalRequest"></param>
    /// <param name="response"></param>
    private void GetNetTime(HTTPRequest originalRequest, HTTPResponse response)
    {
        // A missing response means the request failed. Clearing request lets the next click try
        // again.
        if (response == null)
        {
            request = null;
            PopUiManager.GetInstance().ShowPresentPopUI(PopUiManager.EN_PopType.e_CustomDialog, "网络异常", false, 0);
            return;
        }
        System.DateTime netTime = HttpUtility.StrToDateTime(response.DataAsText);
        System.DateTime localTime = System.DateTime.Now;
        System.DateTime activeDay = SaveManager.Instance.GetTurnActCurDay();
        // Compares calendar dates only, so a draw is refused whenever the two clocks fall on
        // different days. For example, local 23:59 against server 00:01 the next day is refused
        // although they are only minutes apart.
        if (localTime.Date != netTime.Date)
        {
            PopUiManager.GetInstance().ShowPresentPopUI(PopUiManager.EN_PopType.e_CustomDialog, "本地时间和服务器时间不同步\n\n请修改本地时间后重登游戏再试", false, 0);
        }
        else
        {
            // The day reset runs before GetTurnActCount, so the count check below sees the state
            // after the reset.
            if (netTime.Date != activeDay.Date)
            {
                SaveManager.Instance.ResetTurnActDay();
            }

            if (SaveManager.Instance.GetTurnActCount() > 0)
            {
                // The draw request carries the device UID and the saved activity id, and its reply
                // goes to OnGetAward.
                uint activeCmd = 100068;
                pvp.CSLuckDrawReq awardReq = new pvp.CSLuckDrawReq();
                awardReq.machine_code = FunctionSwitch.UID;
                awardReq.active_id = SaveManager.Instance.GetTurnActID();
                HttpUtility.Instance.HttpRequest(3, false, true, activeCmd, awardReq, OnGetAward);
            }
            else
            {
                PopUiManager.GetInstance().ShowPresentPopUI(PopUiManager.EN_PopType.e_CustomDialog, "今日的抽奖次数已用完\n\n请明日再进行抽取", false, 0);
            }
        }
        // Cleared on every path that got a response, so RequestNetTime can send for the next draw.
        request = null;
    }

    /// <summary>
    /// 抽奖
    /// </summary>
    private void GetAward()
    {
        // With none of item 7002, opens the DiamondEnergy purchase panel with the game paused
        // instead of drawing. A successful purchase comes back through OnSdkCallBack.
        if (ItemManager.instance.getItemNumById(7002) < 1)
        {
            TurnActManager.Instance.ShowPoint(BuyManager.EN_KindType.e_DiamondEnergy, true);
        }
        else
        {
            DataReportManager.instance.RecordButton("转盘活动界面抽奖按钮点击兑换");
            RequestNetTime(GetNetTime);
        }
    }

    /// <summary>
    /// 领取奖励回调
    /// </summary>
    /// <param name="_cmd"></param>
    /// <param name="_content"></param>
    private void OnGetAward(uint _cmd, byte[] _content)
    {
        // A null result or a non-zero status both end in the same network error dialog.
        pvp.CSLuckRrawRes awardRes = Network.PackCodec.Deserialize<pvp.CSLuckRrawRes>(_content);
        if (awardRes != null && awardRes.status == 0)//领取成功，根据数据弹出奖励公示界面
        {
            TurnActManager.Instance.AwardInfo = awardRes.jockpot;
            GameDefine.ObjectInfo[] info = new GameDefine.ObjectInfo[1];
            string awardName = awardRes.jockpot.goods_name;
            string str_imageName = awardRes.jockpot.pic_id;
            // A repeatable prize that HaveSpecialItem says the player already owns is swapped for
            // its repeated_* replacement: id, type, count, name and picture.
            if (awardRes.jockpot.is_repeated 
                && TurnActManager.Instance.HaveSpecialItem((GameDefine.EN_ObjectType)awardRes.jockpot.goods_type, awardRes.jockpot.goods_id))
            {
                info[0].objectId = awardRes.jockpot.repeated_id;
                info[0].objectType = (GameDefine.EN_ObjectType)(awardRes.jockpot.repeated_type);
                info[0].objectNum = awardRes.jockpot.repeated_num;
                awardName = awardRes.jockpot.repeated_name;
                str_imageName = awardRes.jockpot.repeated_pic_id;
            }
            else
            {
                info[0].objectId = awardRes.jockpot.goods_id;
                info[0].objectType = (GameDefine.EN_ObjectType)(awardRes.jockpot.goods_type);
                info[0].objectNum = awardRes.jockpot.goods_num;
            }

            // The display mode follows the original goods_type even when the replacement was
            // awarded. The reward is placed under the first child Canvas of the turntable canvas.
            if (awardRes.jockpot.goods_type == (int)GameDefine.EN_ObjectType.ObjectPhone)
            {
                RewardManager.ShowReward(info, awardName, EN_REWARDSHOW.e_ShowPhone, str_imageName, 67, MainFunc.m_turnActCanvas.GetComponentInChildren<Canvas>().transform);
            }
            else
            {
                RewardManager.ShowReward(info, awardName, EN_REWARDSHOW.e_ShowAndGet, str_imageName, 67, MainFunc.m_turnActCanvas.GetComponentInChildren<Canvas>().transform);
            }
            // Spends one item 7002 and one saved draw only after the server has confirmed the
            // draw. The activity-state request that follows lets OnGetTurnActConfig redraw the
            // panel.
            ItemManager.instance.SetItemNum(7002, ItemManager.instance.getItemNumById(7002) - 1);

            //保存数据
            SaveManager.Instance.DeductTurnActCount();
            NetUtil.Instance.GetActivityState(OnGetTurnActConfig, (int)PopGiftManager.ActiveType.EnmActiveTypeTurntable, 2, false);
        }
        else
        {
            PopUiManager.GetInstance().ShowPresentPopUI(PopUiManager.EN_PopType.e_CustomDialog, "网络异常", false, 0);
        }
    }

    /// <summary>
    /// 刷新转盘活动配置信息回调
    /// </summary>
    /// <param name="_cmd"></param>
    /// <param name="_content"></param>
    private void OnGetTurnActConfig(uint _cmd, byte[] _content)
    {
        pvp.GetActiveInfoRes tmp_res = Network.PackCodec.Deserialize<pvp.GetActiveInfoRes>(_content);
        if (tmp_res != null && tmp_res.status == 0)//获取成功，刷新转盘界面
        {
            // Caches the config in TurnActManager first, because OnSdkCallBack later redraws from
            // that cached value. On failure nothing changes.
            TurnActManager.Instance.TurnActivityInfo = tmp_res.turntable_info;
            RefreshData(TurnActManager.Instance.TurnActivityInfo);
        }
    }

    private void OnSdkCallBack(BuyManager.EN_KindType arg1, EN_PAYSTATE arg2)
    {
        // Reacts only to a successful DiamondEnergy payment, and redraws from the cached activity
        // info so the count and buttons update.
        if (arg2 == EN_PAYSTATE.EN_PAYSUCCESS && arg1 == BuyManager.EN_KindType.e_DiamondEnergy)
        {
            PopUiManager.GetInstance().ShowPopUI(PopUiManager.EN_PopType.e_PhoneBoard, true);
            vp_GlobalEvent<PopGiftManager.ActiveType, int>.Send(EventName.PHONE_UPLOAD_ACTIVEM, PopGiftManager.ActiveType.EnmActivePhoneRateBox, 8);
            RefreshData(TurnActManager.Instance.TurnActivityInfo);
        }
    }

    /// <summary>
    /// 刷新转盘按钮状态
    /// </summary>
    private void RefreshButtonStatus()
    {
        // Exactly one button is active: None when the count is below 1, Have at 1 or more.
        m_awardButtonNone.gameObject.SetActive(ItemManager.instance.getItemNumById(7002) < 1);
        m_awardButtonHave.gameObject.SetActive(ItemManager.instance.getItemNumById(7002) >= 1);
    }
}
