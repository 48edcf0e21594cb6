/*
 * Holds payment limits in a lazily created singleton and picks a payment channel from them. While
 * the stored pay count is under CountLimit and the stored spent money is at most MoneyLimit,
 * GetSdkName returns SMS_ADD or SMS_MINUS according to UseNewUI; otherwise it returns EXCEED.
 */
using UnityEngine;
using SimpleJSON;
using CodeStage.AntiCheat.ObscuredTypes;

public class NewPayManager
{
    public float PayRate { get; private set; }
    public int CountLimit { get; private set; }
    public int MoneyLimit { get; private set; }

    private int curPayCount;
    private bool useNewUI;
    public bool UseNewUI
    {
        get { return useNewUI; }
        set { useNewUI = value; }
    }


    private static NewPayManager m_instance;

    private static readonly object lockHelper = new object();
    public static NewPayManager Instance
    {
        get
        {
            if (m_instance == null)
            {
                // The second null check inside the lock stops two threads that both saw null from
                // creating two instances.
                lock (lockHelper)
                {
                    if (m_instance == null)
                        m_instance = new NewPayManager();
                }
            }
            return m_instance;
        }
    }

    public NewPayManager()
    {
        PayRate = 0;
        // The limits stay at 9999 until GetNewPayConfig replaces them from the "count" and "sum"
        // fields.
        CountLimit = 9999;
        MoneyLimit = 9999;
    }

    public void GetNewPayConfig(JSONNode node)
    {
        CountLimit = node["count"].AsInt;
        MoneyLimit = node["sum"].AsInt;
    }

    public EN_PAYMENT GetSdkName()
    {
        ObscuredFloat m_payMentMoney = SaveManager.Instance.LoadCostMoney();
        curPayCount = ObscuredPrefs.GetInt("newpay_paycount", 0);

        if (curPayCount < CountLimit && m_payMentMoney <= MoneyLimit)
        {
            if (useNewUI)
            {
                return EN_PAYMENT.SMS_ADD;
            }
            else
            {
                return EN_PAYMENT.SMS_MINUS;
            }
        }

        return EN_PAYMENT.EXCEED;
    }
}
