/*
 * Popup for a daily lucky-draw prize. Awake caches child widgets, wires the buttons and a global
 * close event, and hides the claim button. Each enable loads the rules and prize slots from
 * NextLuckyMag's activity info. While the activity is open, Update refreshes a countdown once a
 * second until award time, then shows the claim button. Claiming first fetches server time. Only
 * when it falls on the device's date does the board show the reward, which is a repeat prize if
 * the item is already owned, and mark it awarded.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using pvp;
using Network;

public class NextLuckyBoard : MonoBehaviour {

    //-------------------------
    //组件变量
    //-------------------------
    private Transform _transform;
    private Button m_shopSureB;
    private Button m_closeB;
    private Text m_successTextT;
    private Text m_contentT;
    //-------------------------
    //逻辑变量
    //-------------------------
    private float curtime;

    public TurntableActiveInfo m_actInfo;

    private TimeSpan m_times;                   //时间差
    private NextLuckyItem[] m_listitem;

    #region Unity回调方法

    void Awake()
    {
        // init has to run first, because RegisterAllMessages and executeInit use the buttons it
        // caches.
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
    }

    void OnDestroy()
    {
        UnregisterAllMessages();
    }
    #endregion

    #region 方法

    #region 初始化方法
    private void init()
    {
        _transform = transform;
        m_shopSureB = _transform.Find("ShopSure").GetComponent(typeof(Button)) as Button;
        m_closeB = _transform.Find("Close").GetComponent(typeof(Button)) as Button;
        m_successTextT = _transform.Find("SuccessText").GetComponent(typeof(Text)) as Text;
        m_contentT = _transform.Find("RuleInfoPanel/ruleDesc/scrollrect/Content").GetComponent(typeof(Text)) as Text;
        m_listitem = _transform.GetComponentsInChildren<NextLuckyItem>();

        // Advances EnterPopMgr's show index whenever its popup dictionary is not empty.
        if (EnterPopMgr.PopDic.Count > 0)
            ++EnterPopMgr.ShowIndex;
    }
    private void RegisterAllMessages()
    {
        m_shopSureB.onClick.AddListener(ResponseShopSure);
        m_closeB.onClick.AddListener(Close);
        // Removed in OnDestroy rather than OnDisable, so a hidden board still closes on this
        // event.
        vp_GlobalEvent.Register(EventName.CLOSE_HUAFEI_TANCHUANG, Close);
    }

    private void UnregisterAllMessages()
    {
        m_shopSureB.onClick.RemoveAllListeners();
        m_closeB.onClick.RemoveAllListeners();
        vp_GlobalEvent.Unregister(EventName.CLOSE_HUAFEI_TANCHUANG, Close);
    }
    private void executeInit()
    {
        // The claim button stays hidden until UpTimeSpan finds that award time has come.
        m_shopSureB.gameObject.SetActive(false);
    }
    #endregion

    private void mReset()
    {
        m_actInfo = NextLuckyMag.Instances.ActInfo;
        m_contentT.text = m_actInfo.rule;

        // Slots past the number of jackpots keep what they showed before, and jackpots past the
        // number of slots are not shown.
        for (int i = 0;i < m_listitem.Length;i++)
        {
            if (i < m_actInfo.jockpots.Count)
            {
                m_listitem[i].mReset(m_actInfo.jockpots[i]);
            }
        }
        UpTimeSpan();
    }
    void Update()
    {
        if (NextLuckyMag.Instances.IsOpen())
        {
            curtime += Time.deltaTime;
            if (curtime >= 1)
            {
                // The timer is set back to zero instead of being reduced by one second, so the
                // leftover fraction of the frame is dropped.
                curtime = 0;
                UpTimeSpan();
            }
        }
        else
        {
            // Once IsOpen is false, for example after Award has stored state 2, both the countdown
            // and the claim button stay hidden.
            m_successTextT.gameObject.SetActive(false);
            m_shopSureB.gameObject.SetActive(false);
        }
    }

    #endregion

    #region 逻辑方法
    private void UpTimeSpan()
    {
        m_times = NextLuckyMag.Instances.GetTimeSpan();
        if (NextLuckyMag.Instances.IsAwardsTime())
        {
            m_successTextT.gameObject.SetActive(false);
            m_shopSureB.gameObject.SetActive(true);
        }
        else
        {
            // Only hours, minutes and seconds are shown, so any whole days are dropped; 5 h 3 m 9
            // s shows as "05:03:09".
            m_successTextT.text = string.Format("距离抽奖时间还有{0}:{1}:{2}",
                m_times.Hours.ToString().PadLeft(2, '0'),
                m_times.Minutes.ToString().PadLeft(2, '0'),
                m_times.Seconds.ToString().PadLeft(2, '0'));
        }
    }
    private void ResponseShopSure()
    {
        HttpUtility.Instance.HttpRequestTime(TimeParameter.Zone8, false, true, OnRquestTime);
    }
    private void OnRquestTime(object obj)
    {
        if (obj != null)
        {
            DateTime times = HttpUtility.StrToDateTime((string)obj);
            // The claim goes ahead only when the server and the device agree on the calendar day.
            if (times.Date == DateTime.Now.Date)
            {
                string gb_name = string.Empty;
                string nameIoc = string.Empty;
                GameDefine.ObjectInfo[] objects = new GameDefine.ObjectInfo[1];
                JackpotGoodsInfo rewardInfo = NextLuckyMag.Instances.RewardInfo;
                // The item is checked against the owned list, so a player who already owns it gets
                // the repeated_* reward instead.
                if (BuyManager.GetInstance().IsHavedByKindId((BuyManager.EN_KindType)rewardInfo.goods_id)) //已拥有该商品则发放重复奖励
                {
                    objects[0].objectId = rewardInfo.repeated_id;               //道具ID
                    objects[0].objectType = (GameDefine.EN_ObjectType)rewardInfo.repeated_type;  //道具类型
                    objects[0].objectNum = rewardInfo.repeated_num;           //获得数量
                    gb_name = rewardInfo.repeated_name;
                    nameIoc = rewardInfo.repeated_pic_id;
                }
                else
                {
                    objects[0].objectId = rewardInfo.goods_id;               //道具ID
                    objects[0].objectType = (GameDefine.EN_ObjectType)rewardInfo.goods_type;  //道具类型
                    objects[0].objectNum = rewardInfo.goods_num;           //获得数量
                    gb_name = rewardInfo.goods_name;
                    nameIoc = rewardInfo.pic_id;
                }
                int time = 72;
                Transform tr = _transform;
                NextLuckyMag.Instances.m_IsPhone = true;
                // Prizes with goods_type 9 use the phone display mode; all others use
                // show-and-get.
                if (rewardInfo.goods_type == 9)
                {
                    RewardManager.ShowReward(objects, gb_name, EN_REWARDSHOW.e_ShowPhone, nameIoc, time, tr);
                }
                else
                {
                    RewardManager.ShowReward(objects, gb_name, EN_REWARDSHOW.e_ShowAndGet, nameIoc, time, tr);
                }
                // Stores start state 2, which makes IsOpen false, so Update hides the claim button
                // from the next frame on.
                NextLuckyMag.Instances.Award();

            }
            else
            {
                PopUiManager.GetInstance().ShowPresentPopUI(PopUiManager.EN_PopType.e_CustomDialog, "本地时间和服务器时间不同步\n\n请获取网络时间后重试");
            }
        }
        else
        {
            PopUiManager.GetInstance().ShowPresentPopUI(PopUiManager.EN_PopType.e_CustomDialog, "联网失败\n\n请联网重新领取");
            // If the activity is still in award time, the next once-a-second UpTimeSpan shows the
            // button again.
            m_shopSureB.gameObject.SetActive(false);
        }
    }

    void Close()
    {
        // The parent is hidden at once and destroyed by TimerUtil three seconds later.
        transform.parent.gameObject.SetActive(false);
        EnterPopMgr.Instance.PopCount();
        TimerUtil.In(3f, () =>
        {
            DestroyImmediate(transform.parent.gameObject);
        });
    }
    #endregion
}
