using System.Collections.Generic;
using UnityEngine;

public class PUBGManager
{
    private static PUBGManager m_instance = null;

    /// <summary>
    /// 吃鸡模式依次进入的场景
    /// </summary>
    public static string[] m_PUBGScenesArray = ScenesOfTable();

    /// <summary>
    /// 可选的面具
    /// </summary>
    public static int[] m_MaskArray = new int[3];

    public static int PUBGEnemyIndex = 0;

    public static int RobotNum = 0;

    public static List<RobotData> PUBGPlayerTeam = new List<RobotData>();

    public float PUBGCoe = 1f;

    private int m_myCurrentMask = 0;

    public static PUBGManager Instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new PUBGManager();
            }
            return m_instance;
        }
    }

    public static int GetPUBGDivision(int score)
    {
        return PVP_PublicMethod.Getchiji(score);
    }

    public int GetMyCurrentMask()
    {
        return m_myCurrentMask;
    }

    public void SelectPUBGMask()
    {
        m_myCurrentMask = m_MaskArray[Random.Range(0, m_MaskArray.Length)];
    }

    /// <summary>
    /// 进入吃鸡模式前初始化数据
    /// </summary>
    public void InitializeData()
    {
        PUBGEnemyIndex = 0;
        RobotNum = 0;
        PUBGPlayerTeam.Clear();
        RobotData role = new RobotData();
        role.m_name = SaveManager.Instance.GetPlayerNetName();
        role.m_team = EnemyModel.E_TEAM.None;
        PUBGPlayerTeam.Add(role);

        PUBGDataMag.Instance.PUBGSceneIndex = 0;
        PUBGDataMag.Instance.TotalDieNum = 0;
        PUBGDataMag.Instance.TotalEnemyDieNum = 0;
    }

    static string[] ScenesOfTable()
    {
        int count = chiji_level.Instance().num();
        string[] scenes = new string[count];
        for (int i = 0; i < count; i++)
        {
            scenes[i] = chiji_level.Instance().getById((i + 1).ToString(), "playscene");
        }
        return scenes;
    }
}
