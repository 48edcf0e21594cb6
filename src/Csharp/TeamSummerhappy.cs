/*
 * LuckTurn drives a lucky-wheel panel: it reads wheel data from SummerhappyMag.Internals, shows
 * the remaining draw count and the prize list, and requests a draw when any wheel button is
 * clicked. Awake initialises once. OnEnable calls mReset to reload the data and reshow the
 * buttons, then attaches TurnItemResponse to every button, and OnDisable removes those listeners.
 * A draw passes SummerhappyMag's count check and LuckDraw; OnLoadTurnChange then shows a phone UI
 * for physical prizes or a reward popup for the rest, and lowers the count. On failure it hides
 * the wheel and shows a network-error popup.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using pvp;
using static GameDefine;
using Network;
using BestHTTP;


public class LuckTurn : MonoBehaviour
{
    private Transform _transform;
    //页面参数
    Text m_turnchangeTextT;
    Text m_ruleText;

    //转盘奖励信息
    GameDefine.ObjectInfo m_actLuckStruct;

    public List<Image> m_showPrizeImgList;//显示的物品ICON
    public List<Text> m_showPrizeTextList;//显示的物品名字
    List<ObjectInfo> m_actLuckTurnList;//服务器传过来的值
    List<ObjectInfo> m_InterimAward;//用于传到奖励框中
    [HideInInspector]
    public TurntableActiveInfo m_TurntableActiveInfo;//服务器传过来的值完整信息

    GameObject m_prizeSHow;//奖品显示


    HTTPRequest request;
    
    Button[] listButton;//转盘的button集合
    int _TurnChange;//转盘抽奖次数
    /// <summary>
    /// Number of prize slots actually filled. mResetShowPrize overwrites the initial 8 before any
    /// use.
    /// </summary>
    int Numb = 8; //物品数量
    private void Awake()
    {
        // init assigns _transform, so this check skips both init steps if Awake is ever reached
        // again.
        if (_transform==null) //避免重复初始化
        {
            init();
            executeInit();
        }
    }

    private void OnEnable()
    {
        // mReset needs listButton and m_prizeSHow, which init filled in Awake. It runs before the
        // listeners are attached, so data is loaded before any click can be handled.
        mReset();//重置界面
        RegisterAllMessages();
    }

    private void OnDisable()
    {
        UnregisterAllMessages();
    }

    private void OnDestroy()
    {
    }

    /// <summary>
    /// 初始化执行
    /// </summary>
    private void init()
    {
        _transform = transform;
        m_turnchangeTextT = _transform.Find("TurnchangeText").GetComponent(typeof(Text)) as Text;
        listButton = _transform.Find("Gird").GetComponentsInChildren<Button>();//得到转盘Button集合
        m_prizeSHow = _transform.Find("prizeShow").gameObject;
    }

    /// <summary>
    /// 绑定事件
    /// </summary>
    private void RegisterAllMessages()
    {
        for (int i = 0; i < listButton.Length;i++ )
        {
            listButton[i].onClick.AddListener(TurnItemResponse);
        }
    }

    /// <summary>
    /// 解绑事件
    /// </summary>
    private void UnregisterAllMessages()
    {
        for (int i = 0; i < listButton.Length;i++ )
        {
            listButton[i].onClick.RemoveAllListeners();
        }
    }
    /// <summary>
    /// 初始化参数
    /// </summary>
    void executeInit()
    {
        m_InterimAward = new List<ObjectInfo>();
        m_actLuckTurnList = new List<ObjectInfo>();
    }

    /// <summary>
    /// 重置页面
    /// </summary>
    public void mReset()
    {
        //接收数据
        OnLuckTurnActive();//收到数据
        mResetChangeText();//转盘界面重置信息
        mResetShowPrize();//重置奖品页面
        for (int i = 0; i < listButton.Length; i++)
        {
            listButton[i].gameObject.SetActive(true);
        }
        m_prizeSHow.gameObject.SetActive(true);
    }
    /// <summary>
    /// 接收转盘数据
    /// </summary>
    void OnLuckTurnActive()
    {


        m_TurntableActiveInfo = SummerhappyMag.Internals.TurntableActiveInfo;
        // A missing info object is replaced by an empty one, so the later reads of rule and
        // jockpots do not hit a null reference.
        if (m_TurntableActiveInfo == null)
        {
            TestInfoBoard.Log("m_TurntableActiveInfo is null!!!");
            m_TurntableActiveInfo = new TurntableActiveInfo();
        }
        // The rule text is written into SummerhappyMag's own Text, not into a field of this panel.
        SummerhappyMag.Internals.m_RuleText.text = m_TurntableActiveInfo.rule;
        m_actLuckTurnList = SummerhappyMag.Internals.GetLuckStructList();
    }

    /// <summary>
    /// 转盘
    /// </summary>
    public void TurnItemResponse()
    {
        //判断是否够次数
        if (SummerhappyMag.Internals.IsLoadTurnChange())
        {
            SummerhappyMag.Internals.LuckDraw(OnLoadTurnChange);
        }
    }
    /// <summary>
    /// 转盘回应：马上重新拉取列表
    /// </summary>
    /// <param name="NetStatus"></param>
    private void OnLoadTurnChange(PopGiftManager.ActiveNetStatus NetStatus)
    {
        if (NetStatus == PopGiftManager.ActiveNetStatus.Successful)
        {
            // The list is reused and holds exactly one award, because ShowTenReward takes a list.
            m_InterimAward.Clear();
            m_InterimAward.Add(SummerhappyMag.Internals.GetAward());//获取后端数据

            if (m_InterimAward[0].objectType == EN_ObjectType.ObjectTrueThing)
            {
                // For a physical prize, the truth-reward details and the grid id of the award are
                // fetched from the manager before the phone UI opens.
                GetTruthRewardInfo getTruthRewardstruct = SummerhappyMag.Internals.GetTruthReward();
                SummerhappyMag.Internals.GetAwardGridId(m_InterimAward[0]);
                PopUiManager.GetInstance().ShowPhoneUI(getTruthRewardstruct);//弹出phoneUi
            }
            else
            {
                //弹出奖品框
                RewardManager.ShowTenReward(m_InterimAward, "恭喜你成功领取奖励!", 78, SummerhappyMag.Internals.m_Cavs.transform);
            }
            // The count is lowered through the manager only after success; the label is then
            // reread from LoadTurnChange, not decremented locally.
            SummerhappyMag.Internals.ReduceTurnChange();
            mResetChangeText();//重置转盘抽奖次数
        }
        else 
        {
            // On failure the wheel buttons and prize list stay hidden until mReset runs again, for
            // example on the next OnEnable.
            for (int i = 0; i < listButton.Length; i++)
            {
                listButton[i].gameObject.SetActive(false);
            }
            m_prizeSHow.gameObject.SetActive(false);
            PopUiManager.GetInstance().ShowPopUI(PopUiManager.EN_PopType.e_NetError, () => { CloseAttendance(); });
        }
    }

    /// <summary>
    /// 关闭页面时断开网络
    /// </summary>
    public void CloseAttendance()
    {
        // Network断开
        if (request != null)
        {
            // Clearing Callback before dropping the reference keeps a late response from being
            // delivered to this panel.
            request.Callback = null;
            request = null;
        }
    }

    /// <summary>
    /// 规则响应
    /// </summary>
    private void ResponseRule()
    {
        //没有数据！
    }
    /// <summary>
    /// 转盘界面重置信息
    /// </summary>
    public void mResetChangeText()
    {
       //设置抽奖次数text
        _TurnChange = (int)SummerhappyMag.Internals.LoadTurnChange();
        m_turnchangeTextT.text = _TurnChange.ToString();
    }
    /// <summary>
    /// 重置奖品页面
    /// </summary>
    void mResetShowPrize()
    {
        //添加奖品框数据源
        if (m_TurntableActiveInfo.jockpots != null && m_TurntableActiveInfo.jockpots.Count > 0)
        {
            // Numb becomes the smaller of the server prize count and the slot count. For example,
            // 10 prizes with 8 slots gives 8, and 5 prizes gives 5, which leaves slots 5 to 7
            // hidden.
            int num = m_TurntableActiveInfo.jockpots.Count; //服务器传过来的个数
            int showNum = m_showPrizeTextList.Count;//ScrollView可容纳数
            if (num > showNum)
            {
                Numb = showNum;
            }
            else
            {
                Numb = num;
            }
        }
        else
        {
            // With no prize data, Numb is 0, so every slot is hidden and the fill loop below does
            // not run.
            Numb = 0;
            for (int i = 0; i < m_showPrizeTextList.Count; i++)
            {
                m_showPrizeTextList[i].gameObject.SetActive(false);
                m_showPrizeImgList[i].gameObject.SetActive(false);
            }
        }
        // Both lists are indexed by the same i, so m_showPrizeImgList must have at least as many
        // entries as m_showPrizeTextList.
        for (int i = 0; i < m_showPrizeTextList.Count; i++)
        {
            m_showPrizeTextList[i].gameObject.SetActive(i < Numb);
            m_showPrizeImgList[i].gameObject.SetActive(i < Numb);
        }
        //服务器传过来的信息
        for (int index = 0; index < Numb; ++index)
        {
            m_showPrizeTextList[index].text = m_TurntableActiveInfo.jockpots[index].goods_name;
            m_showPrizeImgList[index].sprite = IconManager.Instance.GetSpriteByImgName(m_TurntableActiveInfo.jockpots[index].pic_id);
            // The image is sized natively first, so the scale set below multiplies the sprite's
            // own size.
            m_showPrizeImgList[index].SetNativeSize();


            //根据服务器返回的物品类型参数，进行转盘奖励调整
            EN_ObjectType objType = (EN_ObjectType)m_TurntableActiveInfo.jockpots[index].goods_type;
            switch (objType)
            {
                case EN_ObjectType.ObjectDiamond:
                    m_showPrizeImgList[index].transform.localScale = Vector3.one * 0.6f;
                    break;

                case EN_ObjectType.ObjectGold:
                    m_showPrizeImgList[index].transform.localScale = Vector3.one * 0.5f;
                    break;

                case EN_ObjectType.ObjectWeapen:
                    m_showPrizeImgList[index].transform.localScale = Vector3.one * 0.3f;
                    break;

                case EN_ObjectType.ObjectItem:
                    m_showPrizeImgList[index].transform.localScale = Vector3.one * 0.6f;
                    break;

                case EN_ObjectType.ObjectTrueThing:
                    m_showPrizeImgList[index].transform.localScale = Vector3.one * 0.7f;
                    break;
                default:
                    m_showPrizeImgList[index].transform.localScale = Vector3.one * 0.5f;
                    break;
            }
        }
    }
}
