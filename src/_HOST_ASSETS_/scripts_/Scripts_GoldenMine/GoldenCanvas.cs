/*
 * Drives the golden-mine mode screen. It offers two selectable modes, E_Golden1 and E_Golden2,
 * with labels for their remaining attempts, a start button, and a server-backed ranking panel with
 * rules, score upload and reward claiming. Awake caches every UI reference by hierarchy path.
 * OnEnable wires the buttons and events and refreshes, and OnDisable undoes that wiring and
 * cancels any pending time request in GoldenStatic. Ranking data comes from PopGiftManager through
 * asynchronous callbacks that all end in UpdateModelData or ActiveDefault, which fill or blank the
 * panel. The selected mode is shared with GoldenStatic through the _CurModeType setter.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.Events;
using DG.Tweening;
using UnityEngine.EventSystems;
using CodeStage.AntiCheat.ObscuredTypes;

public class GoldenCanvas : MonoBehaviour
{
    /// <summary>
    /// Lock overlays on the mode buttons; selected shows the lock on whichever of the gold and
    /// crack buttons is not chosen, while the other two are only looked up here.
    /// </summary>
    GameObject m_goldLock;
    GameObject m_crackLock;
    GameObject m_zombieLock;
    GameObject m_blastLock;

    Transform m_trans;
    Transform m_rankingItem;
    GameObject m_GridContG;
    Transform m_nohuodong;
    GameObject m_selfRankItem;

    /// <summary>
    /// Highlight effects hidden in Awake and switched on for the selected mode by selected.
    /// </summary>
    Transform m_effectCrack;
    Transform m_effectGold;

    Button m_StartGameB;
    Button m_goldButton;
    Button m_crackButton;

    Button m_NameButtonB;
    Button m_NetworkB;
    Button m_UploadB;
    Button m_refreshB;
    Button m_receiveAwardB;

    Text m_blastText;
    Text m_zombieText;
    Text m_crackText;
    Text m_goldText;
    Text m_playerNickNameText;

    Text m_TulesTextT;
    Text m_ContentT;
    Text m_integralT;
    Text m_RankingListTagT;
    Text m_IntegralTagT;
    Text m_marchContentT;
    Text m_nameTextT;

    EN_MODETYPE m_curModeType = EN_MODETYPE.E_Golden1;

    /// <summary>
    /// Setting this also writes GoldenStatic.m_curModeType and recomputes m_curActiveType, so
    /// assign through the property, not the field, or rank queries and GoldenStatic.AddFightNum
    /// will act on a stale mode.
    /// </summary>
    public EN_MODETYPE _CurModeType
    {
        get
        {
            return m_curModeType;
        }
        set
        {
            GoldenStatic.m_curModeType = value;
            m_curModeType = value;
            m_curActiveType = PopGiftManager.ModeToAct(value);
        }
    }

    public PopGiftManager.ActiveType m_curActiveType = PopGiftManager.ActiveType.EnmActiveTypeGold;

    /// <summary>
    /// Pool of instantiated ranking rows, grown on demand by UpdateModelData and reused on later
    /// refreshes; rows are hidden, never destroyed.
    /// </summary>
    private List<GoldenRankingItem> m_RankingListItem;

    void Awake()
    {
        // Every Find below uses a fixed hierarchy path, so renaming or moving a child in the
        // prefab makes Find return null and the chained GetComponent or gameObject access throw
        // here.
        m_trans = transform;

        m_goldButton =  m_trans.Find("model/model/GoldButton").GetComponent(typeof(Button)) as Button;
        m_blastText =  m_trans.Find("model/model/BlastButton/Text").GetComponent(typeof(Text))  as Text;
        m_zombieText =  m_trans.Find("model/model/ZombieButton/Text").GetComponent(typeof(Text))  as Text;
        m_crackText =  m_trans.Find("model/model/CrackButton/Text").GetComponent(typeof(Text))  as Text;
        m_goldText =  m_trans.Find("model/model/GoldButton/Text").GetComponent(typeof(Text))  as Text;

        m_StartGameB = m_trans.Find("StartGame").GetComponent(typeof(Button)) as Button;
        m_crackButton = m_trans.Find("model/model/CrackButton").GetComponent(typeof(Button)) as Button;

        m_NameButtonB = m_trans.Find("name/NameButton").GetComponent(typeof(Button)) as Button;
        m_playerNickNameText = m_trans.Find("name/nameText").GetComponent<Text>();

        m_ContentT = m_trans.Find("Rules/AwardsShow/mask/Content").GetComponent(typeof(Text)) as Text;
        m_TulesTextT = m_trans.Find("Rules/Tules/TulesText").GetComponent(typeof(Text)) as Text;
        m_integralT = m_trans.Find("Rules/integral").GetComponent(typeof(Text)) as Text;
        m_UploadB = m_trans.Find("Rules/Upload").GetComponent(typeof(Button)) as Button;

        m_NetworkB = m_trans.Find("RankingList/Network").GetComponent(typeof(Button)) as Button;
        m_RankingListTagT = m_trans.Find("RankingList/tag/RankingListTag").GetComponent(typeof(Text)) as Text;
        m_IntegralTagT = m_trans.Find("RankingList/tag/IntegralTag").GetComponent(typeof(Text)) as Text;

        m_refreshB = m_trans.Find("name/refreshbutton").GetComponent(typeof(Button)) as Button;
        m_marchContentT = m_trans.Find("marchInfo/ruleDesc/scrollrect/Content").GetComponent(typeof(Text)) as Text;

        m_nameTextT = m_trans.Find("RankingList/selfRankItem/nameText").GetComponent(typeof(Text)) as Text;

        m_receiveAwardB = transform.Find("Rules/receiveAward").GetComponent(typeof(Button)) as Button;

        m_goldLock = m_trans.Find("model/model/GoldButton/Lock").gameObject;
        m_crackLock = m_trans.Find("model/model/CrackButton/Lock").gameObject;
        m_zombieLock = m_trans.Find("model/model/ZombieButton/Lock").gameObject;
        m_blastLock = m_trans.Find("model/model/BlastButton/Lock").gameObject;

        m_GridContG = m_trans.Find("RankingList/list/GridCont").gameObject;
        m_nohuodong = m_trans.Find("RankingList/Nohuodong");
        m_selfRankItem = m_trans.Find("RankingList/selfRankItem").gameObject;
        m_effectCrack = transform.Find("model/model/CrackButton/effectCrack");
        m_effectGold = transform.Find("model/model/GoldButton/effectGold");
        m_rankingItem = transform.Find("RankingList/list/GridCont/rankingItem");

        // Goes through the property so GoldenStatic and m_curActiveType start in sync with the
        // default mode.
        _CurModeType = EN_MODETYPE.E_Golden1;

        m_RankingListItem = new List<GoldenRankingItem>();

        m_effectCrack.gameObject.SetActive(false);
        m_effectGold.gameObject.SetActive(false);

        // The claim button stays hidden until UpdateModelData finds a nonzero score together with
        // the phone flag equal to 1.
        m_receiveAwardB.gameObject.SetActive(false);
    }

    /// <summary>
    /// Guards RefreshActiveCollocate so only one query chain is started at a time; InitRankingList
    /// clears it when the chain's last callback arrives.
    /// </summary>
    private bool isinit = false;

    void OnEnable()
    {
        // Starts the asynchronous active-control and rank queries; Refresh then fills the panel
        // from whatever is already cached, and InitRankingList redraws it once the chain finishes.
        RefreshActiveCollocate();
        Refresh();
        vp_TargetEvent.Register(m_trans, EventName.MAINMENUBACK, OnBackMain);
        // PLAYERDATACHANGE is sent by GoldenStatic.AddFightNum and GetNetTime_enter, so attempt
        // labels redraw without reopening the screen.
        vp_GlobalEvent.Register(EventName.PLAYERDATACHANGE, Refresh);

        // Listeners are added on every enable; OnDisable removes them all, otherwise each
        // re-enable would stack duplicate handlers.
        m_goldButton.onClick.AddListener(EnterGoldenFactory);
        m_crackButton.onClick.AddListener(EnterCrackShoot);

        m_UploadB.onClick.AddListener(ResponseUpload);
        m_NetworkB.onClick.AddListener(ResponseNetwork);
        m_refreshB.onClick.AddListener(RefreshRankingList);

        m_StartGameB.onClick.AddListener(ResponseStartGame);
        m_NameButtonB.onClick.AddListener(ResponseNameButton);
        m_receiveAwardB.onClick.AddListener(ResponseAward);
    }

    void OnDisable()
    {
        vp_TargetEvent.Unregister(m_trans, EventName.MAINMENUBACK, OnBackMain);
        vp_GlobalEvent.Unregister(EventName.PLAYERDATACHANGE, Refresh);

        m_goldButton.onClick.RemoveAllListeners();
        m_crackButton.onClick.RemoveAllListeners();
        m_NameButtonB.onClick.RemoveAllListeners();
        m_StartGameB.onClick.RemoveAllListeners();

        m_UploadB.onClick.RemoveAllListeners();
        m_NetworkB.onClick.RemoveAllListeners();
        m_refreshB.onClick.RemoveAllListeners();

        m_receiveAwardB.onClick.RemoveAllListeners();

        // Detaches and drops any in-flight server-time request so its reply no longer reaches
        // GoldenStatic's callback after this screen closes.
        GoldenStatic.emptyRequest();
    }

    /// <summary>
    /// Runs three requests in sequence: active control, then E_Golden1 ranks, then E_Golden2 ranks,
    /// each started from the previous callback whatever its status.
    /// </summary>
    private void RefreshActiveCollocate()
    {
        if (isinit)
        {
            return;
        }
        isinit = true;
        PopGiftManager.Internals.GetActiveControl(RefreshActiveInfo1);
    }

    private void RefreshActiveInfo1(PopGiftManager.ActiveNetStatus NetStatus)
    {
        PopGiftManager.Internals.GetQueryRank(EN_MODETYPE.E_Golden1, true, RefreshActiveInfo2);
    }

    private void RefreshActiveInfo2(PopGiftManager.ActiveNetStatus NetStatus)
    {
        PopGiftManager.Internals.GetQueryRank(EN_MODETYPE.E_Golden2, true, InitRankingList);
    }

    void OnBackMain()
    {
        MainFunc.back();
    }

    /// <summary>
    /// Reapplies the selected mode's visuals, the nickname and the attempt labels, then redraws the
    /// ranking panel from cached data.
    /// </summary>
    private void Refresh()
    {
        selected(_CurModeType);
        RefreshName();
        ModeRefresh();

        m_NetworkB.gameObject.SetActive(false);
        m_nohuodong.gameObject.SetActive(false);

        UpdateModelData();
    }

    /// <summary>
    /// Shows the stored remaining attempts per mode, but a mode whose stored entry date is not
    /// today reads 1 instead; e.g. stored count 0 with an entry date of yesterday still displays 1.
    /// </summary>
    private void ModeRefresh()
    {
        m_goldText.text = "剩余次数：" + SaveManager.Instance.LoadGoldenTimes(EN_MODETYPE.E_Golden1).ToString();
        m_crackText.text = "剩余次数：" + SaveManager.Instance.LoadGoldenTimes(EN_MODETYPE.E_Golden2).ToString();

        if (System.DateTime.Now.Date != SaveManager.Instance.LoadGoldenTimesEnterTime(EN_MODETYPE.E_Golden1).Date)
        {
            m_goldText.text = "剩余次数：1";
        }

        if (System.DateTime.Now.Date != SaveManager.Instance.LoadGoldenTimesEnterTime(EN_MODETYPE.E_Golden2).Date)
        {
            m_crackText.text = "剩余次数：1";
        }
    }

    /// <summary>
    /// True only when active-control data is loaded and the mode's activity state is 1 or 3; any
    /// other state, or no control data, gives false.
    /// </summary>
    private bool IsOpen(EN_MODETYPE type)
    {
        if (PopGiftManager.Internals.ActiveControls.m_IsActiveControl)
        {
            var _state = (int)PopGiftManager.Internals.ActiveControls.GetActiveInfo(PopGiftManager.ModeToAct(type)).m_state;
            if ((_state == 1) || (_state == 3))
            {
                return true;
            }
        }
        return false;
    }

    void EnterGoldenFactory()
    {
        selected(EN_MODETYPE.E_Golden1);
        UpdateModelData();
    }

    void EnterCrackShoot()
    {
        selected(EN_MODETYPE.E_Golden2);
        UpdateModelData();
    }

    /// <summary>
    /// Only E_Golden1 and E_Golden2 change the lock and effect visuals; any other mode just updates
    /// the property.
    /// </summary>
    void selected(EN_MODETYPE _type)
    {
        _CurModeType = _type;
        switch (_type)
        {
            case EN_MODETYPE.E_Golden1:
                m_goldLock.SetActive(false);
                m_crackLock.SetActive(true);
                m_effectCrack.gameObject.SetActive(false);
                m_effectGold.gameObject.SetActive(true);
                break;
            case EN_MODETYPE.E_Golden2:
                m_goldLock.SetActive(true);
                m_crackLock.SetActive(false);
                m_effectCrack.gameObject.SetActive(true);
                m_effectGold.gameObject.SetActive(false);
                break;
        }
    }

    /// <summary>
    /// GoldenStatic decides whether to enter directly or check the server time first.
    /// </summary>
    void ResponseStartGame()
    {
        GoldenStatic.EnterGoledn(_CurModeType);
    }

    void ResponseNameButton()
    {
    }

    /// <summary>
    /// Prefers the saved network name; when none is saved it falls back to the rank nickname and
    /// hides the whole name row if that is empty too.
    /// </summary>
    void RefreshName()
    {
        if (string.IsNullOrEmpty(SaveManager.Instance.GetPlayerNetName()))
        {
            if (string.IsNullOrEmpty(RankManager.Instance.PlayerRankData.m_nikeName))
            {
                m_playerNickNameText.transform.parent.gameObject.SetActive(false);
            }
            else
            {
                m_playerNickNameText.transform.parent.gameObject.SetActive(true);
                m_playerNickNameText.text = RankManager.Instance.PlayerRankData.m_nikeName;
            }
        }
        else
        {
            m_playerNickNameText.text = SaveManager.Instance.GetPlayerNetName();
        }
    }

    /// <summary>
    /// Final callback of every rank query started here; it clears isinit so a later OnEnable can
    /// run the query chain again.
    /// </summary>
    public void InitRankingList(PopGiftManager.ActiveNetStatus NetStatus)
    {
        isinit = false;
        switch (NetStatus)
        {
            case PopGiftManager.ActiveNetStatus.Successful:
                UpdateModelData();
                break;
            default:
                ActiveDefault(NetStatus);
                break;
        }

    }

    /// <summary>
    /// Rebuilds the panel for m_curActiveType from PopGiftManager's cached rank query; the list is
    /// filled only when the query is initialised and the activity is open or in its reward phase,
    /// otherwise the panel switches to the not-open state.
    /// </summary>
    public void UpdateModelData()
    {
        PopGiftManager.ActiveQueryRank activeInfo = PopGiftManager.Internals.GetActiveQueryRanks(PopGiftManager.ActToRank(m_curActiveType));

        m_NetworkB.gameObject.SetActive(false);
        m_nohuodong.gameObject.SetActive(false);
        m_UploadB.gameObject.SetActive(PopGiftManager.Internals.ActiveControls.GetActiveInfo(m_curActiveType).IsInOpen());


        // The claim button needs the activity's phone flag equal to 1 and a score that is neither
        // null, empty nor "0"; e.g. flag 1 with score "0" keeps it hidden.
        var mobilephones = (PopGiftManager.Internals.ActiveControls.GetActiveInfo(m_curActiveType).GetMobilephones() == 1);
        var score = (string)activeInfo.My_rank.m_score;
        var _val = false;
        if ((score != null) && (score.Length > 0) && (score != "0"))
        {
            _val = true;
        }
        m_receiveAwardB.gameObject.SetActive(mobilephones && _val);


        // An uninitialised query is shown the same way as a closed activity, not as a network
        // error.
        if (activeInfo.m_IsInit)
        {
            if (PopGiftManager.Internals.ActiveControls.GetActiveInfo(m_curActiveType).IsInOpen() || PopGiftManager.Internals.ActiveControls.GetActiveInfo(m_curActiveType).IsInReward())
            {
                // Reuse pass: all pooled rows are hidden first, then the leading rows are re-shown
                // with new data and only surplus entries get new instances; with 3 pooled rows and
                // 5 entries, rows 0 to 2 are reused and 2 copies are added, leaving 5 in the pool.
                int _subNum = m_RankingListItem.Count;

                m_GridContG.SetActive(true);
                m_selfRankItem.SetActive(true);
                for (int i = 0; i < _subNum; ++i)
                {
                    m_RankingListItem[i].gameObject.SetActive(false);
                }

                for (int i = 0; i < activeInfo.Query_rank_list.Count; ++i)
                {
                    if (i < _subNum)
                    {
                        m_RankingListItem[i].gameObject.SetActive(true);
                        m_RankingListItem[i].executeInit(activeInfo.Query_rank_list[i]);
                    }
                    else
                    {
                        // Clones the template row that sits under GridCont, then resets position
                        // and scale after reparenting so the parent transform does not distort the
                        // layout.
                        GameObject item = GameObject.Instantiate(m_rankingItem.gameObject) as GameObject;
                        item.transform.SetParent(m_GridContG.transform);
                        RectTransform _rs = item.transform as RectTransform;
                        _rs.anchoredPosition3D = Vector3.zero;
                        _rs.localScale = Vector3.one;
                        item.SetActive(true);

                        GoldenRankingItem _subitem = item.GetComponent(typeof(GoldenRankingItem)) as GoldenRankingItem;
                        _subitem.executeInit(activeInfo.Query_rank_list[i]);
                        m_RankingListItem.Add(_subitem);
                    }
                }

                // The rank is parsed from its text form, so it must be numeric; ranks above 1000
                // show as "1000+", e.g. 1234 gives "1000+" while 1000 gives "1000".
                var _sVal = int.Parse(activeInfo.My_rank.m_ranking.ToString());
                m_nameTextT.text = string.Format("当前排名:{0}", _sVal <= 1000 ? _sVal.ToString() : "1000+");
                m_TulesTextT.text = activeInfo.RankDetailInfos.rule;
                m_ContentT.text = activeInfo.RankDetailInfos.reward_rule;

                // The word chosen for the current mode, shared by E_Golden1, E_Golden3 and
                // E_Golden4 with a different one for E_Golden2, is reused in the score, ranking
                // and count headers.
                var _s = Modelname(_CurModeType);
                m_integralT.text = string.Format("累计{0}:{1}", _s, activeInfo.My_rank.m_score);
                m_RankingListTagT.text = string.Format("{0}排行榜", _s);
                m_IntegralTagT.text = string.Format("{0}数量", _s);

                m_marchContentT.text = activeInfo.RankDetailInfos.rule;
            }
            else
            {
                ActiveDefault(PopGiftManager.ActiveNetStatus.ActiveNotOpen);
            }
        }
        else
        {
            ActiveDefault(PopGiftManager.ActiveNetStatus.ActiveNotOpen);
        }
    }

    /// <summary>
    /// Modes not listed return an empty string, leaving the headers without a noun.
    /// </summary>
    private string Modelname(EN_MODETYPE _curModeType)
    {
        string _s = string.Empty;
        switch (_CurModeType)
        {
            case EN_MODETYPE.E_Golden1:
                _s = "金币";
                break;
            case EN_MODETYPE.E_Golden2:
                _s = "钻石";
                break;
            case EN_MODETYPE.E_Golden3:
                _s = "金币";
                break;
            case EN_MODETYPE.E_Golden4:
                _s = "金币";
                break;
        }

        return _s;
    }

    /// <summary>
    /// Claims the rank reward for the current mode; OnAward then picks between a phone-number
    /// prompt and showing the rewards.
    /// </summary>
    private void ResponseAward()
    {
        PopGiftManager.Internals.GetRankReward(_CurModeType, OnAward);
    }

    /// <summary>
    /// On success, any physical-item reward opens the phone board and sends the activity type with
    /// 6 on PHONE_UPLOAD_ACTIVEM, leaving the flag unchanged; otherwise the flag is saved as 2,
    /// which no longer equals 1, so the following Refresh hides the claim button.
    /// </summary>
    private void OnAward(PopGiftManager.ActiveNetStatus NetStatus)
    {
        switch (NetStatus)
        {
            case PopGiftManager.ActiveNetStatus.Successful:
                List<GameDefine.ObjectInfo> rewardlist = PopGiftManager.Internals.GetActiveQueryRanks(PopGiftManager.ActToRank(m_curActiveType)).Goods_info_list;
                var phonenumber = true;
                for (int i = 0; i < rewardlist.Count; ++i)
                {
                    if (rewardlist[i].objectType == GameDefine.EN_ObjectType.ObjectTrueThing)
                    {
                        phonenumber = false;
                        MobileNumber();
                        break;
                    }
                }

                if (phonenumber)
                {
                    PopGiftManager.Internals.ActiveControls.GetActiveInfo(m_curActiveType).SaveMobilephone(2);
                    RewardManager.ShowTenReward(rewardlist, "赏金排行奖励", 70, transform);
                    Refresh();
                }

                break;
            default:
                ActiveDefault(NetStatus);
                break;
        }
    }

    private void MobileNumber()
    {
        PopUiManager.GetInstance().ShowPopUI(PopUiManager.EN_PopType.e_PhoneBoard, true);
        vp_GlobalEvent<PopGiftManager.ActiveType, int>.Send(EventName.PHONE_UPLOAD_ACTIVEM, m_curActiveType, 6);
    }

    /// <summary>
    /// Both this and ResponseNetwork re-query the current mode and end in InitRankingList.
    /// </summary>
    private void RefreshRankingList()
    {
        PopGiftManager.Internals.GetQueryRank(_CurModeType, true, InitRankingList);
    }

    /// <summary>
    /// Sends the current mode's score; a successful reply redraws the panel so the new score and
    /// rank appear.
    /// </summary>
    void ResponseUpload()
    {
        PopGiftManager.Internals.UploadRankScore(_CurModeType, OnUpload);
    }

    void OnUpload(PopGiftManager.ActiveNetStatus NetStatus)
    {
        switch (NetStatus)
        {
            case PopGiftManager.ActiveNetStatus.Successful:
                UpdateModelData();
                break;
            default:
                ActiveDefault(NetStatus);
                break;
        }
    }

    void ResponseNetwork()
    {
        PopGiftManager.Internals.GetQueryRank(_CurModeType, true, InitRankingList);
    }

    /// <summary>
    /// Puts the panel into an error state: link failure offers the retry button, not-open shows the
    /// no-activity placeholder, and both hide the list and own-rank row; Successful and any other
    /// status only reset the count header, which happens in every case.
    /// </summary>
    void ActiveDefault(PopGiftManager.ActiveNetStatus NetStatus)
    {
        switch (NetStatus)
        {
            case PopGiftManager.ActiveNetStatus.Successful:
                break;
            case PopGiftManager.ActiveNetStatus.NetLinkFailure:
                m_TulesTextT.text = "网络链接失败!";
                m_ContentT.text = "网络链接失败!";
                m_integralT.text = "网络链接失败!";
                m_RankingListTagT.text = "网络链接失败!";

                m_UploadB.gameObject.SetActive(false);
                m_GridContG.SetActive(false);
                m_NetworkB.gameObject.SetActive(true);
                m_nohuodong.gameObject.SetActive(false);
                m_selfRankItem.SetActive(false);
                break;
            case PopGiftManager.ActiveNetStatus.ActiveNotOpen:
                m_TulesTextT.text = "活动未开启!";
                m_ContentT.text = "活动未开启!";
                m_integralT.text = "活动未开启!";
                m_RankingListTagT.text = "活动未开启";

                m_GridContG.SetActive(false);
                m_UploadB.gameObject.SetActive(false);
                m_NetworkB.gameObject.SetActive(false);
                m_nohuodong.gameObject.SetActive(true);
                m_selfRankItem.SetActive(false);
                break;
        }
        m_IntegralTagT.text = "数量";
    }
}
