/*
 * Drives the main-menu weapon screen. It shows one weapon at a time with its model, stars, power,
 * price and the action buttons that fit whether the player owns it, and opens sub-panels for
 * upgrade, stars, skill and exchange. The shown weapon is held as curWpnStarID (weapon ID and star
 * joined by an underscore) plus curData, which is the player's GunData for it or null when it is
 * not owned. Tabs, arrows, ShowGun and data-change events all go through a SetUiData overload,
 * which sets these two and calls RefreshUI to rebuild the screen. OnEnable registers handlers and
 * button listeners and OnDisable removes them, so each activation starts on the info panel with
 * one set of listeners.
 */
using DG.Tweening;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Expects every child path used in Awake to exist: Find returns null for a missing path, and the
/// chained GetComponent then throws.
/// </summary>
public class WeaponCanvasUI : MonoBehaviour
{
    #region 静态变量
    #endregion

    #region 控件变量
    Text m_typeName;
    Text m_weaponName;
    Image[] m_startArray;
    Text m_introduceWeapon;
    Text m_power;
    GameObject m_gun;
    GameObject m_gunModel;
    Button m_dressWeapon;
    Image m_dressedWeapon;
    Button m_upgradeWeapon;
    GameObject m_redTipGo;
    Image m_maxlevelWeapon;
    Button m_buyWeapon;
    Image m_nohaveWeapon;
    GameObject m_weaponUpgradeGo;
    GameObject m_weaponInfoGo;
    GameObject m_weaponStarGo;
    GameObject m_weaponSkillGo;
    GameObject m_weaponExchange;
    GameObject m_exchangeNotice;
    Image m_lockImage;
    AudioSource m_audio;
    GameObject m_itemGetGo;

    GameObject m_payGo;
    Button m_payButton;
    Image m_signGo;
    Text m_needDiamondText;
    #endregion

    #region 数据变量
    /// <summary>
    /// Weapon ID that RefreshUI last resolved from curWpnStarID; SKillWeapon reuses it when curData
    /// is null.
    /// </summary>
    int m_weaponID;
    /// <summary>
    /// Shop entry for the shown weapon, looked up by its wpn_shop_ID; BuyWeapon passes its kindId
    /// to the purchase.
    /// </summary>
    BuyManager.KindsInfo m_info;
	Button gotoStarButton;
    Button gotoSkillButton;
    /// <summary>
    /// Key of the shown weapon, made of the ID and star joined by an underscore, e.g. 1101 at 3
    /// stars gives "1101_3"; weapon and star are read back through WeaponStarManager.
    /// </summary>
    string curWpnStarID;
    /// <summary>
    /// Player's GunData for the shown weapon, or null after SetUiData(int, int); the upgrade, star,
    /// exchange and dress actions use it.
    /// </summary>
    GunData curData;
    WeaponDataSingle[] dataSingleArray;
    #endregion

    #region 动画数据
    Button m_weaponExchangeButton;
    Button leftButton;
    Button rightButton;
    Image leftBgImage;
    Image rightBgImage;

    Button tujiButton;
    GameObject tujiRedGo;
    Button jujiButton;
    GameObject jujiRedGo;
    Button jiguanButton;
    GameObject jiguanRedGo;
    Button sandanButton;
    Image noOpenImage;

    GameObject selectTypeGo;
    GameObject showSkillGo;
    Text levelText;

    Image m_levelMaxI;

    /// <summary>
    /// Selected weapon type, 1 to 3. RefreshUI overwrites it from the weapon's wpn_type, and type N
    /// maps to the player's equipped slot P_weaponData[N - 1].
    /// </summary>
    int typeIndex;

    /// <summary>
    /// GetComponentsInChildren includes the startbg transform itself at index 0, and RefreshUI's
    /// background loop counts that entry.
    /// </summary>
    Transform[] m_startbgArray;
    Animation m_ani;
    /// <summary>
    /// Set on every enable; Update clears it once the info panel animation stops, so the guide
    /// notice goes out once per activation.
    /// </summary>
    bool m_isStartAni;
    #endregion


    /// <summary>
    /// Weapon IDs of types 1, 2 and 3 in config row order, filled once by GetConfig; Turn steps
    /// through them and RefreshUI reads their ends.
    /// </summary>
    List<int> tujiList = new List<int>();
    List<int> jujiList = new List<int>();
    List<int> jiguanList = new List<int>();


    
    public WeaponCanvasUI()
    {
    }

    #region MonoBehaviour
    /// <summary>
    /// Polls the entry animation each frame. Once it has stopped, Update tells the guide system the
    /// weapon UI was entered, lifts the touch shield and then stops checking until the next
    /// OnEnable.
    /// </summary>
    void Update()
    {
        if (m_isStartAni)
        {
            if(m_ani != null)
            {
                if (!m_ani.isPlaying)
                {
                    m_isStartAni = false;
                    vp_GlobalEvent<string, string>.Send("GuideSystemEventName", "EnterUI", "wpn");
                    GuideSystem.NoShieldTouch();
                }
            }
         
        }
    }

    /// <summary>
    /// Caches every widget by hierarchy path, then builds the per-type ID lists; Unity runs it
    /// once, before the first OnEnable.
    /// </summary>
    void Awake()
    {
        m_ani = transform.FindChild("weaponInfoPanel").GetComponent<Animation>();
        m_audio = GetComponent<AudioSource>();
        m_typeName = transform.FindChild("weaponInfoPanel/name/typeNameText").GetComponent<Text>();
        m_weaponName = transform.FindChild("weaponInfoPanel/name/weaponNameText").GetComponent<Text>();
        m_startArray = transform.FindChild("weaponInfoPanel/start").GetComponentsInChildren<Image>();
        m_startbgArray = transform.FindChild("weaponInfoPanel/startbg").GetComponentsInChildren<Transform>();
        m_introduceWeapon = transform.FindChild("weaponInfoPanel/introduce/weaponText").GetComponent<Text>();
        levelText = transform.Find("weaponInfoPanel/level/weaponlevelText").GetComponent<Text>();
        // Searched by name across the whole scene, not under this transform; GameObject.Find only
        // returns an active object.
        m_gunModel = GameObject.Find("gun");
        m_power = transform.FindChild("weaponInfoPanel/info/fireText").GetComponent<Text>();
        m_dressWeapon = transform.FindChild("weaponInfoPanel/dress/dressButton").GetComponent<Button>();
        m_dressedWeapon = transform.FindChild("weaponInfoPanel/dress/dressedImage").GetComponent<Image>();
        m_upgradeWeapon = transform.FindChild("weaponInfoPanel/upgrade/upgradeButton").GetComponent<Button>();
        m_redTipGo = transform.FindChild("weaponInfoPanel/upgrade/upgradeButton/redTip").gameObject;
        m_maxlevelWeapon = transform.FindChild("weaponInfoPanel/upgrade/maxlevelImage").GetComponent<Image>();
        m_buyWeapon = transform.FindChild("weaponInfoPanel/nohave/buyButton").GetComponent<Button>();
        m_nohaveWeapon = transform.FindChild("weaponInfoPanel/nohave/nohaveImage").GetComponent<Image>();
        m_levelMaxI = transform.Find("weaponInfoPanel/upgrade/upgradeButton/levelMax").GetComponent(typeof(Image)) as Image;

        m_weaponUpgradeGo = transform.FindChild("weaponUpgradePanel").gameObject;

        m_weaponInfoGo = transform.FindChild("weaponInfoPanel").gameObject;
        m_weaponStarGo = transform.Find("weaponStarPanel").gameObject;
        m_weaponSkillGo = transform.Find("weaponSkillPanel").gameObject;
        m_weaponExchange = transform.Find("weaponExchangePanel").gameObject;
        m_exchangeNotice = transform.Find("weaponInfoPanel/WeaponExchangeButton/ExchangeNotice").gameObject;
        gotoStarButton = transform.Find("weaponInfoPanel/gotoStarButton").GetComponent<Button>();
        gotoSkillButton = transform.Find("weaponInfoPanel/gotoSkillButton").GetComponent<Button>();
        m_weaponExchangeButton = transform.Find("weaponInfoPanel/WeaponExchangeButton").GetComponent<Button>();

        m_itemGetGo = transform.FindChild("ItemGetUi").gameObject;
        m_itemGetGo.SetActive(false);

        m_payGo = transform.FindChild("weaponInfoPanel/special/pay").gameObject;
        m_payButton = m_payGo.GetComponent<Button>();
        m_signGo = transform.FindChild("weaponInfoPanel/special/sign").GetComponent<Image>();
        m_needDiamondText = transform.FindChild("weaponInfoPanel/nohave/buyButton/diamond/numText").GetComponent<Text>();
        

        dataSingleArray = transform.Find("weaponInfoPanel/info/scrollProperty").GetComponentsInChildren<WeaponDataSingle>();

        leftButton = transform.Find("weaponInfoPanel/ButtonWpLeft").GetComponent<Button>();
        leftBgImage = leftButton.GetComponent<Image>();
        rightButton = transform.Find("weaponInfoPanel/ButtonWpRight").GetComponent<Button>();
        rightBgImage = rightButton.GetComponent<Image>();

        tujiButton = transform.Find("weaponInfoPanel/PanelChangeWep/ImageWep1").GetComponent<Button>();
        jujiButton = transform.Find("weaponInfoPanel/PanelChangeWep/ImageWep2").GetComponent<Button>();
        jiguanButton = transform.Find("weaponInfoPanel/PanelChangeWep/ImageWep3").GetComponent<Button>();
        sandanButton = transform.Find("weaponInfoPanel/PanelChangeWep/ImageWep4").GetComponent<Button>();
        noOpenImage = transform.Find("weaponInfoPanel/PanelChangeWep/ImageWep4/ImageMachineGun").GetComponent<Image>();
        // Stays hidden until ShowSandan flashes it.
        noOpenImage.gameObject.SetActive(false);

        tujiRedGo = transform.Find("weaponInfoPanel/PanelChangeWep/ImageWep1/UpIdentify").gameObject;
        jujiRedGo = transform.Find("weaponInfoPanel/PanelChangeWep/ImageWep2/UpIdentify").gameObject;
        jiguanRedGo = transform.Find("weaponInfoPanel/PanelChangeWep/ImageWep3/UpIdentify").gameObject;

        selectTypeGo = transform.Find("weaponInfoPanel/PanelChangeWep/ImageWep11").gameObject;

        showSkillGo = transform.Find("weaponInfoPanel/showSkill").gameObject;

        GetConfig();
    }

    /// <summary>
    /// Sorts every config row into a type list by wpn_type and drops types other than 1 to 3;
    /// int.Parse throws if a kept ID isn't numeric. Awake is its only caller, so the lists are
    /// never filled twice.
    /// </summary>
    private void GetConfig()
    {
        for (int i = 0; i < wpnConfig.Instance().num(); ++i)
        {
            string weaponId = wpnConfig.Instance().get(i, "wpn_ID");
            int weaponType = wpnConfig.Instance().getInt(i, "wpn_type");
            // An ID of five or more characters never enters a list, so it can't be reached by tab
            // or arrow browsing.
            if (weaponId.Length > 4)//防止拿到渠道专武ID
            {
                continue;
            }
            switch (weaponType)
            {
                case 1: tujiList.Add(int.Parse(weaponId)); break;
                case 2: jujiList.Add(int.Parse(weaponId)); break;
                case 3: jiguanList.Add(int.Parse(weaponId)); break;
                default: break;
            }
        }
    }
    /// <summary>
    /// Resets to the info panel, wires events and listeners, and shows the type 1 tab. The order
    /// matters because the final branch reads the curData that ShowTuji has just set.
    /// </summary>
    void OnEnable()
    {
        m_isStartAni = true;

        m_audio.clip = null;

        m_gunModel.SetActive(true);
        m_itemGetGo.SetActive(false);

        m_weaponUpgradeGo.SetActive(false);
        m_weaponInfoGo.SetActive(true);

        // MAINMENUBACK is registered both globally and as a target event on this transform;
        // OnDisable unregisters both.
        vp_GlobalEvent.Register(EventName.MAINMENUBACK, backFromWeapon);
        vp_TargetEvent.Register(transform, EventName.MAINMENUBACK, backFromWeapon);
        vp_GlobalEvent.Register(EventName.WEAPONUIREFRESH, RefreshUI);
        vp_GlobalEvent<int>.Register(EventName.ITEMSOURCEOFGETOPEN, ShowItemSourceOfGet);

        vp_GlobalEvent.Register(EventName.PLAYERDATACHANGE, OnDataChange);
        
        // Listeners are added on each enable, and OnDisable clears them with RemoveAllListeners,
        // so they never pile up across activations.
        m_dressWeapon.onClick.AddListener(DressWeapon);
        m_upgradeWeapon.onClick.AddListener(UpgradeWeapon);
        m_buyWeapon.onClick.AddListener(BuyWeapon);
        m_payButton.onClick.AddListener(PushVip);

        gotoStarButton.onClick.AddListener(AdvanceWeapon);
        gotoSkillButton.onClick.AddListener(SKillWeapon);
        m_weaponExchangeButton.onClick.AddListener(WeaponExchage);

        // The ID passed is only the fallback, shown when the player has no gun in that type's
        // equipped slot.
        tujiButton.onClick.AddListener(()=>{ ShowTuji(1101); });
        jujiButton.onClick.AddListener(()=> { ShowJuji(1201); });
        jiguanButton.onClick.AddListener(() => { ShowJiguan(1301); });
        sandanButton.onClick.AddListener(ShowSandan);
        leftButton.onClick.AddListener(TurnLeft);
        rightButton.onClick.AddListener(TurnRight);
        ShowTuji(1101);

        // Returning straight to the upgrade view only happens when ShowTuji found the slot-0 gun,
        // since otherwise curData is null. The steps match UpgradeWeapon's guide sequence, without
        // its touch shield and sound.
        if (GlobalData.m_exitToWeapon == true && curData != null)
        {
            vp_GlobalEvent<int>.Send("GUIDE_FINISH", 36);
            m_weaponUpgradeGo.SetActive(true);
            m_weaponUpgradeGo.GetComponent<UIGunLevel>().SetUIData(curData);
            m_weaponInfoGo.SetActive(false);
            vp_GlobalEvent<int>.Send("GUIDE_START", 50);
        }
    }

    /// <summary>
    /// Mirrors OnEnable: unregisters handlers, drops listeners and closes all sub-panels so the
    /// next activation starts on the info panel.
    /// </summary>
    void OnDisable()
    {
        vp_GlobalEvent.Unregister(EventName.WEAPONUIREFRESH, RefreshUI);
        vp_GlobalEvent<int>.Unregister(EventName.ITEMSOURCEOFGETOPEN, ShowItemSourceOfGet);

        vp_GlobalEvent.Unregister(EventName.MAINMENUBACK, backFromWeapon);
        vp_TargetEvent.Unregister(transform, EventName.MAINMENUBACK, backFromWeapon);
        vp_GlobalEvent.Unregister(EventName.PLAYERDATACHANGE, OnDataChange);

        m_dressWeapon.onClick.RemoveAllListeners();
        m_upgradeWeapon.onClick.RemoveAllListeners();
        m_buyWeapon.onClick.RemoveAllListeners();
        m_payButton.onClick.RemoveAllListeners();

        gotoStarButton.onClick.RemoveAllListeners();
        gotoSkillButton.onClick.RemoveAllListeners();
        m_weaponExchangeButton.onClick.RemoveAllListeners();

        tujiButton.onClick.RemoveAllListeners();
        jujiButton.onClick.RemoveAllListeners();
        jiguanButton.onClick.RemoveAllListeners();
        sandanButton.onClick.RemoveAllListeners();
        leftButton.onClick.RemoveAllListeners();
        rightButton.onClick.RemoveAllListeners();

        m_audio.clip = null;
        m_weaponUpgradeGo.SetActive(false);
        m_weaponStarGo.SetActive(false);
        m_weaponSkillGo.SetActive(false);
        m_weaponExchange.SetActive(false);
        // Called last, after every panel of this screen has been closed.
        PlayerDataManager.GetInstance().initWeapenData();

    }
    #endregion

    #region 按钮触发
    /// <summary>
    /// Moves one step (direction -1 or 1) in the current type's list, clamping the index so
    /// stepping past either end shows the end weapon again. With list [1101, 1102, 1103], going -1
    /// from 1102 moves index 1 to 0 and shows 1101, while going -1 from 1101 clamps -1 to 0. An ID
    /// missing from the list gives IndexOf -1, so +1 lands on the first entry. Owned weapons are
    /// shown through their GunData, others at their config highest star.
    /// </summary>
    void Turn(int weaponID,int direction)
    {
        int searchNum = -1;
        int weaponStar = 0;
        GunData data = null;
        // A typeIndex outside 1 to 3 matches no case, and nothing changes.
        switch (typeIndex)
        {
            // typeId = 1 突击1101
            case 1:
                searchNum = tujiList.IndexOf(weaponID);
                searchNum += direction;
                if (searchNum <= 0)
                {
                    searchNum = 0;
                }
                else if (searchNum >= tujiList.Count - 1)
                {
                    searchNum = tujiList.Count - 1;
                }
                weaponStar = wpnConfig.Instance().getIntById(tujiList[searchNum].ToString(), "highest_star");
                data = GunDataManager.Instance.GetGunDataByWeaponID(tujiList[searchNum]);
                if (data == null)
                {
                    SetUiData(tujiList[searchNum], weaponStar);
                }
                else
                {
                    this.curData = data;
                    SetUiData(curData);
                }
                break;
            case 2:
                searchNum = jujiList.IndexOf(weaponID);
                searchNum += direction;
                if (searchNum <= 0)
                {
                    searchNum = 0;
                }
                else if (searchNum >= jujiList.Count - 1)
                {
                    searchNum = jujiList.Count - 1;
                }
                weaponStar = wpnConfig.Instance().getIntById(jujiList[searchNum].ToString(), "highest_star");
                data = GunDataManager.Instance.GetGunDataByWeaponID(jujiList[searchNum]);
                if (data == null)
                {
                    SetUiData(jujiList[searchNum], weaponStar);
                }
                else
                {
                    this.curData = data;
                    SetUiData(curData);
                }
                break;
            case 3:
                searchNum = jiguanList.IndexOf(weaponID);
                searchNum += direction;
                if (searchNum <= 0)
                {
                    searchNum = 0;
                }
                else if (searchNum >= jiguanList.Count - 1)
                {
                    searchNum = jiguanList.Count - 1;
                }
                weaponStar = wpnConfig.Instance().getIntById(jiguanList[searchNum].ToString(), "highest_star");
                data = GunDataManager.Instance.GetGunDataByWeaponID(jiguanList[searchNum]);
                if (data == null)
                {
                    SetUiData(jiguanList[searchNum], weaponStar);
                }
                else
                {
                    this.curData = data;
                    SetUiData(curData);
                }
                break;
        }
    }

    /// <summary>
    /// Takes the current weapon from curWpnStarID rather than m_weaponID, then steps back one place
    /// in its type list.
    /// </summary>
    void TurnLeft()
    {
        int weaponId = WeaponStarManager.Instance.GetWeaponID(curWpnStarID);
        Turn(weaponId, -1);
    }

    /// <summary>
    /// Same as TurnLeft, one step forward.
    /// </summary>
    void TurnRight()
    {
        int weaponId = WeaponStarManager.Instance.GetWeaponID(curWpnStarID);
        Turn(weaponId, 1);
    }

    /// <summary>
    /// Selects type 1 and shows the gun equipped in slot 0, found by its unique ID. If that lookup
    /// returns null, it shows weaponID at its highest star instead.
    /// </summary>
    void ShowTuji(int weaponID)
    {
        typeIndex = 1;
        GunData data = GunDataManager.Instance.QueryGun((int)PlayerDataManager.GetInstance().P_weaponData[0].m_UniqueID);
        if (data == null)
        {
            int weaponStar = wpnConfig.Instance().getIntById(weaponID.ToString(), "highest_star");
            SetUiData(weaponID, weaponStar);
        }
        else
        {
            SetUiData(data);
        }
    }

    /// <summary>
    /// Type 2 version of ShowTuji, using equipped slot 1.
    /// </summary>
    void ShowJuji(int weaponID)
    {
        typeIndex = 2;
        GunData data = GunDataManager.Instance.QueryGun((int)PlayerDataManager.GetInstance().P_weaponData[1].m_UniqueID);
        if (data == null)
        {
            int weaponStar = wpnConfig.Instance().getIntById(weaponID.ToString(), "highest_star");
            SetUiData(weaponID, weaponStar);
        }
        else
        {
            SetUiData(data);
        }
    }

    /// <summary>
    /// Type 3 version of ShowTuji, using equipped slot 2.
    /// </summary>
    void ShowJiguan(int weaponID)
    {
        typeIndex = 3;

        GunData data = GunDataManager.Instance.QueryGun((int)PlayerDataManager.GetInstance().P_weaponData[2].m_UniqueID);
        if (data == null)
        {
            int weaponStar = wpnConfig.Instance().getIntById(weaponID.ToString(), "highest_star");
            SetUiData(weaponID, weaponStar);
        }
        else
        {
            SetUiData(data);
        } 
    }

    /// <summary>
    /// The fourth tab opens no weapon. It shows a notice at full opacity and fades its alpha to 0
    /// over 2 seconds with DOTween, and a 2 second timer then hides it so it is inactive for the
    /// next click.
    /// </summary>
    void ShowSandan()
    {
        noOpenImage.gameObject.SetActive(true);
        noOpenImage.color = new Color(1f, 1f, 1f, 1f);
        noOpenImage.DOFade(0, 2);
        TimerUtil.In(2f, delegate() { noOpenImage.gameObject.SetActive(false); });
    }

    /// <summary>
    /// Entry point for other screens: shows the player's GunData for weaponID when one exists with
    /// that same ID, else the config weapon at its highest star. The type argument is not read.
    /// </summary>
    public void ShowGun(int type,int weaponID)
    {
        GunData data = GunDataManager.Instance.GetGunDataByWeaponID(weaponID);
        if ((data != null)&&(data.WeaponID == weaponID))
        {
            SetUiData(data);
        }
        else
        {
            int weaponStar = wpnConfig.Instance().getIntById(weaponID.ToString(), "highest_star");
            SetUiData(weaponID, weaponStar);
        } 
    }


    /// <summary>
    /// Handles the pay button, which is shown for weapons whose source is "pay"; it records the
    /// weapon screen as the report place before opening the VIP offer.
    /// </summary>
    void PushVip()
    {
        DataReportManager.instance.POP_PLACE = DataReportManager.EN_ITEMSOURCE.ITEM_WEAPON;
        PushManager.Instance.ShowPoint(BuyManager.EN_KindType.e_VIPPre, DataReportManager.EN_ITEMSOURCE.ITEM_WEAPON, false);
    }

    /// <summary>
    /// PLAYERDATACHANGE handler. It looks up the shown weapon again, so a weapon that has just
    /// become owned switches from the config view to its GunData; otherwise the current view is
    /// just rebuilt.
    /// </summary>
    void OnDataChange()
    {
        int weaponID = WeaponStarManager.Instance.GetWeaponID(curWpnStarID);
        GunData data = GunDataManager.Instance.GetGunDataByWeaponID(weaponID);
        if (data != null)
        {
            this.curData = data;
            SetUiData(data);
        }
        else
        {
            RefreshUI();
        }
    }

    //显示武器消息途径、道具消息来源
    void ShowItemSourceOfGet(int id)
    {
        // Hides the main gun UI while the source panel is open; the close button's listener brings
        // it back.
        m_itemGetGo.SetActive(true);
        MainFunc.m_gunUi.SetActive(false);
        ItemGet getter = m_itemGetGo.GetComponent<ItemGet>();
        getter.setData(id);
        Button closeBtn = getter.transform.Find("Button").GetComponent<Button>();
        // The listener removes every runtime listener on the close button, itself included, so
        // each opening leaves exactly one.
        closeBtn.onClick.AddListener(delegate()
        {
            MainFunc.m_gunUi.SetActive(true);
            closeBtn.onClick.RemoveAllListeners();
        });
    }

    /// <summary>
    /// Back handler. It closes the first open sub-panel in the order upgrade, star, skill,
    /// exchange, then returns to the info panel and refreshes with curData. Only when none of them
    /// is open does it leave the weapon screen. SetUiData(curData) reads curData.WeaponID, so these
    /// branches need curData to be set.
    /// </summary>
    public void backFromWeapon()
    {
        if (m_weaponUpgradeGo.activeSelf == true)
        {
            m_weaponUpgradeGo.SetActive(false);
            m_weaponInfoGo.SetActive(true);
            SetUiData(curData);
        }
        else if (m_weaponStarGo.activeSelf == true)
        {
            m_weaponStarGo.SetActive(false);
            m_weaponInfoGo.SetActive(true);
            SetUiData(curData);
        }
        else if (m_weaponSkillGo.activeSelf == true)
        {
           
            m_weaponSkillGo.SetActive(false);
            m_weaponInfoGo.SetActive(true);
            SetUiData(curData);
        }
        else if (m_weaponExchange.activeSelf == true)
        {
            // WeaponExchage hid the gun UI, so it is restored here.
            MainFunc.m_gunUi.SetActive(true);
            m_weaponExchange.SetActive(false);
            m_weaponInfoGo.SetActive(true);
            SetUiData(curData);
        }
        else
        {
            // Sent before MainFunc.back leaves the screen.
            vp_GlobalEvent<bool>.Send(EventName.UPDATE_BACK_HAND, false);
            MainFunc.back();
        }
    }
	#endregion

	#region 数据存取
	
	/// <summary>
	/// Shows an owned gun: it stores the gun as curData, builds the key from its ID and star (e.g.
	/// 1201 at star 2 gives "1201_2") and rebuilds the screen. data must not be null.
	/// </summary>
	public void SetUiData(GunData data)
    {
        this.curData = data;
        curWpnStarID = data.WeaponID + "_" + data.WeaponStar;
        RefreshUI();
    }

    /// <summary>
    /// Shows a weapon without its GunData: the key comes from the arguments and curData is cleared.
    /// Callers use it when no GunData was found, since RefreshUI's owned branch reads curData.
    /// </summary>
    public void SetUiData(int weaponID, int weaponStar)
    {
        curWpnStarID = weaponID + "_" + weaponStar;
        curData = null;
        RefreshUI();
    }
    #endregion

    #region UI设置
    /// <summary>
    /// Rebuilds the info panel from curWpnStarID, plus curData when the weapon is owned. It first
    /// hides every action widget and star, then sets arrows, price, model, stars, properties and
    /// skill, and finally turns on the actions for the owned or not-owned case. It also handles
    /// WEAPONUIREFRESH. It expects all three type lists to be non-empty, because it reads the first
    /// and last entry of each.
    /// </summary>
    void RefreshUI()
    {
        // The red markers on the type tabs use indices 0 to 2, one below the type numbers 1 to 3.
        tujiRedGo.SetActive(WeaponDataManager.instance.IsWeaponTypeUp(0));
        jujiRedGo.SetActive(WeaponDataManager.instance.IsWeaponTypeUp(1));
        jiguanRedGo.SetActive(WeaponDataManager.instance.IsWeaponTypeUp(2));

        // Everything the two ownership branches may show is hidden first, so only what a branch
        // turns on stays visible.
        m_dressWeapon.gameObject.SetActive(false);
        m_dressedWeapon.gameObject.SetActive(false);
        m_upgradeWeapon.gameObject.SetActive(false);
        m_maxlevelWeapon.gameObject.SetActive(false);
        m_buyWeapon.gameObject.SetActive(false);
        m_nohaveWeapon.gameObject.SetActive(false);
        m_signGo.gameObject.SetActive(false);
        m_payGo.SetActive(false);

        for (int i = 0; i < m_startArray.Length; i++)
        {
            m_startArray[i].gameObject.SetActive(false);
        }

        #region 数据获取
        m_weaponID = WeaponStarManager.Instance.GetWeaponID(curWpnStarID);
        int shopId = wpnConfig.Instance().getIntById(m_weaponID.ToString(), "wpn_shop_ID");
        int weaponType = wpnConfig.Instance().getIntById(m_weaponID.ToString(), "wpn_type");
        // Keeps the selected type in step with the shown weapon; the dressed check below uses it
        // as P_weaponData[typeIndex - 1].
        typeIndex = weaponType;
        switch (weaponType)
        {
            case 1: selectTypeGo.transform.localPosition = this.tujiButton.transform.localPosition + new Vector3(0, 0, 0); break;
            case 2: selectTypeGo.transform.localPosition = this.jujiButton.transform.localPosition + new Vector3(0, 0, 0); break;
            case 3: selectTypeGo.transform.localPosition = this.jiguanButton.transform.localPosition + new Vector3(0, 0, 0); break;
        }
        // The left arrow is dimmed when the weapon is first in any type list, and the right arrow
        // when it is last in any list. A weapon that is both first and last only dims the left
        // arrow.
        if (m_weaponID == tujiList[0] || m_weaponID == jujiList[0] || m_weaponID == jiguanList[0])
        {
            leftBgImage.color = new Color(255f, 255f, 255f, 0.2745098f);
            rightBgImage.color = new Color(1f, 1f, 1f, 1f);
        }
        else if (m_weaponID == tujiList[tujiList.Count - 1] || m_weaponID == jujiList[jujiList.Count - 1] || m_weaponID == jiguanList[jiguanList.Count - 1])
        {
            rightBgImage.color = new Color(255f, 255f, 255f, 0.2745098f);
            leftBgImage.color = new Color(1f, 1f, 1f, 1f);
        }
        else
        {
            leftBgImage.color = new Color(1f, 1f, 1f, 1f);
            rightBgImage.color = new Color(1f, 1f, 1f, 1f);
        }

        // The price comes from the shop entry and turns red only when it is above the player's
        // diamonds, so an equal amount stays white.
        m_info = BuyManager.GetInstance().GetKindsById((BuyManager.EN_KindType)shopId);
        float needDiamond = m_info.goodPrice;
        m_needDiamondText.text = needDiamond.ToString();
        if (needDiamond > PlayerDataManager.GetInstance().Diamonds)
        {
            m_needDiamondText.text = string.Format("<color=#ff0000>{0}</color>", needDiamond);
        }
        else
        {
            m_needDiamondText.text = string.Format("<color=#ffffff>{0}</color>", needDiamond);
        }

        ShowRedState();

        // The previous model is destroyed before the new one loads from Resources/items under the
        // config's wpn_model name, so one model at most sits under the gun anchor.
        string m_unitName = wpnConfig.Instance().getById(m_weaponID.ToString(), "wpn_model");
        GameObject.Destroy(m_gun);
        m_gun = UnityEngine.Object.Instantiate(Resources.Load("items/" + m_unitName)) as GameObject;
        if (m_gun)
        {
            m_gun.transform.SetParent(m_gunModel.transform);
            m_gun.transform.localPosition = Vector3.zero;
            m_gun.transform.localEulerAngles = Vector3.zero;
            m_gun.transform.localScale = Vector3.one;
            // Only the root object's layer is set; child objects keep their own layers.
            m_gun.gameObject.layer = Layers.Enemy;     
        }

        m_typeName.text = wpnConfig.Instance().getById(m_weaponID.ToString(), "wpn_name");
        m_weaponName.text = wpnConfig.Instance().getById(m_weaponID.ToString(), "type_name");
        // Stars 0 to weaponStar - 1 are switched on, so weaponStar must not exceed the number of
        // star images; 3 stars turns on the first three.
        int weaponStar = WeaponStarManager.Instance.GetWeaponStar(curWpnStarID);
        int highestStar = wpn_star.Instance().getIntById(m_weaponID + "_" + weaponStar, "highest_star");
        for (int i = 0; i < weaponStar; i++)
        {
            m_startArray[i].gameObject.SetActive(true);
            WeaponDataManager.instance.SetStars(m_startArray[i], weaponStar);
        }
        m_power.text = WeaponDataManager.instance.GetWeaponData(curWpnStarID).CE.ToString();


        // Backgrounds with index 0 to highestStar are shown. Since index 0 is the startbg
        // transform itself, highestStar 5 shows it plus the next five transforms.
        for (int i = 0; i < m_startbgArray.Length; ++i)
        {
            m_startbgArray[i].gameObject.SetActive(false);
            if (i <= highestStar)
            {
                m_startbgArray[i].gameObject.SetActive(true);
            }
        }
        m_introduceWeapon.text = wpnConfig.Instance().getById(this.m_weaponID.ToString(), "wpn_introduce");

        // Switched on here and turned off again below when the weapon is not owned.
        m_upgradeWeapon.gameObject.SetActive(true);

        for (int i = 0; i < dataSingleArray.Length; i++)
        {
            dataSingleArray[i].updateUi(curWpnStarID);
        }

        int skillID = wpnConfig.Instance().getIntById(m_weaponID.ToString(), "skill_ID");
        // The skill preview shows for any skill_ID other than -1; the owned branch hides it again
        // and uses the skill button instead.
        showSkillGo.SetActive(skillID == -1 ? false : true);

        #endregion

        // GetSameGun returning 0 is the not-owned case; any other value takes the owned branch.
        if (GunDataManager.Instance.GetSameGun(m_weaponID) == 0)
        {
            levelText.text = string.Empty;

            m_upgradeWeapon.gameObject.SetActive(false);
            m_buyWeapon.gameObject.SetActive(this.m_weaponID != 1102 && m_weaponID != 1301 && m_weaponID != 1107 && m_weaponID != 1105 && m_weaponID != 1209 && m_weaponID != 1111 && m_weaponID != 1110 && m_weaponID != 1108 && m_weaponID != 1210 && m_weaponID != 1113 && m_weaponID != 1114 && m_weaponID != 1211 && m_weaponID != 1308 && m_weaponID != 1309 && m_weaponID != 1116 && m_weaponID != 1212);
            m_nohaveWeapon.gameObject.SetActive(true);

            gotoStarButton.gameObject.SetActive(false);
            gotoSkillButton.gameObject.SetActive(false);
            // The wpn_source value decides how the weapon is obtained: "-1" shows the buy button,
            // "pay" shows the VIP pay button, and any other value is used as the sprite name for
            // the sign image.
            string source = wpnConfig.Instance().getById(m_weaponID.ToString(), "wpn_source");
            if (source != "-1")
            {
                m_buyWeapon.gameObject.SetActive(false);
                
                if (source == "pay")
                {
                    m_payGo.SetActive(true);
                    m_signGo.gameObject.SetActive(false);
                }
                else
                {
                    m_signGo.gameObject.SetActive(true);
                    m_signGo.sprite = IconManager.Instance.GetSpriteByImgName(source);
                }
            }
            else
            {
                m_signGo.gameObject.SetActive(false);
                m_payGo.SetActive(false);
                m_buyWeapon.gameObject.SetActive(true);
            }

            m_levelMaxI.gameObject.SetActive(false);
            
        }
        else
        {
            
            // In the owned case, level 40 or more counts as maximum. That shows the max badge and
            // makes the upgrade button invisible and non-interactive, while its object stays
            // active.
            WeaponDataManager.ST_SAVEPARTS temp_stPars = WeaponDataManager.instance.GetParts(m_weaponID);

            if ((int)temp_stPars.m_gunLevel >= 40)
            {
                m_levelMaxI.gameObject.SetActive(true);
                m_upgradeWeapon.GetComponent<Image>().enabled = false;
                m_upgradeWeapon.interactable = false;
            }
            else
            {
                m_levelMaxI.gameObject.SetActive(false);
                m_upgradeWeapon.GetComponent<Image>().enabled = true;
                m_upgradeWeapon.interactable = true;
                
            }

            levelText.text = "等级." + WeaponDataManager.instance.GetParts(m_weaponID).m_gunLevel;
            gotoStarButton.gameObject.SetActive(true);
            showSkillGo.SetActive(false);
            // The skill and exchange checks read curData, so it must hold this weapon's GunData
            // here.
            SkillData skill = SkillDataManager.Instance.GetSkillDataByUniqueID((int)curData.SkillUniqueID);
            gotoSkillButton.gameObject.SetActive(skill.SkillID == -1 ? false : true);
            // The equipped slot for type N is P_weaponData[N - 1], so a type 2 weapon is compared
            // with slot 1; a match shows the dressed badge instead of the dress button.
            if ((int)PlayerDataManager.GetInstance().P_weaponData[typeIndex - 1].m_weaponID == m_weaponID)
            {
                m_dressWeapon.gameObject.SetActive(false);
                m_dressedWeapon.gameObject.SetActive(true);
            }
            else
            {
                m_dressWeapon.gameObject.SetActive(true);
                m_dressedWeapon.gameObject.SetActive(false);
            }

            if (CheckExchangeNotice(curData.WeaponType))
            {
                m_exchangeNotice.SetActive(true);
            }
            else
            {
                m_exchangeNotice.SetActive(false);
            }


        }

        // Applies to both branches: at the highest star the star button is hidden, even for an
        // owned weapon.
        if (weaponStar == highestStar)
        {
            gotoStarButton.gameObject.SetActive(false);
        }
    }
    #endregion
    
    #region 按钮功能
    /// <summary>
    /// Opens the skill panel with curData when the weapon is owned, else with the weapon ID and the
    /// star taken from the current key.
    /// </summary>
    void SKillWeapon()
    {
        AudioMusicManager.PlayEffectByID("UI_button", m_audio);
        m_weaponSkillGo.SetActive(true);
        m_weaponInfoGo.SetActive(false);
        if (curData != null)
        {
            m_weaponSkillGo.GetComponent<WeaponSkillUI>().SetUIData(curData);
        }
        else
        {
            int weaponStar = WeaponStarManager.Instance.GetWeaponStar(curWpnStarID);
            m_weaponSkillGo.GetComponent<WeaponSkillUI>().SetUIData(m_weaponID, weaponStar);
        }
    }

    /// <summary>
    /// Requests the purchase of the shop entry that RefreshUI found, then rebuilds the screen
    /// straight away; OnDataChange refreshes again whenever PLAYERDATACHANGE arrives.
    /// </summary>
    void BuyWeapon()
    {
        AudioMusicManager.PlayEffectByID("UI_button", m_audio);
        BuyManager.GetInstance().GoodBuy(m_info.kindId, DataReportManager.EN_ITEMSOURCE.ITEM_WEAPON, SdkDataManager.pos_wuQi);
        RefreshUI();
    }

    /// <summary>
    /// Equips curData, then refreshes so the dressed badge replaces the dress button, and reports
    /// guide step 58 as finished.
    /// </summary>
    void DressWeapon()
    {
        AudioMusicManager.PlayEffectByID("UI_button", m_audio);
        GunDataManager.Instance.UseGun(curData);
        SetUiData(curData);
        vp_GlobalEvent<int>.Send("GUIDE_FINISH", 58);
    }

    /// <summary>
    /// Same as the button handler, but for a GunData given by the caller, which also becomes the
    /// shown gun.
    /// </summary>
    public void DressWeapon(GunData data)
    {
        AudioMusicManager.PlayEffectByID("UI_button", m_audio);
        GunDataManager.Instance.UseGun(data);
        SetUiData(data);
        vp_GlobalEvent<int>.Send("GUIDE_FINISH", 58);
    }

    /// <summary>
    /// Finishes guide step 36 and reports the click, swaps the info panel for the upgrade panel
    /// filled with curData, then starts guide step 50.
    /// </summary>
    void UpgradeWeapon()
    {
        GuideSystem.ShieldTouch();//屏蔽敏感
        vp_GlobalEvent<int>.Send("GUIDE_FINISH", 36);
        vp_GlobalEvent<string, string>.Send("GuideSystemEventName", "ClickButton", "weaponInfoPanel/upgrade");
        AudioMusicManager.PlayEffectByID("UI_button", m_audio);
        m_weaponUpgradeGo.SetActive(true);
        m_weaponUpgradeGo.GetComponent<UIGunLevel>().SetUIData(curData);
        m_weaponInfoGo.SetActive(false);
        vp_GlobalEvent<int>.Send("GUIDE_START", 50);
    }

    /// <summary>
    /// Opens the star panel for curData; during special guide type 11 the panel is told to show its
    /// free option. Guide step 200 is finished and 201 started afterwards.
    /// </summary>
    void AdvanceWeapon()
    {
        AudioMusicManager.PlayEffectByID("UI_button", m_audio);
        m_weaponStarGo.SetActive(true);
        m_weaponInfoGo.SetActive(false);

        m_weaponStarGo.GetComponent<WeaponStarUI>().SetWeaponUI(curData);
        if (GuideSystem.Instance().getSpecialType() == (int)SpecialGuideType.SpecialType11)
        {
            m_weaponStarGo.GetComponent<WeaponStarUI>().ShowFree();
        }
        vp_GlobalEvent<int>.Send("GUIDE_FINISH", 200);
        vp_GlobalEvent<int>.Send("GUIDE_START", 201);
        vp_GlobalEvent<string, string>.Send("GuideSystemEventName", "ClickButton", "gotoStarButton");
        vp_GlobalEvent<string, string>.Send("GuideSystemEventName", "EnterUI", "WpnStarUI");
    }

    /// <summary>
    /// The red dot on the upgrade button follows whether the current weapon key can be upgraded.
    /// </summary>
    void ShowRedState()
    {
        if (GunLevelManager.Instance.CanUpgradeByWeaponStarID(curWpnStarID))
        {
            m_redTipGo.SetActive(true);
        }
        else
        {
            m_redTipGo.SetActive(false);
        }
    }

    /// <summary>
    /// Does nothing for a weapon that is not owned. Otherwise it hides the gun UI, opens the
    /// exchange panel and marks this weapon type's notice as seen in both SaveManager and
    /// PlayerPrefs, the two places CheckExchangeNotice reads.
    /// </summary>
    void WeaponExchage()
    {
        if (curData == null)
        {
            return;
        }
        MainFunc.m_gunUi.SetActive(false);
        AudioMusicManager.PlayEffectByID("UI_button", m_audio);
        m_weaponExchange.SetActive(true);
        m_weaponInfoGo.SetActive(false);
        m_weaponExchange.GetComponent<WeaponExchangeUI>().RefreshUI(curData);
        
        
        SaveManager.Instance.SaveExchangeNotice(curData.WeaponType);
        PlayerPrefs.SetInt("Notice" + curData.WeaponType, 1);
    }

    /// <summary>
    /// Returns true when the type is not the one SaveManager stored and the PlayerPrefs key
    /// "Notice" plus the type (e.g. "Notice2") isn't 1. A missing key reads as 0, so a type never
    /// opened shows the notice unless it is the stored type.
    /// </summary>
    bool CheckExchangeNotice(int _type)
    {
        int isNotice = PlayerPrefs.GetInt("Notice" + _type);
        if (_type != SaveManager.Instance.GetExchangeNotice() && isNotice != 1)
        {
            return true;
        }
        else return false;
    }

    #endregion
}
