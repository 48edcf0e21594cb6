// 主逻辑,控制场景的切换

using System;
using UnityEngine;
using DG.Tweening;
using CodeStage.AntiCheat.ObscuredTypes;
using CodeStage.AntiCheat.Common;

/// <summary>
/// Switches the main scene between full-screen panels, keeping every panel and both preview cameras
/// in static fields so any caller can navigate without a reference to this component. Each
/// navigation method runs menuInit, which fires and clears a one-shot scenebackEvent and hides the
/// current panel and cameras, then gets a panel from MainSceneControl, stores it in m_currentMenu
/// and activates it; back reverses this to the main canvas. Start fills the static fields only
/// while m_currentMenu is unset, then restores the panel that matches how the player left battle or
/// level selection. OnExitMain, driven by a global event while this object is enabled, picks a mode
/// panel and plays an animation whose finish callback swaps the panels. The remaining instance
/// methods gate weapon composition behind a user ID request, a nickname check and an unlock check.
/// </summary>
public class MainFunc : MonoBehaviour
{
    private string m_objName;

    /// <summary>
    /// Most navigation methods hide this panel and replace it, and back compares it with each panel
    /// field to pick which one to hide. Being static, it outlives this component, and Start treats
    /// a non-null value as already initialised; Unity's overloaded bool test also treats a
    /// destroyed object as unset.
    /// </summary>
    public static GameObject m_currentMenu;//当前面板
    public static GameObject m_weponMenu;//武器面板
    public static GameObject m_shopMenu;//商店面板
    public static GameObject m_levelMenu;//选关面板
    public static GameObject m_adventureMenu;//闯关面板
    public static GameObject m_mainMenu;//主面板
    public static GameObject m_equipMenu;//角色装备面板
    public static GameObject m_itemMenu;//道具
    public static GameObject m_missionMenu;//任务面板
    public static GameObject m_selectModeMenu;
    public static GameObject m_roleCanvas;
    public static GameObject m_rankCanvas;
    public static GameObject m_activityMenu;//活动面板
    public static GameObject m_imageSelect;//选中按钮
    public static GameObject TurnCanvas;//转盘面板
    public static GameObject GoldenCanvas;//能源
    public static GameObject m_PVPCanvas;//对战
    public static GameObject m_PVECanvas;//对战
    public static GameObject m_baseMenu;//对战
    public static GameObject HonorShop;
    public static GameObject m_PUNGCanvas;
    public static GameObject m_gunUi;//gunCamera
    public static GameObject m_playerUi;//playercamera
    public static GameObject m_droneCanvas;//无人机
    public static GameObject m_turnActCanvas;//转转转活动
    public static GameObject m_debrisCanvas;//碎片兑换活动


    public static GameObject m_baseCanvas;
    public static GameObject m_PveAllCanvas;
    public static GameObject m_BossCLGCanvas;//boss挑战赛
    /// <summary>
    /// Found in Awake on this object or a parent; OnExitMain plays it only when it is non-null, and
    /// initEnterLevel fetches a MainUiControl from the same object.
    /// </summary>
    public static AnimationPosition m_animPos;

    /// <summary>
    /// The panel shown before OnExitMain switched modes; OnUIAnimationFinish hides it once the
    /// transition ends.
    /// </summary>
    public static GameObject m_lastMenu;

    /// <summary>
    /// One-shot hook: menuInit invokes it and then nulls it, so a handler assigned here runs at
    /// most once, on the next navigation that goes through menuInit. back does not run it.
    /// </summary>
    public static Action scenebackEvent;


    /// <summary>
    /// Built on first use and then reused, so later Start calls hand TimerUtil the same delegate
    /// instead of a new closure.
    /// </summary>
    private static TimerUtil.Callback akp;

    /// <summary>
    /// Awake runs before Start and before any event reaches OnExitMain, so m_animPos is in place
    /// for both.
    /// </summary>
    void Awake(){
        m_animPos = transform.GetComponentInParent<AnimationPosition>();
    }
    void Start()
    {
        m_objName = gameObject.name;
        //主界面和武器界面的初始化只有一次
        if (!m_currentMenu)
        {
            // GameObject.Find returns only active objects, so these lookups depend on the named
            // objects being active when Start runs; an inactive one leaves its field null.
            m_imageSelect = GameObject.Find("btn_select");
            m_mainMenu = GameObject.Find("MainCanvas");
            // The main canvas becomes the baseline panel that back returns to.
            m_currentMenu = m_mainMenu;
		
            m_gunUi = GameObject.Find("GunCamera");
            // The gun preview camera starts hidden; the weapon screens switch it back on.
            if(m_gunUi != null){
                m_gunUi.SetActive(false);
            }
            m_playerUi = GameObject.Find("PlayerCamera");
            //从战斗界面退回主城界面,处理
            if (GlobalData.m_isExitFormBattle)
            {
                // Returning from battle takes precedence: if the battle flag and an exit-to flag
                // are both set, FailToPanels does not run in this pass.
                initEnterLevel();
                
            }
            //从挑战关卡界面退回,处理
            else if(GlobalData.m_exitToEquip || GlobalData.m_exitToWeapon ||GlobalData.m_exitToShop)
            {
                FailToPanels();
            }
            else
            {
                if(MainUi.m_isFirst)
                {
                    // Clearing the flag first keeps this first-entry guide sequence from running
                    // again on a later Start.
                    MainUi.m_isFirst = false;
                    GuideSystem.ShieldTouch();
                    vp_GlobalEvent<string, string>.Send("GuideSystemEventName", "EnterUI", "mainUI");
                    float delay = 0.3f;
                    if(akp == null)
                    {
                        akp = () =>{
                            vp_GlobalEvent<string, string>.Send("GuideSystemEventName", "SniperCheck", string.Empty);
                        };
                    }
                    // EnterUI is sent immediately and SniperCheck reaches the guide system 0.3 s
                    // later, so the two arrive in that order.
                    TimerUtil.In(delay,akp);

                }
            }
          
        }
    }
	
	/// <summary>
	/// Each enable hides the selection highlight and subscribes OnExitMain to MAINUI_ANIM;
	/// OnDisable removes the subscription, so mode events are handled only while this object is
	/// enabled.
	/// </summary>
	protected void OnEnable(){
		if (m_imageSelect != null){
			m_imageSelect.SetActive(false);
		}
		vp_GlobalEvent< EN_MODETYPE >.Register (EventName.MAINUI_ANIM, new vp_GlobalCallback< EN_MODETYPE >(OnExitMain));
	}

	protected void OnDisable(){
		vp_GlobalEvent< EN_MODETYPE >.Unregister (EventName.MAINUI_ANIM, new vp_GlobalCallback< EN_MODETYPE >(OnExitMain));	
	}

	private void OnExitMain(EN_MODETYPE type){
		
		// The main canvas is recorded as the outgoing panel whatever is actually showing;
		// OnUIAnimationFinish later hides this recorded panel.
		m_lastMenu = m_mainMenu;
		switch (type) {
		case EN_MODETYPE. E_PvpAsyn:
			m_PVPCanvas = MainSceneControl.Instance.InstantiatePVP ();
			m_currentMenu = m_PVPCanvas;
			break;
		case EN_MODETYPE.E_Pve:
			m_PVECanvas = MainSceneControl.Instance.InstantiatePVE ();
			m_currentMenu = m_PVECanvas;
			break;
		case EN_MODETYPE.E_Adventure:
			m_adventureMenu = MainSceneControl.Instance.InstantiateAdventure ();
			m_currentMenu = m_adventureMenu;
			break;
		
		case EN_MODETYPE.E_Infinite:
			m_rankCanvas = MainSceneControl.Instance.InstantiateRank ();
			m_currentMenu = m_rankCanvas;
			break;
		case EN_MODETYPE.E_Golden1:
			GoldenCanvas = MainSceneControl.Instance.InstantiateGolden ();
			// Golden is activated at once, while the other modes wait for OnUIAnimationFinish to
			// show them.
			GoldenCanvas.SetActive (true);
			m_currentMenu = GoldenCanvas;
			break;
        case EN_MODETYPE.E_Pung:
            m_PUNGCanvas = MainSceneControl.Instance.InstantiatePUNG ();
            m_currentMenu = m_PUNGCanvas;
            break;

        case EN_MODETYPE.E_BossChallenge:
            m_BossCLGCanvas = MainSceneControl.Instance.InstantiateBossCLG ();
            m_currentMenu = m_BossCLGCanvas;
            break;

		// An unlisted mode leaves m_currentMenu unchanged, so the check below plays the animation
		// only if the current panel was already something other than the main canvas.
		default:
			break;
		}
        
        // Example: E_Pve sets m_currentMenu to the PVE canvas, which differs from the main canvas,
        // so the animation plays and its callback hides the main canvas and shows PVE. Without
        // m_animPos no swap happens, and the new panel keeps the active state it was created with.
        if (m_animPos!=null && m_lastMenu != m_currentMenu) {
            m_animPos.Play(OnUIAnimationFinish);
        }
	}
    /// <summary>
    /// 主界面足底按钮跳转游戏模式//type为GameDefine.GameMode 枚举类型
    /// </summary>
    /// <param name="type">Type.</param>
    public static void GotoMode(EN_MODETYPE type)
    {
        // Unlike most navigation methods, this one reuses a panel whose field is already set and
        // instantiates only on first use.
        menuInit();
        GameObject temp = null;
        switch (type)
        {
            case EN_MODETYPE.E_Golden1://能源生产
                if (GoldenCanvas == null)
                {
                    GoldenCanvas = MainSceneControl.Instance.InstantiateGolden();
                }
                temp = GoldenCanvas;
                break;
            // E_Golden2 to E_Golden5 leave temp null, so the fallback below keeps the current
            // panel.
            case EN_MODETYPE.E_Golden2://能源生产
                break;
            case EN_MODETYPE.E_Golden3://能源生产
                break;
            case EN_MODETYPE.E_Golden4://能源生产
                break;
            case EN_MODETYPE.E_Golden5://能源生产
                break;
            case EN_MODETYPE.E_PvpAsyn://异步对战
                if (m_PVPCanvas == null)
                {
                    m_PVPCanvas = MainSceneControl.Instance.InstantiatePVP();
                }
                temp = m_PVPCanvas;
                break;
            
            case EN_MODETYPE.E_Pve: //pve界面
                if (m_PVECanvas == null)
                {
                    m_PVECanvas = MainSceneControl.Instance.InstantiatePVE();
                }
                temp = m_PVECanvas;
                break;
            
            case EN_MODETYPE.E_Pung:
                if (m_PUNGCanvas == null)
                {
                    m_PUNGCanvas = MainSceneControl.Instance.InstantiatePUNG();
                }
                temp = m_PUNGCanvas;
                break;
            default:
                // Adventure and Infinite are matched in a nested switch; any other mode also
                // leaves temp null.
                switch (type)
            {
                case EN_MODETYPE.E_Adventure://闯关模式 包括普通模式和超级模式
                    if (m_adventureMenu == null)
                    { 
                        m_adventureMenu = MainSceneControl.Instance.InstantiateAdventure();
                    }
                    temp = m_adventureMenu;
                    break;
                case EN_MODETYPE.E_Infinite://无尽模式
                    if (m_rankCanvas == null)
                    { 
                        m_rankCanvas = MainSceneControl.Instance.InstantiateRank();
                    }
                    temp = m_rankCanvas;
                    break;
            }
            break;
        }

        // With temp null the previous panel is kept. menuInit has already hidden it and both
        // cameras, so the lines below turn the panel back on but leave the cameras off; for
        // example, E_Golden3 chosen from the shop re-shows the shop.
        if (temp == null)
        {
            temp = m_currentMenu;
        }
        // This line needs m_currentMenu to be set; menuInit checks for null before using it, but
        // this line does not.
        m_currentMenu.SetActive(false);
        m_currentMenu = temp;
        // activeInHierarchy is also false when a parent is inactive, and SetActive(true) only sets
        // the panel's own flag.
        if (!m_currentMenu.activeInHierarchy) {
            m_currentMenu.SetActive(true);
        }
    }



    /// <summary>
    /// 进入游戏后处理
    /// </summary>
    void initEnterLevel()
    {
        //主线任务
        if (GlobalLevelData.Instance.IsStory())
        {
            // Branches are tested in order, so a level that matches several tests takes the first
            // one; a balloon level skips the Golden branch and lands in the Balloon branch. The
            // story branch also hides the player camera, but only when a current panel exists.
            if (m_currentMenu)
            {
                m_currentMenu.SetActive(false);
                m_playerUi.SetActive(false);
            }
            m_adventureMenu = MainSceneControl.Instance.InstantiateAdventure();
            m_currentMenu = m_adventureMenu;
            m_currentMenu.SetActive(true);
            vp_GlobalEvent.Send(EventName.HIDEBACKGROUND_3D);
            // 判断开放章节
            int levelref = (int)GlobalLevelData.Instance.levelNum;
            // Reports a game start for the selected level and an entry dot point.
            DataReportManager.instance.levelRecord(GlobalLevelData.Instance.GetCurrentSelectLevelName(),(int)DataReportManager.EenLevelReport.EStartGame, 0);
            DataReportManager.instance.DotPointRecord((int)DataReportManager.E_DotPoint.EntMain);
            if (GlobalData.isKingRun)
            {
                // One-shot flag, cleared before the sign-in center opens; the call needs m_animPos
                // to be set and to carry a MainUiControl.
                GlobalData.isKingRun = false;
                m_animPos.GetComponent<MainUiControl>().OpenNewSignInCenter();
            }
        }
        //无尽战场
        else if (GlobalLevelData.Instance.IsInfinite())
        {
            DataReportManager.instance.levelRecordInfinite(GlobalLevelData.Instance.GetCurrentSelectLevelName(),(int)DataReportManager.EenLevelReport.EStartGame);
            if (m_currentMenu)
            {
                m_currentMenu.SetActive(false);
            }
            m_rankCanvas = MainSceneControl.Instance.InstantiateRank();
            m_currentMenu = m_rankCanvas;
            m_rankCanvas.SetActive(true);
        }
        else if (GlobalLevelData.Instance.IsBase() || GlobalLevelData.Instance.IsPvp())
        {
            // PVP and base levels split on where the player entered from: the async PVP entry
            // reopens the PVP canvas, with ChooseMode set by whether the level is a base level,
            // and any other entry opens the base panel.
            if (GlobalData.m_ExitToFrom == (ObscuredInt)PvpManager.EenPVPFrom.EpvpAsyn)
            {
                if (m_currentMenu)
                {
                    m_currentMenu.SetActive(false);
                }
                m_PVPCanvas = MainSceneControl.Instance.InstantiatePVP();
                PVP_UI pvpui = m_PVPCanvas.GetComponent<PVP_UI>();
                m_currentMenu = m_PVPCanvas;
                m_PVPCanvas.SetActive(true);
                pvpui.ChooseMode(GlobalLevelData.Instance.IsBase() ? true : false);
            }
            else
            {
                if (m_currentMenu)
                {
                    m_currentMenu.SetActive(false);
                }
                m_baseMenu = MainSceneControl.Instance.InstantiateBase();
                m_currentMenu = m_baseMenu;
                m_baseMenu.SetActive(true);
                m_currentMenu = m_baseMenu;
                vp_GlobalEvent.Send(EventName.HIDEBACKGROUND_3D);
            }
        }
        else if (GlobalLevelData.Instance.IsPve())
        {
            DataReportManager.instance.levelRecordPve(GlobalLevelData.Instance.GetCurrentSelectLevelName(),(int)DataReportManager.EenLevelReport.EStartGame);
            if (m_currentMenu)
            {
                m_currentMenu.SetActive(false);
            }
            // PVE and Golden reuse an existing canvas, while the other branches ask
            // MainSceneControl for a new one each time.
            if (m_PVECanvas == null)
            {
                m_PVECanvas = MainSceneControl.Instance.InstantiatePVE();
            }
            m_PVECanvas.SetActive(true);
            m_currentMenu = m_PVECanvas;
        }
        else if (GlobalLevelData.Instance.IsGolden() && !GlobalLevelData.Instance.IsBalloon() )
        {
            DataReportManager.instance.levelRecordGolden(GlobalLevelData.Instance.GetCurrentSelectLevelName(),(int)DataReportManager.EenLevelReport.EStartGame);
            if (m_currentMenu)
            {
                m_currentMenu.SetActive(false);
            }
            if (GoldenCanvas == null)
            {
                GoldenCanvas = MainSceneControl.Instance.InstantiateGolden();
            }
            m_currentMenu = GoldenCanvas;
            m_currentMenu.SetActive(true);
            vp_GlobalEvent.Send(EventName.HIDEBACKGROUND_3D);
        }
        else if (GlobalLevelData.Instance.IsBalloon())
        {
            if (m_currentMenu)
            {
                m_currentMenu.SetActive(false);
            }
            // Balloon levels go back to the main canvas, and the check below also skips their
            // CHANGEBUTTONTOBACK event.
            m_mainMenu.SetActive(true);
            m_currentMenu = m_mainMenu;
        }
        else if (GlobalLevelData.Instance.IsBossCLG())
        {
            if (m_currentMenu)
            {
                m_currentMenu.SetActive(false);
            }
            m_BossCLGCanvas = MainSceneControl.Instance.InstantiateBossCLG();
            m_currentMenu = m_BossCLGCanvas;
            m_BossCLGCanvas.SetActive(true);
            // Boss challenge and PUBG show the 3D background, whereas the story, base and Golden
            // branches hide it and the rest leave it as it is.
            vp_GlobalEvent.Send(EventName.SHOWBACKGROUND_3D);
        }
        else if(GlobalLevelData.Instance.IsPUBG())
        {
            if (m_currentMenu)
            {
                m_currentMenu.SetActive(false);
            }
            m_PUNGCanvas = MainSceneControl.Instance.InstantiatePUNG();
            m_currentMenu = m_PUNGCanvas;
            m_PUNGCanvas.SetActive(true);
            vp_GlobalEvent.Send(EventName.SHOWBACKGROUND_3D);

        }


        if (!GlobalLevelData.Instance.IsBalloon())
        {
            // This is the same value menuInit sends; back sends 1 instead.
            vp_GlobalEvent<int>.Send(EventName.CHANGEBUTTONTOBACK,0);
        }
        // Clears the battle flag so a later Start does not replay this routing.
        GlobalData.m_isExitFormBattle = false;
    }
    /// <summary>
    /// 从选关界面退回，根据情况跳转界面
    /// </summary>
    void FailToPanels()
    {
        // The three flags are checked independently rather than as else-if, so when several are
        // set each opens its panel in turn and the last one stays current; equip and shop together
        // end on the shop. The weapon and shop flags are cleared here, but m_exitToEquip is left
        // set.
        if (GlobalData.m_exitToEquip)
        {
            if (m_currentMenu)
            {
                m_currentMenu.SetActive(false);
            }
            m_equipMenu = MainSceneControl.Instance.InstantiateEquip();
			m_currentMenu = m_equipMenu;
            m_equipMenu.SetActive(true);
            // Equip shows the player camera, while the weapon branch shows the gun camera.
            m_playerUi.SetActive(true);
        }
        if (GlobalData.m_exitToWeapon)
        {
			GlobalData.m_exitToWeapon = false;
            if (m_currentMenu)
            {
                m_currentMenu.SetActive(false);
            }
            m_weponMenu = MainSceneControl.Instance.InstantiateWeapon();
			m_currentMenu = m_weponMenu;
            m_weponMenu.SetActive(true);
			m_gunUi.SetActive (true);

			WeaponCanvasUI weaponui = m_weponMenu.GetComponent<WeaponCanvasUI>();
			if(weaponui != null){
				// Under guide special type 20, the weapon screen is pointed at ShowGun(1, 1101).
				if(GuideSystem.Instance().getSpecialType() == 20){
					weaponui.ShowGun(1,1101);
				}
			}
            vp_GlobalEvent.Send(EventName.WEAPONUIREFRESH);
        }
        if (GlobalData.m_exitToShop )
        {
			GlobalData.m_exitToShop = false;
            if (m_currentMenu)
            {
                m_currentMenu.SetActive(false);
            }
            m_shopMenu = MainSceneControl.Instance.InstantiateShop();
            m_currentMenu = m_shopMenu;
            m_shopMenu.SetActive(true);
            // gotoShop goes through GotoNewShop, which runs menuInit and calls InstantiateShop
            // again, hiding the shop shown above before activating the one it gets back.
            gotoShop(GameDefine.EN_GoodType.GoodPresent);
        }
    
    }
    /// <summary>
    /// 幸运转盘
    /// </summary>
    public static void GotoTurn()
    {

        menuInit();
        // The scale is reset to one after instantiation; the turn panel then becomes current and
        // the 3D background is hidden.
        TurnCanvas = MainSceneControl.Instance.InstantiateTurn();
        TurnCanvas.transform.localScale = Vector3.one;
        m_currentMenu = TurnCanvas;
        m_currentMenu.SetActive(true);
        vp_GlobalEvent.Send(EventName.HIDEBACKGROUND_3D);

    }

    public static void GotoTurnAct(){
        menuInit();
        // Follows the same sequence as GotoTurn, for the turn activity panel.
        m_turnActCanvas = MainSceneControl.Instance.InstantiateTurnAct();
        m_turnActCanvas.transform.localScale = Vector3.one;
        m_currentMenu = m_turnActCanvas;
        m_currentMenu.SetActive(true);
        vp_GlobalEvent.Send(EventName.HIDEBACKGROUND_3D);
    }

    /// <summary>
    /// PVP界面,gotoPVE表示是否跳转到PVE界面
    /// </summary>
    public static void GotoPVP(bool gotoPVE = false)
    {
        menuInit();
        // The PVP canvas is reused if one exists; only the first visit instantiates it.
        if (m_PVPCanvas == null)
        {
            m_PVPCanvas = MainSceneControl.Instance.InstantiatePVP();
        }
        m_currentMenu.SetActive(false);       
		m_currentMenu = m_PVPCanvas;
        if(!m_currentMenu.activeInHierarchy){
			m_currentMenu.SetActive(true);
        }

        // With gotoPVE, the PVP canvas is switched into its PVE mode through ChooseMode(true), the
        // same call initEnterLevel makes for base levels.
        if (gotoPVE)
        {
            
            PVP_UI pvpUI = m_currentMenu.GetComponent<PVP_UI>();
            if (pvpUI != null)
            {

                pvpUI.ChooseMode(true);
            }
        }
    }

    /// <summary>
    /// 无尽模式界面
    /// </summary>
    public static void GotoInfinite()
    {
        menuInit();
        // Uses the same reuse-and-swap sequence as GotoPVP, without a mode choice.
        if (m_rankCanvas == null)
        {
            m_rankCanvas = MainSceneControl.Instance.InstantiateRank();
        }
        m_currentMenu.SetActive(false);
        m_currentMenu = m_rankCanvas;
        if(!m_currentMenu.activeInHierarchy){
			m_currentMenu.SetActive(true);
        }
    }



    /// <summary>
    /// PVE界面
    /// </summary>
    public static void GotoPVE()
    {
        menuInit();
        // Always asks MainSceneControl for the PVE canvas, unlike GotoMode, which reuses the
        // stored one.
        m_PVECanvas = MainSceneControl.Instance.InstantiatePVE();
        m_currentMenu = m_PVECanvas;
        m_currentMenu.SetActive(true);

    }
    /// <summary>
    /// 无尽排行界面
    /// </summary>
    public static void gotoRank()
    {
        menuInit();
        m_rankCanvas = MainSceneControl.Instance.InstantiateRank();
        m_currentMenu = m_rankCanvas;
		m_currentMenu.SetActive(true);
    }

    public static void gotoRankPowerStage()
    {
        menuInit();
        m_rankCanvas = MainSceneControl.Instance.InstantiateRank();
        m_currentMenu = m_rankCanvas;
        m_currentMenu.SetActive(true);
        // Sent after SetActive(true), so the rank canvas is already active when the event goes
        // out.
        vp_GlobalEvent.Send(EventName.RANKUI_POWERSTAGE);
    }

    /// <summary>
    /// 商店界面
    /// </summary>
    /// <param name="shopType"></param>
    public static void gotoShop(GameDefine.EN_GoodType shopType)
    {
        
		// Uses store type 3 once level 6 of ModeGroup[1] is unlocked and type 1 otherwise;
		// GotoNewShop maps these types to views. The scroll event then carries shopType as an int.
		if(SaveManager.Instance.ModeGroup[1].GetlevelIsUnlock(6))
        {
            GotoNewShop(3);
        }else
        GotoNewShop(1);
        vp_GlobalEvent<int>.Send(EventName.SCOLLCLICK, (int)shopType);
		// The push point is tagged with the current unlock level as a string.
		PushManager.Instance.PushPoint("shopPush",SaveManager.Instance.ModeGroup[1].GetUnlockLevel().ToString());
		vp_GlobalEvent.Send(EventName.HIDEBACKGROUND_3D);
    }

    public static void GotoShopGood(GameDefine.EN_GoodType shopType, BuyManager.EN_KindType  kind)
    {
        // Always opens store type 1, whatever is unlocked, then sends LOCATIONGOODS with the good
        // type and kind.
        GotoNewShop(1);
        vp_GlobalEvent<int, BuyManager.EN_KindType>.Send(EventName.LOCATIONGOODS, (int)shopType, kind);
        PushManager.Instance.PushPoint("shopPush", SaveManager.Instance.ModeGroup[1].GetUnlockLevel().ToString());
        vp_GlobalEvent.Send(EventName.HIDEBACKGROUND_3D);
    }

    public static void GotoNewShop(int type)
    {
        menuInit();
        m_shopMenu = MainSceneControl.Instance.InstantiateShop();
        m_currentMenu = m_shopMenu;
        m_currentMenu.SetActive(true);
        UIShop uc = null;                                                                                                         
        uc = m_currentMenu.GetComponent<UIShop>();
        // Type 1 shows the money store, 2 the honor store and 3 ShowDisStore; any other value
        // leaves the shop's default view. uc is used directly, so the shop object must carry a
        // UIShop.
        if (type == 1)
        {
            uc.ShowMoneyStore();
        }else if (type ==2)
        {
            uc.ShowHonorStore();
        }else if(type ==3)
        {
            uc.ShowDisStore();
        }
    }

    /// <summary>
    /// 武器界面
    /// </summary>
    public static void gotoWeapon(int typeId, int index)
    {
        menuInit();
        m_weponMenu = MainSceneControl.Instance.InstantiateWeapon();
        m_currentMenu = m_weponMenu;
        // This overload expects m_gunUi to have been found in Start; the weaponID overload looks
        // it up again when it is null.
        m_gunUi.SetActive(true);
        m_currentMenu.SetActive(true);
        vp_GlobalEvent.Send(EventName.HIDEBACKGROUND_3D);
    }

    /// <summary>
    /// 根据武器ID进入武器界面
    /// </summary>
    /// <param name="weaponID"></param>
    public static void gotoWeapon(int weaponID)
    {
        menuInit();
        m_weponMenu = MainSceneControl.Instance.InstantiateWeapon();
        m_currentMenu = m_weponMenu;
		// Re-finds the gun camera when the static reference is null, for example when it was
		// inactive during Start's lookup.
		if(m_gunUi == null)
		{
			m_gunUi =  GameObject.Find("GunCamera");
		}
        m_gunUi.SetActive(true);
        m_currentMenu.SetActive(true);
        GunData gundata = GunDataManager.Instance.GetGunDataByWeaponID(weaponID);

        // Without GunData for the ID, the panel is filled from wpnConfig using the weapon's
        // highest_star value; otherwise it is filled from the GunData.
        if (gundata == null)
        {
            WeaponCanvasUI weaponui = m_weponMenu.GetComponent<WeaponCanvasUI>();
            int highestlevel = wpnConfig.Instance().getIntById(weaponID.ToString(), "highest_star");
            weaponui.SetUiData(weaponID, highestlevel);
        }
        else
        {
            WeaponCanvasUI weaponui = m_weponMenu.GetComponent<WeaponCanvasUI>();
            weaponui.SetUiData(gundata);
        }
        vp_GlobalEvent.Send(EventName.HIDEBACKGROUND_3D);
    }


    /// <summary>
    /// 任务界面
    /// </summary>
    public static void gotoMission()
    {
    }
    /// <summary>
    /// 装备界面
    /// </summary>
    public static void gotoEquip()
    {
        menuInit();
        m_equipMenu = MainSceneControl.Instance.InstantiateEquip();
        m_currentMenu = m_equipMenu;
        m_currentMenu.SetActive(true);
		// Unlike most panels, this one leaves the 3D background alone and sends GOTOEQUIPUIMODEL
		// instead.
		vp_GlobalEvent.Send(EventName.GOTOEQUIPUIMODEL);
    }
    /// <summary>
    /// 选关界面
    /// </summary>
    public static void gotoLevel(int levelId)
    {
        menuInit();
		m_adventureMenu = MainSceneControl.Instance.InstantiateAdventure();
		m_currentMenu = m_adventureMenu;
		m_currentMenu.SetActive(true);
		vp_GlobalEvent.Send(EventName.HIDEBACKGROUND_3D);

		GlobalLevelData.Instance.SetModeType(EN_MODETYPE.E_Adventure);

        // The 0.01 s timer defers ChooseLevelFromOutside until after this call returns. The lambda
        // captures levelId but reads m_adventureMenu only when it fires, so a navigation in
        // between that replaces the field changes which panel receives the level.
        TimerUtil.In(0.01f,()=>{

            AdventureUI advent = m_adventureMenu.GetComponent<AdventureUI>();
            advent.ChooseLevelFromOutside(levelId);
		});
    }
	/// <summary>
	/// 进入无人机界面
	/// </summary>
	public static void GotoDrone()
	{
		
		menuInit();
		m_droneCanvas = MainSceneControl.Instance.InstantiateDrone();
		m_droneCanvas.transform.localScale = Vector3.one;
		m_currentMenu = m_droneCanvas;
		m_currentMenu.SetActive(true);
		vp_GlobalEvent.Send(EventName.HIDEBACKGROUND_3D);

	}


	/// <summary>
	/// 选择具体模式之前，做的处理，关闭所有面板
	/// </summary>
	static void menuInit()
	{
        // Runs at the start of every navigation method except back and gotoMission, directly or
        // through GotoNewShop.
        if (scenebackEvent != null)
        {
            scenebackEvent();
            // The hook is nulled after it is called, so a handler that assigns a new
            // scenebackEvent while it runs loses that assignment.
            scenebackEvent = null;
        }
		if (m_currentMenu)
		{
			m_currentMenu.SetActive(false);
            // Both camera fields are used without a null check whenever a panel is current.
            m_playerUi.SetActive(false);
			m_gunUi.SetActive(false);
		}
		// Sent even when no panel was current.
		vp_GlobalEvent<int>.Send(EventName.CHANGEBUTTONTOBACK,0);
	}
	/// <summary>
	/// 返回按钮功能
	/// </summary>
	public static void back()
	{

		// Hides only the current panel that matches the chain below, then shows the main canvas. A
		// current panel outside the chain, such as the boss challenge or select-mode canvas, stays
		// active underneath.
		vp_GlobalEvent.Send (EventName.SHOWBACKGROUND_3D);
		vp_GlobalEvent<string,string>.Send("GuideSystemEventName", "ClickButton", "BackBtn");
        // The player camera is always re-shown, while the gun camera is hidden only when leaving
        // the weapon panel.
        m_playerUi.SetActive(true);
		if (m_currentMenu == m_weponMenu) {
			m_weponMenu.SetActive (false);
			m_gunUi.SetActive (false);
        } else if (m_currentMenu == m_levelMenu){
			m_levelMenu.SetActive(false);
        }else if (m_currentMenu == m_adventureMenu){
			m_adventureMenu.SetActive(false);
		} else if (m_currentMenu == m_shopMenu) {
			m_shopMenu.SetActive (false);
		} else if (m_currentMenu == m_missionMenu) {
			m_missionMenu.SetActive (false);
		} else if (m_currentMenu == m_equipMenu) {
			m_equipMenu.SetActive(false);
		} else if (m_currentMenu == m_itemMenu) {
			m_itemMenu.SetActive(false);
		} else if(m_currentMenu == m_roleCanvas){
			m_roleCanvas.SetActive(false);
		}else if (m_currentMenu == m_rankCanvas){
			m_rankCanvas.SetActive (false);
		}else if (m_currentMenu == GoldenCanvas){
			GoldenCanvas.SetActive (false);
		}else if (m_currentMenu == m_PVPCanvas){
			m_PVPCanvas.SetActive (false);
		}else if (m_currentMenu == m_baseMenu){
			m_baseMenu.SetActive (false);
		}else if (m_currentMenu == HonorShop){
			HonorShop.SetActive (false);
        } else if (m_currentMenu == TurnCanvas)
        {
            TurnCanvas.SetActive (false);
        }
		else if(m_currentMenu == m_droneCanvas )
		{
			m_droneCanvas.SetActive (false);
			
		}else if(m_currentMenu == m_turnActCanvas)
        {
            m_turnActCanvas.SetActive(false);
        }
		else if(m_currentMenu == m_PVECanvas )
		{
			m_PVECanvas.SetActive (false);
		}
		else if(m_currentMenu == m_debrisCanvas )
		{
			m_debrisCanvas.SetActive (false);
        }else if(m_currentMenu == m_PUNGCanvas )
        {
            m_PUNGCanvas.SetActive (false);
            // Leaving the PUNG canvas also sends BACKOLDBG.
            vp_GlobalEvent.Send(EventName.BACKOLDBG);
        }

        m_mainMenu.SetActive(true);
        // The return push is recorded only when leaving a panel other than the main canvas.
        if (m_currentMenu != m_mainMenu)
        {
            PushManager.Instance.PushPoint("returnPush", SaveManager.Instance.ModeGroup[1].GetUnlockLevel().ToString());
        }
        m_currentMenu = m_mainMenu;
        GuideManager.Instance().skipGuideNext();
        vp_GlobalEvent<int>.Send(EventName.CHANGEBUTTONTOBACK,1);
        // Repeats Start's first-entry guide sequence, without the delayed SniperCheck.
        if(MainUi.m_isFirst)
        {
            MainUi.m_isFirst = false;
            GuideSystem.ShieldTouch();
            vp_GlobalEvent<string, string>.Send("GuideSystemEventName", "EnterUI", "mainUI");
        }
    }

    /// <summary>
    /// 退回动画完成后的接口
    /// </summary>
    public static void OnUIAnimationFinish()
    {
        // Completion callback for the transition played in OnExitMain: it hides the outgoing
        // panel, shows the new one, then applies per-panel extras.
        if (m_lastMenu != null)
        {
            m_lastMenu.SetActive(false);
        }
        
        m_currentMenu.SetActive(true);
        UIShowProccess();
    }

    private static void UIShowProccess()
    {
        // Most panels hide the 3D background; the weapon panel also shows the gun camera, equip
        // schedules guideRoleUI after 0.4 s, and role, rank and PVP do nothing. The PVE, PUNG and
        // boss challenge canvases, which OnExitMain can select, match no branch.
        if (m_currentMenu == m_weponMenu)
        {
            vp_GlobalEvent.Send(EventName.HIDEBACKGROUND_3D);
            m_gunUi.SetActive(true);
        }
        else if (m_currentMenu == m_levelMenu)
        {
            vp_GlobalEvent.Send(EventName.HIDEBACKGROUND_3D);
        }
        else if (m_currentMenu == m_adventureMenu)
        {
            vp_GlobalEvent.Send(EventName.HIDEBACKGROUND_3D);
        }
        else if (m_currentMenu == m_shopMenu)
        {
            vp_GlobalEvent.Send(EventName.HIDEBACKGROUND_3D);
        }
        else if (m_currentMenu == m_missionMenu)
        {
            vp_GlobalEvent.Send(EventName.HIDEBACKGROUND_3D);
        }
        else if (m_currentMenu == m_equipMenu)
        {
            TimerUtil.In(0.4f,guideRoleUI);
        }
        else if (m_currentMenu == m_itemMenu)
        {
            vp_GlobalEvent.Send(EventName.HIDEBACKGROUND_3D);
        }
        else if (m_currentMenu == m_roleCanvas)
        {
        }
        else if (m_currentMenu == m_rankCanvas)
        {
        }
        else if (m_currentMenu == GoldenCanvas)
        {
            vp_GlobalEvent.Send(EventName.HIDEBACKGROUND_3D);
        }
        else if (m_currentMenu == m_PVPCanvas)
        {
        }
        else if (m_currentMenu == m_baseMenu)
        {
            vp_GlobalEvent.Send(EventName.HIDEBACKGROUND_3D);
        }
        else if (m_currentMenu == HonorShop)
        {
            vp_GlobalEvent.Send(EventName.HIDEBACKGROUND_3D);
        }
        else if (m_currentMenu == TurnCanvas)
        {
            vp_GlobalEvent.Send(EventName.HIDEBACKGROUND_3D);
        }
		else if (m_currentMenu == m_droneCanvas)
		{
			vp_GlobalEvent.Send(EventName.HIDEBACKGROUND_3D);
        }
        else if (m_currentMenu == m_turnActCanvas)
        {
            vp_GlobalEvent.Send(EventName.HIDEBACKGROUND_3D);
        }

    }

    static void guideRoleUI()
    {
        // Tells the guide that the role UI was entered, then lifts the touch shielding set
        // earlier.
        vp_GlobalEvent<string, string>.Send("GuideSystemEventName", "EnterUI", "RoleUI");
        GuideSystem.NoShieldTouch();
    }

	//武器打造
	public void WeaponComposition(){
        // Three gates apply in order: a user ID of 0 requests one and stops, a missing network
        // name opens the nickname popup, and only then is NetGetGunGebris called. After a
        // successful GetUid, the callback chain through CommitStatistics ends at RegisterName
        // rather than returning here.
        if (SaveManager.Instance.GetUID() == 0)
        {
            GetUid();
        }
        else if (string.IsNullOrEmpty(SaveManager.Instance.GetPlayerNetName()))
        {
            PopUiManager.GetInstance().ShowPopUI(PopUiManager.EN_PopType.e_NikeName, true);
        }else{
            int level = initial_info.Instance().getInt(0, "level_no");
            // Set before the request; initEnterLevel compares this same field against EpvpAsyn.
            GlobalData.m_ExitToFrom = (ObscuredInt)PvpManager.EenPVPFrom.EpvpWeaponProduce;
            AudioMusicManager.PlayEffectByID("UI_button");

            // Editor and debug builds skip the unlock check; other builds need level 20 of
            // ModeGroup[1] unlocked, otherwise a dialog is shown instead.
            if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor || UnityEngine.Debug.isDebugBuild == true)
            {
                PvpNetManager.Instance.NetGetGunGebris(OnWeaponComposition);
            }
            else
            {
                if (SaveManager.Instance.ModeGroup[1].GetlevelIsUnlock(20))
                {
                    PvpNetManager.Instance.NetGetGunGebris(OnWeaponComposition);
                }
                else
                {
                    PopUiManager.GetInstance().ShowPresentPopUI(PopUiManager.EN_PopType.e_CustomDialog, "通关第四章开启", false);
                }

            }
        }
	}

    void OnWeaponComposition(GlobalData.NetStatus netStre)
    {
        // On success, sets the PVP UI type to base, opens the composition popup and stores
        // have_new_frag as false through ObscuredPrefs; any other status is passed to ShowNetError
        // as its integer code.
        switch(netStre)
        {
            case GlobalData.NetStatus.Successful:
            PvpManager.m_uiType = PvpManager.Pvp_UiType._base_UI;
            PopUiManager.GetInstance().ShowPopUI(PopUiManager.EN_PopType.e_WeaponComposition, true);
            ObscuredPrefs.SetBool("have_new_frag", false);
            break;

            default:
            PopUiManager.GetInstance().ShowNetError((int)netStre);
            break;
        }
    }

    void GetUid()
    {
        uint seq = 100000;
        pvp.GetUidReq req = new pvp.GetUidReq();
        // Sends an empty GetUidReq with sequence number 100000, and ShowUid handles the reply.
        HttpUtility.Instance.HttpRequest((uint)MsgID.EMsg_GetUidReq, false, true, seq, req, ShowUid);
    }

    void ShowUid(uint cmd, byte[] content)
    {
        pvp.GetUidRes msg = Network.PackCodec.Deserialize<pvp.GetUidRes>(content);
        // A failed decode reports -2 and a non-zero status reports that status. Status 0 stores
        // the uid under UID in PlayerPrefs, sets items 404 and 8012 to 3 and 2, and starts the
        // statistics upload.
        if (msg != null && msg.status == 0)
        {
            PlayerPrefs.SetInt("UID", msg.uid);
            NetWorkUtil.Log(string.Empty + msg.uid);
            ItemManager.instance.SetItemNum(404, 3);
            ItemManager.instance.SetItemNum(8012, 2);
            CommitStatistics();
        }
        else
        {
            PopUiManager.GetInstance().ShowNetError(msg==null?-2:msg.status);
        }
    }

    void CommitStatistics()
    {
        // RegisterName is passed as the upload's callback, so the nickname check waits for the
        // upload to finish.
        NetUtil.Instance.UploadStatistics(RegisterName);
    }

    void RegisterName()
    {
        // Makes the same check on the network name as WeaponComposition, and opens the nickname
        // popup only when none is saved.
        if (string.IsNullOrEmpty(SaveManager.Instance.GetPlayerNetName()))
        {
            PopUiManager.GetInstance().ShowPopUI(PopUiManager.EN_PopType.e_NikeName, true);
        }
    }
}
