/*
 * Keeps in-game activities (events), notices and rebate offers. It parses server JSON into UDAct
 * records and builds each open activity's task list from the active_mission table. It loads and
 * saves task progress in PlayerPrefs under keys made from the activity id, and moves tasks through
 * the states 0, 1, 2 and 3. The expected order is RequestAct to fill the wait lists, then OpenAct
 * to filter them by time and load progress. After that, StatisticsData and RefreshTaskState
 * advance progress as the player plays. ReadLocal rebuilds the open list from PlayerPrefs alone,
 * and OpenRebate handles rebate activities separately against a time the caller passes in.
 */
using UnityEngine;
using System.Collections.Generic;
using SimpleJSON;
using System;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// Lazy singleton. Each pair of lists splits server records into "wait" (parsed, not yet filtered
/// by time) and "open" (currently running). Other code reads the open lists directly.
/// </summary>
public class UDActMgr
{
    //活动模式（UDAct.m_mode）：9 周一任务 10 周末任务
    public enum ActModeType
    {
        /// <summary>
        /// Both values are constants in the mode space used by UDAct.m_mode, and EN_TASKMODE below
        /// mirrors them as ints.
        /// </summary>
        Operation = 9,
        Rank = 10,
    }

    /// <summary>
    /// Exposes the ActModeType values as int constants so they can be compared with m_mode or used
    /// as switch labels without casts: game_delay_task is 9 and main_ui_task is 10.
    /// </summary>
    public static class EN_TASKMODE
    {
        public const int game_delay_task = (int)ActModeType.Operation;
        public const int main_ui_task = (int)ActModeType.Rank;
    }

    /// <summary>
    /// Created on first access of Instance. The constructor is public, so other instances can also
    /// be made, but the static helpers here always go through this one.
    /// </summary>
    static UDActMgr m_instance;
    /// <summary>
    /// Filled by RequestAct with classify 2 records whose status is 1 and whose start time has
    /// passed. The end time is not checked yet.
    /// </summary>
    public List<UDAct> m_waitActList;
    /// <summary>
    /// Activities that OpenAct or ReadLocal found inside their time window. Their missions, counts
    /// and states are loaded, and the statistics and refresh methods iterate only this list.
    /// </summary>
    public List<UDAct> m_openActList;
    /// <summary>
    /// Classify 3 records from RequestAct. OpenNotice moves the ones inside their time window into
    /// m_openNoticeList.
    /// </summary>
    public List<UDAct> m_waitNoticeList;
    public List<UDAct> m_openNoticeList;
    /// <summary>
    /// Rebate records with status 1 whose end is before the netTime given to OpenRebate.
    /// </summary>
    public List<UDAct> m_waitRebateList;
    public List<UDAct> m_openRebateList;
    /// <summary>
    /// Every list starts empty and non-null, so the loops over them run zero times before the first
    /// server response.
    /// </summary>
    public UDActMgr()
    {
        m_waitActList = new List<UDAct>();
        m_openActList = new List<UDAct>();
        m_waitNoticeList = new List<UDAct>();
        m_openNoticeList = new List<UDAct>();
        m_waitRebateList = new List<UDAct>();
        m_openRebateList = new List<UDAct>();
    }

    /// <summary>
    /// Creates the manager on first read and returns the same object afterwards.
    /// </summary>
    public static UDActMgr Instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new UDActMgr();
            }
            return m_instance;
        }

    }

    /// <summary>
    /// 请求Activity（从Main界面初始化）读取服务器的数据
    /// </summary>
    /// <param name="Node"></param>
    public void RequestAct(SimpleJSON.JSONNode Node)
    {
        // Only the wait lists are reset here. The open lists keep their contents until OpenAct
        // runs, and CheckPastAct depends on that.
        m_waitActList.Clear();
        m_waitNoticeList.Clear();
        // Node is expected to be an array of activity objects. Each one becomes a new UDAct, so
        // the same id sent twice gives two records.
        for (int i = 0; i < Node.Count; i++)
        {
            UDAct act = new UDAct();
            act.m_id = Node[i]["active_ID"].AsInt;
            act.m_status = Node[i]["Status"].AsInt;
            act.m_classify = Node[i]["Classify"].AsInt;
            act.m_priority = Node[i]["Priority"].AsInt;
            act.m_name = (string)Node[i]["Name"];
            act.m_mark = Node[i]["Mark"].AsInt;
            act.m_mode = Node[i]["Mode"].AsInt;

            act.m_title = (string)Node[i]["Title"];
            act.m_description = (string)Node[i]["Description"];
            // The server uses '&' as a line-break marker, so "a&b" is shown as two lines.
            act.m_description = act.m_description.Replace("&", "\n");
            act.m_pic = (string)Node[i]["PictureID"];
            act.m_beginTime = (string)Node[i]["StartTime"];
            act.m_endTime = (string)Node[i]["Deadline"];
            act.m_tips = (string)Node[i]["Tips"];

            act.m_dropRatio = Node[i]["DropRate"].AsFloat;
            act.m_expRatio = Node[i]["ExpRate"].AsFloat;

            // Reward groups are numbered from 1. With reward_nub = 2, the keys "Reward1" and
            // "Reward2" are read and stored in m_rewards under keys 1 and 2. With 0 or a negative
            // value no group is read.
            act.m_rewardNum = Node[i]["reward_nub"].AsInt;
            for (int j = 1; j <= act.m_rewardNum; j++)//总共有几组奖励
            {
                // The group is serialised and parsed again into its own JSONNode. Each element
                // then gives one ObjectInfo from its type, ID and nub fields.
                JSONNode rewardList = JSONNode.Parse(Node[i]["Reward" + j].ToString());
                List<GameDefine.ObjectInfo> list = new List<GameDefine.ObjectInfo>();
                for (int k = 0; k < rewardList.Count; k++)
                {
                    GameDefine.ObjectInfo reward = new GameDefine.ObjectInfo();
                    reward.objectType = (GameDefine.EN_ObjectType)rewardList[k]["type"].AsInt;
                    reward.objectId = rewardList[k]["ID"].AsInt;
                    reward.objectNum = rewardList[k]["nub"].AsInt;
                    list.Add(reward);
                }
                // j is unique within one activity, so the dictionary key is never added twice for
                // a fresh UDAct.
                act.m_rewards.Add(j, list);
            }
            //作为在线活动进入时间判断
            DateTime beginTime = Convert.ToDateTime(act.m_beginTime);
            // Only status 1 records whose start has passed on the device clock are kept. A record
            // that has not started yet is dropped until the next RequestAct. Convert.ToDateTime
            // parses with the current culture and throws FormatException on text it cannot read.
            if (act.m_status == 1 && DateTime.Compare(beginTime, DateTime.Now) <= 0)
            {
                //活动列表
                if (act.m_classify == 2)
                {
                    m_waitActList.Add(act);
                }
                //公告
                else if (act.m_classify == 3)
                {
                    m_waitNoticeList.Add(act);
                }

            }

        }
    }

    /// <summary>
    /// 这两个方法是检查每个活动时间，看是否到期
    /// </summary>
    /// <param name="act"></param>
    /// <returns></returns>
    public bool CanOpenAct(UDAct act)
    {
        // Both bounds are inclusive. With start 10:00, end 12:00 and now exactly 12:00, the result
        // is still true.
        DateTime startTime = Convert.ToDateTime(act.m_beginTime);
        DateTime endTime = Convert.ToDateTime(act.m_endTime);
        return DateTime.Compare(startTime, DateTime.Now) <= 0 && DateTime.Compare(DateTime.Now, endTime) <= 0;
    }
    public bool IsActPast(UDAct act)
    {
        // Returns true while the current time is at or before the end, and false once the end has
        // passed.
        DateTime endTime = Convert.ToDateTime(act.m_endTime);
        return DateTime.Compare(DateTime.Now, endTime) <= 0;
    }
    /// <summary>
    /// 开启网络活动
    /// </summary>
    public void OpenAct()
    {
        // The global drop and experience multipliers are reset to 1 and then raised to the largest
        // ratio among the activities that open below.
        GlobalData.m_expRatio = 1;
        GlobalData.m_dropRatio = 1;
        // The count is taken once, and both loops below index m_waitActList by it.
        int netActCount = m_waitActList.Count;
        //清除过期的本地存储
        for (int i = 0; i < netActCount; i++)
        {
            // This must run before m_openActList is cleared. CheckPastAct compares each new server
            // record with the activities saved on the previous open, which are still in
            // m_openActList.
            CheckPastAct(m_waitActList[i]);
        }
        
        // The notice list is cleared here rather than in OpenNotice, which only appends.
        // OpenNotice therefore depends on this line running first.
        m_openActList.Clear();
        m_openNoticeList.Clear();
        for (int i = 0; i < netActCount; i++)
        {
            //读取网络活动
            UDAct act = m_waitActList[i];
            // A record qualifies only if the device clock is inside its start and end window, both
            // ends inclusive.
            if (CanOpenAct(act))
            {
                // A fresh mission is made on each open. Its task array comes from the config rows
                // whose active_mode equals m_mode, and progress and state arrays of the same
                // length start at zero.
                act.m_mission = new UDActMission();
                act.m_mission.m_tasks = GetConfig(act.m_mode);
                act.m_mission.m_taskCount = new ObscuredInt[act.m_mission.m_tasks.Length];
                act.m_mission.TasksStates = new ObscuredInt[act.m_mission.m_tasks.Length];
                // A missing key gives chapter 1. Keys are the id followed by a suffix, so id 7
                // reads "7chapterIndex".
                act.m_mission.m_chapterIndex = PlayerPrefs.GetInt(act.m_id + "chapterIndex", 1);

                // This keeps the maximum and never sums. If the open activities have drop ratios
                // 1.5 and 2.0, the global value ends at 2.0. A ratio of 0.8 leaves it at 1 because
                // of the reset above.
                GlobalData.m_dropRatio = GlobalData.m_dropRatio > act.m_dropRatio ? GlobalData.m_dropRatio : (ObscuredFloat)act.m_dropRatio;
                GlobalData.m_expRatio = GlobalData.m_expRatio > act.m_expRatio ? GlobalData.m_expRatio : (ObscuredFloat)act.m_expRatio;

                // With no saved chapterTime the default is now, written with the same
                // culture-dependent ToString that it is then parsed with.
                act.m_mission.m_chapterTime = Convert.ToDateTime(PlayerPrefs.GetString(act.m_id + "chapterTime", DateTime.Now.ToString()));
                // Each task's progress comes from one of two sources. Tasks with read type 1 are
                // recomputed from live game data each time. All others use saved progress, and the
                // upgrade tasks may then have it replaced.
                for (int j = 0; j < act.m_mission.m_taskCount.Length; j++)
                {
                    //读取默认值
                    if (act.m_mission.m_tasks[j].m_readType == 1)
                        act.m_mission.m_taskCount[j] = ReadDefault(act.m_mission, j);
                    //读取任务进度
                    else
                    {
                        //特殊处理
                        int specialCount = SpecialProcess((EN_CDTYPE)act.m_mission.m_tasks[j].m_cdtType, act.m_mission.m_tasks[j].m_cdtCount);
                        // Saved progress wins. The SpecialProcess value is used only when no count
                        // has been stored for this task yet.
                        act.m_mission.m_taskCount[j] = PlayerPrefs.GetInt(act.m_id + "taskCount" + j.ToString(), specialCount);
                       
                        //武器、装备升级到指定等级和每日登陆
                        act.m_mission.m_taskCount[j] = WpnAndEquipProccess(act.m_mission,j);
                    }
                    //读取任务状态
                    act.m_mission.TasksStates[j] = PlayerPrefs.GetInt(act.m_id + "taskStates" + j.ToString(), 0);


                    #region 检查是否需要过期刷新
                    //检查是否需要过期刷新
                    if (act.m_mission.m_tasks[j].m_cdtType == 17 || act.m_mission.m_tasks[j].m_cdtType == 18
                        || act.m_mission.m_tasks[j].m_cdtType == 19 || act.m_mission.m_tasks[j].m_cdtType == 20)
                    {
                        // Condition types 17 to 20 are weekly repeating tasks, keyed by the
                        // weekday in m_cdtCondition. Tasks already in state 1 are left unchanged.
                        // Otherwise a matching weekday makes the task available again unless it is
                        // in state 3. Seven or more days since the saved finish time reopens it
                        // even from state 3. With no saved finish time the default is now, so 0
                        // days pass and only the weekday rule applies.
                        if (act.m_mission.TasksStates[j] != 1)
                        {
                            //读取上次完成任务时间
                            DateTime finishtime = Convert.ToDateTime(PlayerPrefs.GetString(act.m_id + "taskFinishTime" + j.ToString(), DateTime.Now.ToString()));
                            //本次读取游戏发现了当天的活动则置活动为可完成情况
                            if (CheckToday(act.m_mission.m_tasks[j].m_cdtCondition, DateTime.Now) == 1 && act.m_mission.TasksStates[j] != 3)
                            {
                                // If the task is 0 or 2, the matching weekday puts it back to 1.
                                act.m_mission.TasksStates[j] = 1;
                            }
                            //已经过了一个周期则置活动为可完成情况
                            if (DateTime.Now.Subtract(finishtime).TotalDays >= 7)
                            {
                                //置活动为可完成状态
                                act.m_mission.TasksStates[j] = 1;
                            }
                        }
                    }
                    #endregion

                }
                // Only activities that pass the time check are added, so statistics and refresh
                // never touch the others.
                m_openActList.Add(act);
            }
            else
            {
                // An activity outside its window still gets mission arrays of the right length,
                // with zero progress and state, so code that reads m_mission on wait-list entries
                // finds non-null arrays.
                act.m_mission = new UDActMission();
                act.m_mission.m_tasks = GetConfig(act.m_mode);
                act.m_mission.m_taskCount = new ObscuredInt[act.m_mission.m_tasks.Length];
                act.m_mission.TasksStates = new ObscuredInt[act.m_mission.m_tasks.Length];
            }



        }
        // Notices are filtered only after m_openNoticeList has been cleared above.
        OpenNotice();
    }
    /// <summary>
    /// 开启返利系统的活动
    /// </summary>
    /// <param name="node"></param>
    /// <returns></returns>
    public void OpenRebate(SimpleJSON.JSONNode node, System.DateTime netTime)
    {
        // Both rebate lists are rebuilt from scratch on each call. Nothing from earlier calls
        // survives.
        m_openRebateList.Clear();
        m_waitRebateList.Clear();
        //读取网络活动
        for (int j = 0; j < node.Count; j++)
        {
            UDAct act = new UDAct();
            act.m_id = node[j]["active_ID"].AsInt;
            act.m_status = node[j]["Status"].AsInt;
            act.m_classify = node[j]["Classify"].AsInt;
            act.m_priority = node[j]["Priority"].AsInt;
            act.m_name = (string)node[j]["Name"];
            act.m_mark = node[j]["Mark"].AsInt;
            act.m_mode = node[j]["Mode"].AsInt;

            act.m_title = (string)node[j]["Title"];
            act.m_description = (string)node[j]["Description"];
            act.m_description = act.m_description.Replace("&", "\n");
            act.m_pic = (string)node[j]["PictureID"];
            act.m_beginTime = (string)node[j]["StartTime"];
            act.m_endTime = (string)node[j]["Deadline"];
            act.m_tips = (string)node[j]["Tips"];


            act.m_dropRatio = node[j]["DropRate"].AsFloat;
            act.m_expRatio = node[j]["ExpRate"].AsFloat;

            // This count is read from row j of the `active` table, not from the JSON node used for
            // every other field.
            act.m_rewardNum = active.Instance().getInt(j, "reward_nub");
            act.m_mission = new UDActMission();
            act.m_mission.m_tasks = Instance.GetConfig(act.m_mode);
            act.m_mission.m_taskCount = new ObscuredInt[act.m_mission.m_tasks.Length];
            act.m_mission.TasksStates = new ObscuredInt[act.m_mission.m_tasks.Length];
            // Rebate percentages and pay points are kept in the server's order. The two lists are
            // separate and are not paired here by index.
            act.m_rebates.Clear();
            for (int i = 0; i < node[j]["Rebate"].Count; i++)//获取百分比
            {
                float rebate = node[j]["Rebate"][i].AsFloat;
                act.m_rebates.Add(rebate);
            }

            act.m_payPoints.Clear();
            for (int i = 0; i < node[j]["pay-view"].Count; i++)//获取充值面额
                {
                    int payPoint = node[j]["pay-view"][i].AsInt;
                    act.m_payPoints.Add(payPoint);
                }
            //作为 返利活动进入时间判断
            DateTime beginTime = System.Convert.ToDateTime(act.m_beginTime);
            // The window is checked against netTime from the caller, not DateTime.Now, so the
            // device clock does not decide which rebates are open.
            DateTime endTime = System.Convert.ToDateTime(act.m_endTime);

            // Status other than 1 drops the record. Within status 1 there are three outcomes:
            // inside the window it goes to the open list, after the end it goes to the wait list,
            // and before the start it goes to neither.
            if (act.m_status == 1)
            {
                if (DateTime.Compare(beginTime, netTime) <= 0 && DateTime.Compare(netTime, endTime) <= 0)
                {
                    m_openRebateList.Add(act);
                }
                else  if (DateTime.Compare(netTime, endTime) > 0)
                {
                    // This list only holds rebates whose end is strictly before netTime.
                    m_waitRebateList.Add(act);
                }
            }
        }
    }
    /// <summary>
    /// Appends the waiting notices that are inside their time window, then sorts them by ascending
    /// priority so the smallest number comes first. List.Sort is not stable, so notices with equal
    /// priority may come out in any order.
    /// </summary>
    private void OpenNotice()
    {
        int waitNoticeCount = m_waitNoticeList.Count;
        //读取网络活动
        for (int i = 0; i < waitNoticeCount; i++)
        {
            //读取网络活动
            UDAct act = m_waitNoticeList[i];
            // The same inclusive start and end check as for activities is used.
            if (CanOpenAct(act))
            {
                m_openNoticeList.Add(act);
            }
        }
        m_openNoticeList.Sort((left, right) => left.m_priority.CompareTo(right.m_priority));
    }
    /// <summary>
    /// 读取武器装备升级和每日登陆
    /// </summary>
    /// <param name="m_mission"></param>
    /// <param name="tasksID"></param>
    /// <returns></returns>
    public static int WpnAndEquipProccess(UDActMission actmis, int id)
    {
        // For task id, the cast takes the value out of the ObscuredInt progress that the caller
        // has already loaded.
        EN_CDTYPE cdType = (EN_CDTYPE)actmis.m_tasks[id].m_cdtType;
        int curCount = (int)actmis.m_taskCount[id];
        int requestCount = actmis.m_tasks[id].m_cdtCount;
        // Only the two upgrade condition types are changed. Every other type returns its current
        // count unchanged.
        if (cdType == EN_CDTYPE.UpgradeWeaponPart || cdType == EN_CDTYPE.UpgradeEquip)
        {
            // SpecialProcess returns requestCount while the player's total upgrades are below it,
            // and 0 once they reach it. For a required 5: with 3 upgrades the count becomes 5, and
            // with 6 upgrades the saved count is kept.
            int currrevCount = SpecialProcess(cdType, requestCount);
            if (currrevCount == 0)
            {
                return curCount;
            }
            else
            {
                return currrevCount;
            }
        }
        else
        {
            return curCount;
        }
    }
    /// <summary>
    /// 这个方法是特殊处理武器升级
    /// </summary>
    /// <param name="m_mission"></param>
    /// <param name="tasksID"></param>
    /// <returns></returns>
    public static int SpecialProcess(EN_CDTYPE cdType,int requestCount)
    {
        // Returns 0 for any type other than the two upgrade types, and also when the player's
        // upgrade total is at least requestCount.
        int defaultValue = 0;
        switch (cdType)
        { 
            //武器升级
            case EN_CDTYPE.UpgradeWeaponPart:
                // The total upgrade count across all weapons is compared with the requirement.
                if (WeaponDataManager.instance.GetAllWeaponUpCount() < requestCount)
                {
                    defaultValue = requestCount;
                }
                break;
            //装备升级
            case EN_CDTYPE.UpgradeEquip:
                if (EquipDataManager.Instance.GetAllEquipUpCount() < requestCount)
                {
                    defaultValue = requestCount;
                }
                break;
        }
        return defaultValue;
    }
    /// <summary>
    /// 这个方法是读取默认值
    /// </summary>
    /// <param name="mtype"></param>
    /// <param name="m_taskCount"></param>
    /// <param name="taskState"></param>
    /// <param name="tasksID"></param>
    /// <returns></returns>
    public static int ReadDefault(UDActMission m_mission, int tasksID)
    {
        // stage is read but not used. The result depends only on the condition type, and sometimes
        // on m_cdtCondition.
        int stage = m_mission.m_tasks[tasksID].m_readType;
        int cdtType = m_mission.m_tasks[tasksID].m_cdtType;
        int cdtCondition = m_mission.m_tasks[tasksID].m_cdtCondition;
        // Most cases return 0 or 1 as a done flag, so a task with m_cdtCount 1 counts as finished
        // when the flag is 1. Case 8 returns the player level instead, so a level task compares
        // the real level with m_cdtCount.
        switch (cdtType)
        {
            //解锁左轮模式
            case 5:
                return SaveManager.Instance.ModeGroup[1].GetlevelIsUnlock(25) == true ? 1 : 0;
            //人物升级
            case 8:
                return (int)PlayerDataManager.GetInstance().GetPlayerLevel();
            //解锁暴龙枪
            case 11:
                return WeaponDataManager.instance.IsNoHaveGunById(1304) == true ? 0 : 1;
            //解锁虫群枪
            case 12:
                return WeaponDataManager.instance.IsNoHaveGunById(1205) == true ? 0 : 1;
            //登录游戏
            case 17:
                // Weekly types 17 to 20 return 1 only on the weekday stored in the condition, with
                // Sunday as 0 and Saturday as 6. On other days progress returns to 0.
                return CheckToday(cdtCondition, System.DateTime.Now);
            //分享游戏
            case 18:
                return CheckToday(cdtCondition, System.DateTime.Now);
            //程序ID跳转（临时）
            case 19:
                return CheckToday(cdtCondition, System.DateTime.Now);
            //订阅微信
            case 20:
                return CheckToday(cdtCondition, System.DateTime.Now);
            //成就系统全部解锁
            case 21:
                return SaveManager.Instance.ModeGroup[1].GetlevelIsUnlock(cdtCondition)==true?1:0;
            case 22:
                // The condition value is used both as a saved goods id and, cast, as a BuyManager
                // kind. Either a positive stored count or ownership gives 1.
                SGood good = SaveManager.Instance.LoadSGoodById(cdtCondition);
                if (good.m_count>0 || BuyManager.GetInstance().IsHavedByKindId((BuyManager.EN_KindType)cdtCondition))
                {
                    return 1;
                }
                else
                {
                    return 0;
                }
            //失败任务或者未知任务
            default:
                return 0;
        }
    }
    /// <summary>
    /// DayOfWeek converts to Sunday 0 through Saturday 6. On a Friday the number is 5, so
    /// CheckToday(5, date) returns 1 and any other week value returns 0. Values outside 0 to 6
    /// always return 0.
    /// </summary>
    public static int CheckToday(int week, DateTime date)
    {
        // The weekday is taken from the date passed in, so callers can test a server time instead
        // of the device clock.
        int num = Convert.ToInt32(date.DayOfWeek);
        if (num != week)
        {
            return 0;
        }
        return 1;
    }
    /// <summary>
    /// 检测日期（用于周活动清零）
    /// </summary>
    /// <param name="cdtType"></param>
    /// <param name="date"></param>
    /// <returns></returns>
    public static bool CheckNetTimeByTask(int cdtType, DateTime date)
    {
        // This is a fixed weekday per type and ignores m_cdtCondition: 17 is Friday, 18 Saturday,
        // 19 Sunday and 20 Monday. Any other type is false.
        switch (cdtType)
        {
            //周五
            case 17:
                return CheckToday(5, date) == 1 ? true : false;
            //周六
            case 18:
                return CheckToday(6, date) == 1 ? true : false;
            //周日
            case 19:
                return CheckToday(0, date) == 1 ? true : false;
            //周一
            case 20:
                return CheckToday(1, date) == 1 ? true : false;
            //失败任务或者未知任务
            default:
                return false;
        }
    }
    /// <summary>
    /// 从本地读取任务json
    /// </summary>
    public void ReadLocal()
    {
        // This is the offline path. The open list is rebuilt only from what SaveDate last wrote,
        // with no server data.
        m_openActList.Clear();
        // Slot i holds the id under "ActivityCount"+i and the mode under "ActivityCountMode"+i.
        // Slots at or beyond the saved count are ignored even if old keys remain.
        int localActCount = PlayerPrefs.GetInt("ActivityCount", 0);
        GlobalData.m_expRatio = 1;
        GlobalData.m_dropRatio = 1;
        for (int i = 0; i < localActCount; i++)
        {
            // Only ids, mode, times and ratios are stored locally, so name, title, rewards and the
            // other display fields stay at their defaults.
            UDAct act = new UDAct();
            act.m_id = PlayerPrefs.GetInt("ActivityCount" + i.ToString(), 0);
            act.m_mode = PlayerPrefs.GetInt("ActivityCountMode" + i.ToString(), 0);
            // A missing begin or end defaults to now. Because the window is inclusive, the
            // CanOpenAct check below may then still pass for that moment.
            act.m_beginTime = PlayerPrefs.GetString(act.m_id + "activityBeginTime", DateTime.Now.ToString());
            act.m_endTime = PlayerPrefs.GetString(act.m_id + "activityEndTime", DateTime.Now.ToString());
            // Ratios default to 1, which cannot raise the global multipliers.
            act.m_dropRatio = PlayerPrefs.GetFloat(act.m_id + "dropRatio", 1);
            act.m_expRatio = PlayerPrefs.GetFloat(act.m_id + "expRatio", 1);
            act.m_mission = new UDActMission();
            act.m_mission.m_tasks = GetConfig(act.m_mode);
            act.m_mission.m_taskCount = new ObscuredInt[act.m_mission.m_tasks.Length];
            act.m_mission.TasksStates = new ObscuredInt[act.m_mission.m_tasks.Length];

            // Unlike OpenAct, every task's saved count defaults to ReadDefault, and the read-type
            // and upgrade handling is not applied.
            act.m_mission.m_chapterIndex = PlayerPrefs.GetInt(act.m_id + "chapterIndex", 1);
            act.m_mission.m_chapterTime = Convert.ToDateTime(PlayerPrefs.GetString(act.m_id + "chapterTime", DateTime.Now.ToString()));
            for (int j = 0; j < act.m_mission.m_taskCount.Length; j++)
            {
                //读取任务进度
                act.m_mission.m_taskCount[j] = PlayerPrefs.GetInt(act.m_id + "taskCount" + j.ToString(), ReadDefault(act.m_mission, j));

                //读取任务状态
                act.m_mission.TasksStates[j] = PlayerPrefs.GetInt(act.m_id + "taskStates" + j.ToString(), 0);
            }
            // Activities outside their window are dropped here. The SaveDate call below then
            // rewrites the local slots with only the remaining ones.
            if (CanOpenAct(act))
            {
                GlobalData.m_dropRatio = GlobalData.m_dropRatio > act.m_dropRatio ? GlobalData.m_dropRatio : (ObscuredFloat)act.m_dropRatio;
                GlobalData.m_expRatio = GlobalData.m_expRatio > act.m_expRatio ? GlobalData.m_expRatio : (ObscuredFloat)act.m_expRatio;
                m_openActList.Add(act);
            }


        }
        // Saving right after loading compacts the slots. If activities 0 and 2 survive, they are
        // rewritten as slots 0 and 1 and the count becomes 2.
        SaveDate();
    }

    /// <summary>
    /// 存储
    /// </summary>
    public void SaveDate()
    {
        // Only the activity header and chapter data are written here. Task counts and states are
        // written as they change, in StatisticsData and RefreshTaskState.
        PlayerPrefs.SetInt("ActivityCount", m_openActList.Count);
        for (int i = 0; i < m_openActList.Count; i++)
        {
            // Slot keys use the list position while the other keys use the activity id. A reorder
            // changes the slot numbers but not the per-id data.
            PlayerPrefs.SetInt("ActivityCount" + i, m_openActList[i].m_id);
            PlayerPrefs.SetInt("ActivityCountMode" + i, m_openActList[i].m_mode);
            PlayerPrefs.SetInt(m_openActList[i].m_id + "chapterIndex", m_openActList[i].m_mission.m_chapterIndex);
            PlayerPrefs.SetString(m_openActList[i].m_id + "chapterTime", m_openActList[i].m_mission.m_chapterTime.ToString());
            PlayerPrefs.SetString(m_openActList[i].m_id + "activityBeginTime", m_openActList[i].m_beginTime);
            PlayerPrefs.SetString(m_openActList[i].m_id + "activityEndTime", m_openActList[i].m_endTime);
            PlayerPrefs.SetFloat(m_openActList[i].m_id + "dropRatio", m_openActList[i].m_dropRatio);
            PlayerPrefs.SetFloat(m_openActList[i].m_id + "expRatio", m_openActList[i].m_expRatio);
        }
    }

    /// <summary>
    /// 删除过期本地存储
    /// </summary>
    /// <param name="act"></param>
    public void CheckPastAct(UDAct act)
    {
        // Compares one server record with every locally saved open activity that has the same id.
        for (int j = 0; j < m_openActList.Count; j++)
        {
            //如果是本地记录游戏
            if (IsLocalSave(act, m_openActList[j]))
            {
                //开始时间大于结束时间，即已经过期
                DateTime netStratTime = Convert.ToDateTime(act.m_beginTime);
                DateTime localActEndTme = Convert.ToDateTime(m_openActList[j].m_endTime);
                // When a server activity with that id starts after the saved one ended, the saved
                // keys are treated as a finished earlier run and deleted. Its progress then starts
                // from the defaults on the next read. If the times overlap, the saved progress is
                // kept.
                if (DateTime.Compare(netStratTime, localActEndTme) > 0)
                {
                    //过期清零
                    ClearLocal(m_openActList[j], j);
                }
            }
        }
    }
    /// <summary>
    /// 判断这个网络活动是不是本地记录的游戏
    /// </summary>
    /// <param name="netAct"></param>
    /// <param name="localAct"></param>
    /// <returns></returns>
    public bool IsLocalSave(UDAct netAct, UDAct localAct)
    {
        // Matching is by id alone, and times and mode are not compared.
        return netAct.m_id == localAct.m_id;
    }
    /// <summary>
    /// 清除本地过期存储
    /// </summary>
    /// <param name="act"></param>
    /// <param name="index"></param>
    public void ClearLocal(UDAct act, int index)
    {
        // Slot keys are deleted by the index passed in, which is the activity's position in
        // m_openActList at the time of the call.
        PlayerPrefs.DeleteKey("ActivityCount" + index);
        PlayerPrefs.DeleteKey("ActivityCountMode" + index);
        PlayerPrefs.DeleteKey(act.m_id + "activityBeginTime");
        PlayerPrefs.DeleteKey(act.m_id + "activityEndTime");
        PlayerPrefs.DeleteKey(act.m_id + "dropRatio");
        PlayerPrefs.DeleteKey(act.m_id + "expRatio");
        PlayerPrefs.DeleteKey(act.m_id + "chapterIndex");
        PlayerPrefs.DeleteKey(act.m_id + "chapterTime");
        // The number of task keys deleted follows the length of this activity's current
        // m_taskCount, which comes from the config for its mode.
        for (int i = 0; i < act.m_mission.m_taskCount.Length; i++)
        {
            PlayerPrefs.DeleteKey(act.m_id + "taskCount" + i);
            PlayerPrefs.DeleteKey(act.m_id + "taskStates" + i);
        }

    }


    #region MyRegion
    /// <summary>
    /// Scans the whole active_mission table and gathers row ids whose active_mode equals actType.
    /// It then reads each task's fields by id in that same order. Task index k, used in every
    /// PlayerPrefs key, is therefore the position of the row among matching rows, so adding or
    /// reordering rows shifts which saved progress a task reads. With no match, an empty array is
    /// returned and the activity has no tasks.
    /// </summary>
    public ST_ACTTASK[] GetConfig(int actType)
    {
        // First pass: ids of matching rows, in table order.
        List<int> dayList = new List<int>();
        for (int i = 0; i < active_mission.Instance().num(); i++)
        {
            if (active_mission.Instance().getInt(i, "active_mode") == actType)//获取活动类型
            {
                dayList.Add(active_mission.Instance().getInt(i, "id"));
            }
        }
        // Second pass: the array has one entry per matching row, and its fields are written in
        // place.
        ST_ACTTASK[] charpterList = new ST_ACTTASK[dayList.Count];
        for (int k = 0; k < charpterList.Length; k++)
        {
            // active_days becomes the chapter or week number, which the mode 1 logic compares with
            // m_chapterIndex.
            charpterList[k].m_chapter = active_mission.Instance().getIntById(dayList[k].ToString(), "active_days");
            charpterList[k].m_chapterCount = active_mission.Instance().getIntById(dayList[k].ToString(), "active_mission_type");
            charpterList[k].m_Desciption = active_mission.Instance().getById(dayList[k].ToString(), "active_mission_describe");
            charpterList[k].m_readType = active_mission.Instance().getIntById(dayList[k].ToString(), "mission_complete_type");
            charpterList[k].m_cdtType = active_mission.Instance().getIntById(dayList[k].ToString(), "active_mission_complete");
            charpterList[k].m_cdtCount = active_mission.Instance().getIntById(dayList[k].ToString(), "active_mission_complete_number");
            charpterList[k].m_Name = active_mission.Instance().getById(dayList[k].ToString(), "beizhu");
            charpterList[k].m_cdtCondition = active_mission.Instance().getIntById(dayList[k].ToString(), "mission_complete_condition");
        }
        return charpterList;
    }

    /// <summary>
    /// Called after the open list is built so that tasks that can be played are set to state 1
    /// before any statistics are counted. StatisticsData ignores tasks in any other state.
    /// </summary>
    public void InitTaskState()
    {
        //初始化活动进度
        for (int i = 0; i < m_openActList.Count; i++)
        {
            // Each open activity is handled according to its own mode.
            InitTaskStateByTye(m_openActList[i]);
        }
    }

    /// <summary>
    /// This only raises state 0 to 1, and re-sets 1. Tasks in states 2 and 3 are never changed
    /// here.
    /// </summary>
    public void InitTaskStateByTye(UDAct act)
    {
        // Mode 1 opens only the tasks of the current chapter. Every other mode opens all tasks at
        // once.
        switch (act.m_mode)
        {
           //每周任务（要实现第二周任务需要的逻辑，第一周任务需要刷新任务状态）
            case 1:
                for (int i = 0; i < act.m_mission.m_tasks.Length; i++)
                {
                    // Chapter 1 opens at once. Later chapters wait until the calendar day is later
                    // than the day the chapter was reached.
                    if (act.m_mission.m_chapterIndex - 1 == 0)
                    {
                        if (act.m_mission.m_chapterIndex == act.m_mission.m_tasks[i].m_chapter)
                        {
                            if (act.m_mission.TasksStates[i] == 0 || act.m_mission.TasksStates[i] == 1)
                            {
                                //初始化任务进度:把玩法任务置为可完成状态
                                act.m_mission.TasksStates[i] = 1;
                            }
                        }
                    }
                    else
                    {
                        // The yyyyMMdd format gives an eight-digit int that orders by calendar
                        // day, so timeNow > timeLast holds from the day after the chapter
                        // advanced, not 24 hours after.
                        int timeNow = int.Parse(System.DateTime.Now.ToString("yyyyMMdd"));
                        int timeLast = int.Parse(act.m_mission.m_chapterTime.ToString("yyyyMMdd"));
                        //到达每周任务阶段,上一次完成时间晚于现在，即已经到达周任务的另外一周
                        if (timeNow > timeLast && act.m_mission.m_chapterIndex == act.m_mission.m_tasks[i].m_chapter)
                        {
                            if (act.m_mission.TasksStates[i] == 0 || act.m_mission.TasksStates[i] == 1)
                            {
                                //初始化任务进度
                                act.m_mission.TasksStates[i] = 1;//把玩法任务置为可完成状态
                            }
                        }
                    }
                }
                break;
            //其他任务（全部过关斩将，远征斩将，劫镖，升过N级）
            default:
                // Non-weekly modes have no chapters, so every task with state 0 or 1 becomes 1.
                for (int i = 0; i < act.m_mission.m_tasks.Length; i++)
                {
                    if (act.m_mission.TasksStates[i] == 0 || act.m_mission.TasksStates[i] == 1)
                    {
                        //初始化任务进度
                        act.m_mission.TasksStates[i] = 1;//把任务置为可完成状态
                    }
                }
                break;
        }
    }

    /// <summary>
    /// Re-checks completion for every open activity and writes the states back to PlayerPrefs.
    /// </summary>
    public void RefreshTaskState()
    {
        for (int i = 0; i < m_openActList.Count; i++)
        {
            //刷新任务进度
            RefreshTaskState(m_openActList[i]);
        }
    }

    /// <summary>
    /// 刷新任务进度，更改对应的任务状态
    /// </summary>
    public void RefreshTaskState(UDAct act)
    {
        // The mission object is changed in place, so the states set here are what CheckActTask and
        // the UI read next.
        UDActMission mission = act.m_mission;
        //活动模式不同读取的任务数据不同
        int mode = act.m_mode;
        string actID = act.m_id.ToString();
        switch (mode)
        {
            //每周任务（有前置任务，一个任务完成才能完成下一个任务,此时用act.m_mission.m_chapterIndex）
            case 1:
                // Counts current-chapter tasks in state 2. Tasks already claimed (state 3) are not
                // counted.
                int finishCount = 0;
                for (int i = 0; i < mission.m_tasks.Length; i++)
                {
                    //是该章节的任务
                    if (mission.m_chapterIndex == mission.m_tasks[i].m_chapter)
                    {
                        //更改当前任务的状态
                        if (mission.TasksStates[i] == 1 && mission.m_taskCount[i] >= mission.m_tasks[i].m_cdtCount)
                        {
                            //状态 0不可显示 1未完成 2已完成 3已领取
                            mission.TasksStates[i] = 2;
                        }
                        //统计章节个数
                        if (mission.TasksStates[i] == 2)
                        {
                            finishCount++;
                        }
                        // The state is saved for tasks in the current chapter and in earlier ones.
                        // Tasks of later chapters are not written.
                        PlayerPrefs.SetInt(actID + "taskStates" + i, mission.TasksStates[i]);
                    }
                    else if (mission.m_chapterIndex > mission.m_tasks[i].m_chapter)
                    {
                        // Earlier chapters are saved again so they keep their states after the
                        // chapter index moves on.
                        PlayerPrefs.SetInt(actID + "taskStates" + i, mission.TasksStates[i]);
                    }


                }
                //检查是否需要更改为第二周任务
                if (finishCount >= 2)
                {
                    // Two finished tasks in the current chapter move the mission to the next
                    // chapter. The change is saved at once with the time, and InitTaskStateByTye
                    // uses that time to hold the new chapter until a later day.
                    mission.m_chapterIndex++;
                    mission.m_chapterTime = System.DateTime.Now;
                    PlayerPrefs.SetInt(actID + "chapterIndex", mission.m_chapterIndex);
                    PlayerPrefs.SetString(actID + "chapterTime", mission.m_chapterTime.ToString());
                }
                break;
            //其他任务
            default:
                // Any task in state 1 whose progress has reached its target becomes 2. Progress 3
                // against a target of 3 is enough.
                for (int i = 0; i < mission.m_tasks.Length; i++)
                {
                    //更改当前任务的状态
                    if (mission.TasksStates[i] == 1 && mission.m_taskCount[i] >= mission.m_tasks[i].m_cdtCount)
                    {
                        mission.TasksStates[i] = 2;
                        // The finish time is saved only when the task changes to 2. OpenAct later
                        // reads it for the seven-day rule on weekly types.
                        PlayerPrefs.SetString(actID + "taskFinishTime" + i, System.DateTime.Now.ToString());
                    }
                    PlayerPrefs.SetInt(actID + "taskStates" + i, mission.TasksStates[i]);

                }
                break;

        }


    }

    /// <summary>
    /// 统计数据
    /// </summary>
    /// <param name="cdType"></param>
    /// <param name="data">状态</param>
    public void StatisticsData(EN_CDTYPE cdType, int data)
    {
        // Convenience overload: the enum value is passed on as its int.
        StatisticsData((int)cdType, data);
    }

    /// <summary>
    ///  统计数据
    /// </summary>
    /// <param name="cdType">条件类型</param>
    /// <param name="addData">增加的数据</param>
    public void StatisticsData(int cdType, int addData)
    {
        // One event is counted against every open activity, so a task type shared by two
        // activities advances in both.
        for (int i = 0; i < m_openActList.Count; i++)
        {
            //统计活动进度
            StatisticsData(m_openActList[i].m_mission, cdType, addData, m_openActList[i].m_id.ToString());
        }
    }
    public void StatisticsData(UDActMission mission, int cdType, int addData, string saveID)
    {
        // Only tasks in state 1 are counted, so progress made before a task is opened or after it
        // is finished is lost.
        for (int i = 0; i < mission.m_tasks.Length; i++)
        {
            //如果玩法可完成，才能做统计
            if (mission.TasksStates[i] != 1)
                continue;
            //统计数据
            if (mission.m_tasks[i].m_readType == (int)EN_TASKTYPE.STATISTICS && mission.m_tasks[i].m_cdtType == cdType)
            {
                // STATISTICS tasks add up: 3 kills and then 2 more give 5.
                mission.m_taskCount[i] += addData;
            }
            else if (mission.m_tasks[i].m_readType == (int)EN_TASKTYPE.DEFAULT && mission.m_tasks[i].m_cdtType == cdType)
            {
                // DEFAULT tasks take the latest value and do not add. Reporting 4 after 7 leaves
                // 4.
                mission.m_taskCount[i] = addData;
            }
            //储存任务统计数据
            PlayerPrefs.SetInt(saveID + "taskCount" + i, mission.m_taskCount[i]);
        }
        // Completion is re-checked for every open activity once per mission passed in. The int
        // overload above therefore refreshes all of them once for each open activity.
        RefreshTaskState();
    }
    /// <summary>
    /// 检测活动是否可接
    /// </summary>
    /// <param name="mode"></param>
    /// <returns></returns>
    public static bool CheckActTask(int mode, UDAct act)
    {
        // An activity outside its time window can never be accepted, whatever its task states.
        if (!Instance.CanOpenAct(act))
        {
            return false;
        }
        UDActMission mis = act.m_mission;
        switch (mode)
        {
            //每周任务
            case 1:
                // Mode 1 reports true when at least two tasks of the previous chapter
                // (m_chapterIndex - 1) are finished but not yet claimed.
                int count = 0;
                for (int j = 0; j < mis.m_tasks.Length; j++)
                {
                    if (mis.m_chapterIndex - 1 == mis.m_tasks[j].m_chapter
                        && mis.TasksStates[j] == 2)
                    {
                        count++;
                    }
                }
                if (count >= 2)
                {
                    return true;
                }
                break;
            //每日签到
            case 5:
                // Mode 5 always reports false.
                return false;
            default:
                // Other modes report true as soon as any task's state equals EN_TASKSTATE.SHOW.
                // Later tasks are not examined.
                for (int i = 0; i < mis.m_tasks.Length; i++)
                {
                    //如果有一个有可领取的任务
                    if (mis.TasksStates[i] == (int)EN_TASKSTATE.SHOW)
                    {
                        mis.TasksStates[i] = ((int)EN_TASKSTATE.SHOW);
                        return true;
                    }
                }
                break;
        }
        return false;

    }

    /// <summary>
    /// Returns the first open activity in list order whose mode matches, or null when none is open.
    /// A second activity of the same mode is never returned.
    /// </summary>
    public static UDAct GetActByMode(int mode)
    {
        for (int i = 0; i < Instance.m_openActList.Count; i++)
        {
            if (Instance.m_openActList[i].m_mode == mode)
            {
                return Instance.m_openActList[i];
            }
        }
        return null;
    }

    /// <summary>
    /// 在进入活动界面刷新一次读取活动本地缓存数据（为了宝珠充值成功后，及时更新活动信息做的工作）
    /// </summary>
    public static void CheckActData(UDAct act)
    {
        // Reloads counts and states from live data and PlayerPrefs, as OpenAct does. It does not
        // apply the weekly refresh of types 17 to 20 and does not change the global ratios.
        for (int i = 0; i < act.m_mission.m_taskCount.Length; i++)
        {
            //读取默认值
            if (act.m_mission.m_tasks[i].m_readType == 1)
                act.m_mission.m_taskCount[i] = ReadDefault(act.m_mission, i);
            //读取任务进度
            else
            {
                // Saved progress wins here as well. SpecialProcess supplies the value only when
                // nothing is stored, and the upgrade rule below may still replace it.
                act.m_mission.m_taskCount[i] = PlayerPrefs.GetInt(act.m_id + "taskCount" + i.ToString(),
                    SpecialProcess((EN_CDTYPE)act.m_mission.m_tasks[i].m_cdtType, act.m_mission.m_tasks[i].m_cdtCount));
                //武器、装备升级到一定程度则置任务状态为可完成
                act.m_mission.m_taskCount[i] = WpnAndEquipProccess(act.m_mission, i);
            }
            //读取任务状态
            act.m_mission.TasksStates[i] = PlayerPrefs.GetInt(act.m_id + "taskStates" + i.ToString(), 0);

        }
    }

    /// <summary>
    /// 检查活动任务是否全部完成
    /// </summary>
    /// <returns></returns>
    public static bool CheckActTask(UDAct act)
    {
        // True only if every task is in the DONE state. An activity with no tasks returns true
        // because the loop never runs.
        for (int i = 0; i < act.m_mission.TasksStates.Length; i++)
        {
            //状态 0不可显示 1未完成 2已完成 3已领取
            //需要所有的任务状态为已领取
            if (act.m_mission.TasksStates[i] != (int)EN_TASKSTATE.DONE)
            {
                return false;
            }
        }
        // Reached only when no task was in a state other than DONE.
        return true;
    }
    #endregion

}
