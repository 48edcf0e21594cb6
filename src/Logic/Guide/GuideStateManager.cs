/*
 * Holds the guide's condition values: four saved 0/1 flags, one unsaved selection flag, per-level
 * lists of names recorded during play, and checks that ask the purchase, weapon, gun, skill and
 * crouch code for live answers. Each set method puts state_true into one flag and at once saves
 * all four through GuideSaveManager. GameStartInit loads the flags back, so it must run before
 * they are read, or they stay at 0. LevelStartClearState empties the name lists when a level
 * starts, so a name recorded in one level does not satisfy a check in the next.
 */
using System.Collections.Generic; 
using UnityEngine; 

//引导系统的状态管理
public class GuideStateManager 
{
    /// <summary>
    /// Created on the first Instance call; GuideSaveManager reaches this instance the same way to
    /// read and set the flags.
    /// </summary>
    protected static GuideStateManager m_Instance;
    /// <summary>
    /// These lists collect names reported during a level. Duplicates are kept, and
    /// LevelStartClearState is the only method that empties them.
    /// </summary>
    private List<string> JerricanBomb = new List<string>();
    private List<string> BillboardCanDrop = new List<string>();
    private List<string> EnemyDie = new List<string>();

    public GuideStateManager() 
	{ 
		
	} 
	
	static GuideStateManager()
	{
		
	}  
	
	public static GuideStateManager Instance() 
	{  
		if(m_Instance==null)
		{
			m_Instance = new GuideStateManager();
		} 
		
		return m_Instance;
	} 
    //以下是各种状态，不会在lua里改变，但会改变lua的判断条件
    public int isLevelUpWpn { get; set; }    //已经升级过枪
    public int isYetSendDiamond1 { get; set; }      //送钻石状态
    public int isLevelUpEquip { get; set; }        //升级装备状态
    /// <summary>
    /// isSelectModeOver is not among the flags that GuideSaveManager saves or loads, so it lives
    /// only in memory and starts false on each run.
    /// </summary>
    public bool isSelectModeOver { get; set; }    //选中折扣结束
    public int isYetSendTimedWpn { get; set; }        //发送折扣
    
    public void GameStartInit()
    {
        GuideSaveManager.Instance().loadStateData();
    }
    
    public void setLevelUpWpnTrue()
    {   
        isLevelUpWpn = GuideConst.state_true; 
        GuideSaveManager.Instance().saveStateData();
    }        
    
    public void setYetSendDiamond1()
    {
        isYetSendDiamond1 = GuideConst.state_true;
        GuideSaveManager.Instance().saveStateData();
    }
    
    public void setLevelUpEquip()
    {
        isLevelUpEquip = GuideConst.state_true;
        GuideSaveManager.Instance().saveStateData();
    }           
    
    public void setYetSendTimedWpn()
    {
        isYetSendTimedWpn = GuideConst.state_true;
        GuideSaveManager.Instance().saveStateData();
    }
    
    //是否拥有yellowAk
    public bool isHaveYellowAK()
    {
        // Each ownership check returns exactly what BuyManager.IsHavedByKindId reports for one
        // kind.
        if(BuyManager.GetInstance().IsHavedByKindId(BuyManager.EN_KindType.e_YellowAK47))
        {
            return true;
        }
        return false;
    }
    
    //是否拥有终结者
    public bool isHaveTerminator()
    {
        if(BuyManager.GetInstance().IsHavedByKindId(BuyManager.EN_KindType.e_Terminator))
        {
            return true;
        }
        return false;
    }      
    
    //是否拥有g389213_att
    public bool isHaveYellowM82A1()
    {
        if(BuyManager.GetInstance().IsHavedByKindId(BuyManager.EN_KindType.e_YellowM82A1))
        {
            return true;
        }
        return false;
    }  
    
    //是否拥有FQ礼包
    public bool isHaveFQGift()
    {
        if(BuyManager.GetInstance().IsHavedByKindId(BuyManager.EN_KindType.e_FQGift))
        {
            return true;
        }
        return false;
    }  
    
    //是否拥有龙
    public bool isHaveDRAGON()
    {
        if(BuyManager.GetInstance().IsHavedByKindId(BuyManager.EN_KindType.e_DRAGON))
        {
            return true;
        }
        return false;
    }  

    //武器是否是一星
    public bool getIsWpnStar()
    {
        // Returns the opposite of IsFirstStarAdvance, so it is true while that call reports false.
        if(!WeaponDataManager.instance.IsFirstStarAdvance())
        {
            return true;
        }
        return false;
    }
    
    //是否有狙击枪
    public bool getIsHaveSnipe()
    {
        if(GunDataManager.Instance.IsHaveGunByType(GuideConst.wpn_snipe_type))
        {
            return true;
        }        
        return false;
    }         
    
    //关卡开始时清理各种临时状态
    public void LevelStartClearState()
    {
        JerricanBomb.Clear();
        BillboardCanDrop.Clear();
        EnemyDie.Clear();
        // Also resets GuideSystem's static m_isNoFight to false, so every level starts with it
        // off.
        GuideSystem.m_isNoFight = false;
    }    
    
    //jerrican爆炸
    public void AddJerricanBomb(string name)
    {
        JerricanBomb.Add(name);
    }
    
    public bool isJerricanBomb(string name)
    {
        // Checks each recorded name in turn using ordinal string equality. An empty list, or a
        // name that was never added, gives false.
        for(int i=0;i<JerricanBomb.Count;i++)
        {
            if(JerricanBomb[i] == name)
            {
                return true;
            }
        }        
        return false;
    }

    public void AddBillboardCanDrop(string name)
    {
        BillboardCanDrop.Add(name);
    }
    
    public bool isBillboardCanDrop(string name)
    {
        for(int i=0;i<BillboardCanDrop.Count;i++)
        {
            if(BillboardCanDrop[i] == name)
            {
                return true;
            }
        }        
        return false;
    }
    
    public void AddEnemyDie(string name)
    {
        EnemyDie.Add(name);
    }
    
    public bool isEnemyDie(string name)
    {
        for(int i=0;i<EnemyDie.Count;i++)
        {
            if(EnemyDie[i] == name)
            {
                return true;
            }
        }        
        return false;
    }

    //大招是否可用
    public bool isSkillCD()
    {
        // Returns true when the cooldown sent back for SKILL_CD is 0 or less. For example, 3.5
        // gives false and 0 gives true.
        if(vp_GlobalEventReturn<float>.Send(EventName.SKILL_CD) > 0)
        {
            return false;    //cd中
        }    
        return true;    
    }
    
    public bool isNotCrouchStatus()
    {
        // Reads the static CrouchButtonPress.m_isCrouch and returns its opposite.
        if(CrouchButtonPress.m_isCrouch)
        {
            return false;    //蹲伏中
        }    
        return true;    
    }
}
