using System;
using UnityEngine;

//行动力管理：每日三个领行动力时段的状态，购买和增加行动力
public class EnergyMgr
{
    //购买一次得到的行动力、花费的钻石、恢复1点的分钟数
    public const int BUY_ENERGY = 10;
    public const int BUY_DIAMOND = 20;
    public const int RECOVER_MINUTES = 6;

    private const string KEY_ENERGY = "EnergyMgr_energy";
    private const string KEY_TASK = "EnergyMgr_task";
    private const string KEY_BUY = "EnergyMgr_buy";

    //领行动力时段的开始和结束(时)：12-14, 18-20, 21-23
    private static readonly int[] m_beginHours = { 12, 18, 21 };
    private static readonly int[] m_endHours = { 14, 20, 23 };

    private static EnergyMgr m_instance;

    //每个时段的状态：0 未到，1 可领取，2 已领取
    public int[] m_timeOverArray = new int[3];

    public int m_energy;

    public int m_buyCount;

    public static EnergyMgr Instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new EnergyMgr();
            }
            return m_instance;
        }
    }

    public void Init()
    {
        m_energy = PlayerPrefs.GetInt(KEY_ENERGY, 0);
        m_timeOverArray = new int[3];
        m_buyCount = 0;
        string[] task = PlayerPrefs.GetString(KEY_TASK, string.Empty).Split('|');
        if (task.Length == 2 && task[0] == Today())
        {
            m_timeOverArray = Array.ConvertAll(task[1].Split(','), int.Parse);
        }
        string[] buy = PlayerPrefs.GetString(KEY_BUY, string.Empty).Split('|');
        if (buy.Length == 2 && buy[0] == Today())
        {
            m_buyCount = int.Parse(buy[1]);
        }
    }

    //时段的状态，到了时段未领的为可领取
    public int GetTimeOver(EN_TASKENERGY type)
    {
        int index = (int)type;
        int hour = DateTime.Now.Hour;
        if (m_timeOverArray[index] == 0 && hour >= m_beginHours[index] && hour < m_endHours[index])
        {
            m_timeOverArray[index] = 1;
            SaveEnergyTask();
        }
        return m_timeOverArray[index];
    }

    public void SaveEnergyTask()
    {
        PlayerPrefs.SetString(KEY_TASK, Today() + "|" + string.Join(",", m_timeOverArray));
    }

    public void AddEnergy(int num)
    {
        m_energy += num;
        PlayerPrefs.SetInt(KEY_ENERGY, m_energy);
    }

    //用钻石购买行动力，钻石不足时返回false
    public bool BuyEnergy()
    {
        if (!PlayerDataManager.GetInstance().DiamondsChange(-BUY_DIAMOND))
        {
            return false;
        }
        AddEnergy(BUY_ENERGY);
        m_buyCount++;
        PlayerPrefs.SetString(KEY_BUY, Today() + "|" + m_buyCount);
        return true;
    }

    public void ShowBuyBoard(string title)
    {
        GameObject board = UnityEngine.Object.Instantiate(Resources.Load("UI/UIBuyEnergy")) as GameObject;
        UIBuyEnergy buy = board.GetComponentInChildren<UIBuyEnergy>();
        buy.SetInfo(title, BUY_ENERGY, BUY_DIAMOND, m_buyCount, RECOVER_MINUTES);
    }

    private static string Today()
    {
        return DateTime.Now.ToString("yyyyMMdd");
    }
}
