/// <summary>
/// Holds the VIP state in a lazily created shared instance and hands out bonus rates that apply
/// only while VIP is set. Each getter returns its fixed rate when SetIsBuyVip(true) has been
/// called, and a neutral value otherwise: 1 for the diamond discount and 0 for the additions. For
/// example, GetGoldAdd returns 0.2 for a VIP player and 0 otherwise.
/// </summary>
public class VipManage {


    private bool m_isBuyVip;

    private static VipManage m_vipManager;
    //钻石折扣
    private float m_diamondDiscount = 1f;
    //经验加成率
    private float m_expAdd = 0.5f;
    //金币加成率
    private float m_goldAdd = 0.2f;
    //钻石加成率
    private float m_diamondAdd = 1f;
    //积分加成率
    private float m_scoreAdd = 0.1f;


    public VipManage() {
		
	}

    //单例
    public static VipManage GetInstance()
    {
        // Created on the first call; later calls return the same instance.
        if (m_vipManager == null)
        {
            m_vipManager = new VipManage();
        }
        return m_vipManager;
    }

    /// <summary>
    /// 设置是否是精英服务
    /// </summary>
    public void SetIsBuyVip(bool isBuy)
    {
        m_isBuyVip = isBuy;
    }

    /// <summary>
    /// 获取是否是精英服务
    /// </summary>
    public bool GetIsBuyVip()
    {
        return m_isBuyVip;
    }

    /// <summary>
    /// 获取钻石折扣
    /// </summary>
    /// <returns></returns>
    public float GetDiamondDiscount()
    {
        if (GetIsBuyVip())
        {
            return m_diamondDiscount;
        }
        return 1;
    }

    /// <summary>
    /// 获取经验加成
    /// </summary>
    /// <returns></returns>
    public float GetExpAdd()
    {
        if (GetIsBuyVip())
        {
            return m_expAdd;
        }
        return 0;
    }

    /// <summary>
    /// 获取金币加成率
    /// </summary>
    /// <returns></returns>
    public float GetGoldAdd()
    {
        if (GetIsBuyVip())
        {
            return m_goldAdd;
        }
        return 0;
    }

    /// <summary>
    /// 获取钻石加成率
    /// </summary>
    /// <returns></returns>
    public float GetDiamondAdd()
    {
        if (GetIsBuyVip())
        {
            return m_diamondAdd;
        }
        return 0;
    }

    /// <summary>
    /// 获取积分加成率
    /// </summary>
    /// <returns></returns>
    public float GetScoreAdd()
    {
        if (GetIsBuyVip())
        {
            return m_scoreAdd;
        }
        return 0;
    }

}
