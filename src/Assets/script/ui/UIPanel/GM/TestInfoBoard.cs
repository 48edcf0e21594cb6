/*
 * Shows developer diagnostics in one scrolling Text: owned weapon-debris counts, activity switch
 * states and rank queries fetched over the network, the total money value, and two static text
 * logs. Each button handler sets CurButt, rebuilds m_Content (directly or from an async callback),
 * then calls mReset. mReset copies m_Content into the Text and shows only the submenu widgets that
 * belong to CurButt. The static Log and LogStatistics methods can be called from anywhere and add
 * text to buffers that outlive the panel. Awake looks up the child components by path before
 * wiring listeners, and OnDestroy removes them again.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;
using System;

public class TestInfoBoard : MonoBehaviour
{

    private Transform _transform;

    private Button m_closeButtonB;
    private Button m_weaponDebrisB;
    private Button m_AddWeaponDebrisB;
    private Button m_actOnOffB;
    private Button m_actRankingB;
    private Button m_allMoneyB;
    private Button m_debugLiatB;
    private Button m_eliminateB;
    private Button m_statisticsB;
    private Toggle m_isStatisticsToggle;




    private Text m_ruleT;
    private InputField m_input;
    private GameObject m_AddWeaponDebris;

    /// <summary>
    /// Text destined for m_ruleT. Only mReset copies it into the Text, so a handler that changes it
    /// without calling mReset leaves the screen showing the previous content.
    /// </summary>
    private string m_Content;

    /// <summary>
    /// Last pressed button (1, 3, 4, 5, 6 or 8), read by mReset and ResponseEliminate. It starts at
    /// 0, which shows no submenu widget.
    /// </summary>
    private int CurButt;


    /// <summary>
    /// init must run first, because both RegisterAllMessages and executeInit dereference the
    /// components it finds.
    /// </summary>
    void Awake()
    {
        init();
        RegisterAllMessages();
        executeInit();
    }

    /// <summary>
    /// The fields survive while the panel is disabled, so re-enabling it shows the last content and
    /// submenu again.
    /// </summary>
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

    private void init()
    {
        _transform = transform;
        // If a child is renamed or moved in the hierarchy, Find returns null here and the
        // GetComponent call throws during Awake.
        m_closeButtonB = _transform.Find("panelBg/bG/CloseButton").GetComponent(typeof(Button)) as Button;

        m_weaponDebrisB = _transform.Find("panelBg/bG/buttList/grid/WeaponDebris").GetComponent(typeof(Button)) as Button;
        m_actOnOffB     = _transform.Find("panelBg/bG/buttList/grid/ActOnOff").GetComponent(typeof(Button)) as Button;
        m_actRankingB   = _transform.Find("panelBg/bG/buttList/grid/ActRanking").GetComponent(typeof(Button)) as Button;
        m_allMoneyB     = _transform.Find("panelBg/bG/buttList/grid/AllMoney").GetComponent(typeof(Button)) as Button;
        m_debugLiatB    = _transform.Find("panelBg/bG/buttList/grid/DebugLiat").GetComponent(typeof(Button)) as Button;

        m_eliminateB = _transform.Find("panelBg/bG/Submenu/Eliminate").GetComponent(typeof(Button)) as Button;
        m_AddWeaponDebrisB = _transform.Find("panelBg/bG/Submenu/AddWeaponDebris/OKAdd").GetComponent(typeof(Button)) as Button;
        m_statisticsB = _transform.Find("panelBg/bG/buttList/grid/Statistics").GetComponent(typeof(Button)) as Button;

        m_ruleT = _transform.Find("panelBg/bG/scrollrect/Rule").GetComponent(typeof(Text)) as Text;
        m_input = _transform.Find("panelBg/bG/Submenu/AddWeaponDebris/InputField").GetComponent(typeof(InputField)) as InputField;

        m_isStatisticsToggle = _transform.Find("panelBg/bG/Submenu/IsStatistics").GetComponent(typeof(Toggle)) as Toggle;

        m_AddWeaponDebris = _transform.Find("panelBg/bG/Submenu/AddWeaponDebris").gameObject;
    }



    private void RegisterAllMessages()
    {
        m_closeButtonB.onClick.AddListener(ResponseCloseButton);

        m_weaponDebrisB.onClick.AddListener(ResponseWeaponDebris);
        m_AddWeaponDebrisB.onClick.AddListener(ResponseAddWeaponDebris);


        m_actOnOffB.onClick.AddListener(ResponseActOnOff);
        m_actRankingB.onClick.AddListener(ResponseActRanking);
        m_allMoneyB.onClick.AddListener(ResponseAllMoney);
        m_debugLiatB.onClick.AddListener(ResponseDebugLiat);

        m_eliminateB.onClick.AddListener(ResponseEliminate);

        m_statisticsB.onClick.AddListener(ResponseStatistics);

        m_isStatisticsToggle.onValueChanged.AddListener(ResponseIsStatistics);
        
    }

    private void UnregisterAllMessages()
    {
        m_closeButtonB.onClick.RemoveAllListeners();

        m_weaponDebrisB.onClick.RemoveAllListeners();
        m_AddWeaponDebrisB.onClick.RemoveAllListeners();

        m_actOnOffB.onClick.RemoveAllListeners();
        m_actRankingB.onClick.RemoveAllListeners();
        m_allMoneyB.onClick.RemoveAllListeners();
        m_debugLiatB.onClick.RemoveAllListeners();

        m_eliminateB.onClick.RemoveAllListeners();

        m_statisticsB.onClick.RemoveAllListeners();

        m_isStatisticsToggle.onValueChanged.RemoveAllListeners();
    }



    private void executeInit()
    {
        // Any nonzero IsTest counts as on. Listeners are already registered, so a change of isOn
        // here fires ResponseIsStatistics, which writes back 0 or 1. For example, IsTest 3 becomes
        // 1.
        m_isStatisticsToggle.isOn = ZennebexDataAnalyse.IsTest == 0 ? false : true;
    }

    /// <summary>
    /// Hides all three submenu widgets first, then re-enables the ones for CurButt. Views 3, 4 and
    /// 5 end with none visible.
    /// </summary>
    private void mReset()
    {
        m_ruleT.text = m_Content;

        m_AddWeaponDebris.SetActive(false);
        m_eliminateB.gameObject.SetActive(false);
        m_isStatisticsToggle.gameObject.SetActive( false );

        switch (CurButt)
        {
            case 1: m_AddWeaponDebris.SetActive(true); break; 
            case 6: 
                {
                    m_eliminateB.gameObject.SetActive(true);
                }
                break;
            case 8:
                {
                    m_eliminateB.gameObject.SetActive(true);
                    m_isStatisticsToggle.gameObject.SetActive( true );
                }
                break;





        }
    }




    private void ResponseCloseButton()
    {
        // Destroys the parent rather than this object, so the whole container holding the board
        // goes away.
        Destroy(gameObject.transform.parent.gameObject);
    }
    #region 按钮1
    private void ResponseWeaponDebris() 
    {
        CurButt = 1;
        Up();
    }

    /// <summary>
    /// Lists only weapons whose ID is at most 4 characters long and whose type is 1, 2 or 3. Each
    /// row holds the debris ID, the owned count padded to 5 characters, and the name. PadRight
    /// takes a total width of 20 minus the name length. A 6-character name is padded to 14 (8
    /// spaces), and names of 10 or more characters get no padding.
    /// </summary>
    private void Up()
    {
        string str = string.Empty;
        for (int i = 0; i < wpnConfig.Instance().num(); i++)
        {
            string wpn_ID = wpnConfig.Instance().get(i, "wpn_ID");

            int wpn_type =  wpnConfig.Instance().getInt(i, "wpn_type");

            string wpn_name = wpnConfig.Instance().get(i, "wpn_name");


            if (wpn_ID.Length > 4 || (wpn_type != 1 && wpn_type != 2 && wpn_type != 3))
                continue;


            // Maps the weapon ID to its debris ID, then reads how many of that debris are saved.
            ObscuredInt _debris = WeapoCompositionData.Instance.GetDebrisID(wpn_ID);
            ObscuredInt numbes = SaveManager.Instance.GetDebris(_debris);

            

            str += (_debris + "  " + numbes.ToString().PadRight(5) + wpn_name.PadRight(20 - wpn_name.Length, ' ') + "\n");
        }

        m_Content = str;
        mReset();
    }


    /// <summary>
    /// Input is split on '/'. "2/type/id/num" adds an object, but only in debug builds or the
    /// Windows editor. "5/score" sets the survival-mode total score. Any other first field is
    /// treated as a debris ID, so "1001/5" calls AddDebris(1001, 5, 96). A missing or non-numeric
    /// field throws before Up runs, and the listing is not refreshed.
    /// </summary>
    private void ResponseAddWeaponDebris() 
    {

        string[] strs = m_input.text.Split('/');

        int _key = int.Parse( strs[0] );

        if (_key == 2)
        {
            if (Debug.isDebugBuild || Application.platform == RuntimePlatform.WindowsEditor)
            {
                GameDefine.ObjectInfo addObject = new GameDefine.ObjectInfo();

                addObject.objectType = (GameDefine.EN_ObjectType)int.Parse(strs[1]);

                addObject.objectId = int.Parse(strs[2]);

                addObject.objectNum = int.Parse(strs[3]);

                int countType = 0;
                AddObjectManager.Instance.AddObjectByObjectInfo(addObject, countType);
            }
        }
        else if (_key == 5)
        {
            PopGiftManager.Internals.SetTotalScore(PopGiftManager.EnmRankType.EnmSurvivalModle, int.Parse(strs[1]));
        }
        else
        {
            int _num = int.Parse(strs[1]);
            WeapoCompositionData.Instance.AddDebris(_key, _num, 96);
        }
        Up();
    }
    #endregion




    #region 按钮3
    /// <summary>
    /// Clears m_Content but does not call mReset, so the old text stays visible until
    /// OnActiveControl succeeds. A failed status leaves the screen as it was.
    /// </summary>
    private void ResponseActOnOff() 
    {
        CurButt = 3;
        m_Content = string.Empty;

        m_AddWeaponDebris.SetActive(false);

        PopGiftManager.Internals.GetActiveControl(OnActiveControl);
    }
    private void OnActiveControl(PopGiftManager.ActiveNetStatus NetStatus)
    {

        if (NetStatus == PopGiftManager.ActiveNetStatus.Successful)
        {
            string str = string.Empty;

            str += NetStatus;
            str += "\n";

            PopGiftManager.ActiveControl activeControl = PopGiftManager.Internals.ActiveControls;

            // Copies the keys into a list so the dictionary entries can be visited by index.
            List<PopGiftManager.ActiveType> list = new List<PopGiftManager.ActiveType>(activeControl.Active_info_Dic.Keys);

            str += "Num" + ":" + list.Count;
            str += "\n";
            // Declared outside the loop, so a state other than the three handled ones shows the
            // previous entry's label, or an empty label on the first entry.
            string switchstr = string.Empty;
            for (int i = 0; i < list.Count; i++)
            {
                str += "type" + ":" + activeControl.Active_info_Dic[list[i]].m_active_type;
                switch (activeControl.Active_info_Dic[list[i]].m_state)
                {
                    case PopGiftManager.ActiveState.ActStart:
                        switchstr = "开启";
                        break;
                    case PopGiftManager.ActiveState.ActShutDown:
                        switchstr = "关闭";
                        break;
                    case PopGiftManager.ActiveState.ActNextOpen:
                        switchstr = "领奖";
                        break;
                }
                str += "   state" + ":" + switchstr;
                str += "   id" + ":" + activeControl.Active_info_Dic[list[i]].m_active_id;



                // Indexes ActiveTypes by the numeric value of the activity type. The array holds
                // 29 entries (indices 0 to 28).
                int num = (int)activeControl.Active_info_Dic[list[i]].m_active_type;
                str += "  " + ActiveTypes[num];
                str += "\n";
            }

            m_Content = str;
            mReset();
        }
    }











    #endregion








    #region 按钮4
    /// <summary>
    /// Runs four rank queries one after another: gold, diamonds, PVP, then survival. Each callback
    /// appends a status line and starts the next query, and the last one calls OnEnd. Lines are
    /// appended whatever the status.
    /// </summary>
    private void ResponseActRanking() 
    {
        CurButt = 4;
        m_Content = string.Empty;

        m_AddWeaponDebris.SetActive(false);

        PopGiftManager.Internals.GetQueryRank(
            PopGiftManager.EnmRankType.EnmRankTypeGold, false, OnRankTypeGold);
    }

    private void OnRankTypeGold(PopGiftManager.ActiveNetStatus NetStatus)
    {
        // ActiveNetStatus is indexed by the numeric status value. It has 6 entries, and index 0 is
        // empty.
        m_Content += "金币工厂" + "  " + ActiveNetStatus[(int)NetStatus] + "\n";

        PopGiftManager.Internals.GetQueryRank(
            PopGiftManager.EnmRankType.EnmRankTypeDiamonds, false, OnRankTypeDiamonds);
    }

    private void OnRankTypeDiamonds(PopGiftManager.ActiveNetStatus NetStatus)
    {
        m_Content += "百发百中" + "  " + ActiveNetStatus[(int)NetStatus] + "\n";

        PopGiftManager.Internals.GetQueryRank(
            PopGiftManager.EnmRankType.EnmRankTypePVP, false, OnRankTypePVP);
    }

    private void OnRankTypePVP(PopGiftManager.ActiveNetStatus NetStatus)
    {
        m_Content += "PVP排行榜" + "  " + ActiveNetStatus[(int)NetStatus] + "\n";

        PopGiftManager.Internals.GetQueryRank(
            PopGiftManager.EnmRankType.EnmSurvivalModle, false, OnSurvivalModle);
    }

    private void OnSurvivalModle(PopGiftManager.ActiveNetStatus NetStatus)
    {
        m_Content += "生存模式" + "  " + ActiveNetStatus[(int)NetStatus] + "\n";

        OnEnd();
    }

    /// <summary>
    /// Appends, for each rank type present in ActiveQueryRanks, the player's own name, score and
    /// ranking plus the size of the fetched rank list. Only then does it display the accumulated
    /// text.
    /// </summary>
    private void OnEnd()
    {

        string str = string.Empty;

        Dictionary<PopGiftManager.EnmRankType, PopGiftManager.ActiveQueryRank> actQueryDic = PopGiftManager.Internals.ActiveQueryRanks;

        List<PopGiftManager.EnmRankType> list = new List<PopGiftManager.EnmRankType>(actQueryDic.Keys);

        for (int i = 0; i < list.Count; i++)
        {
            str += list[i] + "\n";

            str += "\tname:" + actQueryDic[list[i]].My_rank.m_nanel + " score:" + actQueryDic[list[i]].My_rank.m_score + " ranking:" + actQueryDic[list[i]].My_rank.m_ranking + "\n";

            str += "\trank_list.Count:" + actQueryDic[list[i]].Query_rank_list.Count + "\n";
        }

        m_Content += str;
        mReset();
    }





    #endregion




    #region 按钮5
    private void ResponseAllMoney() 
    {
        CurButt = 5;
        

        // Reloads the saved value before m_rmb is read. The cast to int then drops any fractional
        // part.
        MoneyActivitySave.LoadActivityRmb();

        m_Content = "全部的钱:" + (int)MoneyActivityChange.m_rmb;

        mReset(); 
    }
    #endregion


    #region 按钮6
    /// <summary>
    /// Static, so it is shared by every instance and keeps its text after the board is destroyed.
    /// </summary>
    static public string sDebug = string.Empty;
    static public void Log(string con)
    {


        // Messages are stored in debug builds, in the Windows editor, or on a device where
        // PhoneOpenTestBoard has been set. They are also echoed to the Unity console only in the
        // editor.
        if (Debug.isDebugBuild || Application.platform == RuntimePlatform.WindowsEditor || PhoneOpenTestBoard)
        {
            // Appends the message and a newline to the buffer. It keeps growing until
            // ResponseEliminate replaces it.
            sDebug = string.Format("{0}{1}\n", sDebug, con);

            if (Application.platform == RuntimePlatform.WindowsEditor)
            {
                Debug.Log(con);
            }
        }
    }
    #region 活动状态码
    private string[] ActiveTypes = new string[]
    {
        "Null",
        "收集活动",             //1
        "转盘活动 ",            //2
        "金币工厂",             //3
        "百发百中",             //4
        "大作战,打气球 ",       //5
        "次日宝箱",             //6
        "活动中心开关",         //7
        "常驻充值抽奖",         //8
        "限时买枪抽奖",         //9
        "理财活动",             //10
        "pvp排行榜",            //11
        "累计充值活动",         //12
        "暑假好运大翻牌-转盘抽奖活动", //13 
        "暑假签到活动",         //14
        "七夕兑换",             //15
        "紧急公告",             //16
        "新收集活动",           //17
        "新闯关抽奖活动",           //18
        "2017元旦掷骰子",           //19
        "圣诞大作战 ",           //20
		"移动月卡开关",			//21
        "二周年店庆",			//22
        "生存模式",				//23
        "Null",                 //24
        "Null",                 //25
        "Null",                 //26
        "Null",                 //27
        "Null"                  //28
     };


    private string[] ActiveNetStatus = new string[]
    {
        string.Empty,
        "成功",
        "Null或者status!=0",
        "活动未开启",
        "积分异常",
        "领取奖励"
     };
    #endregion
    /// <summary>
    /// The debug-log view; setting CurButt to 6 makes mReset show the clear button.
    /// </summary>
    private void ResponseDebugLiat() {
        CurButt = 6;
        m_Content = sDebug;
        mReset(); 
    }
    #endregion

    /// <summary>
    /// Replaces the buffer of the current view (6 for the log, 8 for statistics) with a short
    /// notice rather than an empty string. Other views are only refreshed.
    /// </summary>
    private void ResponseEliminate() 
    {
        switch (CurButt)
        {
            case 6:
                {
                    sDebug = "清除!";
                    m_Content = sDebug;
                }
                break;
            case 8:
                {
                    sStatistics = "清除!";
                    m_Content = sStatistics;
                }
                break;
            default:
                break;
        }



        mReset(); 
    }

    static public string sStatistics = string.Empty;


    /// <summary>
    /// Uses the same conditions and editor echo as Log, but writes to sStatistics.
    /// </summary>
    static public void LogStatistics(string con)
    {
        if (Debug.isDebugBuild || Application.platform == RuntimePlatform.WindowsEditor || PhoneOpenTestBoard)
        {
            sStatistics = string.Format("{0}{1}\n", sStatistics, con);
            if (Application.platform == RuntimePlatform.WindowsEditor)
            {
                Debug.Log(con);
            }
        }
    }

    /// <summary>
    /// The statistics view; setting CurButt to 8 makes mReset show both the clear button and the
    /// statistics toggle.
    /// </summary>
    private void ResponseStatistics() 
    {
        CurButt = 8;
        m_Content = sStatistics;
        mReset(); 
    }

    /// <summary>
    /// Ignores the isb parameter and reads the toggle itself, storing 1 for on and 0 for off.
    /// </summary>
    private void ResponseIsStatistics(bool isb)
    {
        ZennebexDataAnalyse.IsTest = m_isStatisticsToggle.isOn == false ? 0 : 1;
    }



    public static int m_isDeveloperExamine = 0;
    /// <summary>
    /// When true, Log and LogStatistics record messages even in non-debug builds on devices.
    /// </summary>
    public static bool PhoneOpenTestBoard = false;

    private static bool isShowDebug = false;
    private static bool isProgrammerDebug = true;
    /// <summary>
    /// Returns false without invoking LogicalSegment.
    /// </summary>
    public static bool UseDebug(System.Action LogicalSegment)
    {
        return false;
    }

    public static void Stop()
    {

    }
}
