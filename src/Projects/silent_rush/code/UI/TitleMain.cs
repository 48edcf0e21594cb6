/*
 * Drives the title screen. Awake hides SDK-dependent buttons, keeps the audio objects across
 * scenes, sets frame rate and logging, and plays the intro movie; on the first load it also runs
 * initGameData. initGameData loads or creates save data, initialises the game's managers and
 * starts a chain of activity-config network requests. Update waits about 5.5 seconds, sets up the
 * title UI once, and then gates StartGame on the m_miguagree consent state and an urgent notice.
 * The static m_isInit flag limits setup to one run per process and blocks StartGame until setup
 * finishes.
 */
using UnityEngine;
using UnityEngine.UI;
using SimpleJSON;
using LogSystem;
using Network;
using pvp;
using UnityEngine.SceneManagement;
using CodeStage.AntiCheat.Common;
using CodeStage.AntiCheat.Storage;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine.Events;

public class TitleMain : MonoBehaviour
{
	private static TitleMain m_instance;
	private Image m_StartGameImg;
	//提示图片闪烁
	bool m_isShow;
	private float updateTime = 0;
	private Transform m_titleEffect;
     //version
    Text m_gameVersion;
    private float _timt;
    /// <summary>
    /// Lets the urgent notice popup be shown only once on this title screen.
    /// </summary>
    private bool _isPop = true;
    /// <summary>
    /// Seconds Update waits before showing the title UI and handling input.
    /// </summary>
    private float time = 5.5f;

    /// <summary>
    /// True until PlayVoice runs; PlayVoice clears it so the title UI is set up once.
    /// </summary>
    private bool isTime = true;
    // v1.2 lua支持
    public GameObject CrcGo;
	//migu
	private GameObject MiguAgree;
	private Toggle MiguAgreetoggle;
    private GameObject m_WarnCanvas;
    /// <summary>
    /// Consent state read from MiguMag.Internals. A value of 0 shows the agreement object and 1
    /// allows StartGame; any other value leaves Update doing nothing after the delay.
    /// </summary>
    private int m_miguagree;
    /// <summary>
    /// Set once the agreement object is shown, so Update activates it only once. The agree and
    /// refuse handlers clear it after one second.
    /// </summary>
    private bool m_isMiguAgree;
    private bool m_Seclect;
    [SerializeField]
	private Transform m_effect;
    /// <summary>
    /// Set by login and moreGame so that the next StartGame call is swallowed instead of starting
    /// the game.
    /// </summary>
    public static bool isOnClickLogin;

    /// <summary>
    /// Static so it survives scene reloads. It is true only until initGameData finishes, which
    /// limits that setup to one run and makes StartGame return early before then.
    /// </summary>
    public static bool m_isInit = true;

	public static AudioSource s_audioSource;

	public static TitleMain Instance
	{
		get
		{
			return m_instance;
		}
    }

	public void login()
	{
	    isOnClickLogin = true;
        SdkManager.GetInstance().sdkLogin();
    }

	public void moreGame()
	{ 
        isOnClickLogin = true;
        SdkManager.GetInstance().MoreGame();
    }

	public void StartGame()
	{
		// Ignored until initGameData has cleared m_isInit.
		if (m_isInit)return;

		// Consumes the flag set by login or moreGame, so the click that opened an SDK screen does
		// not also start the game.
		if (isOnClickLogin)
		{
		    isOnClickLogin = false;
			return;
		}
        EnterPopMgr.Instance.InitAllPopData();
		GlobalLevelData.Instance.m_nextScene = "MenuScene";
        Application.LoadLevel("loading");
        SaveManager.Instance.checkTodayDayOfYear();
        SaveManager.Instance.addDailyDataByType(GameDefine.DailyDataType.e_login, 1);
    }

	public void GoSetting()
	{
        AudioMusicManager.PlayEffectByID("UI_button");
    }
    public void BackTitle()
    {
        AudioMusicManager.PlayEffectByID("UI_button");
    }

    public void BackSetting()
    {
        AudioMusicManager.PlayEffectByID("UI_button");
    }

    //评论
    public void GoHelp()
    {
        GlobalData.Instance.jaro.Call("EgameTest");
    }
    /// <summary>
    /// Pulses the start prompt's alpha between 1 and 0 over about two seconds each way. Reaching
    /// exactly 1 or 0 flips the direction and resets the timer. Mathf.Lerp clamps t at 1, so once
    /// updateTime passes 2 the alpha lands on the end value and the exact comparison succeeds.
    /// Time.deltaTime inside FixedUpdate gives the fixed step.
    /// </summary>
    void FixedUpdate()
	{
		//控制透明显示
		Color color = m_StartGameImg.color;
		if (color.a == 1)
		{
			m_isShow = false;
			updateTime = 0;
		}
		else if (m_StartGameImg.color.a == 0)
		{
			m_isShow = true;
			updateTime = 0;
		}
		if (!m_isShow)
		{
			updateTime += Time.deltaTime;
			m_StartGameImg.color = new Color(1, 1, 1, Mathf.Lerp(1, 0, updateTime / 2));
		}
		else
		{
			updateTime += Time.deltaTime;
			m_StartGameImg.color = new Color(1, 1, 1, Mathf.Lerp(0, 1, updateTime / 2));
		}
	}

    void Awake()
    {
        //只开启3600登录

        if (!SdkManager.GetInstance().isShow360)
        {
            // Each button is hidden when its SDK flag is off; Find returns null for a missing
            // path, hence the null checks.
            Transform login = transform.Find("TitleCanvas/MainPanel/Login");
            if (login != null)
                login.gameObject.SetActive(false);
        }

        if (!SdkManager.GetInstance().isShowLogin)
        {
            Transform login = transform.Find("TitleCanvas/MainPanel/Login1");
            if (login != null)
                login.gameObject.SetActive(false);
        }

        if (!SdkManager.GetInstance().isShowMore)
        {
            Transform login = transform.Find("TitleCanvas/MainPanel/MoreGame");
            if (login != null)
                login.gameObject.SetActive(false);
        }

    
        // Turns the select-notice flag on when PopGiftManager.DateDiffDay reports at least one day
        // since the stored time.
        if (IsSetlastSelect(System.DateTime.Now))
		{
			SaveManager.Instance.SetSelectNotice(true);
        }
		
		m_instance = this;

        // -1 is SleepTimeout.NeverSleep, so the screen stays on.
        Screen.sleepTimeout = -1;
        GameObject go = GameObject.Find("AudioPlayer");
		s_audioSource = go.GetComponent<AudioSource>();
		// The AudioPlayer object, whose AudioSource is kept in the static s_audioSource, survives
		// scene loads, as does the AudioMgr instantiated below.
		DontDestroyOnLoad(go);

        GlobalLevelData.Instance.Init();        

        Application.targetFrameRate = 60;
        // Logger.EnableLog follows whether this is a debug build.
        Logger.EnableLog = Debug.isDebugBuild;

		m_StartGameImg = transform.Find("TitleCanvas/MainPanel/startGame").GetComponent<Image>();
        m_titleEffect = transform.Find("uief_zhujiemiantexiao");
		m_titleEffect.gameObject.SetActive(false);
        //老版本兼容
        m_gameVersion = transform.Find("TitleCanvas/MainPanel/versionsText").GetComponent<Text>();

		//Migu
		MiguAgree = transform.Find("CurUi").gameObject;
		MiguAgreetoggle  = transform.Find("TitleCanvas/MainPanel/Toggle").GetComponent<Toggle>();
		GameObject AudioMgr = Instantiate(Resources.Load("actor/common/AudioMgr")) as GameObject;
        AudioMgr.name = FunctionSwitch.AUDIOMGR;
        DontDestroyOnLoad(AudioMgr);
		//通知SDK 加载完成 关掉启动界面
		SdkManager.GetInstance().sdkLoading();

		// Only the first title load in a process runs LuaInit and initGameData; initGameData
		// clears m_isInit at its end.
		if (m_isInit)
		{
			LuaInit();
			initGameData();
		}

        vp_GlobalEvent.Register(EventName.MIGU_AGREE, AgreeMiguToggle);
        vp_GlobalEvent.Register(EventName.MIGU_REFUSE, RefuseMiguToggle);
        // The seeCg key makes the first run play the movie with no controls so touches don't stop
        // it; later runs let input cancel it.
        if (PlayerPrefs.GetInt("seeCg") == 1)
        {
            Handheld.PlayFullScreenMovie("cg.mp4", Color.black, FullScreenMovieControlMode.CancelOnInput);
        }
        else
        {
            PlayerPrefs.SetInt("seeCg", 1);
            Handheld.PlayFullScreenMovie("cg.mp4", Color.black, FullScreenMovieControlMode.Hidden);
        }
    }

	//Get pre savetime's timeinfo
	private bool IsSetlastSelect(System.DateTime curTime)
	{
		// A difference of one day or more returns true.
		System.DateTime lastSelectTime=SaveManager.Instance.GetSelectNoticeTime();
		int Days_Diff = PopGiftManager.DateDiffDay(curTime, lastSelectTime);
		if (Days_Diff >= 1)
		{
			return true;
		}
		return false;
	}

	void Start()
	{
        // Shown at start and hidden by PlayVoice when the delay ends.
        m_WarnCanvas = transform.Find("WarnCanvas").gameObject;
        m_WarnCanvas.SetActive(true); 
        // Added in Start, after Awake has found the toggle.
        MiguAgreetoggle.onValueChanged.AddListener(OnMiguToggleValueChange);
        m_miguagree = MiguMag.Internals.GetMiguagree();
        m_Seclect = SaveManager.Instance.GetSelectNotice();
    }

    void Update()
	{
        // Counts up to 5.5 seconds; no branch below runs before then, so early clicks are ignored.
        if (_timt <= time) _timt += Time.deltaTime;
        else
        {
            // The first frame after the delay sets up the title UI; from the next frame on, the
            // consent and notice branches run.
            if (isTime) { PlayVoice();}
            else if (m_miguagree==0)
            {
                if (!m_isMiguAgree)
                {
                    m_isMiguAgree = true;
                    MiguAgree.SetActive(true);
                }
            }
            else if(m_miguagree==1)
            {
                // Only a Successful urgent-notice status takes this path; any other status falls
                // to the plain click-to-start branch.
                if (UrgentNoticeMaanger.Internals.IsUrgentNoticeOpen() == PopGiftManager.ActiveNetStatus.Successful)
                {
                    var temp = PopGiftManager.Internals.ActiveControls.GetActiveInfo(
                        PopGiftManager.ActiveType.EnmActiveTypeEmergencyNotice);
                    UrgentNoticeMaanger.UrgentNoticeInfoStruct data;
                    data.title = temp.m_active_name;
                    data.content = temp.m_rule;
                    // extra_string_data[0] must parse as an integer; a value of 1 hides the
                    // notice.
                    if (int.Parse(temp.extra_string_data[0]) == 1)
                    {
                        data.isShow = false;
                    }
                    else
                    {
                        data.isShow = true;
                        // When the notice is to be shown and isComfrim is set, a released mouse
                        // button starts the game.
                        if (UrgentNoticeMaanger.Internals.isComfrim)
                        {
                            if (Input.GetMouseButtonUp(0))
                                StartGame();
                        }

                    }
                    // With m_Seclect set, the notice is shown once through _isPop and this branch
                    // starts nothing itself; without it, a released mouse button calls StartGame.
                    if (m_Seclect)//if 选择-》不再查看 continue
                    {
                        if (_isPop)
                        { 
                            _isPop = false;
                           PopUiManager.GetInstance().ShowUrgentNoticeUI(data);
                        }                   
                    }
                    else if (Input.GetMouseButtonUp(0))  StartGame();
                }
                else
                if (Input.GetMouseButtonUp(0))
                    StartGame();
            }
        }
    }

    /// <summary>
    /// Ends the intro: shows the title canvas and effect object, hides the warning canvas, shows
    /// the title effect unless the SDK type is e_egame, and starts BG_out_music.
    /// </summary>
    private void PlayVoice()
    {
        isTime = false;
        transform.Find("TitleCanvas").gameObject.SetActive(true);
        transform.Find("ef_denglujiemian").gameObject.SetActive(true);
        m_WarnCanvas.SetActive(false);
        if(SdkManager.GetInstance().m_type==SdkManager.EN_SdkType.e_egame)
        {
            m_titleEffect.gameObject.SetActive(false);
        }
        else
            m_titleEffect.gameObject.SetActive(true);

        AudioMusicManager.PlayEffectByID("BG_out_music", this.audio, 0f, true, false);
    }
    /// <summary>
    /// Stops the music and removes the two consent handlers registered in Awake.
    /// </summary>
    void OnDestroy()
    {
        AudioMusicManager.StopEffectByID("BG_out_music");
        OnDestory();
    }

    /// <summary>
    /// 初始化一系列的游戏信息
    /// </summary>
    void initGameData()
	{
		// Weapon config and items load before player data. PlayerDataManager must be filled, with
		// new defaults or from the save, before GunDataManager.Compatible reads its weapon slots.
		DataReportManager.instance.DataReportInit();
		//读取武器配置表
		WeaponDataManager.instance.weaponDataInitLocal();
		ItemManager.instance.initItems();
		//读取玩家存储数据
		if (SaveManager.Instance.LoadFirstGame() == 0)
		{
			// A first-game flag of 0 marks a new player: defaults are built and the flag is saved
			// as 1, so later launches take the load branch.
			GlobalData.IsNewPlayer = true;
			PlayerDataManager.GetInstance().initDefaultData();
			//第一次进入游戏，给玩家一次大礼包
			SaveManager.Instance.SaveFirstGame(1);
			//背景故事未播放
			SaveManager.Instance.SaveNotice(0);
			//防守失败
			SaveManager.Instance.SaveDefenseLog(0);
			//默认主角形象为大兵
			SaveManager.Instance.SaveRole(301);
			//默认第一次开启幸运的开始
			SaveManager.Instance.SaveNextLuckyStart(1);
		}
		else
		{
			//不是新玩家
			GlobalData.IsNewPlayer = false;
			PlayerDataManager.GetInstance().LoadPlayerData();
        }
        // 增加一个新角色大兵，并装备初始枪械就是狮子枪
        CurrencyManager.Instance.Init();
        // First access creates GunDataManager and loads its list; Compatible then gives unique IDs
        // to slot weapons that lack one.
        GunDataManager.Instance.Compatible();
        SaveManager.Instance.LoadModeData();
        //需要在大灾难模式异常修复后适用
        SaveManager.Instance.TransferRoleData();
        //提升英雄等级条件
        PlayerDataManager.GetInstance().Init();
        // Saved after Compatible and Init may have changed the slots.
        PlayerDataManager.GetInstance().SavePlayerData();
        EquipDataManager.Instance.Init();
        RankManager.Instance.Init();
        SaveManager.Instance.LoadOnlineData();
        //初始化体力数值//
        EnergyMgr.Instance.Init();
		//每日联盟信息
		if (MarchManager.Instance.m_notFirstConnect)
		{
			// Cleared before the request so GetMarchInfo is asked once.
			MarchManager.Instance.m_notFirstConnect = false;
			MarchManager.Instance.GetMarchInfo();
		}
        TimedWpnMgr.Instance.InitializeData();     

		//装载id过久数据
		SaveManager.Instance.InitGoldenTimes();
		#region 推送相关win10
		PushManager.Instance.GetClosePointConfig(SdkManager.GetInstance().hidePoint);
		PushManager.Instance.GetShowType(SdkManager.GetInstance().showType);
		#endregion
		#region 初始化数据
		GlobalData.FirstLogin = true;
		GlobalData.InGame = false;
		//进行前台版本初始化
		GlobalData.CollectActOpen = false;
		GlobalData.TurnActOpen = false;
		GlobalData.QqActOpen = false;
		GlobalData.m_showDroneBoard = false;
		GlobalData.OpenHonorItem = false;
		GlobalData.PhoneActive = false;
		GlobalData.InitializeActTime();

		#endregion

		#region 初始化后台指定活动
		// Loads the act resource and parses it as JSON after every backslash is removed.
		TextAsset actAsset = (TextAsset)Resources.Load("act");
		string actData = actAsset.ToString();
		actData = actData.Replace("\\", string.Empty);
		JSONNode actNode = JSONNode.Parse(actData);
		UDActMgr.Instance.RequestAct(actNode);
		//发起后台活动请求,开启活动
		UDActMgr.Instance.OpenAct();
		#endregion
		//初始化任务状态

		#region 初始化任务状态
		UDActMgr.Instance.InitTaskState();
		UDActMgr.Instance.RefreshTaskState();
		#endregion

        m_gameVersion.text = FunctionSwitch.VERSION;

        string oldversion = SaveManager.Instance.LoadOldVersion();    

        string lastversion = SaveManager.Instance.loadGameVersion();

		GlobalData.Lastversion = lastversion;

		//v1.1版本兼容
		if (!string.IsNullOrEmpty(lastversion) && lastversion != FunctionSwitch.VERSION && FunctionSwitch.VERSION == "1.1.0")
        {
            // Runs only when a previous version was saved, it differs from the current one, and
            // the current one is 1.1.0.
            SaveManager.Instance.ModeDataCompatible();
        }

		//老版本不存在从1.0开始计算等级
		if (string.IsNullOrEmpty(oldversion))
        {
            //全新玩家及仍为1.0的老玩家，取1.1以保证新手引导逻辑
            if (string.IsNullOrEmpty(lastversion))
            {
                // With neither an old nor a last version, this is a fresh install, so the current
                // version is recorded; once an old version is set, later launches skip this block.
                SaveManager.Instance.SaveOldVersion(FunctionSwitch.VERSION);
            }
            else
            {
                // A player who has a last version but no old version gets the last version
                // recorded as the old one.
                SaveManager.Instance.SaveOldVersion(lastversion);
            }
        }
		//round1.2.2
        if (!GuideManager.is_guide_debug && (FunctionSwitch.m_isGuide && FunctionSwitch.VERSION != lastversion))
        {
            // Runs once per version change, with guides on and guide debug off. For each
            // guide_compatible row i+1 whose level equals ModeGroup[1]'s unlock level, the row's
            // guide step is set and saved if getStepByID finds it (not -1).
            SaveManager.Instance.SaveAttMonthDay();
            //从guidecompatible里遍历，判断level==当前等级，触发指定指引
            for (int i = 0; i < guide_compatible.Instance().num(); i++)
            {
                int level = guide_compatible.Instance().getIntById((i + 1).ToString(), "level");
                int guide_ID = guide_compatible.Instance().getIntById((i + 1).ToString(), "guide_ID");
                int curLevel = SaveManager.Instance.ModeGroup[1].GetUnlockLevel();
                int guide_index;
                if (curLevel == level)
                {
                    guide_index = GuideSystem.getStepByID(guide_ID);
                    if (guide_index != -1)
                    {
                        GuideSystem.Instance().setStep(guide_index);
                        GuideSaveManager.Instance().saveStep();
                    }
                }
				// curLevel is the same on every pass, so above 30 step 3100 is set after any
				// matched row and the saved step ends as 3100.
				if (curLevel > 30)
                {
                    GuideSystem.Instance().setStep(3100);
                    GuideSaveManager.Instance().saveStep();
                }
            }

        }
        // Saved after the comparisons above, so they still saw the previous version.
        SaveManager.Instance.saveGameVersion(FunctionSwitch.VERSION);

		// Clearing this lets StartGame proceed and stops later title loads from rerunning this
		// method.
		m_isInit = false;

        GuideSystem.Instance().init();
		//v1.1.2 版本增加按钮解锁

		ButtonUnblock.Instance().init();        

        BuyManager.GetInstance().SupplyProccess();

        // Starts the activity request chain: active controls, then collection config, then the
        // accumulative acts, then turntable config, then NextLuckyMag.
        InitActivityDeploy();
        HonorShopManager.Instance.ResetHonorShopBuyNum();
    }

	private void LuaInit()
	{
		//初始化CRC
		GameObject go = Instantiate(CrcGo);
		go.name = "CRC";
	}

	//拉取活动配置信息，类的成员变量赋值，将赋值好的信息传递给储存活动配置信息的角色
	public void InitActivityDeploy() {
        // PopGiftManagerReturn ignores the status it receives and requests the collection config
        // regardless.
        PopGiftManager.Internals.GetActiveControl(PopGiftManagerReturn);
    }

    private void PopGiftManagerReturn(PopGiftManager.ActiveNetStatus str)
    {
        //拉取缘分活动配置
        NetUtil.Instance.GetActivityState(OnGetCollectionConfig, 1, 3, false);
    }

    private void OnGetCollectionConfig(uint _cmd, byte[] _content)
    {
        //拉取缘分活动配置成功后 CollectActOpen赋值为true，才能进入下一步
        var pkg = PackCodec.Deserialize<GetActiveInfoRes>(_content);
        // A null package or non-zero status skips the state update, but the accumulative requests
        // below still run, so the chain continues.
        if (pkg != null)
            if (pkg.status == 0)
            {
				//pkg.collect_info为configCollect类
                CollectionManager.Instance.CollectActivityInfo = pkg.collect_info;
                GlobalData.CollectActOpen = pkg.collect_info.state == 1;
                //1 baseGame started 2 end
				if (pkg.collect_info.state == 1)
				{
					CollectionManager.Instance.NewActJudge(pkg);
				}
			}
        // OnGetActAccumulative is passed to both managers, and each call of it requests the
        // turntable config.
        SeventheveningMag.Internals.GetActAccumulative(OnGetActAccumulative);
        MidAutumnMag.Internals.GetActAccumulative(OnGetActAccumulative);
    }

    private void OnGetActAccumulative(PopGiftManager.ActiveNetStatus NetStatus)
    {
        NetUtil.Instance.GetActivityState(OnGetTurnActConfig, 2, 3, false);
    }

    private void OnGetTurnActConfig(uint _cmd, byte[] _content)
    {       
        var pkg = PackCodec.Deserialize<GetActiveInfoRes>(_content);
        if (pkg != null)
            if (pkg.status == 0)
            {
                TurnActManager.Instance.TurnActivityInfo = pkg.turntable_info;
                GlobalData.TurnActOpen = pkg.turntable_info.state == 1;
                UDAct temp = new UDAct();
                temp.m_status = pkg.turntable_info.state;
                // Timestamps go through HttpUtility.StrToDateTime and are stored as yyyy/MM/dd
                // strings.
                temp.m_beginTime = HttpUtility.StrToDateTime(pkg.turntable_info.start_time_stamp.ToString()).ToString("yyyy/MM/dd");
                temp.m_endTime = HttpUtility.StrToDateTime(pkg.turntable_info.end_time_stamp.ToString()).ToString("yyyy/MM/dd");
				GameDefine.TURN_ACT = temp;
				//if == 1 started
				if (pkg.turntable_info.state == 1)
				{
					TurnActManager.Instance.NewActJudge(pkg);
				}
			}

        // Last link of the chain; it runs whether or not the turntable response parsed.
        NextLuckyMag.Instances.InitData();
    }

	private void AgreeMiguToggle()
	{
		MiguAgreetoggle.isOn = true;
		// After one second the shown flag is cleared and the consent state reread, so Update shows
		// the agreement again if the state is still 0.
		TimerUtil.In(1, () => {
			m_isMiguAgree = false;
			m_miguagree = MiguMag.Internals.GetMiguagree();
		});
	}

	private void RefuseMiguToggle()
	{
		MiguAgreetoggle.isOn = false;
		TimerUtil.In(1, () => {
			m_isMiguAgree = false;
			m_miguagree = MiguMag.Internals.GetMiguagree();
		});
	}

	private void OnMiguToggleValueChange(bool isOn)
	{
		// Acts only while consent is still 0: switching on agrees, and switching off refuses and
		// reopens the agreement object.
		if (MiguMag.Internals.GetMiguagree()==0)
		{
			if (isOn)
			{
				MiguMag.Internals.ArgreeMigu();
			}
			else
			{
				MiguMag.Internals.RefuseMigu();
				MiguAgree.SetActive(true);
			}
		}
	}

    /// <summary>
    /// Separate from Unity's OnDestroy, which calls it.
    /// </summary>
    private void OnDestory()
	{       
		vp_GlobalEvent.Unregister(EventName.MIGU_AGREE, AgreeMiguToggle);
		vp_GlobalEvent.Unregister(EventName.MIGU_REFUSE, RefuseMiguToggle);
    }
}
