/*
 * Runs the step-by-step tutorial as a singleton that keeps the current step number in m_guideStep
 * and reads that step's row from the guide table through guide.Instance(). GuideStart and
 * GuideFinish handle integer start and finish types; receiveGuideStart and receiveGuideFinish
 * register them for the "GUIDE_START" and "GUIDE_FINISH" global events. GuideStart checks level,
 * skip conditions and player state. It can defer a start type in m_saveInLevelStep for
 * goGuideStart to replay, and it shows the guide by instantiating the guideSystem prefab.
 * GuideFinish destroys that prefab when the row's finish type arrives, grants weapon or diamond
 * rewards and advances the step. SaveManager stores progress when guide_order changes, and
 * setMaxSetp keeps the step at or below m_maxStep.
 */
using UnityEngine;
using System.Collections;
using System;
using UnityEngine.UI;
using LogSystem;
public  class GuideManager
{
    //引导模式（GetGuideModeStatus 的参数）：3 副武器（狙击枪）已获得
    public enum GuideMode
    {
        PVEWeapon = 3,
    }

    /// <summary>
    /// When true, GuideStart skips the getIsLevel check and shows a guide even if isForGuideLevel
    /// fails.
    /// </summary>
    public static bool is_guide_debug = false;
    /// <summary>
    /// Set true once GuideStart commits to showing a step, and cleared by GuideFinish and
    /// HideGuide; GuideStart returns early while it is true and a "guideCanvas" object exists.
    /// </summary>
    static public bool is_guideing = false;
    /// <summary>
    /// Row positions (1-based) that GetIsShowGuide has already picked from a together group, so
    /// each one shows at most once until clearSaveStep runs.
    /// </summary>
    private ArrayList saveStep = new ArrayList();
   
    /// <summary>
    /// Current step, used both as the row id string for getIntById and, minus one, as the
    /// zero-based row index for get.
    /// </summary>
    public int m_guideStep;
    /// <summary>
    /// guide_order of the step SaveGuide or SaveGuide3 last looked at; a change in this value
    /// triggers a save.
    /// </summary>
    private int m_guideOrder = 0;
    private GameObject m_guideSystem;
    protected static GuideManager m_Instance;
    public static bool is_pb;
    private Button m_back;
    
    /// <summary>
    /// Column name for a row's level, read by GetCurrentIDByLevel.
    /// </summary>
    public static string m_id_level = "level";

    /// <summary>
    /// Start type whose guide was blocked (player unable to move, or camera shaking), kept for
    /// goGuideStart; -1 means nothing is waiting.
    /// </summary>
    public static int m_saveInLevelStep = -1;
    /// <summary>
    /// Upper bound applied to m_guideStep by setMaxSetp.
    /// </summary>
    public static int m_maxStep = -1;
    public static int m_step_rpg_right = 100;
    public static int m_step_rpg_left = 101;
    public static float m_fireTime = 1;
    public static float m_fireAllTime = -1;
    /// <summary>
    /// Creates the single instance on first use; every later call returns the same object.
    /// </summary>
    public static GuideManager Instance()
    {
        if (m_Instance == null)
        {
            m_Instance = new GuideManager();
            m_Instance.InitData();
        }
         
        return m_Instance;
    }
    private void InitData()
    {
    }

   
    /// <summary>
    /// Clamps the step: with m_maxStep 40 a step of 41 becomes 40, while a step of 12 is left
    /// unchanged.
    /// </summary>
    public void setMaxSetp()
    {  
        if (m_guideStep > m_maxStep)
        {
            m_guideStep = m_maxStep;
        }
    }
    public void closeGuide()
    {
    }

    /// <summary>
    /// A direction button missing from the scene counts as enabled. The result is true only when
    /// the role state is not E_Run and at least one direction is enabled.
    /// </summary>
    public bool isCanMove()
    {
        bool left = false;
        if (GameObject.Find("leftDirection") != null)
        {
            left = GameObject.Find("leftDirection").GetComponent<LeftDirectionButtonPress>().isEnabled();
        }
        else
        {
            left = true;
        }
        bool right = false;
        if (GameObject.Find("rightDirection") != null)
        {
            right = GameObject.Find("rightDirection").GetComponent<RightDirectionButtonPress>().isEnabled();
        }
        else
        {
            right = true;
        }
        if (vp_GlobalEventReturn<GameDefine.RoleActionType>.Send(EventName.ROLESTATE) != GameDefine.RoleActionType.E_Run)
        {
            if (right || left)
            {
                return true;
            }
        }
        return false;
    }
 
    private void receiveGuideStart()
    {
        vp_GlobalEvent<int>.Register("GUIDE_START", GuideStart);
    }
    private void receiveGuideFinish()
    {
        vp_GlobalEvent<int>.Register("GUIDE_FINISH", GuideFinish);
    }
    /// <summary>
    /// Returns the level column of the current step's row; callers treat -1 as a step not bound to
    /// a level.
    /// </summary>
    public int GetCurrentIDByLevel()
    {
        return guide.Instance().getIntById(m_guideStep.ToString(), m_id_level);
    }
    /// <summary>
    /// Finds the first table row whose guide_order is one above the current row's. For example,
    /// current order 4 gives the first row with order 5, and its ID column is returned; -1 when no
    /// row has that order.
    /// </summary>
    public int GetNextOrderCurrentID()
    { 
        int next_Order=guide.Instance().getIntById(m_guideStep.ToString(), "guide_order") + 1;
        for (int i = 0; i < guide.Instance().num(); i++)
        {
            int guide_order = guide.Instance().getIntById((i + 1).ToString(), "guide_order");
            if (next_Order == guide_order)
            {
                return guide.Instance().getIntById((i + 1).ToString(), "ID");
            }
        }
        return -1;
    }
    /// <summary>
    /// Same scan as GetNextOrderCurrentID but for the current order, so it yields the ID of the
    /// first row sharing the current row's guide_order.
    /// </summary>
    public int GetCurrentOrderCurrentID()
    {
        int guide_Order = guide.Instance().getIntById(m_guideStep.ToString(), "guide_order");
        for (int i = 0; i < guide.Instance().num(); i++)
        {
            int guide_order = guide.Instance().getIntById((i + 1).ToString(), "guide_order");
            if (guide_Order == guide_order)
            {
                return guide.Instance().getIntById((i + 1).ToString(), "ID");
            }
        }
        return -1;
    }

    /// <summary>
    /// Scans all rows but accepts only positions after m_guideStep whose level differs from the
    /// current row's level, giving the first step of a later level, or -1.
    /// </summary>
    public int GetNextLevelCurrentID()
    {
        int current_level = guide.Instance().getIntById(m_guideStep.ToString(), "level");
        for (int i = 0; i < guide.Instance().num(); i++)
        {
            int level = guide.Instance().getIntById((i + 1).ToString(), "level");
            if (level!= current_level)
            {
                if ((i+1)>m_guideStep)
                {
                    return guide.Instance().getIntById((i + 1).ToString(), "ID");
                }
            }
        }
        return -1;
    }
    /// <summary>
    /// Returns the ID of the first row in the table with the current row's level, which is the
    /// start of the current level; returnLevelStart uses it.
    /// </summary>
    public int GetLevelCurrentID()
    {
        int current_level = guide.Instance().getIntById(m_guideStep.ToString(), "level");
        for (int i = 0; i < guide.Instance().num(); i++)
        {
            int level = guide.Instance().getIntById((i + 1).ToString(), "level");
            if (level == current_level)
            {
                return guide.Instance().getIntById((i + 1).ToString(), "ID");
            }

        }
        return -1;
    }
    /// <summary>
    /// Walks rows of the loaded level (GlobalLevelData.levelNum) in table order and returns the
    /// first goods_ID that is not -1.
    /// </summary>
    public int getCurrentLevelItemID()
    {
        for (int i = 0; i < guide.Instance().num(); i++)
        {
            int level =guide.Instance().getIntById((i + 1).ToString(), "level");
            if ((int)GlobalLevelData.Instance.levelNum == level)
            {
                if (guide.Instance().getIntById((i + 1).ToString(), "goods_ID") != -1)
                {
                    return guide.Instance().getIntById((i + 1).ToString(), "goods_ID");
                }
            }
        }
        return -1;
    }

    /// <summary>
    /// Returns the 1-based row position, not the ID column, of the first row whose conditions_start
    /// equals startId, or -1.
    /// </summary>
    public int getStepByConditionsStart(int startId)
    {
        for (int i = 0; i < guide.Instance().num(); i++)
        {
            int condition_start = guide.Instance().getIntById((i + 1).ToString(), "conditions_start");
            if (condition_start == startId)
            {
                return i + 1;
            }

        }
        return -1;
    }
 
    public int getLastItemID()
    {
        return getCurrentLevelItemID();
    }
    /// <summary>
    /// A together value of "-1" means the current row belongs to no together group.
    /// </summary>
    public bool isMoreTogether()
    {
        string together= guide.Instance().get(m_guideStep - 1, "together").ToString();
        if (together== "-1")
        {
            return false;
        }
        return true;
    }
    /// <summary>
    /// Reads together from the first row of the current level, found by the scan, not from the
    /// current row. Both lookups use position i, with get zero-based and getIntById taking i + 1.
    /// </summary>
    public bool isTogether()
    {
        int current_level = guide.Instance().getIntById(m_guideStep.ToString(), "level");
        for (int i = 0; i < guide.Instance().num(); i++)
        {
            int level = guide.Instance().getIntById((i + 1).ToString(), "level");
            if (current_level == level)
            {

                string together = guide.Instance().get(i, "together").ToString();
                if (together == "-1")
                {
                    return false;
                }
                return true;
            }
        }
        return false;
    }

    public int GetCurrentID()
    {
        return m_guideStep;
    }
    public void SetCurrentID(int guideStep)
    {
        m_guideStep = guideStep;
        setMaxSetp();
    }
    /// <summary>
    /// Plain string match against each entry; the loop does not stop early, so duplicates do not
    /// change the result.
    /// </summary>
    public bool isEquiTogethers(string index, string[] togethers)
    {
        bool isEquia = false;
        for (int i = 0; i < togethers.Length; i++)
        {
            if (index == togethers[i])
            {
                isEquia = true;
            }
        }
        return isEquia;
    }
    /// <summary>
    /// Moves straight on to the next step when the current row's skipNext column is 1.
    /// </summary>
    public void skipNext()
    {
        if (guide.Instance().getIntById(m_guideStep.ToString(), "skipNext") == 1)
        {
            GuideManager.Instance().GuideNext();
        }
    }
    /// <summary>
    /// Drops both the deferred start type and the record of together steps already shown.
    /// </summary>
    public void clearSaveStep()
    {
        m_saveInLevelStep = -1;
        saveStep.Clear();
    }
    public bool isInSaveStep(int step) {
        foreach(int number in saveStep)
        {
            if (number == step)
            {
                return true;
            }
        }
        return false;
    }
    public int getCurrLevelOut()
    {
        return guide.Instance().getIntById(m_guideStep.ToString(), "level_out");
    }
    public int getCurrStartType()
    {
        return guide.Instance().getIntById(m_guideStep.ToString(), "conditions_start");
    }
    /// <summary>
    /// Decides whether startType should show a guide now, and may move m_guideStep to another row
    /// of the same together group.
    /// </summary>
    public bool GetIsShowGuide(int startType)
    {
        setMaxSetp();
        bool is_showGuide = false;
        int currentID = GuideManager.Instance().m_guideStep;
        int currentIDlevel = guide.Instance().getIntById(GuideManager.Instance().m_guideStep.ToString(), "level");
        int currentSetep = guide.Instance().getIntById(GuideManager.Instance().m_guideStep.ToString(), "guide_step");
        int currentOrder = guide.Instance().getIntById(GuideManager.Instance().m_guideStep.ToString(), "guide_order");
        string[] togethers=guide.Instance().get(GuideManager.Instance().m_guideStep-1, "together").ToString().Split('|');
      

        // A row past its first guide_step, or one with no together list, shows only when its own
        // conditions_start matches.
        if (currentSetep > 1 || togethers[0] == "-1")
        {
            if (guide.Instance().getIntById(currentID.ToString(), "conditions_start") == startType)
            {
                is_showGuide = true;
            }

        }
        else
        {
            // Together branch: candidates are rows of the current level whose guide_order is
            // listed in together (for example "5|6") or equals the current order. The first
            // candidate with a matching start type is taken.
            for (int i = 0; i < guide.Instance().num(); i++)
            {
                int order = guide.Instance().getIntById((i + 1).ToString(), "guide_order");
                int level= guide.Instance().getIntById((i + 1).ToString(), "level");
                if (currentIDlevel == level)
                {
                    if (isEquiTogethers("" + order, togethers) || currentOrder == order)
                    {
                        if (guide.Instance().getIntById((i + 1).ToString(), "conditions_start") == startType)
                        {
                            // A start type of 1 never selects a row in this branch, so the scan
                            // continues and the result stays false.
                            if (startType != 1)
                            {
                                if (isInSaveStep(i + 1))
                                {
                                    is_showGuide = false;
                                    break;
                                }
                                // The row's skip column is a GetGuideModeStatus code; if that
                                // condition is already met, the row is not shown.
                                int skip = guide.Instance().getIntById((i + 1).ToString(), "skip");

                                if (GetGuideModeStatus(skip))
                                {
                                    is_showGuide = false;
                                    break;
                                }

                                // Records the row and makes it current before reporting true, so
                                // GuideStart reads this row's columns afterwards.
                                saveStep.Add(i + 1);
                                GuideManager.Instance().SetCurrentID(i + 1);
                                is_showGuide = true;
                                break;
                            }
                        }
                    }
                }
            }
        }
 
        return is_showGuide;
    }
 
    public bool isGuide()
    {
        return is_guideing;
    }
    /// <summary>
    /// 是否显示活动页面
    /// </summary>
    /// <returns></returns>
    public bool isShowActivity()
    {
        if (!FunctionSwitch.m_isGuide)
            return true;
        //第一、二帮助前，不弹出活动窗口
        if (m_guideStep == 1 || m_guideStep == 2)
            return false;
        return true;
    }


    /// <summary>
    /// Advances without showing while the current row's "ingore" column is 1. The m_maxStep check
    /// ends the loop, because setMaxSetp holds the step there and the loop would otherwise spin on
    /// an ignored last row. canShowGuide then fires the landing step if it starts with type 1.
    /// </summary>
    public void skipGuideNext()
    {
        while (true)
        {
            if (guide.Instance().getIntById(GuideManager.Instance().GetCurrentID().ToString(), "ingore") == 1 && GuideManager.Instance().GetCurrentID() != m_maxStep)
            {
                GuideManager.Instance().GuideNext2();
            }
            else
            {
                canShowGuide();
                break;
            }
        }
    }

    /// <summary>
    /// True only when the current step is bound to a level and that level is the one loaded.
    /// </summary>
    public bool isInLevelYes()
    {
        if (((int)GlobalLevelData.Instance.levelNum == GuideManager.Instance().GetCurrentIDByLevel() && GuideManager.Instance().GetCurrentIDByLevel() != -1))
        {
            return true;
        }
        return false;
    }
  
    /// <summary>
    /// Unlike isInLevelYes, a step with level -1 also returns true; false only when the step is
    /// bound to a different level.
    /// </summary>
    public bool getIsLevel()
    {
        if ((int)GlobalLevelData.Instance.levelNum == GuideManager.Instance().GetCurrentIDByLevel() && GuideManager.Instance().GetCurrentIDByLevel() != -1)
        {
            return true;
        }else if ((int)GlobalLevelData.Instance.levelNum != GuideManager.Instance().GetCurrentIDByLevel()&& GuideManager.Instance().GetCurrentIDByLevel() != -1)
        {
            return false;
        }
        return true;
    }
    
    /// <summary>
    /// Replays a deferred start through the global event, then clears the deferred value.
    /// </summary>
    public void goGuideStart()
    {
        if (m_saveInLevelStep != -1)
        {
            vp_GlobalEvent<int>.Send("GUIDE_START", m_saveInLevelStep);
            m_saveInLevelStep = -1;
        }
    }
    /// <summary>
    /// Handles a start event. The order matters: skip jumps, the together selection in
    /// GetIsShowGuide and the type 57 override can all change m_guideStep before the row's columns
    /// are read for display.
    /// </summary>
    private void GuideStart(int startType)
    {
        setMaxSetp();
        if (!FunctionSwitch.m_isGuide)
            return;
        if (!is_guide_debug)
        {
            if (getIsLevel() == false)
            {
                return;
            }
        }
        // A step not bound to a level never keeps a deferred start.
        if (GetCurrentIDByLevel() == -1)
        {
            m_saveInLevelStep = -1;
        }
        // Computed once for the step as it is before GuideSkip, and reused below as the gate for
        // showing.
        bool isForGuide = isForGuideLevel();
        if (isForGuide)
        {
            GuideSkip(guide.Instance().getIntById(m_guideStep.ToString(), "skip"));
        }
        if (is_guideing && GameObject.Find("guideCanvas") != null)
        {
            return;
        }
        // Start type 57 in level 3, when the second mode group's unlock level is 3 and the current
        // row belongs to level 3, jumps to the first row whose conditions_start is 57.
        if (startType == 57 && (int)GlobalLevelData.Instance.levelNum == 3 && SaveManager.Instance.ModeGroup[1].GetUnlockLevel() == 3 && guide.Instance().getIntById(m_guideStep.ToString(), "level") == 3)
        {            
            m_guideStep= GuideManager.Instance().getStepByConditionsStart(startType);
        }
       
        if (vp_GlobalEventReturn<GameDefine.RoleActionType>.Send(EventName.ROLESTATE) == GameDefine.RoleActionType.E_Dead)
        {
            return;
        }

        int level_out = guide.Instance().getIntById(m_guideStep.ToString(), "level_out");
        // Start type 35 needs the row's level_out to match the second mode group's unlock level in
        // battle, or the loaded level number otherwise.
        if(startType== 35)
        {
            if (EnterChoose.m_isBattle)
            {
                if (SaveManager.Instance.ModeGroup[1].GetUnlockLevel() != level_out)
                {
                    return;
                }
            }
            else
            {
                if ((int)GlobalLevelData.Instance.levelNum != level_out)
                {
                    return;
                }
            }
           
        }
    
        if (GetIsShowGuide(startType))
        {
            if (is_guide_debug || isForGuide)
            {
                is_guideing = true;              
                vp_GlobalEvent<bool>.Send(EventName.SET_HAND, false);
                // openAimPointEff 1 turns the aim point effect on, 2 turns it off, and any other
                // value leaves it as it is.
                if (guide.Instance().getIntById(m_guideStep.ToString(), "openAimPointEff") == 1)
                {
                    vp_GlobalEvent<bool>.Send(EventName.SET_ZHUNXIN, true);
                }
                if (guide.Instance().getIntById(m_guideStep.ToString(), "openAimPointEff") == 2)
                {
                    vp_GlobalEvent<bool>.Send(EventName.SET_ZHUNXIN, false);
                }
               
                int m_send_item = guide.Instance().getIntById(m_guideStep.ToString(), "send_item");
                // The send_item column grants one of that item only when the player holds none, so
                // repeating the step does not stack items.
                if (m_send_item != -1)
                {
                    if (ItemManager.instance.getItemNumById(m_send_item) <=0)
                    {
                        ItemManager.instance.AddItem(m_send_item, 1);
                        vp_GlobalEvent.Send(EventName.PLAYERDATACHANGE);
                    }
                }
                int lockFire = guide.Instance().getIntById(m_guideStep.ToString(), "lockFire");
             
                if (lockFire == 1 && GetCurrentIDByLevel() != -1)
                {
                    if (vp_GlobalEventReturn<GameDefine.RoleActionType>.Send(EventName.ROLESTATE) == GameDefine.RoleActionType.E_Fire)
                    {
                        vp_GlobalEvent.Send(EventName.GIVEUPFIRE);
                    }
                }
                // For level-bound steps, the start is put off while movement is blocked or the
                // camera is shaking; goGuideStart can resend it later.
                if(GetCurrentIDByLevel() != -1)
                {
                    if (!isCanMove())
                    {
                        m_saveInLevelStep = startType;
                        return;
                    }
                }
               
                if (GameObject.Find("Main Camera")!=null)
                {
                    FPSCameraController fpsc= GameObject.Find("Main Camera").GetComponent<FPSCameraController>();
                    if (GetCurrentIDByLevel() != -1 && fpsc!=null)
                    {
                        if (fpsc.m_IsDeltaShack == true)
                        {
                            m_saveInLevelStep = startType;
                            return;
                        }
                    }
                }
               

                // get is addressed by the zero-based row index, hence m_guideStep - 1.
                if (guide.Instance().get(m_guideStep - 1, "god_state") == "1")
                {
                    PlayerDataManager.GetInstance().m_gameState = GameDefine.E_GameState.E_God;
                }
              
                // Unlocks the UI button named by the row's start_UI column before the guide UI is
                // built.
                LevelLockManager.Instance().unLockUIButton(guide.Instance().getIntById(m_guideStep.ToString(), "start_UI"));
              
                temp = null;
                CreateGuideA();
                CreateGuide();
            }

        }
     
    }
    /// <summary>
    /// Plays the row's musicId through TitleMain.s_audioSource unless the column is "-1".
    /// </summary>
    private void CreateGuideA()
    {
        string musicId = guide.Instance().get(m_guideStep - 1, "musicId");
        if (musicId != "-1")
        {
            AudioMusicManager.PlayEffectForceByID(musicId,TitleMain. s_audioSource);
        }
    }
    /// <summary>
    /// Finds the highest save slot among the first 30 with a nonzero level status and takes its
    /// 1-based position as the reached level. For example, nonzero slots 0 to 4 give 5. The step
    /// qualifies when its level_out is at most that (or -1) and its level is at most the loaded
    /// level (or -1).
    /// </summary>
    private bool isForGuideLevel()
    {
        int levelNum = -1;
        for (int i = 0; i < 30; i++)
        {
            int[] level_state = SaveManager.Instance.loadLevelStatus();
            if (level_state[i] != 0)
            { 
                levelNum = i + 1;
            }
        }
        // -1 here means no slot has a nonzero status, so only rows with level_out -1 can pass the
        // first test.
        if(levelNum== -1)
        {
            LogSystem.Logger.LogError("关卡存档错误"); 
        }
        if (guide.Instance().getIntById(m_guideStep.ToString(), "level_out") <= levelNum|| guide.Instance().getIntById(m_guideStep.ToString(), "level_out") ==-1)
        {
            if (guide.Instance().getIntById(m_guideStep.ToString(), "level") <= (int)GlobalLevelData.Instance.levelNum || guide.Instance().getIntById(m_guideStep.ToString(), "level") == -1)
            {
                return true;
            }
        }
        return false;
    }
    GameObject temp;
    /// <summary>
    /// Builds a new guideSystem object when none is held or when the current step is past the step
    /// reported by the existing GuideEffectManager, then tells it to show.
    /// </summary>
    private void CreateGuide()
    {
        if (m_guideSystem == null || m_guideStep > m_guideSystem.transform.Find("guideCanvas/guideSystem").GetComponent<GuideEffectManager>().GetCurrentID())
        {
            m_guideSystem = GameObject.Instantiate(Resources.Load("items/guideSystem")) as GameObject;
            m_guideSystem.name = "guideSystem";

            GuideEffectManager guidesystem = m_guideSystem.transform.Find("guideCanvas/guideSystem").GetComponent<GuideEffectManager>();
            guidesystem.showGuide();
        }
    }
    /// <summary>
    /// Resets the deferred start and guiding flag, restores highlighted buttons and pause state
    /// through GuideEffectManager before destroying the object; GuideFinish repeats this teardown.
    /// </summary>
    public void HideGuide()
    {
        if (m_guideSystem != null)
        {
            m_saveInLevelStep = -1;
            is_guideing = false;
            GuideEffectManager guidesystem = m_guideSystem.transform.Find("guideCanvas/guideSystem").GetComponent<GuideEffectManager>();
            guidesystem.HighlightButtonBack();
            guidesystem.backGuidePause();
            GameObject.Destroy(m_guideSystem);
        }
    
    }

  
    /// <summary>
    /// A wpn_ID other than -1 writes that weapon id and star into every weapon slot of the player
    /// data. It also sends the guide award, plays the change-weapon effect and closes it after 5
    /// seconds through overChangeWeapon.
    /// </summary>
    public void changeWpnAction()
    {
        int idWpn = guide.Instance().getIntById(m_guideStep.ToString(), "wpn_ID");
        int starWpn=guide.Instance().getIntById(m_guideStep.ToString(), "wpn_star");
        if (idWpn!=-1)
        {
            vp_GlobalEvent<bool>.Send(EventName.SET_CHANGE_WPN, false);
            PlayerData data = vp_GlobalEventReturn<PlayerData>.Send(EventName.GETPLAYERDATA);
            for (int i = 0; i < data.P_weapondata.Length; i++)
            {
                data.P_weapondata[i].m_weaponID = idWpn;
                data.P_weapondata[i].m_weaponStar = starWpn;
            }
            vp_GlobalEvent< int, int, int>.Send(EventName.SENDGUIDEAWARD, 1, idWpn, starWpn);
            vp_GlobalEvent<GameDefine.E_EffectType>.Send(EventName.ROLEEFFECT, GameDefine.E_EffectType.E_ChangeWeapon);
            TimerUtil.In(5f, overChangeWeapon);
            vp_GlobalEvent<int>.Send(EventName.SWAPWEAPON,1);
        }
    }
    public void overChangeWeapon()
    {
        vp_GlobalEvent<GameDefine.E_EffectType>.Send(EventName.ROLEEFFECTCLOSE, GameDefine.E_EffectType.E_ChangeWeapon);
    }

    /// <summary>
    /// Acts only when finishType equals the current row's conditions_finish, so finish events for
    /// other steps are ignored.
    /// </summary>
    private void GuideFinish(int finishType)
    {
        if (!FunctionSwitch.m_isGuide)
            return;
        if (finishType == guide.Instance().getIntById(m_guideStep.ToString(), "conditions_finish"))
        {
            // Rows started by types 102, 50 or 37 also send UPDATE_BACK_HAND on finish.
            if (guide.Instance().getIntById(m_guideStep.ToString(), "conditions_start") == 102
                || guide.Instance().getIntById(m_guideStep.ToString(), "conditions_start") == 50
                || guide.Instance().getIntById(m_guideStep.ToString(), "conditions_start") == 37)
            {
                vp_GlobalEvent<bool>.Send(EventName.UPDATE_BACK_HAND, true);
            }

            is_guideing = false;
            m_saveInLevelStep = -1;
            changeWpnAction();
            // A send_diamond other than -1 adds that many diamonds and calls SaveSend500(1).
            int m_send_diamond= guide.Instance().getIntById(m_guideStep.ToString(), "send_diamond");
            if (m_send_diamond != -1)
            {
                PlayerDataManager.GetInstance().DiamondsChange(m_send_diamond);
                SaveManager.Instance.SaveSend500(1);
            }
            if (m_guideSystem != null)
            {
                GuideEffectManager guidesystem = m_guideSystem.transform.Find("guideCanvas/guideSystem").GetComponent<GuideEffectManager>();
                guidesystem.HighlightButtonBack();
                guidesystem.backGuidePause();
                GameObject.Destroy(m_guideSystem);
            }
          
            SendAward();
            // In a together level, a next row in a different level sends the step back to the
            // level's first row (returnLevelStart), and GetIsShowGuide then picks a remaining
            // group member; otherwise the step advances by one.
            if (isTogether())
            {
                if (guide.Instance().getIntById((m_guideStep + 1).ToString(), "level") != guide.Instance().getIntById(m_guideStep.ToString(), "level"))
                {
                    returnLevelStart();
                }
                else
                {
                    GuideNext();
                }
            }
            else
            {
                GuideNext();
            }
           
            RefreshItemData();
            vp_GlobalEvent.Send(EventName.WEAPONTYPECHANGE);
            vp_GlobalEvent<bool>.Send(EventName.SET_HAND, true);
        }
        setMaxSetp();
    }
    /// <summary>
    /// Leaves the step unchanged when no row matches the current level.
    /// </summary>
    public void returnLevelStart()
    {
        int levelStart = GuideManager.Instance().GetLevelCurrentID();
        if (levelStart != -1)
        {
            GuideManager.Instance().SetCurrentID(levelStart);
        }
    }

    /// <summary>
    /// On the GuideNext path, m_guideStep - 1 is the row just finished. Finish types 42, 43, 44 and
    /// 11 refresh prices on the "allItem" ItemChooseManager when it exists.
    /// </summary>
    private void RefreshItemData()
    {
        int current_condition_finish= guide.Instance().getIntById((m_guideStep - 1).ToString(), "conditions_finish");
        if (current_condition_finish== 42 || current_condition_finish == 43
            ||current_condition_finish== 44 || current_condition_finish==11)
        {
            if (GameObject.Find("allItem") != null)
            {
                GameObject.Find("allItem").GetComponent<ItemChooseManager>().RefreshPrice();
            }
        }
    }

    private void SendAward()
    {
    }
    /// <summary>
    /// Saves before incrementing because SaveGuide compares against the next row. A next row with
    /// start type 1 fires GUIDE_START at once, so it starts with no further trigger.
    /// </summary>
    public void GuideNext()
    {
        SaveGuide();
        m_guideStep++;
        setMaxSetp();
        if (guide.Instance().getIntById(m_guideStep.ToString(), "conditions_start") == 1)
        {
            vp_GlobalEvent<int>.Send("GUIDE_START", 1);
        }
    }
    public  void canShowGuide()
    {
        if (guide.Instance().getIntById(m_guideStep.ToString(), "conditions_start") == 1)
        {
            vp_GlobalEvent<int>.Send("GUIDE_START", 1);
        }
    }
    /// <summary>
    /// Advances without firing a start; skipGuideNext uses it for ignored rows.
    /// </summary>
    public void GuideNext2()
    {
        SaveGuide3();
        m_guideStep++;
        setMaxSetp();       
    }

    /// <summary>
    /// Saves the upcoming step (m_guideStep + 1) only when its guide_order differs from the
    /// remembered one. For example, with orders 3, 3, 4 on steps 5, 6, 7, advancing from 6 saves 7
    /// but advancing from 5 saves nothing.
    /// </summary>
    public  void SaveGuide()
    {
        int levelOrderSave = m_guideOrder;
        m_guideOrder = guide.Instance().getIntById((m_guideStep + 1).ToString(), "guide_order");
        if (levelOrderSave != m_guideOrder)
        {
            setMaxSetp();
            SaveManager.Instance.saveGuide(1, m_guideStep + 1);
        }
    }
    /// <summary>
    /// Same as SaveGuide but stores the current step rather than the next one.
    /// </summary>
    public void SaveGuide3()
    {
        int levelOrderSave = m_guideOrder;
        m_guideOrder = guide.Instance().getIntById((m_guideStep + 1).ToString(), "guide_order");
        if (levelOrderSave != m_guideOrder)
        {
            setMaxSetp();
            SaveManager.Instance.saveGuide(1, m_guideStep);
        }
    }
    /// <summary>
    /// Restores the saved step from slot 1 and clamps it.
    /// </summary>
    private void returnGuide()
    {
        m_guideStep = SaveManager.Instance.loadGuide(1);
        setMaxSetp();
    }

    /// <summary>
    /// Maps the row's skip code to a mode check: 1 checks mode 2 and 2 checks mode 1, while 3, 5
    /// and 7 to 12 check their own number. When met, the step jumps to the first row of the next
    /// guide_order and is saved. Code 4 jumps only for rows without a together group.
    /// </summary>
    private void GuideSkip(int skip)
    {
        if (skip == 1)
        {
            if (GetGuideModeStatus(2))
            {
                GuideManager.Instance().SetCurrentID(GuideManager.Instance().GetNextOrderCurrentID());
                SaveManager.Instance.saveGuide(1, m_guideStep);
            }
        }
        if (skip == 2)
        {
            if (GetGuideModeStatus(1))
            {
                GuideManager.Instance().SetCurrentID(GuideManager.Instance().GetNextOrderCurrentID());
                SaveManager.Instance.saveGuide(1, m_guideStep);
            }
        }
        if (skip == 3)
        {
            if (GetGuideModeStatus(3))
            {
                GuideManager.Instance().SetCurrentID(GuideManager.Instance().GetNextOrderCurrentID());
                SaveManager.Instance.saveGuide(1, m_guideStep);
            }
        }
        if (skip == 4)
        {
            if (GetGuideModeStatus(4))
            {
                string  currentIDtogether = guide.Instance().get(m_guideStep - 1, "together").ToString();
                if (currentIDtogether == "-1")
                {
                    GuideManager.Instance().SetCurrentID(GuideManager.Instance().GetNextOrderCurrentID());
                    SaveManager.Instance.saveGuide(1, m_guideStep);
                }
            }
        }
        if (skip == 5)
        {
            if (GetGuideModeStatus(5))
            {
                GuideManager.Instance().SetCurrentID(GuideManager.Instance().GetNextOrderCurrentID());
                SaveManager.Instance.saveGuide(1, m_guideStep);
            }
        }
        if (skip == 7)
        {
            if (GetGuideModeStatus(7))
            {
                GuideManager.Instance().SetCurrentID(GuideManager.Instance().GetNextOrderCurrentID());
                SaveManager.Instance.saveGuide(1, m_guideStep);
            }
        }
        if (skip == 8)
        {
            if (GetGuideModeStatus(8))
            {
                GuideManager.Instance().SetCurrentID(GuideManager.Instance().GetNextOrderCurrentID());
                SaveManager.Instance.saveGuide(1, m_guideStep);
            }
        }
        if (skip == 9)
        {
            if (GetGuideModeStatus(9))
            {
                GuideManager.Instance().SetCurrentID(GuideManager.Instance().GetNextOrderCurrentID());
                SaveManager.Instance.saveGuide(1, m_guideStep);
            }
        }
        if (skip == 10) 
        {
            if (GetGuideModeStatus(10))
            {
                GuideManager.Instance().SetCurrentID(GuideManager.Instance().GetNextOrderCurrentID());
                SaveManager.Instance.saveGuide(1, m_guideStep);
            }
        }
        if (skip == 11)
        {
            if (GetGuideModeStatus(11))
            {
                GuideManager.Instance().SetCurrentID(GuideManager.Instance().GetNextOrderCurrentID());
                SaveManager.Instance.saveGuide(1, m_guideStep);
            }
        }
        if (skip == 12)
        {
            if (GetGuideModeStatus(12))
            {
                GuideManager.Instance().SetCurrentID(GuideManager.Instance().GetNextOrderCurrentID());
                SaveManager.Instance.saveGuide(1, m_guideStep);
            }
        }
    }
    public void SetGuideModeStatus(int modelType)
    {
    }

    /// <summary>
    /// Returns true when the condition for modelType is already met; for example, 3 is true once
    /// the second weapon slot holds a weapon id other than -1. Codes with no branch, such as 6,
    /// return false.
    /// </summary>
    public bool GetGuideModeStatus(int modelType)
    {
        if (modelType == 11)
        {

            // Mode 11 is met when IsFirstStarAdvance returns false.
            if (!WeaponDataManager.instance.IsFirstStarAdvance())
                return true;
        }
        if (modelType == 1)
        {
            if (PlayerPrefs.GetInt("weaponUpgrade") == 1)
                return true;
        }
        if (modelType == 2)
        {
            if (PlayerPrefs.GetInt("equipUpgrade") == 1)
                return true;
        }
        if (modelType == 3)
        {
            if (PlayerDataManager.GetInstance().P_weaponData[1].m_weaponID != -1)
                return true;
        }
        if (modelType == 5)
        {
            if (BuyManager.GetInstance().IsHavedByKindId(BuyManager.EN_KindType.e_VIPPre))
                return true;
        }
        if (modelType == 7)
        {
            if (BuyManager.GetInstance().IsHavedByKindId(BuyManager.EN_KindType.e_XingHang95))
                return true;
        }
        if (modelType == 4)
        {
            if (BuyManager.GetInstance().IsHavedByKindId(BuyManager.EN_KindType.e_YellowAK47) )
                 return true;          
        }
        if (modelType == 8)
        {
            // Mode 8 is met once LoadSend500 returns a nonzero value.
            if (SaveManager.Instance.LoadSend500()!= 0)
                return true;
        }
        if (modelType == 9)
        {
            if (BuyManager.GetInstance().IsHavedByKindId(BuyManager.EN_KindType.e_YellowM82A1) )
                return true;
        }
        if (modelType == 10)
        {
            if (BuyManager.GetInstance().IsHavedByKindId(BuyManager.EN_KindType.e_DRAGON))
                return true;
        }
        if (modelType == 12)
        {
            if (BuyManager.GetInstance().IsHavedByKindId(BuyManager.EN_KindType.e_FQGift))
                return true;
        }
        return false;
    }
}
