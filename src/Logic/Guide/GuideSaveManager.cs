/*
 * Stores guide progress in Unity PlayerPrefs under fixed keys: four integer flags held by
 * GuideStateManager, and the current step held by GuideSystem. It reads and writes those two
 * singletons directly, and the flags reach GuideStateManager only when loadStateData is called.
 */
using UnityEngine; 

//引导系统的存档管理
public class GuideSaveManager 
{ 
	/// <summary>
	/// Created on the first call to Instance and then reused.
	/// </summary>
	protected static GuideSaveManager m_Instance;
    private string m_isLevelUpWpn = "weaponUpgrade";        //升级武器状态的key
    private string m_yetSendDiamond1 = "yetSendDiamond1";      //送钻石状态的key
    private string m_step = "step";      //引导步骤的key
    private string m_levelUpEquip = "equipUpgrade";        //升级装备状态的key
    private string m_yetSendTimedWpn = "yetSendTimedWpn";      //发送折扣的key
    public GuideSaveManager() 
	{ 
		
	} 
	
	static GuideSaveManager()
	{
		
	}  
	
	public static GuideSaveManager Instance() 
	{  
		if(m_Instance==null)
		{
			m_Instance = new GuideSaveManager();
		} 
		
		return m_Instance;
	} 
    
    //保存状态
    public void saveStateData()
    {
        // All four flags are written on every call, so setting one flag also rewrites the other
        // three with their current values.
        PlayerPrefs.SetInt(m_isLevelUpWpn, GuideStateManager.Instance().isLevelUpWpn);
        PlayerPrefs.SetInt(m_yetSendDiamond1, GuideStateManager.Instance().isYetSendDiamond1);   
        PlayerPrefs.SetInt(m_levelUpEquip, GuideStateManager.Instance().isLevelUpEquip);   
        PlayerPrefs.SetInt(m_yetSendTimedWpn, GuideStateManager.Instance().isYetSendTimedWpn);   
    }
    
    //加载状态
    public void loadStateData()
    {
        // A key that was never saved returns 0 (state_false), so a fresh install starts with every
        // flag cleared.
        GuideStateManager.Instance().isLevelUpWpn = PlayerPrefs.GetInt(m_isLevelUpWpn);
        GuideStateManager.Instance().isYetSendDiamond1 = PlayerPrefs.GetInt(m_yetSendDiamond1);
        GuideStateManager.Instance().isLevelUpEquip = PlayerPrefs.GetInt(m_levelUpEquip);
        GuideStateManager.Instance().isYetSendTimedWpn = PlayerPrefs.GetInt(m_yetSendTimedWpn);
    }
    
    //保存步骤
    public void saveStep()
    {
        PlayerPrefs.SetInt(m_step, GuideSystem.Instance().getStep());
    }
    
    //读取步骤
    public void loadSetp()
    {   
        int step = PlayerPrefs.GetInt(m_step);
        // Steps start at 1. With no saved step, GetInt returns 0 and this raises it to 1; a saved
        // 5 passes through unchanged.
        if(step<1)
        step = 1;
        GuideSystem.Instance().setStep(step);        
    }

}
