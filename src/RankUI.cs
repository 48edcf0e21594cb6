/*
 * Drives the endless-mode leaderboard screen and its event ("march") variant, plus the power-stage
 * reward panel. Awake resolves every widget by child path, hides the popups and builds the
 * power-stage list once. OnEnable registers events and button listeners, picks the start or
 * continue buttons, asks MarchManager for ranks and award tables, and redraws from cached data;
 * OnDisable undoes the registrations. Server replies return through callbacks that write into
 * RankManager's shared player and enemy rank data, save it, and then redraw the rank rows, the
 * self row, the title and the error panels. The award popups reuse existing AwardItem children and
 * clone a hidden template only when more slots are needed.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Linq;
using SimpleJSON;
using static GameDefine;

/// <summary>
/// Every widget reference is found by a hard-coded child path in Awake, so renaming or moving a
/// node in the prefab makes the matching Find or GetComponent call fail there.
/// </summary>
public class RankUI : MonoBehaviour
{
    private Transform m_trans;
    private Text m_highestScoreText;

    private Text m_playerNickNameText; //玩家昵称

    private GridLayoutGroup m_verticalGrid;
    /// <summary>
    /// Hidden template row; RefreshRank clones it once per enemy entry, and the template itself is
    /// never shown.
    /// </summary>
    private RankItem m_rankItem;
    /// <summary>
    /// Cloned rank rows currently in the grid; RefreshRank destroys and rebuilds them, and
    /// RefreshWarning uses their count.
    /// </summary>
    private List<RankItem> m_rankList = new List<RankItem>();
    /// <summary>
    /// Data behind each cloned row, kept in the same order as m_rankList; RefreshNetError decides
    /// from its count whether the list is empty.
    /// </summary>
    private List<RankData> m_rankDataList = new List<RankData>();

    private GameObject m_popAward;
    private HorizontalLayoutGroup m_popAwardGrid;
    private AwardItem m_awardItem;
    private Button m_awardCloseButton;
    private Button m_awardGetButton;
    private Text m_titleText;
    /// <summary>
    /// Rewards shown by the last ShowPopAward call; GetPopAward grants exactly this list, so the
    /// popup must be opened through ShowPopAward first.
    /// </summary>
    private List<ObjectInfo> m_curPopAwards;
    private GameObject m_weaponShowGo;
    private Image m_weaponIcon;
    private Text m_weaponName;
    /// <summary>
    /// Rank held when the screen was enabled; PopRankUp compares new ranks against it, and the
    /// starting -1 never passes its "greater than zero" test.
    /// </summary>
    private int LastRank = -1;


    //algin powerStage
    private List<PowerStageItem> powerStageList;
    private PowerStageItem m_powerStageItem;
    private GameObject m_powerStage;
    private Scrollbar m_bar;
    private GridLayoutGroup m_powerStageGrid;
    private Button m_powerStageButton;
    private Button m_closePowerStageButton;
    private GameObject m_getPowerAwardGo;
    /// <summary>
    /// Set by ShowPowerAward and read by GetPowerAward when the popup is closed.
    /// </summary>
    private ObjectInfo[] m_curPowerAwards;
    private HorizontalLayoutGroup m_powerAwardGrid;
    private AwardItem m_powerAwardItem;
    private Button m_closePowerAward;

    private GameObject m_powerWeaponGo;
    private Image m_powerWeaponIcon;
    private Text m_powerWeaponName;

    //algin
    private Button m_battleButton;
    private Button m_continuButton;
    private Button m_firstBattleButton;
    private Text m_continueText;
    /// <summary>
    /// Label text read from the scene in Awake and used as a format string; OnEnable fills {0} with
    /// the next level number.
    /// </summary>
    private string m_continueFormat;
    //algin connection
    private Button m_connectButton;
    //algin upload
    private Button m_uploadScoreButton;
    private Text m_title;

    private GameObject m_ruleButton;

    private Transform m_rankNetError;

    private GameObject m_marchInfo;
    private Text m_ruleDescText;

    private GameObject m_cellNum;
    private GameObject m_rankUp;
    private Text m_rankUpText;
    /// <summary>
    /// Format string taken from the rank-up label; PopRankUp fills {0} with the number of places
    /// gained.
    /// </summary>
    private string m_rankUpFormat;
    private Text m_cellNumText;

    private GameObject m_warningNet;
    private GameObject m_dontRank;

    private GameObject m_RefreshRank;

    //请示玩家是否愿意开下一关
    private GameObject m_verifyPop;
    private Button m_SureBut;

    private MyRankItem m_myRankItem;
    private GameObject m_unEffect;
    private GameObject m_noAward;
    private GameObject m_finishEffect;

    //更改昵称
    private Button m_changeNameButton;

    private bool m_popConnectFail = true;
    /// <summary>
    /// Cleared by CommitCellNum and set again only when ReceiveCommitCellNum runs, so a reply that
    /// never arrives keeps CommitNum disabled.
    /// </summary>
    private bool m_canCommitNum = true;  //是否能提交电话号码（防止暴点）

    void Awake()
    {
        // Cached because every later Find is relative to this root, and the reply callbacks test
        // it for null to detect a destroyed screen.
        m_trans = this.transform;
        m_title = m_trans.Find("root/notice/titleImage/titleText").GetComponent<Text>();

        m_highestScoreText = m_trans.Find("root/highestScore/scoreText").GetComponent<Text>();
        m_playerNickNameText = m_trans.Find("root/name/nameText").GetComponent<Text>();
        m_verticalGrid = m_trans.Find("root/notice/scrollrect/grid").GetComponent<GridLayoutGroup>();
        // The template stays in the grid but inactive, so only the clones made by RefreshRank are
        // visible.
        m_rankItem = m_verticalGrid.transform.Find("rankItem").GetComponent<RankItem>(); ;
        m_rankItem.gameObject.SetActive(false);

        m_myRankItem = m_trans.Find("root/notice/selfRankItem").GetComponent<MyRankItem>();
        m_myRankItem.gameObject.SetActive(false);

        m_popAward = m_trans.Find("root/popAward").gameObject;
        m_popAwardGrid = m_popAward.transform.Find("AwardPanel").GetComponent<HorizontalLayoutGroup>();
        m_awardItem = m_popAward.transform.Find("awardItem").GetComponent<AwardItem>();
        m_awardItem.gameObject.SetActive(false);
        m_awardCloseButton = m_popAward.transform.Find("closeButton").GetComponent<Button>();
        m_titleText = m_popAward.transform.Find("Title").GetComponent<Text>();
        m_awardGetButton = m_popAward.transform.Find("getButton").GetComponent<Button>();
        m_weaponShowGo = m_trans.Find("root/popAward/Weapon").gameObject;
        m_weaponIcon = m_trans.Find("root/popAward/Weapon/Icon").GetComponent<Image>();
        m_weaponName = m_trans.Find("root/popAward/Weapon/Name").GetComponent<Text>();

        m_popAward.SetActive(false);

        m_powerStage = m_trans.Find("root/powerStage").gameObject;
        m_bar = m_trans.Find("root/powerStage/Scrollbar").GetComponent<Scrollbar>();
        m_powerStageGrid = m_trans.Find("root/powerStage/scrollrect/grid").GetComponent<GridLayoutGroup>();
        m_powerStageItem = m_trans.Find("root/powerStage/scrollrect/grid/powerStageItem").GetComponent<PowerStageItem>();
        m_powerStageButton = m_trans.Find("root/powerStageButton").GetComponent<Button>();
        m_closePowerStageButton = m_trans.Find("root/powerStage/closeButton").GetComponent<Button>();

        m_battleButton = m_trans.Find("root/notice/battleButton").GetComponent<Button>();
        m_continuButton = m_trans.Find("root/notice/continueButton").GetComponent<Button>();
        m_continueText = m_trans.Find("root/notice/continueButton/Text").GetComponent<Text>();
        // Awake runs before OnEnable, so this captures the authored format before OnEnable
        // overwrites the label with a filled-in number.
        m_continueFormat = m_continueText.text;
        m_firstBattleButton = m_trans.Find("root/notice/firstBattleButton").GetComponent<Button>();
        m_connectButton = m_trans.Find("root/notice/connectButton").GetComponent<Button>();
        m_uploadScoreButton = m_trans.Find("root/highestScore/uploadScoreButton").GetComponent<Button>();

        m_getPowerAwardGo = m_trans.Find("root/getPowerAward").gameObject;
        m_powerAwardGrid = m_trans.Find("root/getPowerAward/AwardPanel").GetComponent<HorizontalLayoutGroup>();
        m_closePowerAward = m_trans.Find("root/getPowerAward/closeButton").GetComponent<Button>();
        m_powerAwardItem = m_trans.Find("root/getPowerAward/awardItem").GetComponent<AwardItem>();

        m_powerWeaponGo = m_trans.Find("root/getPowerAward/Weapon").gameObject;
        m_powerWeaponIcon = m_trans.Find("root/getPowerAward/Weapon/icon").GetComponent<Image>();
        m_powerWeaponName = m_trans.Find("root/getPowerAward/Weapon/name").GetComponent<Text>();
        m_powerWeaponGo.SetActive(false);



        m_powerAwardItem.gameObject.SetActive(false);

        m_getPowerAwardGo.SetActive(false);

        // Runs once per component lifetime and needs the power-stage template and grid found just
        // above; later opens only refresh the items it creates.
        CreatePowerStageItem();

        m_ruleButton = m_trans.Find("root/RuleBut").gameObject;

        m_rankNetError = m_trans.Find("root/notice/rankNeterror");

        m_marchInfo = m_trans.Find("root/marchInfo").gameObject;
        m_ruleDescText = m_marchInfo.transform.Find("ruleDesc/scrollrect/Text").GetComponent<Text>();

        m_rankUp = m_trans.Find("root/rankUp").gameObject;
        m_rankUpText = m_rankUp.transform.Find("Text").GetComponent<Text>();
        // Captured before any text is written so PopRankUp always formats from the original
        // pattern.
        m_rankUpFormat = m_rankUpText.text;

        m_cellNum = m_trans.Find("root/cellNumber").gameObject;
        m_cellNumText = m_cellNum.transform.Find("InputField/Text").GetComponent<Text>();

        m_warningNet = m_trans.Find("root/notice/WarningNet").gameObject;

        m_dontRank = m_trans.Find("root/notice/DontRank").gameObject;

        m_RefreshRank = m_trans.Find("root/name/refreshbutton").gameObject;

        m_verifyPop = m_trans.Find("root/verifyPop").gameObject;
        m_SureBut = m_trans.Find("root/verifyPop/SureBut").GetComponent<Button>();

        m_marchInfo.SetActive(false);
        m_rankUp.SetActive(false);
        m_cellNum.SetActive(false);
        m_verifyPop.SetActive(false);

        m_unEffect = m_trans.Find("root/powerStageButton/ef_baoxiang1_texiao/ef_shanrao_xingxing").gameObject;
        m_noAward = m_trans.Find("root/powerStageButton/noaward").gameObject;
        m_finishEffect = m_trans.Find("root/powerStageButton/ef_baoxiang1_texiao/ef_shanrao_xingxing2").gameObject;

        m_unEffect.SetActive(false);
        m_noAward.SetActive(false);
        m_finishEffect.SetActive(false);

        m_changeNameButton = m_trans.Find("root/name/NameButton").GetComponent<Button>();

        // The developer level input shows only in debug builds or the Windows editor, and only
        // when the TestInfoBoard flag is 1; TextUpGotoBattle reads it.
        if (Debug.isDebugBuild || Application.platform == RuntimePlatform.WindowsEditor)
        {
            if (TestInfoBoard.m_isDeveloperExamine == 1)
            {
                transform.Find("root/InputField").gameObject.SetActive(true);
            }
        }
    }

    void OnEnable()
    {
        // Power-stage states are refreshed from the best endless level before RefreshUI, because
        // CanGetAward and IsGetAllAwardOver read those states.
        RankManager.Instance.RefreshPowerStage(SaveManager.Instance.GetMaxScrollLevel("maxInfinite"));
        RefreshUI();

        // Both global registrations are removed in OnDisable; a PLAYERDATACHANGE broadcast, such
        // as the one from GetPopAward, redraws this screen while it is enabled.
        vp_GlobalEvent.Register(EventName.PLAYERDATACHANGE, RefreshUI);
        vp_GlobalEvent.Register(EventName.RANKUI_POWERSTAGE, ShowPowerStageBySprinFes);

        GlobalLevelData.Instance.SetModeType(EN_MODETYPE.E_Infinite);
        
        // GetJumpInfinite maps the best level to a resume level; a value under 5 shows only the
        // first-battle button, otherwise continue and battle are shown. For example, 12 labels the
        // continue button with 13.
        int tempCurMaxscroll = SaveManager.Instance.GetMaxScrollLevel("maxInfinite");
        int tempCurScroll = SaveManager.Instance.GetJumpInfinite(tempCurMaxscroll);
        if (tempCurScroll < 5)
        {
            m_firstBattleButton.gameObject.SetActive(true);
            m_continuButton.gameObject.SetActive(false);
            m_battleButton.gameObject.SetActive(false);
        }
        else
        {
            m_firstBattleButton.gameObject.SetActive(false);
            m_continuButton.gameObject.SetActive(true);
            m_continueText.text = string.Format(m_continueFormat, tempCurScroll + 1);
            m_battleButton.gameObject.SetActive(true);
        }

        // Listeners are added on every enable and cleared in OnDisable with RemoveAllListeners, so
        // each button keeps one handler per enable cycle.
        m_awardCloseButton.onClick.AddListener(ClosePopAward);
        m_awardGetButton.onClick.AddListener(GetPopAward);
        m_powerStageButton.onClick.AddListener(ShowPowerStage);
        m_closePowerStageButton.onClick.AddListener(ClosePowerStage);

        m_battleButton.onClick.AddListener(VerifyPop);
        m_continuButton.onClick.AddListener(ContinuBattle);
        m_firstBattleButton.onClick.AddListener(GotoBattle);
        m_connectButton.onClick.AddListener(ConnectionFailure);
        m_uploadScoreButton.onClick.AddListener(UploadScore);

        // The Sure button is cleared here rather than in OnDisable, so re-enabling still leaves
        // exactly one GotoBattle handler on it.
        m_SureBut.onClick.RemoveAllListeners();
        m_SureBut.onClick.AddListener(GotoBattle);
        m_closePowerAward.onClick.AddListener(GetPowerAward);
        m_changeNameButton.onClick.AddListener(ChangeNickName);

        // The main-menu back event targeted at this transform returns through MainFunc.back.
        vp_TargetEvent.Register(m_trans, EventName.MAINMENUBACK, OnBackMain);
        // Snapshot taken before the rank request below is answered, so PopRankUp compares the
        // fresh server rank against the saved one.
        LastRank = (int)RankManager.Instance.PlayerRankData.m_netRank;


        // Both requests are asynchronous and skipped while the event is locked; the refreshes
        // below draw whatever RankManager already holds.
        GetRanksInfo();
        GetAwardsInfo();



        RefreshTitle();
        RefreshRuleBut();
        RefreshName();
        RefreshLocalScore();
        RefreshNetError();
        RefreshWarning();
        // The self row is redrawn after a 0.1 second TimerUtil delay, the same delay used after
        // every rank reply in this class.
        TimerUtil.In(0.1f, RefreshMyRank);
        RefreshRank();
    }
    void OnDisable()
    {
        m_awardCloseButton.onClick.RemoveAllListeners();
        m_awardGetButton.onClick.RemoveAllListeners();
        m_powerStageButton.onClick.RemoveAllListeners();
        m_closePowerStageButton.onClick.RemoveAllListeners();
        m_battleButton.onClick.RemoveAllListeners();
        m_continuButton.onClick.RemoveAllListeners();
        m_firstBattleButton.onClick.RemoveAllListeners();
        m_closePowerAward.onClick.RemoveAllListeners();
        m_changeNameButton.onClick.RemoveAllListeners();
        m_connectButton.onClick.RemoveAllListeners();
        m_uploadScoreButton.onClick.RemoveAllListeners();


        // Mirrors the registrations made in OnEnable.
        vp_TargetEvent.Unregister(m_trans, EventName.MAINMENUBACK, OnBackMain);
        vp_GlobalEvent.Unregister(EventName.PLAYERDATACHANGE, RefreshUI);
        vp_GlobalEvent.Unregister(EventName.RANKUI_POWERSTAGE, ShowPowerStageBySprinFes);
    }
    void OnBackMain()
    {
        MainFunc.back();
    }
    void ChangeNickName()
    {
        RankManager.Instance.PopSignName();
    }
    void ConnectionFailure()
    {
        // Retry for the connection button: a successful reply goes through RefreshNetStatus, which
        // redraws everything, and a failed one shows the connection-failure popup.
        MarchManager.Instance.CallMarchInfo(node => 
            {
                if (MarchManager.Instance.IsHttpSucess(node))
                {
                    RefreshNetStatus(node);
                    
                }else{
                    RankManager.Instance.PopConnenctionFailure();
                }
            });
    }
    void UploadScore()
    {
        // m_canUpload is a shared gate against repeated taps; it is cleared here and set again on
        // every reply path in OnCallMarchInfo and OnCommitLocalNetScore.
        if (MarchManager.Instance.m_canUpload)
        {
            MarchManager.Instance.m_canUpload = false;
            MarchManager.Instance.CallMarchInfo(OnCallMarchInfo);
        }
    }
    void OnCallMarchInfo(JSONNode node)
    {
        if (MarchManager.Instance.IsHttpSucess(node))
        {
            RefreshNetStatus(node);
            // The local score is committed only while the event is in progress; in the reward
            // phase the upload button is hidden and a dialog explains why.
            if (MarchManager.Instance.m_isMarchProcess)
            {
                MarchManager.Instance.CommitLocalNetScore(OnCommitLocalNetScore);
            }
            else
            {
                MarchManager.Instance.m_canUpload = true;
                m_uploadScoreButton.gameObject.SetActive(false);

                PopUiManager.GetInstance().ShowPresentPopUI(PopUiManager.EN_PopType.e_CustomDialog, "当前为活动奖励领取阶段，\n无法上传积分", false, 0);
            }

        }
        else
        {
            // On a failed info request the gate is reopened so the player can tap upload again.
            PopUiManager.GetInstance().ShowPresentPopUI(PopUiManager.EN_PopType.e_CustomDialog, "网络连接错误！", false, 0);
            MarchManager.Instance.m_canUpload = true;
        }
    }
    void OnCommitLocalNetScore(JSONNode node)
    {
        if (MarchManager.Instance.IsHttpSucess(node))
        {
           
            // On a successful commit the server's score replaces the stored one, and the award
            // flag is cleared before saving and requesting fresh ranks and awards.
            RankManager.Instance.PlayerRankData.m_id = SaveManager.Instance.GetUID();
            RankManager.Instance.PlayerRankData.m_netScore = node["score"].AsInt;
            RankManager.Instance.PlayerRankData.m_isGetAward = false;
            RankManager.Instance.Save();
            GetRanksInfo();
            RefreshName();
            TimerUtil.In(0.1f, RefreshMyRank);
            RefreshRank();

            GetAwardsInfo();
        }
        else
        {
            //如果status==3（不可上传）
            if (node != null && node["status"] != null && node["status"].AsInt==3)
            {
                // The gate is reopened here because the early return skips the shared reset at the
                // end of the method.
                MarchManager.Instance.m_canUpload = true;
                return;
            }

            // Any other failure shows the commit-score popup and falls through to reopen the gate.
            PopUiManager.GetInstance().ShowPopUI(PopUiManager.EN_PopType.e_CommitScore, true);
            
        }

        // Reached after success and after the non-status-3 failure, so both paths allow another
        // upload.
        MarchManager.Instance.m_canUpload = true;

    }

    void RefreshNetStatus(JSONNode node)
    {
        // Copies the event info into MarchManager: the lock is open only for the exact text
        // "open", and the in-progress state only for "process".
        MarchManager.Instance.m_isMarchunlock = node["marchlock"].Value == "open" ? true : false;
        MarchManager.Instance.m_marchRule = node["rules_instruction"].Value;
        MarchManager.Instance.m_marchAward = node["rewards_instruction"].Value;
        MarchManager.Instance.m_isMarchProcess = node["marchstate"].Value == "process" ? true : false;

        MarchManager.Instance.m_id_ranking = node["id_ranking"].Value;
           
        // Marks event info as received; RefreshRuleBut and RefreshNetError use this to tell a
        // connection failure apart from a closed event.
        MarchManager.Instance.m_marchIsNet = true;

        // When a new ranking id arrives while the event is open and in progress, the local endless
        // progress is reset (score and fight time to 0, both wave counters to 1). The new id is
        // then saved so the reset happens only once per id.
        if (SaveManager.Instance.loadIdRanking() != MarchManager.Instance.m_id_ranking &&
            MarchManager.Instance.m_isMarchunlock && MarchManager.Instance.m_isMarchProcess)
        {
            SaveManager.Instance.SetMaxScrollLevelScore("maxInfinite", 0);
            SaveManager.Instance.SetFightTime("maxInfinite", 0);
            SaveManager.Instance.SetStarTwaveNum("maxInfinite", 1);
            SaveManager.Instance.SetCurTwaveNum("maxInfinite", 1);

            SaveManager.Instance.saveIdRanking(MarchManager.Instance.m_id_ranking);
        }

        // Repeats the OnEnable refresh sequence so the whole screen reflects the new event state.
        GetRanksInfo();
        GetAwardsInfo();
        RefreshTitle();
        RefreshRuleBut();
        RefreshName();
        RefreshLocalScore();
        RefreshNetError();
        RefreshWarning();
        TimerUtil.In(0.1f, RefreshMyRank);
        RefreshRank();
    }

    public void GetRanksInfo()
    {
        // Nothing is requested while the event is locked; the rows keep showing RankManager's
        // cached enemy list.
        if (MarchManager.Instance.m_isMarchunlock)
        {
            MarchManager.Instance.CallRanks(ReceiveRanksInfo, false);
        }

    }
    private void ReceiveRanksInfo(JSONNode node)
    {

        // Unity's overloaded null test is true once the object is destroyed, so a reply that
        // arrives after the screen is gone is ignored.
        if (m_trans == null)
        {
            return;
        }


        if (MarchManager.Instance.IsHttpSucess(node))
        {
            RankManager.Instance.PlayerRankData.m_id = SaveManager.Instance.GetUID();
            RankManager.Instance.PlayerRankData.m_netScore = node["score"].AsInt;
            // Server ranks are zero-based and stored one-based: a server 0 becomes rank 1, and a
            // server -1 becomes 0, which the check below and RefreshMyRank treat as unranked.
            RankManager.Instance.PlayerRankData.m_netRank = node["rank"].AsInt + 1;

            if (RankManager.Instance.PlayerRankData.m_netRank <= 0)
            {
                RankManager.Instance.PlayerRankData.m_isGetAward = false;
            }

            // The enemy list is emptied before refilling, so a "null" ranks field leaves it empty.
            RankManager.Instance.EnemyRankDatas.Clear();

            // The ranks field carries JSON as a string value, so it is parsed a second time into
            // an array.
            if (node["ranks"].Value != "null")
            {
                JSONArray rankInfo = JSON.Parse(node["ranks"].Value) as JSONArray;
                for (int i = 0; i < rankInfo.Count; i++)
                {
                    JSONNode n = rankInfo[i];
                    RankData data = new RankData();
                    data.m_netRank = n["rank"].AsInt + 1;
                    data.m_nikeName = n["name"].Value;
                    data.m_netScore = n["score"].AsInt;
                    RankManager.Instance.EnemyRankDatas.Add(data);
                }
            }


            // After saving, the rows are rebuilt and PopRankUp compares against LastRank. The
            // warning is hidden last, after RefreshRank has just shown it whenever rows exist, so
            // a successful reply ends with it hidden.
            RankManager.Instance.Save();
            TimerUtil.In(0.1f, RefreshMyRank);
            RefreshRank();
            PopRankUp();
            m_warningNet.SetActive(false);
        }

        // Runs on both success and failure so the error panel matches the current row data.
        RefreshNetError();

      
    }

    public void GetAwardsInfo()
    {
        if (MarchManager.Instance.m_isMarchunlock)
        {
            MarchManager.Instance.CallAwards(ReceiveAwardsInfo);
        }

    }

    private void ReceiveAwardsInfo(JSONNode node)
    {
        if (m_trans == null)
        {
            return;
        }


        // A null reply keeps the previous award table; otherwise the table is rebuilt with one
        // entry per array element, in array order.
        if (node != null)
        {
            RankManager.Instance.m_netRankAwards.Clear();

            JSONArray rankInfo = node as JSONArray;
            for (int i = 0; i < rankInfo.Count; i++)
            {
                ST_NETRANKAWARD netAward = new ST_NETRANKAWARD();
                netAward.awards = new List<ObjectInfo>();

                JSONArray rewardAward = rankInfo[i]["reward"] as JSONArray;
                for (int j = 0; j < rewardAward.Count; j++)
                {
                    ObjectInfo rewardObject = new ObjectInfo();
                    // The numeric type from the server is cast straight to EN_ObjectType, and id
                    // and num are copied unchanged.
                    rewardObject.objectType = (EN_ObjectType)rewardAward[j]["type"].AsInt;
                    rewardObject.objectId = rewardAward[j]["id"].AsInt;
                    rewardObject.objectNum = rewardAward[j]["num"].AsInt;
                    netAward.awards.Add(rewardObject);
                }
               
                RankManager.Instance.m_netRankAwards.Add(netAward);



            }

        }

    }
   
    public void CommitCellNum(string number, int rank)
    {
        // Sends the typed number with the player's current rank and blocks further commits until
        // the reply arrives.
        MarchManager.Instance.CallCommitCellNum(ReceiveCommitCellNum, number, rank);
        m_canCommitNum = false;
    }

    private void ReceiveCommitCellNum(JSONNode node)
    {
        if (m_trans == null)
        {
            return;
        }

        // Success marks the rank award as claimed, saves, redraws the self row and closes the
        // phone panel; failure leaves the panel open for another try.
        if (MarchManager.Instance.IsHttpSucess(node))
        {
            RankManager.Instance.PlayerRankData.m_isGetAward = true;
            SaveManager.Instance.SaveRankData(RankManager.Instance.PlayerRankData);
            RefreshMyRank();
            m_cellNum.SetActive(false);
            PopUiManager.GetInstance().ShowPresentPopUI(PopUiManager.EN_PopType.e_CustomDialog, "提交成功！", false, 0);
        }
        else
        {
            PopUiManager.GetInstance().ShowPresentPopUI(PopUiManager.EN_PopType.e_CustomDialog, "请重新提交！", false, 0);
        }

        m_canCommitNum = true;
    }

    private void RefreshRank()
    {

        // Every previous row is destroyed before rebuilding, so the grid always mirrors
        // EnemyRankDatas in the same order.
        for (int i = 0; i < m_rankList.Count; i++)
        {
            GameObject.Destroy(m_rankList[i].gameObject);
        }
        m_rankList.Clear();
        m_rankDataList.Clear();

        GameObject go = null;

        for (int i = 0; i < RankManager.Instance.EnemyRankDatas.Count; i++)
        {
            go = GameObject.Instantiate(m_rankItem.gameObject);
            go.SetActive(true);
            RankItem ri = go.GetComponent<RankItem>();
            // Local position, rotation and scale are reset after reparenting so clones match the
            // template inside the grid, whose layout then places them.
            go.transform.SetParent(m_verticalGrid.transform);
            go.transform.localPosition = Vector3.zero;
            go.transform.localEulerAngles = Vector3.zero;
            go.transform.localScale = Vector3.one;
            ri.UpdateUI(RankManager.Instance.EnemyRankDatas[i]);
            // Back reference that lets each row call public methods on this screen.
            ri.m_parentUI = this;
            m_rankList.Add(ri);
            m_rankDataList.Add(RankManager.Instance.EnemyRankDatas[i]);

        }


     
        RefreshWarning();
    }
    private void RefreshMyRank()
    {
        // Both elements start hidden; while the event is unlocked exactly one appears, the self
        // row when ranked (rank above 0) or the not-ranked label otherwise, and when locked
        // neither shows.
        m_myRankItem.gameObject.SetActive(false);
        m_dontRank.SetActive(false);
        if (MarchManager.Instance.m_isMarchunlock)
        {
       
            if ((int)RankManager.Instance.PlayerRankData.m_netRank > 0)
            {
                m_myRankItem.gameObject.SetActive(true);
                m_myRankItem.m_parentUI = this;
                m_myRankItem.UpdateUI(RankManager.Instance.PlayerRankData);


            }
            else
            {
                m_dontRank.SetActive(true);
            }
        }
    }
    private void RefreshRuleBut()
    {
        //规则奖励按钮
        m_ruleButton.SetActive(MarchManager.Instance.m_marchIsNet);
        // The rank refresh button appears only while the event is unlocked, because UpdateRank
        // sends nothing otherwise.
        m_RefreshRank.SetActive(MarchManager.Instance.m_isMarchunlock);
    }
    private void RefreshWarning()
    {
        // The warning follows the row count: shown with at least one row, hidden with none.
        if (m_rankList.Count > 0)
        {
            m_warningNet.SetActive(true);
        }
        else
        {
            m_warningNet.SetActive(false);
        }
    }

    private void RefreshNetError()
    {
        // Everything is hidden first, and at most one message comes back on below; an empty list
        // with event info received and the event unlocked shows nothing.
        m_rankNetError.gameObject.SetActive(false);
        //排行榜网络出错
        GameObject net = m_rankNetError.Find("text_neterror").gameObject;
        GameObject noAttr = m_rankNetError.Find("text_nohuodong").gameObject;

        net.SetActive(false);
        noAttr.SetActive(false);

        m_connectButton.gameObject.SetActive(false);

        if (m_rankDataList.Count == 0)
        {


            // Event info received but the event locked shows the no-event text without a retry
            // button.
            if (MarchManager.Instance.m_marchIsNet && !MarchManager.Instance.m_isMarchunlock)
            {
                m_rankNetError.gameObject.SetActive(true);
                noAttr.SetActive(true);

            }
            // No event info shows the network-error text and the retry button that calls
            // ConnectionFailure.
            if (!MarchManager.Instance.m_marchIsNet)
            {
                m_rankNetError.gameObject.SetActive(true);
                net.SetActive(true);
                m_connectButton.gameObject.SetActive(true);
            }
        }
    }

    //最高积分
    private void RefreshLocalScore()
    {
        // Shows the best locally saved endless score, not the server score.
        m_highestScoreText.text = string.Format("{0}", SaveManager.Instance.GetMaxScrollLevelScore("maxInfinite"));
    }
    /// <summary>
    /// Name priority: the locally saved net name, then the nickname in the rank data; with neither,
    /// the whole name row is hidden.
    /// </summary>
    private void RefreshName()
    {

        //先判断玩家本地
        if (string.IsNullOrEmpty(SaveManager.Instance.GetPlayerNetName()))
        {

            //再判断排行榜数据
            if (string.IsNullOrEmpty(RankManager.Instance.PlayerRankData.m_nikeName))
            {
                // This hides the parent row, which also holds the refresh and rename buttons found
                // in Awake.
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
            m_playerNickNameText.transform.parent.gameObject.SetActive(true);
            m_playerNickNameText.text = SaveManager.Instance.GetPlayerNetName();
        }
     






    }

    private void RefreshTitle()
    {
        // Three titles: event open and in progress, event open in the reward phase, or event
        // locked; the upload button shows only in the first case.
        if (MarchManager.Instance.m_isMarchunlock)
        {
            if (MarchManager.Instance.m_isMarchProcess)
            {
                m_title.text = "枪王争霸赛-进行阶段";
            }
            else
            {
                m_title.text = "枪王争霸赛-奖励阶段";
            }
        }else{
            m_title.text = "无尽积分榜";
        }
        m_uploadScoreButton.gameObject.SetActive(MarchManager.Instance.m_isMarchProcess && MarchManager.Instance.m_isMarchunlock);
    }

    private void PopRankUp()
    {
        // Shows the rank-up popup only when the rank number got smaller from a known positive
        // LastRank. For example, LastRank 15 and current 9 show 6. LastRank is updated only when
        // the popup shows.
        int cur = (int)RankManager.Instance.PlayerRankData.m_netRank;
        if (LastRank > cur && LastRank > 0)
        {
            m_rankUp.SetActive(true);
            m_rankUpText.text = string.Format(m_rankUpFormat, LastRank - cur);
            LastRank = cur;
        }


    }


    public void ShowPopAward(int rewardID, EN_AWARDSTATE state, RankData data, int uiRank, string rankText)
    {
        // The table is looked up with rewardID minus 1; a null result returns before the popup
        // opens.
        m_curPopAwards = RankManager.Instance.GetRewardByID(rewardID - 1); ;
        if (m_curPopAwards == null)
        {
            return;
        }

        m_popAward.gameObject.SetActive(true);
        // Inactive children are included so slots hidden by an earlier, shorter reward list are
        // reused; the template sits outside AwardPanel and is not counted.
        List<AwardItem> items = m_popAwardGrid.transform.GetComponentsInChildren<AwardItem>(true).ToList();
        int temp = items.Count;
      
        m_titleText.text = string.Format("第{0}名奖励", rankText);
        // Resizes the slot list to the reward count. For example, 2 slots and 5 rewards clone 3
        // more, while 4 slots and 2 rewards hide and drop slots 3 and 2, so afterwards the list
        // has one slot per reward.
        if (m_curPopAwards.Count > temp)
        {
            GameObject go = null;
            for (int i = m_curPopAwards.Count - temp; i > 0; i--)
            {
                go = GameObject.Instantiate(m_awardItem.gameObject);
                go.SetActive(true);
                go.transform.SetParent(m_popAwardGrid.transform);
                go.transform.localPosition = Vector3.zero;
                go.transform.localEulerAngles = Vector3.zero;
                go.transform.localScale = Vector3.one;
                AwardItem ei = go.GetComponent<AwardItem>();
                items.Add(ei);
            }
        }
        else
        {
            for (int i = temp - 1; i > m_curPopAwards.Count - 1; i--)
            {
                items[i].gameObject.SetActive(false);
                items.RemoveAt(i);
            }
        }
        // A weapon reward is shown in the separate weapon panel instead of its grid slot; with
        // several weapons each overwrites the panel, so the last one shown wins.
        m_weaponShowGo.SetActive(false);
        for (int i = 0; i < items.Count; i++)
        {
            if (m_curPopAwards[i].objectType != EN_ObjectType.ObjectWeapen)
            {
                items[i].gameObject.SetActive(true);
                items[i].UpdateUI(m_curPopAwards[i]);
            }
            else
            {
                items[i].gameObject.SetActive(false);
                m_weaponShowGo.SetActive(true);
                m_weaponName.text = wpnConfig.Instance().getById(m_curPopAwards[i].objectId.ToString(), "wpn_name");
                m_weaponIcon.sprite = IconManager.Instance.GetSpriteByImgName(wpnConfig.Instance().getById(m_curPopAwards[i].objectId.ToString(), "wpn_config"));
            }
        }

        // Close is offered only for e_UnComplete and Get only for e_Complete; any other state
        // shows neither button.
        m_awardCloseButton.gameObject.SetActive(state == EN_AWARDSTATE.e_UnComplete);
        m_awardGetButton.gameObject.SetActive(state == EN_AWARDSTATE.e_Complete);
    }
    private void ClosePopAward()
    {
        AudioMusicManager.PlayEffectByID("UI_button");
        m_popAward.SetActive(false);
    }
    public void GetPopAward()
    {
        AudioMusicManager.PlayEffectByID("UI_button");
        // Each reward is granted with the same second argument of 13. The PLAYERDATACHANGE
        // broadcast then reaches RefreshUI, and the claimed flag is saved.
        for (int i = 0; i < m_curPopAwards.Count; i++)
        {
            AddObjectManager.Instance.AddObjectByObjectInfo(m_curPopAwards[i], 13);
        }
        vp_GlobalEvent.Send(EventName.PLAYERDATACHANGE);

        m_popAward.SetActive(false);

        RankManager.Instance.PlayerRankData.m_isGetAward = true;
        SaveManager.Instance.SaveRankData(RankManager.Instance.PlayerRankData);
        RefreshMyRank();
    }

    #region PowerStage

    private void CreatePowerStageItem()
    {
        // One item per PowerStages entry, created in array order, so item i always matches stage i
        // in the later loops.
        powerStageList = new List<PowerStageItem>();
        m_powerStageItem.gameObject.SetActive(false);
        int temp = RankManager.Instance.PowerStages.Length;
        GameObject go = null;

        for (int i = 0; i < temp; i++)
        {
            go = GameObject.Instantiate(m_powerStageItem.gameObject);
            go.SetActive(true);
            PowerStageItem powerItem = go.GetComponent<PowerStageItem>();
            go.transform.SetParent(m_powerStageGrid.transform);
            go.transform.localPosition = Vector3.zero;
            go.transform.localEulerAngles = Vector3.zero;
            go.transform.localScale = Vector3.one;
            powerItem.m_parentUI = this;

            powerStageList.Add(powerItem);

            // Fills each item with its stage's rewards and index right away; ShowPowerStage
            // repeats this on every open.
            ObjectInfo[] infos = RankManager.Instance.GetReward(RankManager.Instance.PowerStages[i].m_rewardID);
            powerItem.UpdateUI(infos, i);
        }

        m_powerStage.SetActive(false);
    }
    private void ShowPowerStage()
    {
        AudioMusicManager.PlayEffectByID("UI_button");
        m_powerStage.SetActive(true);
        (m_powerStageGrid.transform as RectTransform).anchoredPosition = new Vector2(0, -700);
        int temp = powerStageList.Count;
        for (int i = 0; i < temp; i++)
        {
            ObjectInfo[] infos = RankManager.Instance.GetReward(RankManager.Instance.PowerStages[i].m_rewardID);
            powerStageList[i].UpdateUI(infos, i);
        }
    }
    /// <summary>
    /// Opened from the RANKUI_POWERSTAGE event; unlike ShowPowerStage it refreshes only the claim
    /// states, and it sets the scrollbar to 0.66, which ClosePowerStage resets to 1.
    /// </summary>
    private void ShowPowerStageBySprinFes()
    {
        AudioMusicManager.PlayEffectByID("UI_button");
        m_powerStage.SetActive(true);
        (m_powerStageGrid.transform as RectTransform).anchoredPosition = new Vector2(0, -700);
        int temp = powerStageList.Count;
        for (int i = 0; i < temp; i++)
        {
            powerStageList[i].UpdateState((EN_AWARDSTATE)RankManager.Instance.PowerStages[i].m_state);
        }

        m_bar.value = 0.66f;
    }
    private void ClosePowerStage()
    {
        AudioMusicManager.PlayEffectByID("UI_button");
        m_bar.value = 1;
        m_powerStage.SetActive(false);
    }



    public void ShowPowerAward(ObjectInfo[] infos)
    {
        // Weapon panel starts hidden and turns on only if a weapon entry is found; the slot
        // resizing matches ShowPopAward, against the power-award grid.
        m_powerWeaponGo.SetActive(false);
        m_getPowerAwardGo.SetActive(true);

        m_curPowerAwards = infos;

        List<AwardItem> items = m_powerAwardGrid.transform.GetComponentsInChildren<AwardItem>(true).ToList();
        int temp = items.Count;

        if (m_curPowerAwards.Length > temp)
        {
            GameObject go = null;
            for (int i = m_curPowerAwards.Length - temp; i > 0; i--)
            {
                go = GameObject.Instantiate(m_powerAwardItem.gameObject);
                go.SetActive(true);
                go.transform.SetParent(m_powerAwardGrid.transform);
                go.transform.localPosition = Vector3.zero;
                go.transform.localEulerAngles = Vector3.zero;
                go.transform.localScale = Vector3.one;
                AwardItem ei = go.GetComponent<AwardItem>();
                items.Add(ei);
            }
        }
        else
        {
            for (int i = temp - 1; i > m_curPowerAwards.Length - 1; i--)
            {
                items[i].gameObject.SetActive(false);
                items.RemoveAt(i);
            }
        }
        for (int i = 0; i < items.Count; i++)
        {
            if (m_curPowerAwards[i].objectType != EN_ObjectType.ObjectWeapen)
            {
                items[i].gameObject.SetActive(true);
                items[i].UpdateUI(m_curPowerAwards[i]);
            }
            else
            {
                items[i].gameObject.SetActive(false);
                m_powerWeaponGo.SetActive(true);
                m_powerWeaponName.text = wpnConfig.Instance().getById(m_curPowerAwards[i].objectId.ToString(), "wpn_name");
                m_powerWeaponIcon.sprite = IconManager.Instance.GetSpriteByImgName(wpnConfig.Instance().getById(m_curPowerAwards[i].objectId.ToString(), "wpn_config"));
                // SetNativeSize sizes the icon to its sprite, which the rank-award popup does not
                // do.
                m_powerWeaponIcon.SetNativeSize();
            }
        }
    }

    public void GetPowerAward()
    {
        // Only weapon entries produce a tip here; other entries just close the popup.
        AudioMusicManager.PlayEffectByID("UI_button");
        m_getPowerAwardGo.SetActive(false);
        for (int i = 0; i < m_curPowerAwards.Length; i++)
        {
            if (m_curPowerAwards[i].objectType == EN_ObjectType.ObjectWeapen)
            {
                PushManager.PushWeaponTip(new int[] { m_curPowerAwards[i].objectId },EN_WEAPONTIPTYPE.e_GetSuccess);
            }
        }

        //刷新状态
        int temp = powerStageList.Count;
        // Each item's state is reloaded from RankManager, then PLAYERDATACHANGE triggers RefreshUI
        // to update the chest effects.
        for (int i = 0; i < temp; i++)
        {
            powerStageList[i].UpdateState((EN_AWARDSTATE)RankManager.Instance.PowerStages[i].m_state);
        }
        vp_GlobalEvent.Send(EventName.PLAYERDATACHANGE);
    }

    #endregion


    public bool CanGetAward()
    {
        // True as soon as any stage is e_Complete; an empty stage array returns false.
        for (int i = 0; i < RankManager.Instance.PowerStages.Length; i++)
        {
            if (RankManager.Instance.PowerStages[i].m_state == (int)EN_AWARDSTATE.e_Complete)
            {
                return true;
            }
        }
        return false;
    }

    //是否全部领取完毕
    public bool IsGetAllAwardOver()
    {
        // True only when every stage is e_GetOver, so an empty stage array also counts as all
        // claimed.
        for (int i = 0; i < RankManager.Instance.PowerStages.Length; i++)
        {
            if (RankManager.Instance.PowerStages[i].m_state != (int)EN_AWARDSTATE.e_GetOver)
            {
                return false;
            }
        }
        return true;
    }

    public void RefreshUI()
    {
        // The chest effects are cleared and then chosen: claimable shows both effects, all claimed
        // hides the button image and shows the no-award mark, and otherwise only the idle effect
        // shows.
        RefreshName();
        RefreshMyRank();
        m_unEffect.SetActive(false);
        m_noAward.SetActive(false);
        m_finishEffect.SetActive(false);
        if (CanGetAward())
        {
            m_unEffect.SetActive(true);
            m_finishEffect.SetActive(true);
        }
        else if (IsGetAllAwardOver())
        {
            m_powerStageButton.GetComponent<Image>().enabled = false;
            m_noAward.SetActive(true);
        }
        else
        {
            m_unEffect.SetActive(true);
        }
    }

    //--------活动信息

    public void CloseMarchInfo()
    {
        AudioMusicManager.PlayEffectByID("UI_button");
        m_marchInfo.SetActive(false);
    }
    public void OpenMarchInfo()
    {
        // The rule text from the event info has its "&#10;" entities replaced with real newlines
        // before display.
        AudioMusicManager.PlayEffectByID("UI_button");
        m_marchInfo.SetActive(true);

        //具体规则
        //说明规则
        m_ruleDescText.text = MarchManager.Instance.m_marchRule.Replace("&#10;", "\n");

    }



    public void CloseRankUp()
    {
        AudioMusicManager.PlayEffectByID("UI_button");
        m_rankUp.SetActive(false);
    }
    public void OpenCellNum()
    {
        // Opens the phone number panel; CommitNum sends what is typed there.
        m_cellNum.SetActive(true);
    }
    public void CloseCellNum()
    {
        AudioMusicManager.PlayEffectByID("UI_button");
        m_cellNum.SetActive(false);
    }

    public void CommitNum()
    {
        AudioMusicManager.PlayEffectByID("UI_button");
        // Ignored while an earlier commit is still waiting; the text is read from the input's Text
        // child together with the stored rank.
        if (m_canCommitNum)
        {
            CommitCellNum(m_cellNumText.text, (int)RankManager.Instance.PlayerRankData.m_netRank);
        }
    }



    public void UpdateRank()
    {
        // Asks for ranks with the flag set to true, unlike GetRanksInfo; RefreshWarning runs at
        // once on the existing rows, before the reply rebuilds them.
        if (MarchManager.Instance.m_isMarchunlock)
        {
            MarchManager.Instance.CallRanks(ReceiveRanksInfo, true);
            RefreshWarning();
        }
    }

    /// <summary>
    /// 进行战斗
    /// </summary>
    void DoBattle()
    {
        // Sets endless mode, records the join and the level report, then loads the loading scene;
        // callers must set the scroll level count before calling it.
        AudioMusicManager.PlayEffectByID("UI_button");
        GlobalLevelData.Instance.SetModeType(EN_MODETYPE.E_Infinite);
        UDActMgr.Instance.StatisticsData(EN_CDTYPE.joinEndless, 1);
        DataReportManager.instance.levelRecordInfinite(GlobalLevelData.Instance.GetCurrentSelectLevelName(), 6);
        Application.LoadLevel("loading");
    }
    void GotoBattle()
    {
        // A new run always starts from level count 0.
        GlobalLevelData.Instance.SetScrollLevelCount(0);
        DoBattle();
    }
    void VerifyPop()
    {
        // In the event's reward phase a confirmation popup opens first, and its Sure button calls
        // GotoBattle; otherwise the battle starts right away.
        if(MarchManager.Instance.m_isMarchunlock && !MarchManager.Instance.m_isMarchProcess){
            m_verifyPop.SetActive(true);
        }else 
        {
            GotoBattle();
        }
    }
    /// <summary>
    /// 继续之前的战斗
    /// </summary>
    void ContinuBattle()
    {
        GlobalLevelData.Instance.SetModeType(EN_MODETYPE.E_Infinite);
        int tempCurScroll = SaveManager.Instance.GetMaxScrollLevel("maxInfinite");
      
        // Resumes from the same GetJumpInfinite value that OnEnable shows on the continue label
        // minus one.
        GlobalLevelData.Instance.SetScrollLevelCount(SaveManager.Instance.GetJumpInfinite(tempCurScroll));

        DoBattle();
    }

    public void TextUpGotoBattle()
    {
        // Debug-only start at a typed level; int.Parse throws on text that is not a whole number.
        if (Debug.isDebugBuild || Application.platform == RuntimePlatform.WindowsEditor)
        {
            string tempInputField = transform.Find("root/InputField").GetComponent<InputField>().text;
            GlobalLevelData.Instance.SetScrollLevelCount(int.Parse(tempInputField));
            DoBattle();
        }
    }

}
