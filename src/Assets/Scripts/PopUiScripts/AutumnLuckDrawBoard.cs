/*
 * Drives the lucky-draw wheel popup: eight prize slots around a turntable, a chance counter and a
 * draw button. On enable, mReset grants draw chances from the player's saved progress while the
 * activity is open, loads the prize list and fills the slots. A draw asks the manager for a result
 * and updates the saved counts. A coroutine then walks a highlight around the slots to the won one
 * and shows the reward. Slots are also refreshed when Update sees the manager's NetOK flag, and
 * the count and button state are re-read whenever the AWARD_SUCCESS global event fires.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using AOT;
using UnityEngine.UI;
using Network;
using BestHTTP;
using pvp;
using static GameDefine;

public class AutumnLuckDrawBoard : MonoBehaviour {
    private Transform _transform;
    #region UI
    private Button m_closeButtonB;
    private Button m_Draw;
    private GameObject m_prizeItemObj;
    private GameObject m_Special;
    private Image m_turnTableI;
    private Text m_activeIntroduceT;
    private Text m_drawNumT;
    private Text m_timeTextT;
    #endregion
    #region Data
    private int m_frequency;
    private AutumnLuckDarwMag.AutumnPrizeInfo m_AutumnDrawStruct;
    private BestHTTP.HTTPRequest request;
    private List<AutumnLuckDarwMag.AutumnDrawObjectInfo> m_AutumnDrawList;
    private List<AutumnLuckDrawPrizeItem> m_prizeItemList;
    private GameDefine.GetTruthRewardInfo m_getTruthRewardstruct;
    private List<GameDefine.ObjectInfo> m_InterAwardList;
    private GameDefine.ObjectInfo m_objectInfo;
    private List<GameObject> m_prizeItemObjList=new List<GameObject>();
    private GameObject m_mask;
    private CodeStage.AntiCheat.ObscuredTypes.ObscuredBool m_canDrawBool;
    private int m_drawNum = 0;
    private int m_levelNum = 0;
    /// <summary>
    /// The number of steps in two full laps of the eight slots for the spin animation. It also sets
    /// the limit on total draws checked in ResetChangeDraw.
    /// </summary>
    private int m_NumOf_Turns = 16;
    #endregion    
    #region Unity Method
    /// <summary>
    /// Awake runs before the first OnEnable, so the UI references and lists already exist when
    /// mReset uses them.
    /// </summary>
    private void Awake() {
        init();
        RegisterAllMessages();
        executeInit();
    }
    private void OnEnable() {
        mReset();
    }
    private void OnDisable() {
    }
    private void OnDestroy() {
        UnregisterAllMessages();        
    }
    #endregion
    #region Init
    private void init() {
        _transform = transform;
        m_closeButtonB = _transform.Find("mask/CloseButton").GetComponent(typeof(Button)) as Button;
        m_turnTableI = _transform.Find("mask/TurnTable").GetComponent(typeof(Image)) as Image ;
        m_activeIntroduceT = _transform.Find("mask/activeTitle/ActiveIntroduce").GetComponent(typeof(Text)) as Text;
        m_drawNumT = _transform.Find("mask/drawTxt/DrawNum").GetComponent(typeof(Text)) as Text;
        m_timeTextT = _transform.Find("mask/TimeText").GetComponent(typeof(Text)) as Text;
        m_Draw = _transform.Find("mask/TurnTable/bg_btnDraw").GetComponent(typeof(Button)) as Button;        
        m_Special = _transform.Find("mask/TurnTable/Special").gameObject;
        m_mask = _transform.Find("mask").gameObject;
        // Slots bg_0 to bg_7 are stored in order, so list index k is the slot for gridId k+1.
        for (int i = 0; i < 8; i++)
        {
            m_prizeItemObj = _transform.Find("mask/TurnTable/bg_" + i).gameObject;
            m_prizeItemObjList.Add(m_prizeItemObj);          
        }       
    }

    private void RegisterAllMessages() {
        m_closeButtonB.onClick.AddListener(ResponseCloseButton);
        m_Draw.onClick.AddListener(ResponseDrawButton);
        vp_GlobalEvent.Register(EventName.AWARD_SUCCESS, new vp_GlobalCallback(ResetChangeDraw));        
    }
    private void UnregisterAllMessages() {
        m_closeButtonB.onClick.RemoveAllListeners();
        m_Draw.onClick.RemoveAllListeners();
        vp_GlobalEvent.Unregister(EventName.AWARD_SUCCESS, new vp_GlobalCallback(ResetChangeDraw));
    }
    private void executeInit() {
        m_AutumnDrawList = new List<AutumnLuckDarwMag.AutumnDrawObjectInfo>();
        m_prizeItemList = new List<AutumnLuckDrawPrizeItem>();
        m_getTruthRewardstruct = new GameDefine.GetTruthRewardInfo();
        m_InterAwardList = new List<GameDefine.ObjectInfo>();      
    }
    #endregion
    #region Update
    private void Update()
    {
        // NetOK works as a one-shot signal. The slots are refreshed once, then the flag is cleared
        // so later frames skip this until it is set again.
        if (AutumnLuckDarwMag.Internals.NetOK)
        {
            ResetItem();
            AutumnLuckDarwMag.Internals.NetOK = false;
        }

    }
    #endregion
    #region Reset
    void mReset()
    {
        PopGiftManager.ActiveControl.ActiveControlInfo m_AutumnActive = PopGiftManager.Internals.ActiveControls.GetActiveInfo(PopGiftManager.ActiveType.EnmActiveTypePassThrough);
        if (m_AutumnActive.IsInOpen())
        {
            // Shows the reward window as a start–end range, each date formatted as month and day.
            m_timeTextT.text = string.Format("{0}{1}{2}", m_AutumnActive.m_reward_str_time.ToString("MM月dd日"), "-", m_AutumnActive.m_reward_end_time.ToString("MM月dd日"));
            m_activeIntroduceT.text = string.Format("活动说明：{0}",m_AutumnActive.m_rule);
            System.DateTime m_CurTime = GlobalData.CurrentTime;
            m_levelNum = SaveManager.Instance.getGeneralMaxPassLevel();
            #region 01/29
            //1、第一次进入是否大于昨天的签到日期
            if (AutumnLuckDarwMag.Internals.IsSetlastEnterPass(m_CurTime))
            {
                // Chance counts are passed as amounts to add, in the same way a draw later passes
                // -1.
                SaveManager.Instance.SavePassThroughNum(1);
                if (!SaveManager.Instance.GetReadMaxLevel())
                {
                    // On the first read only, one chance is granted for every five levels cleared,
                    // using integer division. A max level of 23 gives 4 chances on top of the 1
                    // above, and the chapter mark is saved as 4 so that later visits count only
                    // new chapters.
                    SaveManager.Instance.SavePassThroughNum(m_levelNum / 5);

                    SaveManager.Instance.SaveReadMaxLevel(true);
                    SaveManager.Instance.SaveMaxChapter(m_levelNum / 5);
                }
            }

            //2、如果历史保存章数小于当前积累数（XX章后 n次抽奖机会 注：n=通关分数段）
            if (AutumnLuckDarwMag.Internals.IsSetPassNewChapter() != 0)
            {
                // IsSetPassNewChapter is called twice here. Its nonzero result is the number of
                // chances added, and the chapter mark then moves to the current level / 5.
                SaveManager.Instance.SavePassThroughNum(AutumnLuckDarwMag.Internals.IsSetPassNewChapter());
                SaveManager.Instance.SaveMaxChapter(m_levelNum / 5);
            }
            SaveManager.Instance.SetNewPassThroughTime(m_CurTime.ToString());
            #endregion
        }else
        {
            m_activeIntroduceT.text = "活动已结束";
        }
        // The prize list is loaded even after the activity has ended, so the wheel still shows its
        // prizes.
        m_AutumnDrawList = AutumnLuckDarwMag.Internals.GetAutumnDrawObjectList();
        ResetItem();
        ResetChangeDraw();
    }
    void ResetChangeDraw()
    {
        m_drawNum =SaveManager.Instance.GetPassThroughNum();
        init();
        m_drawNumT.text = m_drawNum.ToString();
        // Drawing is allowed only when a chance is left and fewer than 16 draws have been made. At
        // a total of 15 the button is active; after the 16th draw the total is 16 and the button
        // stays greyed out.
        if (m_drawNum >0 && SaveManager.Instance.GetPassThroughTotal() <= m_NumOf_Turns - 1)
        {
            m_Draw.GetComponent<Image>().color = new Color(1, 1, 1);
            m_Draw.enabled = true;
        }
        else
        {
            m_Draw.GetComponent<Image>().color = new Color(0.5f, 0.5f, 0.5f);
            m_Draw.enabled = false;
        }
    }
    #endregion    
    void ResetItem()
    {
        // Clearing the list first makes m_NUm equal to the prize count, so every prize record gets
        // a slot component, each set up once through zAwake. The code expects no more than eight
        // prizes, one for each slot.
        m_prizeItemList.Clear();
        AutumnLuckDrawPrizeItem m_luckItem;
        int m_NUm = m_AutumnDrawList.Count - m_prizeItemList.Count;
        if(m_NUm>0)
        {
            for (int i = 0; i < m_NUm; i++)
            {
                m_luckItem = m_prizeItemObjList[i].GetComponent(typeof(AutumnLuckDrawPrizeItem)) as AutumnLuckDrawPrizeItem;
                m_luckItem.zAwake(i);
                m_prizeItemList.Add(m_luckItem);
            }
        }

        for (int i = 0; i < m_AutumnDrawList.Count; i++)
        {
            AutumnLuckDarwMag.AutumnDrawObjectInfo m_Struct = m_AutumnDrawList[i];
            // A gridId from 1 to 8 selects slot 0 to 7, and any other gridId is skipped. A gridId
            // of k needs at least k prize records, because slots are set up only for the first
            // Count entries.
            switch (m_Struct.gridId)
            {
                case 1:
                    m_prizeItemList[0].mReset(m_AutumnDrawList[i]);
                    break;
                case 2:
                    m_prizeItemList[1].mReset(m_AutumnDrawList[i]);
                    break;
                case 3:
                    m_prizeItemList[2].mReset(m_AutumnDrawList[i]);
                    break;
                case 4:
                    m_prizeItemList[3].mReset(m_AutumnDrawList[i]);
                    break;
                case 5:
                    m_prizeItemList[4].mReset(m_AutumnDrawList[i]);
                    break;
                case 6:
                    m_prizeItemList[5].mReset(m_AutumnDrawList[i]);
                    break;
                case 7:
                    m_prizeItemList[6].mReset(m_AutumnDrawList[i]);
                    break;
                case 8:
                    m_prizeItemList[7].mReset(m_AutumnDrawList[i]);
                    break;
            }
       }
    }

    private void ResponseCloseButton() {
        // Destroys the whole root object the popup sits under, not only this board.
        DestroyImmediate(transform.root.gameObject);

    }

    private void ResponseDrawButton() {
        AutumnLuckDarwMag.Internals.AutumnLuckDraw(OnautumnDraw);
    }
    private void OnautumnDraw(PopGiftManager.ActiveNetStatus Netstatus)
    {
        if (Netstatus == PopGiftManager.ActiveNetStatus.Successful)
        {
            // The button is greyed out right away so it can't be pressed again during the
            // animation. It comes back only when ResetChangeDraw runs again, either on the
            // AWARD_SUCCESS event or on the next enable.
            m_Draw.GetComponent<Image>().color = new Color(0.5f, 0.5f, 0.5f);
            m_Draw.enabled = false;
            // The label is updated from the cached count. The saved values then remove one chance
            // and add one to the total that the 16-draw limit reads.
            m_drawNumT.text = (m_drawNum - 1).ToString();
            SaveManager.Instance.SavePassThroughNum(-1);
            SaveManager.Instance.SavePassThroughTotal(1);
            m_AutumnDrawStruct = AutumnLuckDarwMag.Internals.GetAward();
            StartCoroutine(DrawEffect());
        }else
        {
            // On failure an error popup appears, and its callback calls CloseAttendance. The mask
            // object that holds the board's UI is hidden.
            PopUiManager.GetInstance().ShowPopUI(PopUiManager.EN_PopType.e_NetError, delegate
            {
                CloseAttendance();
            });
            m_mask.SetActive(false);
           
        }
    }
    IEnumerator DrawEffect()
    {

            // The highlight walks 16 steps, two full laps, and then moves on to the won slot. For
            // grid_id 3, target is 18 and the loop runs i = 0 to 18. The last step lands on slot
            // 18 % 8 = 2, which is bg_2, the slot for gridId 3.
            int target = m_NumOf_Turns + m_AutumnDrawStruct.grid_id - 1;
            for (int i = 0; i <= target; i++)
            {
                m_Special.SetActive(true);
                m_Special.transform.position = m_prizeItemObjList[i % 8].transform.position;
                // i / m_NumOf_Turns uses integer division. Steps 0 to 15 wait 0.1 s and steps from
                // 16 on wait 0.25 s, so the final partial lap slows down.
                yield return new WaitForSeconds(0.1f + i / m_NumOf_Turns * 0.15f);
            }
            TimerUtil.In(0.2f, delegate ()
            {
                m_Special.SetActive(false);
                // Real-goods prizes go to the phone popup through MidAutumnMag. Every other type
                // is shown as a one-item list in the standard reward popup, attached under the
                // mask.
                if (m_AutumnDrawStruct.objectInfo.objectType == GameDefine.EN_ObjectType.ObjectTrueThing)
                {
                    m_getTruthRewardstruct = MidAutumnMag.Internals.GetTruthReward(m_AutumnDrawStruct.objectInfo.objectId, PopGiftManager.ActiveType.EnmActiveTypePassThrough, GameDefine.PHONE_CHANNEL.p_PassThroughDraw);
                    MidAutumnMag.Internals.GetAwardGirdId(m_AutumnDrawStruct.objectInfo.objectId, m_AutumnDrawStruct.objectInfo.objectType, PopGiftManager.ActiveType.EnmActiveTypePassThrough);
                    PopUiManager.GetInstance().ShowPhoneUI(m_getTruthRewardstruct);
                }
                else
                {
                    m_InterAwardList.Clear();
                    m_objectInfo.objectId = m_AutumnDrawStruct.objectInfo.objectId;
                    m_objectInfo.objectNum = (int)m_AutumnDrawStruct.objectInfo.objectNum;
                    m_objectInfo.objectType = m_AutumnDrawStruct.objectInfo.objectType;
                    m_InterAwardList.Add(m_objectInfo);
                    RewardManager.ShowTenReward(m_InterAwardList, "恭喜您成功获得奖励！", 85, m_mask.transform);
                }
            });
        
    }
    public void CloseAttendance()
    {
        // The callback is cleared before the reference is dropped, so a held request that finishes
        // later calls nothing on this board.
        if (request != null)
        {
            request.Callback = null;
            request = null;
        }
    }

}
