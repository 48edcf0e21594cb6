/*
 * Drives the PVE lobby screen, where the player picks a map and a difficulty, views boss-reward
 * progress, combines weapon debris into a weapon and enters a timed fake matchmaking step. Awake
 * looks up every widget once. OnEnable wires the buttons, selects the city map and the highest
 * unlocked difficulty, then calls Refresh. Most state lives on the PveManager singleton: the
 * current checkpoint and difficulty, progress, challenge count and debris. Each button handler
 * changes that state and redraws through MapRefresh, which also re-reads the debris info that the
 * combine and award popups later use. Entering starts a countdown in Update that ends in EnterPVE.
 */
using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;


public class PVECanvas : MonoBehaviour {
    private Transform _transform;
    //难度
    private Button m_ordinaryButton;
    private Button m_easyButton;
    private Button m_InstruButton;
    private Button m_ordinarylock;
    private Button m_CancelMatch;
    private Button m_Enter;
    private Button m_difficultButton;
    private Button m_City;
    private Button m_difficultLock;
    private Button m_Enterlock;
    private Button m_synthetic;

    /// <summary>
    /// m_finalityTime alone decides when matching ends. m_matchingTime is only written into the
    /// waiting label, and m_curTime counts seconds since Enter was pressed.
    /// </summary>
    private ObscuredFloat m_matchingTime = 0.0f;
    private ObscuredFloat m_curTime = 0.0f;
    private ObscuredFloat m_finalityTime = 0.0f;

    private Image m_Select;
    private Image m_difficultyTex;
    private Image m_tagTex;
    private Image m_easyselectedBg;
    private Image m_difficultSelectedBg;
    private Image m_ordinarySelectedBg;
    private Image m_weaponsIco;
    private Image m_AwardBorder;
    private Image m_AwardTitle;
    private Image m_AwardIco;
    private Image m_notAchieveIocI;
    private Image m_have;
    private Text m_ExpectTime;
    private Text m_WaitingTime;
    private Text m_Num;
    private Text m_DebrisNum;
    private Text m_AwardNum;
    private Text m_weaponsName;
    private GridLayoutGroup m_container;
    private GridLayoutGroup m_Grid;
    private Transform m_Panel;
    private Transform m_RuleInfoPanel;
    private Transform m_Difficulty;
    private Transform m_Progress;
    private Transform m_Map;
    private Transform m_Matching;
    private Transform m_Model;
    private Transform m_ModelScroll;
    private Transform m_weapons;
    private Progressitem[] m_progressItem;
    private PveManager m_pveManager;
    /// <summary>
    /// Gates the countdown in Update. MatchingTime sets it, and it is cleared when the countdown
    /// finishes or when the player cancels.
    /// </summary>
    private ObscuredBool m_IsBegin = false;
    /// <summary>
    /// Holds the last whole second written to m_ExpectTime, so the label is rebuilt once per second
    /// instead of once per frame.
    /// </summary>
    private int m_lastTimeInt = 0;
    /// <summary>
    /// Snapshot taken by DebrisRefresh. ResponseSynthetic and AwardBorder read it, so DebrisRefresh
    /// must have run first; OnEnable makes sure of this through ResponseCity or the difficulty
    /// handlers.
    /// </summary>
    private PveManager.PevWeaponsDebrisInfo m_WpnDebrisInfo;
    /// <summary>
    /// All children are found by fixed path. If a child is renamed, Find returns null and the
    /// chained GetComponent throws. The overlays and all three selection backgrounds start hidden,
    /// so that only the difficulty chosen in OnEnable shows a marker.
    /// </summary>
    void Awake()
    {
        _transform = transform;
        m_Panel = _transform.Find("Panel").GetComponent<Transform>();
        m_RuleInfoPanel = _transform.Find("RuleInfoPanel").GetComponent<Transform>();
        m_Difficulty = _transform.Find("Panel/Difficulty").GetComponent<Transform>();
        m_Progress = _transform.Find("Panel/Map/Progress").GetComponent<Transform>();
        m_Map = _transform.Find("Panel/Map").GetComponent<Transform>(); ;
        m_Matching = _transform.Find("Matching").GetComponent<Transform>();
        m_Model = _transform.Find("Panel/Model").GetComponent<Transform>();
        m_ModelScroll = _transform.Find("Panel/Model/ModelScroll").GetComponent<Transform>();
        m_weapons = _transform.Find("Panel/Map/weapons").GetComponent<Transform>();
        m_ordinaryButton = _transform.Find("Panel/Difficulty/container/ordinaryButton").GetComponent<Button>();
        m_easyButton = _transform.Find("Panel/Difficulty/container/easyButton").GetComponent<Button>();
        m_InstruButton = _transform.Find("Panel/Map/InstruButton").GetComponent<Button>();
        m_ordinarylock = _transform.Find("Panel/Difficulty/container/ordinaryButton/lock").GetComponent<Button>();
        m_CancelMatch = _transform.Find("Matching/CancelMatch").GetComponent<Button>();
        m_Enter = _transform.Find("Panel/Enter").GetComponent<Button>();
        m_difficultButton = _transform.Find("Panel/Difficulty/container/difficultButton").GetComponent<Button>();
        m_City = _transform.Find("Panel/Model/ModelScroll/Grid/City").GetComponent<Button>();
        m_difficultLock = _transform.Find("Panel/Difficulty/container/difficultButton/lock").GetComponent<Button>();
        m_Enterlock = _transform.Find("Panel/Enter/lock").GetComponent<Button>();
        m_synthetic = m_weapons.Find("synthetic").GetComponent<Button>();

        m_Select = _transform.Find("Panel/Model/ModelScroll/Grid/City/Select").GetComponent<Image>();
        m_easyselectedBg = _transform.Find("Panel/Difficulty/container/easyButton/selectedBg").GetComponent<Image>();
        m_difficultyTex = _transform.Find("Matching/difficultyTex").GetComponent<Image>();
        m_tagTex = _transform.Find("Matching/tagTex").GetComponent<Image>();
        m_difficultSelectedBg = _transform.Find("Panel/Difficulty/container/difficultButton/selectedBg").GetComponent<Image>();
        m_ordinarySelectedBg = _transform.Find("Panel/Difficulty/container/ordinaryButton/selectedBg").GetComponent<Image>();
        m_weaponsIco = m_weapons.Find("ico").GetComponent<Image>();
        m_AwardBorder = _transform.Find("AwardBorder").GetComponent<Image>();
        m_AwardTitle = _transform.Find("AwardBorder/title").GetComponent<Image>();
        m_AwardIco = _transform.Find("AwardBorder/Diamond/ico").GetComponent<Image>();
        m_have = _transform.Find("Panel/Map/weapons/have").GetComponent<Image>();
        m_notAchieveIocI = _transform.Find("AwardBorder/BtnStatus/NotAchieveBtn").GetComponent(typeof(Image)) as Image;

        m_ExpectTime = _transform.Find("Matching/ExpectTime").GetComponent<Text>();
        m_WaitingTime = _transform.Find("Matching/WaitingTime").GetComponent<Text>();
        m_Num = _transform.Find("Panel/Enter/Num").GetComponent<Text>();
        m_DebrisNum = m_weapons.Find("DebrisNum").GetComponent<Text>();
        m_AwardNum = _transform.Find("AwardBorder/Diamond/num").GetComponent<Text>();
        m_weaponsName = _transform.Find("Panel/Map/weapons/name").GetComponent<Text>();

        m_container = _transform.Find("Panel/Difficulty/container").GetComponent<GridLayoutGroup>();
        m_Grid = _transform.Find("Panel/Model/ModelScroll/Grid").GetComponent<GridLayoutGroup>();
        // Without includeInactive, GetComponentsInChildren skips inactive children, so progress
        // items that are inactive now are never refreshed by MapRefresh.
        m_progressItem = m_Progress.GetComponentsInChildren<Progressitem>();
        m_pveManager = PveManager.Instance;
        m_RuleInfoPanel.gameObject.SetActive(false);
        m_Matching.gameObject.SetActive(false);
        m_easyselectedBg.gameObject.SetActive(false);
        m_difficultSelectedBg.gameObject.SetActive(false);
        m_ordinarySelectedBg.gameObject.SetActive(false);
        m_Enterlock.gameObject.SetActive(false);
        m_AwardBorder.gameObject.SetActive(false);
        m_have.gameObject.SetActive(false);
    }
    /// <summary>
    /// Listeners are added on every enable and removed by RemoveAllListeners in OnDisable, so
    /// repeated enables do not stack handlers.
    /// </summary>
    void OnEnable()
    {
        m_synthetic.onClick.AddListener(ResponseSynthetic);
        //其他按键
        m_InstruButton.onClick.AddListener(ResponseInstruButton);
        m_difficultButton.onClick.AddListener(ResponseDifficultButton);
        m_ordinaryButton.onClick.AddListener(ResponseOrdinaryButton);
        m_easyButton.onClick.AddListener(ResponseEasyButton);
        m_Enter.onClick.AddListener(ResponseEnter);
        m_CancelMatch.onClick.AddListener(ResponseCancelMatch);
        m_City.onClick.AddListener(ResponseCity);
        // ResponseCity runs first so that the progress checks below read the city checkpoint.
        ResponseCity();
        // Opens on the highest difficulty the player has reached. For example, ordinary progress 6
        // selects difficult; simple 6 with ordinary 3 selects ordinary; anything lower selects
        // easy.
        if (m_pveManager.GetProgress(m_pveManager.m_CurCheckpoint, PveManager.Difficulty.ordinary) >= 6)
        {
            ResponseDifficultButton();
        }
        else if (m_pveManager.GetProgress(m_pveManager.m_CurCheckpoint, PveManager.Difficulty.simple) >= 6)
        {
            ResponseOrdinaryButton();
        }
        else
        {
            ResponseEasyButton();
        }
        Refresh();
        vp_TargetEvent.Register(base.transform, EventName.MAINMENUBACK, new System.Action(back));
        vp_GlobalEvent.Register(EventName.PVEREFRESH, new vp_GlobalCallback(Refresh));
    }
    void OnDisable()
    {
        //其他按键
        m_InstruButton.onClick.RemoveAllListeners();
        m_difficultButton.onClick.RemoveAllListeners();
        m_ordinaryButton.onClick.RemoveAllListeners();
        m_easyButton.onClick.RemoveAllListeners();

        m_Enter.onClick.RemoveAllListeners();
        m_CancelMatch.onClick.RemoveAllListeners();
        m_City.onClick.RemoveAllListeners();
        m_synthetic.onClick.RemoveAllListeners();
        vp_TargetEvent.Unregister((object)base.transform, EventName.MAINMENUBACK, new System.Action(back));
        vp_GlobalEvent.Unregister(EventName.PVEREFRESH, new vp_GlobalCallback(Refresh));
    }

    /// <summary>
    /// Redraws the map and unlock state, then the challenge counter. The locks are only ever hidden
    /// here: ordinary opens at simple progress 6 or more, and difficult also needs ordinary
    /// progress 6 or more. The Enter lock shows when zero or fewer challenges remain.
    /// </summary>
    public void Refresh()
    {
        MapRefresh();
        if (m_pveManager.GetProgress(m_pveManager.m_CurCheckpoint, PveManager.Difficulty.simple) >= 6)
        {
            m_ordinarylock.gameObject.SetActive(false);
            if (m_pveManager.GetProgress(m_pveManager.m_CurCheckpoint, PveManager.Difficulty.ordinary) >= 6)
            {
                m_difficultLock.gameObject.SetActive(false);
            }
        }
        m_Num.text = PveManager.Instance.GetCurNumberChallenges().ToString();
        if(PveManager.Instance.GetCurNumberChallenges()<=0)
        {
            m_Enterlock.gameObject.SetActive(true);
        }else
        {
            m_Enterlock.gameObject.SetActive(false);
        }
    }
    private void MapRefresh()
    {

        // Every item gets the same value from the parameterless GetProgress and decides on its own
        // threshold whether it is reached.
        for (int i = 0; i < m_progressItem.Length; i++)
        {
            m_progressItem[i].init(m_pveManager.GetProgress());
        }
        DebrisRefresh();
    }

    /// <summary>
    /// Calls InitCurInfo before reading WpnDebrisInfo, so the sprite, name and counts match the
    /// current manager state.
    /// </summary>
    private void DebrisRefresh()
    {
        PveManager.Instance.WpnDebrisInfo.InitCurInfo();
        m_WpnDebrisInfo = PveManager.Instance.WpnDebrisInfo;
        m_weaponsIco.sprite = m_WpnDebrisInfo.m_WeaponsSprite;
        m_weaponsName.text = string.Format("{0} {1}", m_WpnDebrisInfo.m_WeaponsName, m_WpnDebrisInfo.m_WeaponsTypeName);
        // When GetSameGun returns 0 for the weapon id, the label shows the count as
        // current/needed, for example "7/10". The combine button appears only when current reaches
        // needed, so 10/10 shows it. Otherwise the "have" marker is shown and the combine button
        // is hidden.
        if (GunDataManager.Instance.GetSameGun((int)m_WpnDebrisInfo.m_WeaponsIdInt) == 0)
        {
            m_have.gameObject.SetActive(false);
            m_DebrisNum.text = string.Format("{0}/{1}", m_WpnDebrisInfo.m_CurDebrisNum, m_WpnDebrisInfo.m_debrisNeedNum);
            if (m_WpnDebrisInfo.m_CurDebrisNum >= m_WpnDebrisInfo.m_debrisNeedNum)
            {
                m_synthetic.gameObject.SetActive(true);
            }
            else {
                m_synthetic.gameObject.SetActive(false);
            }
        }
        else {

            m_synthetic.gameObject.SetActive(true);
            m_have.gameObject.SetActive(true);
            m_synthetic.gameObject.SetActive(false);
        }


    }
    /// <summary>
    /// Handler for the MAINMENUBACK target event registered in OnEnable.
    /// </summary>
    void back()
    {
        MainFunc.back();
    }
    /// <summary>
    /// Refreshes only when the checkpoint actually changes.
    /// </summary>
    private void ResponseCity()
    {
        if (m_pveManager.m_CurCheckpoint != PveManager.Checkpoint.city)
        {
            m_pveManager.m_CurCheckpoint = PveManager.Checkpoint.city;
            MapRefresh();
        }
    }

    private void ResponseJungle()
    {
        if (m_pveManager.m_CurCheckpoint != PveManager.Checkpoint.jungle)
        {
            m_pveManager.m_CurCheckpoint = PveManager.Checkpoint.jungle;
            MapRefresh();
        }
    }

    /// <summary>
    /// Opens the rule panel; nothing in this class hides it again.
    /// </summary>
    private void ResponseInstruButton()
    {
        m_RuleInfoPanel.gameObject.SetActive(true);

    }

    /// <summary>
    /// The difficulty handlers share one pattern. They store the difficulty on the manager, refresh
    /// the map only if it changed, and leave exactly one of the three selection backgrounds
    /// visible.
    /// </summary>
    private void ResponseDifficultButton()
    {
        if (m_pveManager.m_CurDifficulty != PveManager.Difficulty.difficult)
        {
            m_pveManager.m_CurDifficulty = PveManager.Difficulty.difficult;
            MapRefresh();
        }
        m_easyselectedBg.gameObject.SetActive(false);
        m_difficultSelectedBg.gameObject.SetActive(true);
        m_ordinarySelectedBg.gameObject.SetActive(false);
    }

    private void ResponseOrdinaryButton()
    {
        if (m_pveManager.m_CurDifficulty != PveManager.Difficulty.ordinary)
        {
            m_pveManager.m_CurDifficulty = PveManager.Difficulty.ordinary;
            MapRefresh();
        }
        m_easyselectedBg.gameObject.SetActive(false);
        m_difficultSelectedBg.gameObject.SetActive(false);
        m_ordinarySelectedBg.gameObject.SetActive(true);

    }

    /// <summary>
    /// Unlike the other two difficulty handlers, this one calls MapRefresh even when the difficulty
    /// is unchanged.
    /// </summary>
    private void ResponseEasyButton()
    {
        if (m_pveManager.m_CurDifficulty != PveManager.Difficulty.simple)
        {
            m_pveManager.m_CurDifficulty = PveManager.Difficulty.simple;
        }
        m_easyselectedBg.gameObject.SetActive(true);
        m_difficultSelectedBg.gameObject.SetActive(false);
        m_ordinarySelectedBg.gameObject.SetActive(false);
        MapRefresh();
    }

    /// <summary>
    /// Checks the same condition that shows the combine button before spending anything. The needed
    /// debris is removed first, by adding a negative amount, and then one weapon is granted.
    /// </summary>
    private void ResponseSynthetic()
    {
        if (GunDataManager.Instance.GetSameGun((int)m_WpnDebrisInfo.m_WeaponsIdInt) == 0 && m_WpnDebrisInfo.m_CurDebrisNum >= m_WpnDebrisInfo.m_debrisNeedNum)
        {
            // int.Parse throws a FormatException if m_debrisId is not numeric, and that would
            // abort before the weapon is granted.
            PveManager.Instance.AddDebris(int.Parse(m_WpnDebrisInfo.m_debrisId), -(int)m_WpnDebrisInfo.m_debrisNeedNum);
            GameDefine.ObjectInfo gun = new GameDefine.ObjectInfo();
            gun.objectId = (int)m_WpnDebrisInfo.m_WeaponsIdInt;
            gun.objectNum = 1;
            gun.objectType = GameDefine.EN_ObjectType.ObjectWeapen;
            AddObjectManager.Instance.AddObjectByObjectInfo(gun, 59);
            AwardBorder(true, 0, m_WpnDebrisInfo.m_WeaponsIdS);
            // Tells other listeners that player data changed after the weapon was added.
            vp_GlobalEvent.Send(EventName.PLAYERDATACHANGE);
        }
    }

    /// <summary>
    /// Shows the reward popup. When isGet is false, the not-achieved button is shown. id 0 shows
    /// the weapon sprite with the synthetic title and the weapon name. id 1 shows the debris sprite
    /// with the first-clear title and text such as "name x5". Any other id keeps the previous
    /// sprites and text. It ends with DebrisRefresh so the debris count reflects the change just
    /// made.
    /// </summary>
    public void AwardBorder(bool isGet, int id, string weapon , int Num=0)
    {
        m_AwardBorder.gameObject.SetActive(true);
        m_AwardNum.gameObject.SetActive(true);
        m_notAchieveIocI.gameObject.SetActive(!isGet);
        m_notAchieveIocI.SetNativeSize();
        if (id == 0)
        {
            m_AwardIco.sprite = m_WpnDebrisInfo.m_WeaponsSprite;
            m_AwardIco.SetNativeSize();
            m_AwardTitle.sprite = IconManager.Instance.GetSpriteByImgName("PVE/star_synthetic");
            m_AwardTitle.SetNativeSize();
            m_AwardNum.text = string.Format("{0}", m_WpnDebrisInfo.m_WeaponsName);
        }
        else if(id == 1)
        {
            m_AwardIco.sprite = m_WpnDebrisInfo.m_debrisSprite;
            m_AwardIco.SetNativeSize();
            m_AwardTitle.sprite = IconManager.Instance.GetSpriteByImgName("PVE/star_first");
            m_AwardTitle.SetNativeSize();
            m_AwardNum.text = string.Format("{0} x{1}", m_WpnDebrisInfo.m_debrisName, Num);
        }
        DebrisRefresh();

    }
    /// <summary>
    /// Only opens the matching overlay and starts the countdown; a challenge is consumed later, in
    /// EnterPVE.
    /// </summary>
    void ResponseEnter()
    {
        m_Matching.gameObject.SetActive(true);
        MatchingTime();
    }
    void MatchingTime()
    {
		// The int overload of Random.Range excludes its upper bound, so both values are whole
		// seconds from 5 to 14. A displayed 12 reads "0:12".
		m_matchingTime = ((float)Random.Range(5, 15));
		m_finalityTime = ((float)Random.Range(5, 15));
        m_tagTex.sprite = IconManager.Instance.GetSpriteByImgName(string.Format("PVE/PVE_Matching_text{0}", (int)PveManager.Instance.m_CurCheckpoint));
        m_difficultyTex.sprite = IconManager.Instance.GetSpriteByImgName(string.Format("PVE/PVEV_diff{0}", (int)PveManager.Instance.m_CurDifficulty));
        // In the editor or a debug build the countdown length is 0, so the first Update frame
        // enters the level.
        if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor || Debug.isDebugBuild)
        {
            m_finalityTime = 0;
        }
        m_WaitingTime.text = string.Format("0:{0}", m_matchingTime);
        m_curTime = 0.0f;
        m_IsBegin = true;
    }
    /// <summary>
    /// Adds frame time to the counter while matching runs. The label changes when the whole second
    /// changes, for example 2.97 to 3.01 writes "0:3". Once the counter reaches m_finalityTime, the
    /// flag is cleared before EnterPVE, so the level is entered once.
    /// </summary>
    void Update()
    {
        if (m_IsBegin)
        {
            m_curTime = (m_curTime + Time.deltaTime);
            if ((int)m_curTime != m_lastTimeInt)
            {
                m_lastTimeInt = (int)m_curTime;
                m_ExpectTime.text = string.Format("0:{0}", m_lastTimeInt);

            }
            if ((float)m_curTime >= ((float)m_finalityTime))
            {
                m_IsBegin = false;
                m_curTime = 0.0f;
                EnterPVE();
            }
        }
    }
    /// <summary>
    /// Proceeds only if SetCurNumberChallenges returns true. It sets the PVE mode, resets the
    /// scroll level count, initializes PVE data, reports the level and loads the "loading" scene.
    /// On false it does nothing, and the matching overlay stays open.
    /// </summary>
    void EnterPVE()
    {
        if (PveManager.Instance.SetCurNumberChallenges() == true)
        {
            AudioMusicManager.PlayEffectByID("UI_button");
            GlobalLevelData.Instance.SetModeType(EN_MODETYPE.E_Pve);
            GlobalLevelData.Instance.SetScrollLevelCount(0);
            PveManager.Instance.InitializeData();
            DataReportManager.instance.levelRecordPve(GlobalLevelData.Instance.GetCurrentSelectLevelName(), 6);
            Application.LoadLevel("loading");
        }
    }
    /// <summary>
    /// Stops the countdown and hides the overlay without touching the challenge count.
    /// </summary>
    private void ResponseCancelMatch()
    {
        this.m_Matching.gameObject.SetActive(false);
        this.m_curTime = 0.0f;
        this.m_IsBegin = false;
    }
}
