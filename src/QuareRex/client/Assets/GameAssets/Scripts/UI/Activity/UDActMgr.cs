/*
 * Plain data holders for an activity. UDAct carries its id, state, time strings, display text, exp
 * and drop rates, rebate and pay-point lists and reward tables. It links to a UDActMission, which
 * keeps task definitions with per-task counts and states in obscured ints, plus a chapter index
 * and time.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;
using Ionic.Zip;
using CodeStage.AntiCheat.ObscuredTypes;
using SimpleJSON;
using static GameDefine;

/// <summary>
/// 活动任务
/// </summary>
public class UDActMission
{
    public int m_gotoType;
    private ObscuredInt[] m_tasksStates;
    public ST_ACTTASK[] m_tasks;
    public ObscuredInt[] m_taskCount; 
    /// 活动开关记录
    public ObscuredInt m_chapterIndex = 0;
    public DateTime m_chapterTime = new DateTime();

    /// <summary>
    /// Reads and writes the private task-state array directly, with no copy or check.
    /// </summary>
    public ObscuredInt[] TasksStates
    {
        get
        {
            return m_tasksStates;
        }

        set
        {
            m_tasksStates = value;
        }
    }
}

/// <summary>
/// 活动Data
/// </summary>
public class UDAct
{
    //活动状态（m_status，服务器下发的 state）
    public enum EN_ACTSTATE
    {
        ACT_STATE_NOOPEN = 0,
        ACT_STATE_OPEN = 1,
        ACT_STATE_CLOSE = 2,
        ACT_STATE_WAITOPEN = 3,
    }

    public int m_id;
    public int m_status;
    public int m_classify;
    public int m_priority;
    public int m_mode;
    public int m_mark;    

    public string m_beginTime;
    public string m_endTime;
    public string m_description;
    public string m_tips;
    public string m_title;
    public string m_name;
    public string m_pic;
    public int m_rewardNum;
    public float m_expRatio;
    public float m_dropRatio;

    public List<float> m_rebates = new List<float>();
    public List<int> m_payPoints = new List<int>();
    /// <summary>
    /// Each int key maps to its own list of reward objects.
    /// </summary>
    public Dictionary<int, List<ObjectInfo>> m_rewards = new Dictionary<int, List<ObjectInfo>>();

    public UDActMission m_mission;
}
