/*
 * Holds the player's honor currency in one lazily created shared instance. Init loads it from one
 * of two saved values, chosen by a saved localize flag. Every change goes through SetHonor, which
 * writes to the store the flag selects and broadcasts a player data change event. AddHonor also
 * reports gains. Init should run before Honor is read.
 */
using UnityEngine;

public class CurrencyManager {

    // 货币管理

    private static CurrencyManager m_instance;
    private CodeStage.AntiCheat.ObscuredTypes.ObscuredFloat m_honor;

    /// <summary>
    /// Double-checked lock: the inner null test stops two threads that both passed the outer test
    /// from each creating an instance.
    /// </summary>
    public static CurrencyManager Instance
    {
        get {
            if (m_instance == null)
            {
                lock (lockHelper)
                {
                    if(m_instance == null)
                    {
                        m_instance = new CurrencyManager();
                    }
                }
            }
            return m_instance;
        }
    }

    private static readonly object lockHelper = new object();  

    public CodeStage.AntiCheat.ObscuredTypes.ObscuredFloat Honor
    {
        get { return m_honor; }
    }

    public void Init()
    {
        if(SaveManager.Instance.GetHonorLocalize())
        {
            m_honor = SaveManager.Instance.GetHonorCoin();
        }
        else
        {
            m_honor = SaveManager.Instance.GetHonor();
        }
    }

    // 钱币本地化
    public void Localize(CodeStage.AntiCheat.ObscuredTypes.ObscuredFloat num)
    {
        // Runs only while the flag is unset. SetHonor first writes num to the older store. The
        // flag is then set and num is also written to the coin store that Init and SetHonor use
        // from then on.
        if (!SaveManager.Instance.GetHonorLocalize())
        {
            SetHonor(num, 76);
            m_honor = num;
            SaveManager.Instance.SaveHonorLocalize();
            SaveManager.Instance.SaveHonorCoin(m_honor);
        }
    }

    public void SetHonor(float value, int reason)
    {
        m_honor = value;
        if (SaveManager.Instance.GetHonorLocalize())
        {
            SaveManager.Instance.SaveHonorCoin(m_honor);
        }
        else
        {
            SaveManager.Instance.SaveHonor(m_honor);
        }

        vp_GlobalEvent.Send(EventName.PLAYERDATACHANGE);
    }

    public void AddHonor(float value, int reason)
    {
        m_honor = (float)m_honor + value;
        if (value > 0)
        {
            // Only gains are reported, and the long casts cut off fractions: adding 2.7 to 10
            // reports 2 and 12.
            DataReportManager.instance.GetHonor(reason, (long)value, (long)((float)m_honor));
        }
        SetHonor((float)m_honor, reason);
    }
}
