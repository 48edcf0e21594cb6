/*
 * Keeps the two mission lists the mission screen shows: every daily mission, and one current
 * mission per main-line chain, both taken from MissionDataManager.Instance.m_missionList. The
 * single instance is built when the class is first used, and its constructor loads the data and
 * fills both lists once. RefreshCurrentMission and IsAnyMissionCompleteNotGetByType recompute each
 * entry's progress count and state from the data manager and the saved award flags, then sort the
 * lists. ReceiveAward grants a mission's items and saves its award flag, which the next refresh
 * turns into the collected state.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using static GameDefine;

public class MissionManager {

    /// <summary>
    /// Created with the class itself, so the constructor, and with it InitMission, has run before
    /// Instance first returns.
    /// </summary>
    private static MissionManager m_instance = new MissionManager();
    public static MissionManager Instance{ get{ return m_instance; }}

    /// <summary>
    /// Filled once by InitCurrentDailyMission and afterwards updated in place; its length fixes how
    /// many daily rows the UI creates.
    /// </summary>
    public List<MissionDataManager.STR_MissionContent> m_dailyMissionList;
    /// <summary>
    /// Holds one entry per main-line type; it is rebuilt on every refresh, so its length must stay
    /// equal to the count built at start for the UI rows to line up.
    /// </summary>
    public List<MissionDataManager.STR_MissionContent> m_mainMissionList;


    /************************ public方法 *************************/
    public MissionManager () {                                          //构造函数
        InitMission();
    }

    /// <summary>
    /// The data list must be ready before either filter runs, since both read m_missionList.
    /// Calling this again re-inits the data but leaves existing lists as they are, because each
    /// builder only runs while its list is null.
    /// </summary>
    public void InitMission() {
        MissionDataManager.Instance.InitMissionList();                    //先初始化数据
        InitCurrentDailyMission();                                      //再初始化每日任务列表
        InitCurrentMainMission();                                       //再初始化主线任务列表
    }

    void InitCurrentDailyMission() {
        // Built only on first call; daily entries keep the order they have in the data list.
        if (m_dailyMissionList == null) {
            m_dailyMissionList = new List<MissionDataManager.STR_MissionContent>();
            List<MissionDataManager.STR_MissionContent> list = MissionDataManager.Instance.m_missionList;
            for (int i = 0; i < list.Count; i++) {
                MissionDataManager.STR_MissionContent content = list[i];
                if (content.missionType == MissionDataManager.EN_MissionType.e_daily) {
                    m_dailyMissionList.Add(content);
                }
            }
        }
    }

    void InitCurrentMainMission() {
        if (m_mainMissionList == null) {
            m_mainMissionList = new List<MissionDataManager.STR_MissionContent>();
            List<MissionDataManager.STR_MissionContent> list = MissionDataManager.Instance.m_missionList;

            //同类型任务只需要保存一个
            int lastType = -1;
            // lastType only drops an entry whose type equals the last added main-line type, so
            // entries of one type are expected to sit together: types 1,1,2,2 give two entries,
            // while 1,2,1 would give three.
            for (int i = 0; i < list.Count; i++) {
                MissionDataManager.STR_MissionContent content = list[i];
                if (content.missionType == MissionDataManager.EN_MissionType.e_mainLine && lastType != content.type) {
                    m_mainMissionList.Add(content);
                    lastType = content.type;
                }
            }
        }
    }

    // 根据type刷新当前类型所有任务数据
    public void RefreshCurrentMission(MissionDataManager.EN_MissionType type = MissionDataManager.EN_MissionType.e_null) {
        // e_null refreshes both lists; any other type refreshes only its own list.
        if (type == MissionDataManager.EN_MissionType.e_null || type == MissionDataManager.EN_MissionType.e_daily) {
            RefreshCurrentDailyMission();
        }
        if (type == MissionDataManager.EN_MissionType.e_null || type == MissionDataManager.EN_MissionType.e_mainLine) {
            RefreshCurrentMainMission();
        }
    }

    void RefreshCurrentDailyMission() {
        for (int i = 0; i < m_dailyMissionList.Count; i++) {
            MissionDataManager.STR_MissionContent content = m_dailyMissionList[i];
            // The entry is updated through a local and written back at index i so the list holds
            // the new count and state.
            RefreshSingleMissionData(ref content);
            m_dailyMissionList[i] = content;
        }
        // Order comes from the element type's own comparison.
        m_dailyMissionList.Sort();
    }
    void RefreshCurrentMainMission() {
        List<MissionDataManager.STR_MissionContent> list = MissionDataManager.Instance.m_missionList;
        // type is the chain being filled; chains must be numbered 1, 2, 3 without gaps, because a
        // missing number stops every later chain from matching.
        int type = 1;
        //先刷新数据
        m_mainMissionList.Clear();

        for (int i = 0; i < list.Count; i++) {
            MissionDataManager.STR_MissionContent content = list[i];
            // Per chain, the first entry not yet collected is added and type moves on, so the rest
            // of that chain is skipped. Example: chain 1 has A (collected), B (not collected), C;
            // A goes to the else branch, B is added and type becomes 2, C no longer matches.
            if (content.missionType == MissionDataManager.EN_MissionType.e_mainLine && type == content.type) {
                RefreshSingleMissionData(ref content);
                if (content.state != MissionDataManager.EN_missionState.e_alreadyGet) {
                    //添加任务
                    m_mainMissionList.Add(content);
                    type++;
                } else {
                    // A collected entry is passed over while the next entry continues the same
                    // chain; the last entry of a chain, or of the whole list, is added anyway, so
                    // a fully collected chain still shows its final entry. The i bound keeps
                    // list[i + 1] in range.
                    if (i != list.Count - 1 && list[i + 1].type == type)
                        continue;
                    //这个任务的下一个任务，还有下一个任务的 type id 不是一样的。 或者当前 i 是最后一个。防止因为数组越界报错。
                        
                    //当这种类型任务，已经全部领取。也需要显示最后一个数据。给“下一个”  显示“已完成”的数据
                    m_mainMissionList.Add(content);
                    type++;
                }
            }
        }
        m_mainMissionList.Sort();
    }

    /// <summary>
    /// Completion needs conditionMaxNum &lt;= the current count, e.g. max 5 with 5 done is
    /// complete; a complete mission counts as collected only if the award flag saved for its id is
    /// true.
    /// </summary>
    void RefreshSingleMissionData(ref MissionDataManager.STR_MissionContent content) {
        //1.先刷新 currentNum
        content.condition.conditionCurrentNum = MissionDataManager.Instance.GetMissionConditionNumById(content.condition.conditionId);
        //2.再刷新完成，还是领取，还是未完成
        if (IsMissionComplete(content.condition)) {                                                                     //完成了
            content.state = MissionDataManager.EN_missionState.e_completeUnGet;
            if (IsMissionAwardGet(content.id)) {                                                                        //领取了
                content.state = MissionDataManager.EN_missionState.e_alreadyGet;
            }
        } else {                                                                                                        //没完成
            content.state = MissionDataManager.EN_missionState.e_unComplete;
        }
    }

    bool IsMissionComplete(MissionDataManager.STR_Condition condition) {
        bool isComplete = false;
        isComplete = (condition.conditionMaxNum <= condition.conditionCurrentNum);
        return isComplete;
    }

    bool IsMissionAwardGet(int missionId) {
        bool isGet = false;
        isGet = SaveManager.Instance.getMissionAwardDataById(missionId);
        return isGet;
    }

    //根据 type 判断是否有已完成未领取的任务
    public bool IsAnyMissionCompleteNotGetByType(MissionDataManager.EN_MissionType type = MissionDataManager.EN_MissionType.e_null) {
        // Each list is refreshed before it is scanned, so the answer uses the latest counts; with
        // e_null the result is true if either list has an entry that is complete but not
        // collected.
        bool hasComNotGet = false;
        if (type == MissionDataManager.EN_MissionType.e_null || type == MissionDataManager.EN_MissionType.e_daily) {
            //刷新每日任务数据
            RefreshCurrentDailyMission();
            for (int i = 0; i < m_dailyMissionList.Count; i++) {
                MissionDataManager.STR_MissionContent content = m_dailyMissionList[i];
                if (content.state == MissionDataManager.EN_missionState.e_completeUnGet) {
                    hasComNotGet = true;
                    break;
                }
            }
        }
        if (type == MissionDataManager.EN_MissionType.e_null || type == MissionDataManager.EN_MissionType.e_mainLine) {
            //刷新主线任务数据
            RefreshCurrentMainMission();
            for (int i = 0; i < m_mainMissionList.Count; i++) {
                if (m_mainMissionList[i].state == MissionDataManager.EN_missionState.e_completeUnGet) {
                    hasComNotGet = true;
                    break;
                }
            }
        }
        return hasComNotGet;
    }

    public void ReceiveAward(MissionDataManager.STR_MissionContent content) {
        // Grants and records the award whatever the mission's state is, so callers decide
        // eligibility; the saved flag is what later turns the entry into e_alreadyGet.
        AddObjectManager.Instance.AddObjectByObjectInfoList(content.objList, 14);               //传入list数据
        SaveManager.Instance.saveMissionAwardDataById(content.id , true);
        // Broadcast so other listeners can react to the changed player data.
        vp_GlobalEvent.Send(EventName.PLAYERDATACHANGE);
    }

    //切换日常 时解锁任务
    public void ClearDailyAwardData() {
        // Setting each daily award flag back to false lets completed daily missions be collected
        // again after the next refresh.
        for (int i = 0; i < m_dailyMissionList.Count; i++) {
            SaveManager.Instance.saveMissionAwardDataById(m_dailyMissionList[i].id , false);
        }
    }

    //游戏启动时， 刷新日常是否已启动数据
    public void ClearDailyIstartData() {
        // Resets the saved start flag of every daily mission to false.
        for (int i = 0; i < m_dailyMissionList.Count; i++) {
            SaveManager.Instance.saveMissionIsStartById(m_dailyMissionList[i].id, false);
        }
    }

}
