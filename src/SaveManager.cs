using System;
using System.Collections.Generic;
using UnityEngine;

//玩家存档管理: 所有数据存在PlayerPrefs里, 保存和读取用同一个key
public partial class SaveManager
{
    public enum LevelMode
    {
        NORMAL = 0,
        BOSS = 1,
    }

    private const string KEYS = "SaveManagerKeys";

    private static SaveManager m_instance;
    private static HashSet<string> m_keys;

    public static SaveManager Instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new SaveManager();
            }
            return m_instance;
        }
    }

    public SaveManager()
    {
    }

    #region 存取工具

    private static int GetInt(string key)
    {
        return PlayerPrefs.GetInt(key, 0);
    }

    private static void SetInt(string key, int value)
    {
        Remember(key);
        PlayerPrefs.SetInt(key, value);
    }

    private static int AddInt(string key, int value)
    {
        int sum = GetInt(key) + value;
        SetInt(key, sum);
        return sum;
    }

    private static bool GetBool(string key)
    {
        return GetInt(key) == 1;
    }

    private static void SetBool(string key, bool value)
    {
        SetInt(key, value ? 1 : 0);
    }

    private static float GetFloat(string key)
    {
        return PlayerPrefs.GetFloat(key, 0f);
    }

    private static void SetFloat(string key, float value)
    {
        Remember(key);
        PlayerPrefs.SetFloat(key, value);
    }

    private static void AddFloat(string key, float value)
    {
        SetFloat(key, GetFloat(key) + value);
    }

    private static string GetString(string key)
    {
        return PlayerPrefs.GetString(key);
    }

    private static void SetString(string key, string value)
    {
        Remember(key);
        PlayerPrefs.SetString(key, value == null ? string.Empty : value);
    }

    //未保存过的时间为DateTime.MinValue
    private static DateTime GetDate(string key)
    {
        DateTime date;
        if (DateTime.TryParse(GetString(key), out date))
        {
            return date;
        }
        return DateTime.MinValue;
    }

    private static void SetDate(string key, DateTime value)
    {
        SetString(key, value.ToString());
    }

    private static void Delete(string key)
    {
        PlayerPrefs.DeleteKey(key);
    }

    private static int[] GetInts(string key)
    {
        List<int> list = new List<int>();
        foreach (string s in GetString(key).Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
        {
            list.Add(int.Parse(s));
        }
        return list.ToArray();
    }

    private static void SetInts(string key, IEnumerable<int> values)
    {
        SetString(key, string.Join(",", values));
    }

    private static void AddToList(string key, int id)
    {
        List<int> list = new List<int>(GetInts(key));
        if (!list.Contains(id))
        {
            list.Add(id);
            SetInts(key, list);
        }
    }

    private static void RemoveFromList(string key, int id)
    {
        List<int> list = new List<int>(GetInts(key));
        if (list.Remove(id))
        {
            SetInts(key, list);
        }
    }

    //记录写过的key, 用于清档
    private static void Remember(string key)
    {
        if (m_keys == null)
        {
            m_keys = new HashSet<string>(GetString(KEYS).Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries));
        }
        if (m_keys.Add(key))
        {
            PlayerPrefs.SetString(KEYS, string.Join("|", m_keys));
        }
    }

    #endregion

    public void ClearAllData()
    {
        Remember(KEYS);
        foreach (string key in m_keys)
        {
            Delete(key);
        }
        m_keys.Clear();
        m_instance = null;
    }

    #region 统计

    public static int loadFailNum()
    {
        return GetInt("FailNum");
    }

    public static int loadSuccessNum()
    {
        return GetInt("SuccessNum");
    }

    public static void addSuccessNum()
    {
        AddInt("SuccessNum", 1);
    }

    public static int loadCommboNum()
    {
        return GetInt("CommboNum");
    }

    //只保留最大连击数
    public static void saveCommboNum(int num)
    {
        if (num > loadCommboNum())
        {
            SetInt("CommboNum", num);
        }
    }

    public static bool loadNewBiePresent()
    {
        return GetBool("NewBiePresent");
    }

    public static void saveNewBiePresent()
    {
        SetBool("NewBiePresent", true);
    }

    public static bool loadVIPPresent()
    {
        return GetBool("VIPPresent");
    }

    public static void saveVIPPresent()
    {
        SetBool("VIPPresent", true);
    }

    #endregion

    #region 版本和首次进入

    public int LoadFirstGame()
    {
        return GetInt("FirstGame");
    }

    public void SaveFirstGame(int value)
    {
        SetInt("FirstGame", value);
    }

    public string LoadOldVersion()
    {
        return GetString("OldVersion");
    }

    public void SaveOldVersion(string version)
    {
        SetString("OldVersion", version);
    }

    public string loadGameVersion()
    {
        return GetString("GameVersion");
    }

    public void saveGameVersion(string version)
    {
        SetString("GameVersion", version);
    }

    public int loadGuide(int id)
    {
        return GetInt("Guide" + id);
    }

    public void saveGuide(int id, int step)
    {
        SetInt("Guide" + id, step);
    }

    public int LoadSend500()
    {
        return GetInt("Send500");
    }

    public void SaveSend500(int value)
    {
        SetInt("Send500", value);
    }

    public int GetNotice()
    {
        return GetInt("Notice");
    }

    public void SaveNotice(int value)
    {
        SetInt("Notice", value);
    }

    public void SaveDefenseLog(int value)
    {
        SetInt("DefenseLog", value);
    }

    public int GetExchangeNotice()
    {
        return GetInt("ExchangeNotice");
    }

    public void SaveExchangeNotice(int type)
    {
        SetInt("ExchangeNotice", type);
    }

    public bool GetSelectNotice()
    {
        return GetBool("SelectNotice");
    }

    public void SetSelectNotice(bool select)
    {
        SetBool("SelectNotice", select);
    }

    public DateTime GetSelectNoticeTime()
    {
        return GetDate("SelectNoticeTime");
    }

    public void SetSelectNoticeTime(string time)
    {
        SetString("SelectNoticeTime", time);
    }

    public bool loadWeaponExplosionHint()
    {
        return GetBool("WeaponExplosionHint");
    }

    public void saveWeaponExplosionHint(bool hint)
    {
        SetBool("WeaponExplosionHint", hint);
    }

    public int getMiguagree()
    {
        return GetInt("Miguagree");
    }

    public void saveMiguagree(int agree)
    {
        SetInt("Miguagree", agree);
    }

    #endregion
}
