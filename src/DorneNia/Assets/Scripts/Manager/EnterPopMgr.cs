 /*
  * Builds and plays the queue of popups shown on entry. InitAllPopData resets the two static
  * counters and, once story level 16 is unlocked, runs the checks in a fixed order: announcement,
  * sign-in, activity, recruit and next-lucky. Each passing check writes its popup type into PopDic
  * under PopIndex, then increments PopIndex. PopCount shows the entry at ShowIndex, and once
  * ShowIndex reaches PopIndex it clears the queue and runs the timed-weapon expiry analysis.
  * AddNoticeData separately fills the notice list from JSON.
  */
 using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
 using UnityEngine;

public class EnterPopMgr
{
    public class NoticeData
    {
        public int model;
        public string pic;
        public int order;
        public string content;
    }

    //单例模式
    private static EnterPopMgr m_instance;

    private static readonly object lockHelper = new object();

    public static List<NoticeData> NoticeList = new List<NoticeData>();

    /// <summary>
    /// Double-checked lock: the lock is taken only while no instance exists, and the inner check
    /// stops two threads from both creating one.
    /// </summary>
    public static EnterPopMgr Instance
    {
        get
        {
            if (m_instance == null)
            {
                lock (lockHelper)
                {
                    if (m_instance == null)
                    {
                        m_instance = new EnterPopMgr();
                    }
                }
            }
            return m_instance;
        }
    }

    public void AddNoticeData(SimpleJSON.JSONNode Node)
    {
        // Replaces the whole list on every call. Each element of the "data" array becomes one
        // notice, read from the keys exactly as written.
        NoticeList.Clear();
        for (int i = 0; i < Node["data"].Count; i++)
        {
            NoticeData data = new NoticeData();
            data.model = Node["data"][i]["model"].AsInt;
            data.pic = Node["data"][i]["model_picture"];
            data.order = Node["data"][i]["order"].AsInt;
            data.content = Node["data"][i]["contant"];
            NoticeList.Add(data);
        }

        // Sorts ascending by order. List.Sort is not stable, so notices with equal order may swap
        // places.
        NoticeList.Sort((left, right) => left.order.CompareTo(right.order));

    }

    public static Dictionary<ObscuredInt, PopUiManager.EN_PopType> PopDic = new Dictionary<ObscuredInt, PopUiManager.EN_PopType>();

    public static ObscuredInt PopIndex = 0;

    public static ObscuredInt ShowIndex = 0;

    public void InitAllPopData()
    {
        // Only the counters are reset here, not PopDic. A key left over from an earlier run blocks
        // its slot, and a check that lands on that slot adds nothing.
        PopIndex = 0;
        ShowIndex = 0;
        if (SaveManager.Instance.ModeGroup[(int)EN_MODE.PE_STORY].GetlevelIsUnlock(16))
        {
            GetAnnoucementData();
            GetSignInData();
            GetActivityData();
            GetNewRecruit();
            GetNextLuckyData();
        }
    }

    public void PopCount()
    {
        if (PopDic.Count <= 0)
        {
            return;
        }

        // PopCount does not advance ShowIndex itself. With PopIndex 3, it shows keys 0, 1 and 2 as
        // ShowIndex takes those values, and at 3 it resets everything.
        if (ShowIndex < PopIndex)
        {
            PopUiManager.GetInstance().ShowPopUI(PopDic[ShowIndex]);
        }
        else
        {
            PopDic.Clear();
            ShowIndex = 0;
            PopIndex = 0;
            TimedWpnMgr.Instance.ExpireAnalysis();
        }
    }

    void GetNoticeBoardData()
    {
        if (GlobalData.IsNewPlayer == false && NoticeList.Count > 0)
        {
            // Each notice takes one index even when its key is already taken, because continue
            // still runs PopIndex++. Three notices starting from 0 fill keys 0 to 2 and leave
            // PopIndex at 3.
            for (int i = 0; i < NoticeList.Count; PopIndex++, i++)
            {
                if (PopDic.ContainsKey(PopIndex))
                    continue;
                PopDic.Add(PopIndex, PopUiManager.EN_PopType.e_NoticeBoard);
            }
        }
    }

    void GetAnnoucementData()
    {
        if (GlobalData.Lastversion != FunctionSwitch.VERSION && GlobalData.IsNewPlayer == false)
        {
            // The version is recorded before the description check, so each new version is handled
            // once whether or not an announcement is queued.
            GlobalData.Lastversion = FunctionSwitch.VERSION;
            if (announcement.Instance().getById(FunctionSwitch.VERSION, "Description") != "-1")
            {
                if (PopDic.ContainsKey(PopIndex) == false)
                    PopDic.Add(PopIndex++, PopUiManager.EN_PopType.e_Announcement);
            }
        }
    }

    void GetSignInData()
    {
        if (GlobalData.IsNewPlayer == false)
        {
            if (SaveManager.Instance.GetSignInToday() == false || SaveManager.Instance.IsAttToday() == false)
            {
                if (PopDic.ContainsKey(PopIndex) == false)
                    PopDic.Add(PopIndex++, PopUiManager.EN_PopType.e_SignInBoard);
            }
        }
    }

    void GetActivityData()
    {
        if (GlobalData.IsNewPlayer == false)
        {
            // DayOfWeek as an int counts from Sunday as 0. Monday checks the operation activity,
            // Friday to Sunday check the rank activity, and other days queue nothing.
            int nowWeek = System.Convert.ToInt32(System.DateTime.Now.DayOfWeek);
            switch (nowWeek)
            {
                case (int)System.DayOfWeek.Monday:
                    if (UDActMgr.CheckActTask((int) UDActMgr.ActModeType.Operation, UDActMgr.GetActByMode((int) UDActMgr.ActModeType.Operation)))
                    {
                        if (PopDic.ContainsKey(PopIndex) == false)
                            PopDic.Add(PopIndex++, PopUiManager.EN_PopType.e_ActivityCenter);
                    }

                        break;
                case (int)System.DayOfWeek.Friday:
                case (int)System.DayOfWeek.Saturday:
                case (int)System.DayOfWeek.Sunday:

                    if (UDActMgr.CheckActTask((int) UDActMgr.ActModeType.Rank, UDActMgr.GetActByMode((int) UDActMgr.ActModeType.Rank)))
                    {
                        if (PopDic.ContainsKey(PopIndex) == false)
                            PopDic.Add(PopIndex++, PopUiManager.EN_PopType.e_ActivityCenter);
                    }
                        break;
            }
        }
    }

    void GetNewRecruit()
    {
        if (GlobalData.IsNewPlayer == false)
        {
            if (UDActMgr.Instance.m_openActList != null && UDActMgr.Instance.m_openActList.Count > 0)
            {
                for (int i = 0; i < UDActMgr.Instance.m_openActList[0].m_mission.TasksStates.Length; i++)
                {
                    // Only the first open activity is checked, and one task not in the Award state
                    // is enough; break keeps this to a single recruit popup.
                    if ((int)UDActMgr.Instance.m_openActList[0].m_mission.TasksStates[i] != (int) E_MissionState.Award)
                    {
                        if (PopDic.ContainsKey(PopIndex) == false)
                            PopDic.Add(PopIndex++, PopUiManager.EN_PopType.e_RecruitBoard);
                        break;
                    }
                }
            }
        }
    }

    void GetNextLuckyData()
    {
        if (GlobalData.IsNewPlayer == false && PopGiftManager.Internals.IsActiveShow(PopGiftManager.ActiveType.EnmActivePhoneRateBox))
        {
            if (PopDic.ContainsKey(PopIndex) == false)
                PopDic.Add(PopIndex++, PopUiManager.EN_PopType.e_NextLuckyBoard);
        }
    }
}
