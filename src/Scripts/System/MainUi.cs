/*
 * Runs the main menu screen. Awake finds the child buttons, texts and effect objects by fixed
 * hierarchy paths, then init fills the version and about texts, sends a network time request and
 * checks the guide-finger and timed-weapon state. OnEnable attaches button listeners and vp event
 * handlers, then refreshes the role icon, red-dot hints and drone model. OnDisable removes them
 * again, so every enable must be matched by a disable or listeners pile up. Bottom-bar clicks go
 * through GoToInterface, which wraps each target screen between setStateStart and setStateEnd
 * using the static menu slots on MainFunc. m_curState records which child view is open, so the
 * back event handled by control knows what to close.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using BestHTTP;


public class MainUi : MonoBehaviour
{
	/// <summary>
	/// Static, so it is shared by every instance; Awake sets it back to true whenever a MainUi is
	/// created.
	/// </summary>
	public static bool m_isFirst = true;

    /// <summary>
    /// Holds the last request built by getTime; each call overwrites it.
    /// </summary>
    private HTTPRequest request;
    private Button m_roleButton;
    private Button m_weaponsButton;
    private Button m_shopButton;
    private Button m_backpackButton;
    private Button m_taskButton;
    private Button m_baseMenuButton;
    private Button m_RewardButton;
    private Button m_PlayerDetailButtonB;
    private Button m_DroneButtonB;
    private Button m_CharacterSwitchButtonB;
    private Button m_MoreGameB;
    private GameObject m_ExplosionPannel;
    private GameObject m_effectMainButton;
    /// <summary>
    /// Has a single slot, filled in getNeedComponent with the finger object on the scene-mode
    /// button.
    /// </summary>
    private GameObject[] m_handObj;
    private GameObject m_ef_wolf;
    private GameObject m_ef_bladeGirl;
    private GameObject m_ef_yueGirl;
    private GameObject m_ef_fen;
    private GameObject m_PanelBtm;
    private GameObject m_ExpP;
    private Image m_characterIcon;
    /// <summary>
    /// Index map: 0 role (Imagefuc1), 1 weapons (Imagefuc2), 2 task (Imagefuc4), 3 base menu
    /// (Imagefuc5), 4 reward (Imagefuc7).
    /// </summary>
    private Transform[] m_hint;
    private MainUIPanel m_MainUIPanel;
    private MainUIPopGift m_MainUIPopGift;
    private Text m_VersionTextT;
    private Text m_UIDTextT;
    private Text m_ServerTextT;
    private Text m_aboutText;
    private Text m_settingInfoT;
    private MainFunc m_mainfunc;
    private AnimationPosition m_animPos;
    /// <summary>
    /// Starts as Main, the enum's first value, and changes only through the detail, role-switch and
    /// drone buttons or through control.
    /// </summary>
    private MainChildState m_curState;
    private Button m_timedWpnButton;

	/// <summary>
	/// Order matters: getNeedComponent must fill the cached references before init reads
	/// m_effectMainButton, m_aboutText, m_settingInfoT and m_MoreGameB.
	/// </summary>
	private void Awake()
    {
        m_isFirst = true;

		getNeedComponent();
        getExternalComponent();
        init();
    }

	void Start()
	{
		vp_GlobalEvent<int>.Send(EventName.GOTOSETTINGPANEL, 1);
		
		// The explosion panel starts hidden; GoToInterface shows it only on the unlocked weapons
		// branch.
		m_ExplosionPannel.SetActive(false);
	}

    #region 基础
    /// <summary>
    /// Every lookup uses Transform.Find with a fixed path. If a child is renamed, Find returns null
    /// and the chained GetComponent or .gameObject throws a NullReferenceException.
    /// </summary>
    void getNeedComponent()
    {
        m_animPos = GetComponent<AnimationPosition>();
        Transform tr = transform;
        m_roleButton = tr.Find("PanelBtm/Imagefuc1").GetComponent<Button>();
        m_weaponsButton = tr.Find("PanelBtm/Imagefuc2").GetComponent<Button>();
        m_shopButton = tr.Find("PanelBtm/Imagefuc6").GetComponent<Button>();
        m_backpackButton = tr.Find("PanelBtm/Imagefuc3").GetComponent<Button>();
        m_taskButton = tr.Find("PanelBtm/Imagefuc4").GetComponent<Button>();
        m_baseMenuButton = tr.Find("PanelBtm/Imagefuc5").GetComponent<Button>();
        m_RewardButton = tr.Find("PanelBtm/Imagefuc7").GetComponent<Button>();
		m_ExplosionPannel = tr.Find("PanelBtm/Imagefuc2/WeaponexplosionP").gameObject;

        m_PlayerDetailButtonB = tr.Find("BriefInformation/PlayerDetailButton").GetComponent<Button>();
        m_DroneButtonB = tr.Find("BriefInformation/DroneButton").GetComponent<Button>();
        m_CharacterSwitchButtonB = tr.Find("BriefInformation/CharacterSwitchButton").GetComponent<Button>();
        m_MoreGameB = tr.Find("BriefInformation/MoreGame").GetComponent<Button>();

        m_VersionTextT = tr.Find("BriefInformation/VersionText").GetComponent<Text>();
        m_UIDTextT = tr.Find("BriefInformation/UIDText").GetComponent<Text>();
		m_ServerTextT = tr.Find("BriefInformation/ServerText").GetComponent<Text>();

		m_settingInfoT = tr.Find("UIPanel/SettingPanel/bg/settingInfo").GetComponent(typeof(Text)) as Text;

		m_characterIcon = tr.Find("BriefInformation/CharacterSwitchButton/icon").GetComponent<Image>();

		m_effectMainButton = tr.Find("PanelBtm/uief_tubiaodianji").gameObject;

        m_ef_wolf = tr.Find("BriefInformation/CharacterSwitchButton/ef_ui_long").gameObject;
        m_ef_bladeGirl = tr.Find("BriefInformation/CharacterSwitchButton/ef_ui_lang").gameObject;
        m_ef_yueGirl = tr.Find("BriefInformation/CharacterSwitchButton/ef_ui_yue").gameObject;
        m_ef_fen = tr.Find("BriefInformation/CharacterSwitchButton/ef_fen").gameObject;

        m_handObj = new GameObject[1];
        m_handObj[0] = tr.Find("SelectMode/Mode/SceneButton/modeHand").gameObject;
        m_PanelBtm = tr.Find("PanelBtm").gameObject;

        m_hint = new Transform[5];
        m_hint[0] = tr.Find("PanelBtm/Imagefuc1/hint");
        m_hint[1] = tr.Find("PanelBtm/Imagefuc2/hint");
        m_hint[2] = tr.Find("PanelBtm/Imagefuc4/hint");
        m_hint[3] = tr.Find("PanelBtm/Imagefuc5/hint");
        m_hint[4] = tr.Find("PanelBtm/Imagefuc7/hint");

        m_aboutText = tr.Find("UIPanel/AboutPanel/bg/aboutInfo").GetComponent<Text>();

        m_MainUIPanel = tr.Find("UIPanel").GetComponent<MainUIPanel>();
        m_MainUIPopGift = tr.Find("PopGift").GetComponent<MainUIPopGift>();

	    // MainFunc lives on this same GameObject; allRegister binds the base-menu button straight
	    // to its WeaponComposition method.
	    m_mainfunc = GetComponent<MainFunc>();

	    m_timedWpnButton = tr.Find("TimedWpnButton").GetComponent<Button>();
    }

    /// <summary>
    /// 获取外部组件
    /// </summary>
    void getExternalComponent()
    {
        
    }

    /// <summary>
    /// 初始化
    /// </summary>
    void init()
    {
        // The click effect stays hidden until playClickeff moves it onto a pressed button.
        m_effectMainButton.SetActive(false);

		// The saved sign-in date is loaded before getTime sends the request whose callback updates
		// sign-in state.
		SaveManager.Instance.loadSignInDate();
	    GlobalLevelData.Instance.m_curScene = "MenuScene";
        getTime();
        UIDIP();

		m_MoreGameB.gameObject.SetActive(false);

        vp_GlobalEvent.Send(EventName.UPDATE_SIGNIN_IMG);
		vp_GlobalEvent.Send(EventName.CHANGE_MONEY_ACTIVITY_TIPS);

		showHand001();

		// These three Replace calls swap placeholder tokens in the about text for the version,
		// channel name and UID from FunctionSwitch.
		m_aboutText.text = m_aboutText.text.Replace("gameversion", FunctionSwitch.VERSION);
		m_aboutText.text = m_aboutText.text.Replace("channelID", FunctionSwitch.CHANNEL_NAME);
		m_aboutText.text = m_aboutText.text.Replace("UID", FunctionSwitch.UID);
		
		// When isShowQQ is set, the customer-service token is expanded with a contact number and
		// the setting text is overwritten. Otherwise the token is removed and the setting text
		// keeps its prefab value.
		if (SdkManager.GetInstance().isShowQQ)
		{
			m_settingInfoT.text = "电话：4000000000       QQ:100000000";
			m_aboutText.text = m_aboutText.text.Replace("客服QQ", "客服QQ:100000000");
		}
		else
		{
			m_aboutText.text = m_aboutText.text.Replace("客服QQ", string.Empty);
		}

		// Timed-weapon expiry is checked only when EnterPopMgr.PopDic has no queued entries.
		if (EnterPopMgr.PopDic.Count <= 0)
		{
		    TimedWpnMgr.Instance.ExpireAnalysis();
		}
    }

    /// <summary>
    /// Runs on every activation. It registers first, then refreshes the icon and hints, resets the
    /// bottom-bar animation, shows the drone button and rebuilds the drone model.
    /// </summary>
    private void OnEnable()
    {
        allRegister();

        UIReset();
        showHand001();

        m_animPos.RestButtomAnim();

		m_DroneButtonB.gameObject.SetActive(true);

        LoadDroneModel();

		vp_GlobalEvent<int>.Send(EventName.GOTOSETTINGPANEL, 1);
    }

    /// <summary>
    /// Mirrors OnEnable so that handlers and button listeners are not left attached while the menu
    /// is inactive.
    /// </summary>
    private void OnDisable()
    {
        vp_GlobalEvent<int>.Send(EventName.GOTOSETTINGPANEL, 0);
        allUnregister();
    }

    private void OnDestroy()
    {
        
    }
    #endregion

    #region 函数
    public enum MainChildState
    {
        Main,
        SwitchRoles,
        Turn,
        TurnAct,
        Attribute,
        Setting,
		Drone
    }

    /// <summary>
    /// The lambdas are never kept as references. allUnregister removes them with RemoveAllListeners
    /// instead of RemoveListener.
    /// </summary>
    void allRegister()
    {
        m_roleButton.onClick.AddListener(() => { GoToInterface(GotoButtonType.role); });
        m_weaponsButton.onClick.AddListener(() => { GoToInterface(GotoButtonType.weapons); });
        m_shopButton.onClick.AddListener(() => { GoToInterface(GotoButtonType.shop); });
        m_backpackButton.onClick.AddListener(() => { GoToInterface(GotoButtonType.backpack); });
        m_taskButton.onClick.AddListener(() => { GoToInterface(GotoButtonType.task); });
        // The base-menu button skips GoToInterface, so its click runs no setStateStart,
        // setStateEnd or click effect.
        m_baseMenuButton.onClick.AddListener(m_mainfunc.WeaponComposition);
        m_RewardButton.onClick.AddListener(() => { GoToInterface(GotoButtonType.Reward); });

        m_PlayerDetailButtonB.onClick.AddListener(ResponsePlayerDetailButton);
        m_DroneButtonB.onClick.AddListener(ResponseDroneButton);
        m_CharacterSwitchButtonB.onClick.AddListener(ResponseCharacterSwitchButton);
        m_MoreGameB.onClick.AddListener(ResponseMoreGame);

        //事件
        vp_GlobalEvent<int>.Send(EventName.GOTOSETTINGPANEL, 1);
		vp_GlobalEvent.Register(EventName.LOAD_DRONE, LoadDroneModel);
		vp_GlobalEvent<bool>.Register(EventName.SET_HAND, setShowHand);

        // A target event bound to this transform, so only back events sent to this object reach
        // control.
        vp_TargetEvent.Register(transform, EventName.MAINMENUBACKFROMMAIN, control);
        vp_GlobalEvent.Register(EventName.PLAYERDATACHANGE, UIReset);

        // The handler belongs to m_MainUIPopGift. The unregister call must pass the same method on
        // the same instance to detach it.
        vp_TargetEvent.Register(transform, EventName.CLOSE_MAIN_DRONE, m_MainUIPopGift.CloseDrone3Button);
    }
    /// <summary>
    /// RemoveAllListeners clears every listener added at runtime to these buttons, including any
    /// that other code added, not just the ones from allRegister.
    /// </summary>
    void allUnregister()
    {
        //按键绑定
        m_roleButton.onClick.RemoveAllListeners();
        m_weaponsButton.onClick.RemoveAllListeners();
        m_shopButton.onClick.RemoveAllListeners();
        m_backpackButton.onClick.RemoveAllListeners();
        m_taskButton.onClick.RemoveAllListeners();
        m_baseMenuButton.onClick.RemoveAllListeners();
        m_RewardButton.onClick.RemoveAllListeners();

        m_PlayerDetailButtonB.onClick.RemoveAllListeners();
        m_DroneButtonB.onClick.RemoveAllListeners();
        m_CharacterSwitchButtonB.onClick.RemoveAllListeners();
        m_MoreGameB.onClick.RemoveAllListeners();

        //事件
        vp_GlobalEvent.Unregister(EventName.LOAD_DRONE, LoadDroneModel);

        vp_GlobalEvent<int>.Send(EventName.GOTOSETTINGPANEL, 0);
		vp_GlobalEvent<bool>.Unregister(EventName.SET_HAND, setShowHand);
	    vp_TargetEvent.Unregister(transform, EventName.MAINMENUBACKFROMMAIN, control);
        vp_GlobalEvent.Unregister(EventName.PLAYERDATACHANGE, UIReset);

		vp_TargetEvent.Unregister(transform, EventName.CLOSE_MAIN_DRONE, m_MainUIPopGift.CloseDrone3Button);
    }

    /// <summary>
    /// (新页面)UI刷新
    /// </summary>
    void UIReset()
    {
        vp_GlobalEvent<int>.Send(EventName.CHANGEUIPLAYERSTATEBYID, 0);
        SwitchRoleIcon();
        ResetHint();

        if (((float)Screen.width/(float)Screen.height) > 1.9f)
        {
            vp_GlobalEvent.Send(EventName.GOTOROLE);
        }
    }

    /// <summary>
    /// 返回时事件控制
    /// </summary>
    void control()
    {
		if (MainFunc.m_currentMenu != MainFunc.m_mainMenu)
        {
            return;
        }

        AudioMusicManager.PlayEffectByID("UI_button");

		vp_GlobalEvent<int>.Send(EventName.GOTOSETTINGPANEL, 1);

        switch (m_curState)
        {
            case MainChildState.Main:
                {
                    // Sends 0 right after the 1 sent above, so in the Main state the net signal is
                    // 0 before the settings panel opens.
                    vp_GlobalEvent<int>.Send(EventName.GOTOSETTINGPANEL, 0);
                    m_MainUIPanel.OpenSettingPanel();
                    break;
                }
            case MainChildState.SwitchRoles:
                {
                    vp_GlobalEvent.Send(EventName.EXITEQUIPMODEL);
                    UIReset();
                    m_MainUIPanel.CloseCharacterBuy();
                    m_animPos.RestButtomAnim();
                    m_DroneButtonB.gameObject.SetActive(true);
                    m_curState = MainChildState.Main;
                    break;
                }
            case MainChildState.Turn:
                break;
            case MainChildState.TurnAct:
                break;
            case MainChildState.Attribute:
                {
                    UIReset();
                    m_animPos.RestButtomAnim();
                    m_MainUIPanel.ClosePanelInfo();
                    m_DroneButtonB.gameObject.SetActive(true);
                    // Re-enables the button that ResponsePlayerDetailButton disabled when the
                    // attribute view opened.
                    m_PlayerDetailButtonB.enabled = true;
                    m_curState = MainChildState.Main;
                    break;
                }
            case MainChildState.Setting:
                break;
            case MainChildState.Drone:
            {
                m_curState = MainChildState.Main;
                break;
            }

            default:
                break;
        }

    }

    /// <summary>
    /// The saved role number is cast to CHARACTER. At most one effect object ends up active, and
    /// roles outside the four checked ones leave all four effects off.
    /// </summary>
    void SwitchRoleIcon()
    {
        int role = SaveManager.Instance.LoadRole();
        GameDefine.CHARACTER charId = (GameDefine.CHARACTER)role;

        var iconName = HeroData.GetHeroIcon((int)charId);
        m_characterIcon.sprite = IconManager.Instance.GetSpriteByImgName(iconName);
        m_characterIcon.SetNativeSize();
        m_ef_wolf.SetActive(charId == GameDefine.CHARACTER.C_Wolf);
        m_ef_bladeGirl.SetActive(charId == GameDefine.CHARACTER.C_BladeGirl);
        m_ef_yueGirl.SetActive(charId == GameDefine.CHARACTER.C_YueGirl);
        m_ef_fen.SetActive(charId == GameDefine.CHARACTER.C_BumbleBee);
    }

    public enum GotoButtonType
    {
        role,
        weapons,
        shop,
        backpack,
        task,
        baseMenu,
        Reward
    }

    /// <summary>
    /// setStateStart records the current menu as the last one. Each Goto method then sets
    /// MainFunc.m_currentMenu, and setStateEnd animates or swaps the panels when the menu changed.
    /// </summary>
    void GoToInterface(GotoButtonType buttonType)
    {
        setStateStart();
        switch (buttonType)
        {
            case GotoButtonType.role:
                playClickeff(m_roleButton);
                GotoRole();
                break;
            case GotoButtonType.weapons:
                playClickeff(m_weaponsButton);
				
				// If level 15 of mode group 1 is unlocked, the explosion panel opens and the
				// method returns early. setStateEnd never runs, so the current menu stays the
				// same, although setStateStart has already hidden the player UI.
				if (SaveManager.Instance.ModeGroup[1].GetlevelIsUnlock(15))
				{
					m_ExplosionPannel.SetActive(true);
					return;
				}
				GotoWeapons();
                break;

            case GotoButtonType.backpack:
                playClickeff(m_backpackButton);
                GotoBackpack();
                break;
            case GotoButtonType.shop:
                playClickeff(m_shopButton);
                GotoShop();
                break;
            case GotoButtonType.task:
                playClickeff(m_taskButton);
                GotoTask();
                break;
            case GotoButtonType.baseMenu:
                playClickeff(m_baseMenuButton);
                GotobaseMenu();
                break;

            // The reward entry plays no click effect, unlike the other buttons.
            case GotoButtonType.Reward:
                GotoReward();
                break;
            default:
                break;
        }
        setStateEnd();
    }
    /// <summary>
    /// The if on m_currentMenu relies on UnityEngine.Object's bool conversion, which is false for
    /// null or destroyed objects. In that case neither the last menu nor the player UI is changed.
    /// </summary>
    void setStateStart()
    {
		AudioMusicManager.PlayEffectByID("UI_button", this.audio);
		
        if (MainFunc.m_imageSelect != null)
        {
            MainFunc.m_imageSelect.SetActive(true);
            MainFunc.m_imageSelect.transform.localPosition = gameObject.transform.localPosition;
        }

        //判断上一个界面
        if(MainFunc.m_currentMenu)
        {
            MainFunc.m_lastMenu = MainFunc.m_currentMenu;
            MainFunc.m_playerUi.SetActive(false);
        }
    }
    /// <summary>
    /// With an animator present, the transition plays only when the menu actually changed. Without
    /// one, both menus are toggled directly, which needs m_lastMenu and m_currentMenu to be
    /// non-null.
    /// </summary>
    void setStateEnd()
    {
        if(MainFunc.m_animPos != null)
        {
            if (MainFunc.m_lastMenu != MainFunc.m_currentMenu)
            {
                MainFunc.m_animPos.Play(MainFunc.OnUIAnimationFinish);
            }
        }
        else
        {
            MainFunc.m_lastMenu.SetActive(false);
            MainFunc.m_currentMenu.SetActive(true);
        }

        vp_GlobalEvent<int>.Send(EventName.CHANGEBUTTONTOBACK, 0);
        vp_GlobalEvent<int>.Send(EventName.GOTOSETTINGPANEL, 0);
    }
    /// <summary>
    /// The effect and the buttons share PanelBtm as parent, so adding 35 to the button's local y
    /// puts the effect just above that button.
    /// </summary>
    void playClickeff(Button pos)
    {
        if (m_effectMainButton != null)
        {
            m_effectMainButton.SetActive(true);
            m_effectMainButton.transform.localPosition = pos.transform.localPosition + new Vector3(0, 35, 0);
            m_effectMainButton.GetComponent<ParticleSystem>().Play();
        }
    }

    //界面进入
    void GotoRole()
    {
        vp_GlobalEvent<string, string>.Send("GuideSystemEventName", "ClickButton", "Imagefuc1");
        GuideSystem.ShieldTouch();

        vp_GlobalEvent.Send(EventName.GOTOEQUIPUIMODEL);

        MainFunc.m_currentMenu = MainFunc.m_equipMenu;
        MainFunc.m_playerUi.SetActive(true);
    }

    void GotoWeapons()
    {
        GuideSystem.ShieldTouch();
        vp_GlobalEvent<string, string>.Send("GuideSystemEventName", "ClickButton", "Imagefuc2");
        // A fresh weapon menu is instantiated on every visit and replaces the static slot.
        MainFunc.m_weponMenu = MainSceneControl.Instance.InstantiateWeapon();
	    MainFunc.m_currentMenu = MainFunc.m_weponMenu;

		WeaponCanvasUI weaponUI = MainFunc.m_weponMenu.GetComponent<WeaponCanvasUI>();
	    // ShowGun(1, 1101) runs only when the weapon menu has a WeaponCanvasUI and the guide
	    // reports special type 20.
	    if (weaponUI != null && GuideSystem.Instance().getSpecialType() == 20)
	    {
		    weaponUI.ShowGun(1, 1101);
	    }

        vp_GlobalEvent.Send(EventName.WEAPONUIREFRESH);
    }

    void GotoBackpack()
    {
        MainFunc.m_itemMenu = MainSceneControl.Instance.InstantiateItem();
        MainFunc.m_currentMenu = MainFunc.m_itemMenu;
    }

    void GotoShop()
    {
        vp_GlobalEvent<string, string>.Send("GuideSystemEventName", "ClickButton", "Imagefuc6");
        GuideSystem.ShieldTouch();

        MainFunc.m_shopMenu = MainSceneControl.Instance.InstantiateShop();
        MainFunc.m_currentMenu = MainFunc.m_shopMenu;
        // After the shop instance is made current, it is opened on the GoodPresent goods type.
        MainFunc.gotoShop(GameDefine.EN_GoodType.GoodPresent);
    }

    void GotoTask()
    {
        MainFunc.m_missionMenu = MainSceneControl.Instance.InstantiateMission();
        MainFunc.m_currentMenu = MainFunc.m_missionMenu;
    }

    void GotobaseMenu()
    {
        
    }

    /// <summary>
    /// Sets no menu slot itself. setStateEnd compares the menus as they stand after GotoTurn
    /// returns.
    /// </summary>
    void GotoReward()
    {
        MainFunc.GotoTurn();
    }
    /// <summary>
    /// 获取时间
    /// </summary>
    public void getTime()
    {
        request = HttpUtility.Instance.GetTimeHttp();
        request.MethodType = HTTPMethods.Post;
        request.ConnectTimeout = TimeSpan.FromSeconds(3);
        request.Timeout = TimeSpan.FromSeconds(1);
        request.Callback = new OnRequestFinishedDelegate(GetNetTime);
        request.Send();
    }

     /// <summary>
     /// A null response, such as after a failure or timeout, is ignored and the sign-in state stays
     /// as it was.
     /// </summary>
     public void GetNetTime(HTTPRequest originalRequest, HTTPResponse response)
     {
         if (response != null)
         {
             SignInManager.setSignState(response);
         }
     }

     /// <summary>
     /// The version is always shown. The server address and UID are shown only in the editor or in
     /// debug builds, and the UID line is turned on only when the saved UID is non-zero.
     /// </summary>
     void UIDIP()
     {
		 m_VersionTextT.gameObject.SetActive(true);

		 m_VersionTextT.text = FunctionSwitch.VERSION;

         if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor || Debug.isDebugBuild)
         {
             m_ServerTextT.gameObject.SetActive(true);
             m_ServerTextT.text = string.Format("IP: {0}", ServerAdress.AllAddress);

             if (SaveManager.Instance.GetUID() != 0)
             {
                 m_UIDTextT.gameObject.SetActive(true);
                 m_UIDTextT.text = string.Format("UID: {0}", SaveManager.Instance.GetUID());
             }
         }
         else
         {
             m_ServerTextT.gameObject.SetActive(false);
             m_UIDTextT.gameObject.SetActive(false);
         }
     }

    /// <summary>
    /// The button stays disabled until control's Attribute branch turns it back on, so repeated
    /// taps cannot restart the hide animation. HiddenEnd runs when the animation finishes.
    /// </summary>
    void ResponsePlayerDetailButton()
    {
        m_PlayerDetailButtonB.enabled = false;
        m_curState = MainChildState.Attribute;
        m_animPos.PlayButtomAnim(HiddenEnd);
    }

    void ResponseCharacterSwitchButton()
    {
        m_curState = MainChildState.SwitchRoles;
        m_animPos.PlayButtomAnim(HiddenEnd);
    }

    /// <summary>
    /// Chooses the panel by the state set before the animation started. A state that has since
    /// changed to anything else opens nothing.
    /// </summary>
    void HiddenEnd()
    {
        vp_GlobalEvent<int>.Send(EventName.GOTOSETTINGPANEL, 0);
        if (m_curState == MainChildState.SwitchRoles)
        {
            m_MainUIPanel.OpenCharacterBuy();
            vp_GlobalEvent.Send(EventName.GOTOEQUIPUIMODEL);
        }
        else if (m_curState == MainChildState.Attribute)
        {
            m_MainUIPanel.OpenPanelInfo();
        }
    }

    void ResponseMoreGame()
    {
        
    }

    #endregion

    #region UI引导
    /// <summary>
    /// 切换入口手指
    /// </summary>
    public void showHand001()
    {
        bool isShow = isShowHand();
		setShowHand(isShow);
    }

	/// <summary>
	/// 设置入口手指
	/// </summary>
	public void setShowHand(bool isShow)
	{
		if (isShowHand() == false)
		{
			if (isShow)
			{
				return;
			}
		}

		m_handObj[0].SetActive(isShow);
	}

    /// <summary>
    /// Checks in order: a running guide or a disabled guide switch gives false, max level 15 or 20
    /// gives true, a level above the configured guide_finger value gives false, and anything else
    /// gives true. With a threshold of 10, level 8 shows, 12 hides and 15 shows.
    /// </summary>
    public static bool isShowHand()
    {
        if (GuideSystem.Instance().isGuideIng())
        {
            return false;
        }

        if (!FunctionSwitch.m_isGuide)
        {
            return false;
        }
        int lv = SaveManager.Instance.GetMaxLevel();
        if (lv == 15 || lv == 20)
        {
            return true;
        }
        if (lv > initial_info.Instance().getFloat(0, "guide_finger"))
        {
            return false;
        }
        return true;
    }
    #endregion


    #region  按钮提示
    /// <summary>
    /// Recomputes each hint from current data. Index 3 is not touched here.
    /// </summary>
    void ResetHint()
    {
        //人物
        m_hint[0].gameObject.SetActive(EquipDataManager.Instance.EquipCanUpgrade());

        //武器
        m_hint[1].gameObject.SetActive(false);
        SaveManager.Instance.saveWeaponExplosionHint(false);
        // The weapon hint and the saved flag are first cleared, then set again for every
        // upgradable type. The loop does not stop at the first match, so the save call can repeat.
        for (int i = 0; i < WeaponDataManager.WEAPON_TYPE_NUM; i++)
        {
            if (WeaponDataManager.instance.IsWeaponTypeUp(i))
            {
                m_hint[1].gameObject.SetActive(true);
                SaveManager.Instance.saveWeaponExplosionHint(true);
            }
        }

        //任务
        m_hint[2].gameObject.SetActive(MissionManager.Instance.IsAnyMissionCompleteNotGetByType(MissionDataManager.EN_MissionType.e_null));

        //转盘
        m_hint[4].gameObject.SetActive(PlayerDataManager.GetInstance().Diamonds >= TurnTableManager.Instance.InitData()[0].NeedObjs[1].objectNum || 
	        PlayerDataManager.GetInstance().GoldMoney >= TurnTableManager.Instance.InitData()[1].NeedObjs[1].objectNum || 
	        ItemManager.instance.getItemNumById(7001) > 0);
    }
    #endregion

    #region 无人机

    /// <summary>
    /// The editor and debug builds always open the drone view. Release builds need level 5 of mode
    /// group 1 unlocked, and otherwise the click does nothing.
    /// </summary>
    void ResponseDroneButton()
    {
		if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor || Debug.isDebugBuild)
		{
            m_curState = MainChildState.Drone;
            vp_GlobalEvent<int>.Send(EventName.GOTOSETTINGPANEL, 0);
            MainFunc.GotoDrone();
            vp_GlobalEvent<string, string>.Send("GuideSystemEventName", "ClickButton", "DroneButton");
        }
        else if (SaveManager.Instance.ModeGroup[1].GetlevelIsUnlock(5))
        {
            m_curState = MainChildState.Drone;
            vp_GlobalEvent<int>.Send(EventName.GOTOSETTINGPANEL, 0);
            MainFunc.GotoDrone();
            vp_GlobalEvent<string, string>.Send("GuideSystemEventName", "ClickButton", "DroneButton");
        }
    }

    /// <summary>
    /// The only drone instance this menu owns; LoadDroneModel destroys it before loading another.
    /// </summary>
    private GameObject m_drone = null;
    /// <summary>
    /// Runs on enable and on the LOAD_DRONE event. The saved drone id is used, or 101 when the
    /// saved value is 0. The uac table gives the prefab path under Resources/actor/player.
    /// </summary>
    private void LoadDroneModel()
    {
		if (m_drone != null)
        {
			Destroy(m_drone);
			m_drone = null;
		}
		string id;
		if (SaveManager.Instance.CurDrone() != 0)
		{
			id = SaveManager.Instance.CurDrone().ToString();
		}
		else
		{
			id = 101.ToString();
		}
		var path1 = uac.Instance().getById(id, "uac_prefab");
		var obj = Resources.Load("actor/player/" + path1) as GameObject;
		if (obj != null)
		{
			
			m_drone = Instantiate(obj) as GameObject;
			// The model is parented under the drone button and placed at z 1000 with 250x scale in
			// the button's local space.
			m_drone.transform.SetParent(m_DroneButtonB.transform);
			m_drone.transform.localPosition = new Vector3(-9f, 0f, 1000f);
			m_drone.transform.localEulerAngles = new Vector3(25f, 205f, 6f);
			m_drone.transform.localScale = new Vector3(250f, 250f, 250f);
			
		}
		else
		{
			// On a failed load only a log is written, and m_drone stays null because it was
			// cleared above.
			Debug.Log("Obj is null !");
		}
	}
    #endregion

    void ResponseTimedWpnPop()
    {
        // Opens the timed-weapon test popup through PopUiManager.
        PopUiManager.GetInstance().ShowPopUI(PopUiManager.EN_PopType.e_TimedWpnTest, true);
    }
}
