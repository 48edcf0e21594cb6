/*
 * Runs a drone selection and upgrade screen. Awake finds the child widgets by hierarchy path,
 * spawns an upgrade particle effect and wires the event and button handlers, which stay registered
 * until OnDestroy. RefreshUI is the central step: it picks the drone being viewed, reads its saved
 * level and table rows, fills the texts and icons, and calls LoadMaters, RefreshCost and each perk
 * widget. LoadModel rebuilds the 3D preview from m_droneID. The buy, upgrade and equip handlers
 * write through SaveManager and then call RefreshUI again, so m_droneID, m_level, m_levelData and
 * m_cost must be set by RefreshUI before the other methods read them.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;

public class DroneUI : MonoBehaviour
{
    /// <summary>
    /// Fixes the size of m_droneButton and the number of Drone{n} buttons that Awake looks up, so
    /// the scene must contain exactly Drone1 to Drone5 under ButtonPanel.
    /// </summary>
    const int m_DroneNum = 5;   //无人机数量
    Button m_buyButton;
    Button m_equipButton;
    
    Button m_allButton;
    Button m_skillPanelButton;  //技能面板按钮
    Button m_perkPanelButton;   //专精面板按钮
    
    Button m_goldUpgradeButton;
    Button m_diamondUpgradeButton;
    /// <summary>
    /// Each index is tied to one drone id by the listeners in RegisterAllMessages: 0 is 101, and 1
    /// to 4 are 201 to 204.
    /// </summary>
    Button[] m_droneButton = new Button[m_DroneNum];
    Text m_titleText;   //名称
    Text m_droneLvText; //无人机等级
    Text m_droneDesText;    //无人机技能描述
    Text m_skillNameText;   //技能名称文本
    Text m_skillLvText; //技能等级文本
    Text m_skillInfoText;   //技能信息文本
    Text m_skillnexInfoT;
    Text m_skillCurDesText; //当前描述文本
    Text m_skillNextDesText;    //下级描述文本
    Text m_dronePriceText;   //无人机价格文本
    Text m_goldUpgradeNumText;  //金币升级数值文本
    Text m_diamondUpgradeNumText;   //钻石进阶数值文本
    Text m_skillButtonText;
    Text m_perkButtonText;
    Image m_skillImage; //技能图片
    Image m_skillButtonImage;
    Image m_perkButtonImage;
    Image m_dronePriceIamge;    //无人机价格类型图片
    GameObject m_drone; //无人机模型
    GameObject m_itemGetGo;    //获取管界面
    GameObject m_skillPanel;    //技能界面
    GameObject m_perkPanel;//专精界面
    GameObject m_equipped;  //"已装备"文本
    GameObject m_locked;    //未解锁
    GameObject m_bottmBG;  //底部背景
    GameObject m_consumeText;   //消耗文本
    GameObject m_noMatter;   //无材料文本
    GameObject m_lock;  //锁
    GameObject m_max;   //点亮
    /// <summary>
    /// Selection highlight objects, one per button and in the same index order as m_droneButton;
    /// SwitchEf turns on the one that matches m_droneID.
    /// </summary>
    GameObject[] m_drone_ef=new GameObject[5];
    Transform m_modelPos;   //模型位置
    HorizontalLayoutGroup m_horizontallGrid;
    /// <summary>
    /// Template for material slots, taken lazily from the grid's "materItem" child the first time
    /// LoadMaters needs slots; while it is null, no clones exist yet.
    /// </summary>
    GameObject m_materItemPrefab;
    /// <summary>
    /// Three perk widgets, filled at the end of every RefreshUI with the drone id, the level and a
    /// 1-based perk index.
    /// </summary>
    DronePerk[] m_perks = new DronePerk[3];
    /// <summary>
    /// Pool of cloned material slots. It only grows; LoadMaters hides extra slots instead of
    /// destroying them.
    /// </summary>
    List<EquipMaterItem> m_materItems = new List<EquipMaterItem>();
    DrogDroneController m_uiController;
    AudioSource m_audio;
    /// <summary>
    /// Must be assigned in the inspector before Awake runs, because Awake instantiates it without a
    /// null check.
    /// </summary>
    public GameObject UpgradeEffectPrefab;
    ParticleSystem m_upgradeParticle;

    /// <summary>
    /// Level table row for the viewed drone, set only when the player owns it. For a drone the
    /// player does not own, it keeps the previous drone's row, and RefreshCost skips it on that
    /// path.
    /// </summary>
    ST_DroneLevel m_levelData;
    ObscuredInt m_droneID=0; //当前查看的无人机Id
    /// <summary>
    /// Saved level of the viewed drone. When the player does not own it, the value is 40 and the
    /// skill texts are built from that level.
    /// </summary>
    ObscuredInt m_level=0;
    /// <summary>
    /// Purchase price read by RefreshCost on the not-owned path; Buy uses it for its balance check.
    /// </summary>
    ObscuredInt m_cost = 0;//价格

    /// <summary>
    /// Goods id text for this drone's table row. Buy parses it into a BuyManager.EN_KindType for
    /// the store prompt.
    /// </summary>
    string m_goodsid;
    GameDefine.EN_UnitType m_type;

    /// <summary>
    /// Which tab of the info area is visible; SwitchPanel swaps the skill and perk panels and the
    /// tab button art to match.
    /// </summary>
    enum DronePanel
    {
        Skill = 1,
        Perk = 2
    }
    /// <summary>
    /// Each Find path must exist under this object, or the chained GetComponent call throws and the
    /// screen never registers its handlers.
    /// </summary>
    void Awake()
    {
        m_buyButton = transform.Find("Panel/BuyButton").GetComponent(typeof(Button)) as Button;
        m_equipButton = transform.Find("Panel/EquipButton").GetComponent(typeof(Button)) as Button;
        m_allButton = transform.Find("Panel/AllButton").GetComponent(typeof(Button)) as Button;
        m_skillPanelButton = transform.Find("Panel/InfoPanel/SkillButton").GetComponent(typeof(Button)) as Button;
        m_perkPanelButton = transform.Find("Panel/InfoPanel/PerkButton").GetComponent(typeof(Button)) as Button ;
        m_goldUpgradeButton = transform.Find("Panel/InfoPanel/SkillPanel/BottmBG/GoldUpgradeButton").GetComponent(typeof(Button)) as Button;
        m_diamondUpgradeButton = transform.Find("Panel/InfoPanel/SkillPanel/BottmBG/DiamondUpgradeButton").GetComponent(typeof(Button)) as Button;
        m_titleText = transform.Find("Panel/DronePanel/Title").GetComponent(typeof(Text)) as Text;
        m_droneLvText = transform.Find("Panel/DronePanel/LevelText").GetComponent(typeof(Text)) as Text;
        m_droneDesText = transform.Find("Panel/Des/Text").GetComponent(typeof(Text)) as Text;
        m_skillNameText = transform.Find("Panel/InfoPanel/SkillPanel/Skill/Name").GetComponent(typeof(Text)) as Text;
        m_skillLvText = transform.Find("Panel/InfoPanel/SkillPanel/Skill/Level").GetComponent(typeof(Text)) as Text;
        m_skillInfoText = transform.Find("Panel/InfoPanel/SkillPanel/Skill/Info").GetComponent(typeof(Text)) as Text;
        m_skillnexInfoT = transform.Find("Panel/InfoPanel/SkillPanel/Skill/NexInfo").GetComponent(typeof(Text)) as Text;
        m_skillCurDesText = transform.Find("Panel/InfoPanel/SkillPanel/CurText").GetComponent(typeof(Text)) as Text;
        m_skillNextDesText = transform.Find("Panel/InfoPanel/SkillPanel/NextText").GetComponent(typeof(Text)) as Text;
        m_dronePriceText = transform.Find("Panel/BuyButton/Num").GetComponent(typeof(Text)) as Text;
        m_goldUpgradeNumText = transform.Find("Panel/InfoPanel/SkillPanel/BottmBG/GoldUpgradeButton/Num").GetComponent(typeof(Text)) as Text;
        m_diamondUpgradeNumText = transform.Find("Panel/InfoPanel/SkillPanel/BottmBG/DiamondUpgradeButton/Num").GetComponent(typeof(Text)) as Text;
        m_skillButtonText = transform.Find("Panel/InfoPanel/SkillButton/Text").GetComponent(typeof(Text)) as Text;
        m_perkButtonText = transform.Find("Panel/InfoPanel/PerkButton/Text").GetComponent(typeof(Text)) as Text ;
        m_skillImage = transform.Find("Panel/InfoPanel/SkillPanel/Skill/SkillImage").GetComponent(typeof(Image)) as Image ;
        m_skillButtonImage = transform.Find("Panel/InfoPanel/SkillButton").GetComponent(typeof(Image)) as Image ;
        m_perkButtonImage = transform.Find("Panel/InfoPanel/PerkButton").GetComponent(typeof(Image)) as Image ;
        m_dronePriceIamge= transform.Find("Panel/BuyButton/DImage").GetComponent(typeof(Image)) as Image ;
        m_itemGetGo = transform.FindChild("Panel/ItemGetUi").gameObject;
        m_skillPanel = transform.Find("Panel/InfoPanel/SkillPanel").gameObject;
        m_perkPanel = transform.Find("Panel/InfoPanel/PerkPanel").gameObject;
        m_equipped = transform.Find("Panel/Equipped").gameObject;
        m_locked = transform.Find("Panel/Locked").gameObject;
        m_bottmBG = transform.Find("Panel/InfoPanel/SkillPanel/BottmBGImage").gameObject;
        m_consumeText = transform.Find("Panel/InfoPanel/SkillPanel/ConsumeText").gameObject;
        m_noMatter = transform.Find("Panel/InfoPanel/SkillPanel/noMaters").gameObject;
        m_lock= transform.Find("Panel/InfoPanel/SkillPanel/LockImage").gameObject;
        m_max= transform.Find("Panel/InfoPanel/SkillPanel/MaxImage").gameObject;
        // The loop reads Drone1..Drone5 (i + 1), so array index 0 holds the Drone1 button and its
        // highlight effect.
        for (int i = 0; i < m_DroneNum; i++)
        {
            m_droneButton[i] = transform.Find(string.Format("Panel/ButtonPanel/Drone{0}", i + 1)).GetComponent(typeof(Button)) as Button;
            m_drone_ef[i] = transform.Find(string.Format("Panel/ButtonPanel/Drone{0}/uief_wurenji_xuanzhong", i + 1)).gameObject;
        }
        for (int i = 0; i < 3; i++)
        {
            m_perks[i] = transform.Find(string.Format("Panel/InfoPanel/PerkPanel/Perk{0}", i + 1)).GetComponent(typeof(DronePerk)) as DronePerk;            
        }
        m_modelPos = transform.Find("Panel/Model").transform;
        m_horizontallGrid = transform.Find("Panel/InfoPanel/SkillPanel/grid").GetComponent(typeof(HorizontalLayoutGroup)) as HorizontalLayoutGroup;
        m_uiController = transform.Find("Panel/UIDroneController").GetComponent(typeof(DrogDroneController)) as DrogDroneController;
        m_audio = GetComponent(typeof(AudioSource)) as AudioSource;
        // The effect is created once, parented to this screen, placed at a fixed local offset and
        // left inactive; the upgrade handlers switch it on and play it, and OnDisable hides it
        // again.
        GameObject go= Instantiate(UpgradeEffectPrefab) as GameObject;
        go.transform.SetParent(transform);
        m_upgradeParticle = go.GetComponent(typeof(ParticleSystem)) as ParticleSystem;
        go.transform.localPosition = new Vector3(-200, 35f, -160);
        go.SetActive(false);
        // Registering here, not in OnEnable, keeps the handlers alive while the screen is hidden;
        // OnDestroy removes them.
        RegisterAllMessages();
    }
    void OnDestroy()
    {
        UnRegisterAllMessages();
    }
    /// <summary>
    /// RefreshUI must run before LoadModel, because LoadModel builds the preview from the m_droneID
    /// that RefreshUI sets. Opening the screen always shows the equipped drone on the skill tab.
    /// </summary>
    void OnEnable()
    {
        RefreshUI(SaveManager.Instance.CurDrone());
        SwitchPanel(DronePanel.Skill);
        LoadModel();
        m_itemGetGo.SetActive(false);     
    }
    void OnDisable()
    {
        m_upgradeParticle.gameObject.SetActive(false);     
    }

    void RegisterAllMessages()
    {
        vp_TargetEvent.Register(transform, EventName.MAINMENUBACK, OnBackMain);
        // Lets other code make this screen show a given drone id; the id goes through the same
        // defaulting in RefreshUI as a button click.
        vp_TargetEvent<ObscuredInt>.Register(transform, EventName.REFRESH_DRONE, RefreshUI);
        vp_TargetEvent.Register(transform, EventName.LOAD_DRONE, LoadModel);
        // Any change to player data re-colours the price and upgrade numbers without rebuilding
        // the rest of the screen.
        vp_GlobalEvent.Register(EventName.PLAYERDATACHANGE, RefreshCost);
        // Store results arrive here asynchronously; only a successful max-upgrade purchase acts,
        // see OnPayCallBack.
        vp_GlobalEvent<BuyManager.EN_KindType, EN_PAYSTATE>.Register(EventName.SDKPAYHANDLE, OnPayCallBack);
        vp_GlobalEvent<int>.Register(EventName.ITEMSOURCEOFGETOPEN, ShowItemSourceOfGet);

        // Each drone button passes its fixed id; SwitchEf and the curState switch in RefreshUI use
        // the same five ids.
        m_droneButton[0].onClick.AddListener(() => SwitchDrone(101));
        m_droneButton[1].onClick.AddListener(() => SwitchDrone(201));
        m_droneButton[2].onClick.AddListener(() => SwitchDrone(202));
        m_droneButton[3].onClick.AddListener(() => SwitchDrone(203));
        m_droneButton[4].onClick.AddListener(() => SwitchDrone(204));
        m_buyButton.onClick.AddListener(Buy);
        m_equipButton.onClick.AddListener(Equip);
        m_skillPanelButton.onClick.AddListener(() => SwitchPanel(DronePanel.Skill));
        m_perkPanelButton.onClick.AddListener(() => SwitchPanel(DronePanel.Perk));
        m_goldUpgradeButton.onClick.AddListener(GoldUpgrade);
        m_diamondUpgradeButton.onClick.AddListener(DiamondUpgrade);
        m_allButton.onClick.AddListener(DroneUpgradeMax);
    
    }

    /// <summary>
    /// Removes the same handlers that RegisterAllMessages added. The button calls use
    /// RemoveAllListeners, so they also drop any listener added elsewhere to those buttons.
    /// </summary>
    void UnRegisterAllMessages()
    {
        vp_TargetEvent.Unregister(transform, EventName.MAINMENUBACK, OnBackMain);
        vp_TargetEvent<ObscuredInt>.Unregister(transform, EventName.REFRESH_DRONE, RefreshUI);
        vp_TargetEvent.Unregister(transform, EventName.LOAD_DRONE, LoadModel);
        vp_GlobalEvent.Unregister(EventName.PLAYERDATACHANGE, RefreshCost);
        vp_GlobalEvent<BuyManager.EN_KindType, EN_PAYSTATE>.Unregister(EventName.SDKPAYHANDLE, OnPayCallBack);
        vp_GlobalEvent<int>.Unregister(EventName.ITEMSOURCEOFGETOPEN, ShowItemSourceOfGet);

        m_droneButton[0].onClick.RemoveAllListeners();
        m_droneButton[1].onClick.RemoveAllListeners();
        m_droneButton[2].onClick.RemoveAllListeners();
        m_droneButton[3].onClick.RemoveAllListeners();
        m_droneButton[4].onClick.RemoveAllListeners();
        m_buyButton.onClick.RemoveAllListeners();
        m_equipButton.onClick.RemoveAllListeners();
        m_skillPanelButton.onClick.RemoveAllListeners();
        m_perkPanelButton.onClick.RemoveAllListeners();
        m_goldUpgradeButton.onClick.RemoveAllListeners();
        m_diamondUpgradeButton.onClick.RemoveAllListeners();
        m_allButton.onClick.RemoveAllListeners();
    }

    // 点击金币升级
    void GoldUpgrade()
    {
        // Materials are checked before gold. If materials are short, the gold check is never
        // reached and the player gets the materials dialog instead of a gold offer.
        if (DroneLevelManager.Instance.IsMaterEnough(m_levelData))
        {

            if (DroneLevelManager.Instance.IsGoldEnough(m_levelData.NeedGold))
            {
                // Only after both checks pass are the materials consumed and the level saved as
                // m_level + 1; the effect and the RefreshUI call then show the new level.
                DroneLevelManager.Instance.CostMater(m_levelData);
                SaveManager.Instance.SaveDroneData(m_droneID, m_level + 1);
                DataReportManager.instance.GunStarUp(uac.Instance().getById(m_droneID.ToString(), "uac_name"), 0, m_level + 1, m_level + 1);
                AudioMusicManager.PlayEffectByID("UI_levelup_wpn", m_audio);
                // The remaining balance reported here is the current gold minus NeedGold.
                DataReportManager.instance.useGold(139, m_levelData.NeedGold, PlayerDataManager.GetInstance().GoldMoney - m_levelData.NeedGold);
                m_upgradeParticle.gameObject.SetActive(true);
                m_upgradeParticle.Play();
                RefreshUI(m_droneID);
            }
            else
            {
                // Sets a shared flag before the gold gift popup opens, then reports the failed
                // upgrade at the current level.
                PresentModel.m_isDeficiency = true;
                PopUiManager.GetInstance().ShowGoldGift();
                DataReportManager.instance.IntensifyCardPoint(uac.Instance().getById(m_droneID.ToString(), "uac_name"), 0, m_level);
            }
        }
        else
        {
            PopUiManager.GetInstance().ShowPresentPopUI(PopUiManager.EN_PopType.e_CustomDialog, "升级材料不足\n\n点击材料图标可以查看获取途径");
        }
        
    }

    // 点击钻石 进阶
    void DiamondUpgrade()
    {
        // Unlike the gold path, this path checks only the diamond cost, not materials, before
        // saving m_level + 1.
        if (DroneLevelManager.Instance.IsDiamondEnough(m_levelData.NeedDiamond))
        {
            SaveManager.Instance.SaveDroneData(m_droneID, m_level + 1);
            DataReportManager.instance.GunStarUp(uac.Instance().getById(m_droneID.ToString(), "uac_name"), 0, m_level + 1, m_level + 1);
            DataReportManager.instance.useDiamond(BuyManager.EN_KindType.e_DroneDiamondUp, m_levelData.NeedDiamond, PlayerDataManager.GetInstance().Diamonds - m_levelData.NeedDiamond);
            AudioMusicManager.PlayEffectByID("UI_levelup_wpn", m_audio);
            m_upgradeParticle.gameObject.SetActive(true);
            m_upgradeParticle.Play();
            RefreshUI(m_droneID);
        }
        else
        {
            // When diamonds are short, the gift offer receives the exact NeedDiamond amount.
            PopUiManager.GetInstance().ShowDiamondGift(m_levelData.NeedDiamond);
            DataReportManager.instance.IntensifyCardPoint(uac.Instance().getById(m_droneID.ToString(), "uac_name"), 0, m_level);
        }
    }


    // 购买
    void Buy()
    {
        AudioMusicManager.PlayEffectByID("UI_button", m_audio);
        // Exactly one of the three currency branches runs, chosen by the m_type that RefreshUI
        // read from the drone's "uac_unit" column.
        if (m_type == GameDefine.EN_UnitType.UnitDiamond)
        {
            if (DroneLevelManager.Instance.IsDiamondEnough(m_cost))
            {
                SaveManager.Instance.IntializeDrone(m_droneID);
                DataReportManager.instance.BuyGun(uac.Instance().getById(m_droneID.ToString(), "uac_name"), 60);
                // After a purchase the view refreshes to the currently equipped drone, not the one
                // just bought, because RefreshUI receives CurDrone().
                RefreshUI(SaveManager.Instance.CurDrone());
            }
            else
            {
                // A goods id of -1 means the drone has no store item of its own, so the generic
                // diamond gift is offered with the missing cost. Otherwise the drone's own store
                // item is shown.
                if (uac.Instance().getIntById(m_droneID.ToString(), "uac_goodsid") == -1)
                {
                    PopUiManager.GetInstance().ShowDiamondGift(m_cost);
                }
                else
                {
                    int diamondGoodsid = int.Parse(m_goodsid);
                    PushManager.Instance.ShowPoint((BuyManager.EN_KindType)diamondGoodsid, DataReportManager.EN_ITEMSOURCE.ITEM_DRONEUI);
                 }
            }
        }

        if(m_type == GameDefine.EN_UnitType.UnitGold)
        {
            if (DroneLevelManager.Instance.IsGoldEnough(m_cost))
            {
                SaveManager.Instance.IntializeDrone(m_droneID);
                DataReportManager.instance.BuyGun(uac.Instance().getById(m_droneID.ToString(), "uac_name"), 60);
                RefreshUI(SaveManager.Instance.CurDrone());
            }
            else
            {
                if (uac.Instance().getIntById(m_droneID.ToString(), "uac_goodsid") == -1)
                {
                    PopUiManager.GetInstance().ShowGoldGift();
                }
                else
                {
                    int diamondGoodsid = int.Parse(m_goodsid);
                    PushManager.Instance.ShowPoint((BuyManager.EN_KindType)diamondGoodsid, DataReportManager.EN_ITEMSOURCE.ITEM_DRONEUI);
                }

            }
        }
        // A drone priced in real money has no balance check here; the store prompt for its goods
        // id opens directly.
        if(m_type == GameDefine.EN_UnitType.UnitRMB)
        {
            int diamondGoodsid = int.Parse(m_goodsid);
            PushManager.Instance.ShowPoint((BuyManager.EN_KindType)diamondGoodsid, DataReportManager.EN_ITEMSOURCE.ITEM_DRONEUI);
        }
    }
    void OnPayCallBack(BuyManager.EN_KindType _type, EN_PAYSTATE _state)
    {        
        // Both the success state and the e_WEAPONALLMAX kind are required; other purchases or
        // failed payments are ignored by this screen.
        if (_state == EN_PAYSTATE.SUCCESS && _type == BuyManager.EN_KindType.e_WEAPONALLMAX)
        {
            DroneToMax();
        }
    }

    /// <summary>
    /// Only starts the purchase. The level changes later, when the SDK result reaches
    /// OnPayCallBack, and that change applies to whichever drone is being viewed at that time.
    /// </summary>
    void DroneUpgradeMax()
    {
        AudioMusicManager.PlayEffectByID("UI_button", m_audio);
        BuyManager.GetInstance().ShopBuy(BuyManager.EN_KindType.e_WEAPONALLMAX, SdkDataManager.pos_wuQi, EN_PAYMENT.SDK);
    }
    void DroneToMax()
    {
        // The target level is the number of entries in the level cost table, and it is saved
        // directly. The table's num() also caps the next-level text in RefreshUI.
        int max = uac_lvup_cost.Instance().num();
        SaveManager.Instance.SaveDroneData(m_droneID, max);
        DataReportManager.instance.GunStarUp(uac.Instance().getById(m_droneID.ToString(), "uac_name"), 0, max, max);
        AudioMusicManager.PlayEffectByID("UI_levelup_wpn", m_audio);
        m_upgradeParticle.gameObject.SetActive(true);
        m_upgradeParticle.Play();
        RefreshUI(m_droneID);
    }

    // 装备
    void Equip()
    {
        // Updates only the two labels instead of calling RefreshUI. This is enough because
        // equipping changes nothing else that the screen shows.
        SaveManager.Instance.SaveCurDrone(m_droneID);
        m_equipped.SetActive(true);
        m_equipButton.gameObject.SetActive(false);
    }

    // 切换无人机
    void SwitchDrone(int _droneID)
    {
        // Clicking the drone already in view does nothing, so the model is not rebuilt and the
        // current tab stays open.
        if (m_droneID == _droneID) return;
        RefreshUI(_droneID);
        SwitchPanel(DronePanel.Skill);
        // The order matters: LoadModel reads the m_droneID that RefreshUI has just set.
        LoadModel();
    }

    // 切换面板
    void SwitchPanel(DronePanel _panel)
    {
        // An enum value other than Skill or Perk would leave both panels as they are.
        switch (_panel)
        {
            case DronePanel.Skill:
                m_skillPanel.SetActive(true);
                m_perkPanel.SetActive(false);
                SwitchLogoState(true);
                break;
            case DronePanel.Perk:
                m_skillPanel.SetActive(false);
                m_perkPanel.SetActive(true);
                SwitchLogoState(false);
                break;
        }
    }

    /// <summary>
    /// 切换技能和专精图标
    /// </summary>
    void SwitchLogoState(ObscuredBool _skillPanel)
    {
        // The active tab gets the light sprite and black text; the other tab gets the dark sprite
        // and the colour built from 255 components.
        if (_skillPanel)
        {
            m_skillButtonImage.sprite = IconManager.Instance.GetSpriteByImgName("BaseUI/Base_ButtonLight");
            m_perkButtonImage.sprite = IconManager.Instance.GetSpriteByImgName("BaseUI/Base_ButtonDark");
            m_skillButtonText.color = new Color(0,0,0);
            m_perkButtonText.color = new Color(255,255,255);
        }
        else
        {
            m_skillButtonImage.sprite = IconManager.Instance.GetSpriteByImgName("BaseUI/Base_ButtonDark");
            m_perkButtonImage.sprite = IconManager.Instance.GetSpriteByImgName("BaseUI/Base_ButtonLight");
            m_skillButtonText.color = new Color(255,255,255);
            m_perkButtonText.color = new Color(0,0,0);
        }
    }

    void SwitchEf()
    {
        // All highlights are cleared first. An id outside the five cases leaves every button
        // unhighlighted.
        for (int i = 0; i < m_drone_ef.Length; i++)
        {
            m_drone_ef[i].SetActive(false);
        }
        switch (m_droneID)
        {
            case 101:
                m_drone_ef[0].SetActive(true);
                break;
            case 201:
                m_drone_ef[1].SetActive(true);
                break;
            case 202:
                m_drone_ef[2].SetActive(true);
                break;
            case 203:
                m_drone_ef[3].SetActive(true);
                break;
            case 204:
                m_drone_ef[4].SetActive(true);
                break;
        }
    }

    /// <summary>
    /// 刷新ui
    /// </summary>
    void RefreshUI(ObscuredInt _droneID)
    {
        // Upper bound for showing the next-level passive text; it comes from the level cost table,
        // while other checks in this class compare against the literal 40.
        ObscuredInt iMax = uac_lvup_cost.Instance().num();
        // An id of 0 falls back to drone 101. For example, when CurDrone() returns 0, the screen
        // shows drone 101.
        m_droneID = _droneID == 0 ? 101 : _droneID;
        // A drone the player does not own is displayed at level 40, so its texts and perks preview
        // the values for that level.
        m_level = SaveManager.Instance.HaveDrone(m_droneID) ? SaveManager.Instance.LoadDroneData(m_droneID) : 40;
        SwitchEf();
        if (SaveManager.Instance.HaveDrone(m_droneID))   // 如果有无人机
        {
            m_levelData = DroneLevelManager.Instance.GetDroneLevelData(m_level);    // 获取当前等级数据
            // Material slots are refreshed only for owned drones; for a drone the player does not
            // own, RefreshCost hides the grid.
            LoadMaters(m_levelData);        //加载当前等级需要的材料信息
        }

        // 如果没有该无人机，则专精面板按钮不可用
        m_perkPanelButton.interactable = SaveManager.Instance.HaveDrone(m_droneID);
        // 如果没有该无人机 且 不是初始无人机 则显示购买按钮
        m_buyButton.gameObject.SetActive(!SaveManager.Instance.HaveDrone(m_droneID) & m_droneID != 101);   
        // Equip is offered only for a drone the player owns and has not equipped; the Equipped
        // label covers the owned-and-equipped case. Exactly one of the two shows for an owned
        // drone.
        m_equipButton.gameObject.SetActive(SaveManager.Instance.HaveDrone(m_droneID) & m_droneID != SaveManager.Instance.CurDrone());
        m_equipped.SetActive(SaveManager.Instance.HaveDrone(m_droneID) & m_droneID == SaveManager.Instance.CurDrone());
        // The locked label appears only for drone 101 when the player does not own it, which is
        // also the one drone that gets no buy button.
        m_locked.SetActive(SaveManager.Instance.HaveDrone(m_droneID) == false & m_droneID == 101);
        m_droneLvText.gameObject.SetActive(SaveManager.Instance.HaveDrone(m_droneID));
        m_skillLvText.gameObject.SetActive(SaveManager.Instance.HaveDrone(m_droneID));
        // The next-level active skill line is hidden at level 40.
        m_skillnexInfoT.gameObject.SetActive(m_level != 40);
        // Called before the price type and goods id are read below, but RefreshCost only uses
        // m_droneID, m_level and m_levelData, which are already set at this point.
        RefreshCost();

        string droneidStr = m_droneID.ToString();
         m_titleText.text = uac.Instance().getById(droneidStr, "uac_name");//标题
       
        

        m_droneLvText.text = "等级." + m_level.ToString();   //等级
        m_droneDesText.text = uac.Instance().getById(droneidStr, "uac_describe");//描述
       
        
        m_goodsid = uac.Instance().getById(m_droneID.ToString(), "uac_goodsid");
        // The numeric "uac_unit" column is cast to the unit type; Buy uses this to choose its
        // branch, and the three ifs below choose the price icon. A value matching none of them
        // keeps the previous sprite.
        m_type = (GameDefine.EN_UnitType)uac.Instance().getIntById(m_droneID.ToString(), "uac_unit");
        if(m_type==GameDefine.EN_UnitType.UnitDiamond)
        {
            m_dronePriceIamge.sprite = IconManager.Instance.GetSpriteByImgName("z_zuanshi");
        }
        if (m_type == GameDefine.EN_UnitType.UnitRMB)
        {
            m_dronePriceIamge.sprite = IconManager.Instance.GetSpriteByImgName("z_rmb");
        }
        if (m_type == GameDefine.EN_UnitType.UnitGold)
        {
            m_dronePriceIamge.sprite = IconManager.Instance.GetSpriteByImgName("z_jingbi");
        }


        string activeId = uac.Instance().getById(droneidStr, "uac_skill_active");   //主动技能ID
        // The active value is the table step multiplied by the level, and the next value uses
        // level + 1. For example, step 0.02 at level 10 gives 0.2 now and 0.22 next.
        float skillvalve = uac_skill.Instance().getFloatById(activeId, "uac_skill_active_step") * m_level; //主动技能技能量
        float skillValues = uac_skill.Instance().getFloatById(activeId, "uac_skill_active_step") * (m_level + 1);
        string curState = null;
        string nextState = null;
        // Drones 201 to 203 show the value as a percentage (0.2 becomes "20%"); drones 101 and 204
        // show the raw number. Any other id leaves both strings null, so only the describe text
        // around them appears.
        switch (m_droneID)
        {
            case 101:
                curState = skillvalve.ToString();
                nextState = skillValues.ToString();
                break;
            case 201:
            case 202:
            case 203:
                curState = string.Format("{0}%", (skillvalve * 100).ToString());
                nextState = string.Format("{0}%", (skillValues * 100).ToString());
                break;
            case 204:
                curState = skillvalve.ToString();
                nextState = skillValues.ToString();
                break;
        }

        m_skillNameText.text = "主动技能：" + uac_skill.Instance().getById(activeId, "uac_skill_active_name");   //主动技能名称
        m_skillLvText.text =string.Format("{0}{1}", "等级.", m_level.ToString());       //主动技能等级
        m_skillInfoText.text = string.Format("当前：{0}{1}{2}", uac_skill.Instance().getById(activeId, "uac_skill_active_describe1"), curState, uac_skill.Instance().getById(activeId, "uac_skill_active_describe2"));   //主动技能信息
        m_skillnexInfoT.text = string.Format("下级：{0}{1}{2}",uac_skill.Instance().getById(activeId, "uac_skill_active_describe1"),nextState,uac_skill.Instance().getById(activeId, "uac_skill_active_describe2"));

        // The passive value is the step multiplied by the level and by 100, rounded to two
        // decimals. For example, step 0.005 at level 12 gives 6, which shows as "+6%".
        ObscuredFloat reSkillValue = (float)System.Math.Round(uac.Instance().getFloatById(droneidStr, "uac_skill_reactive_step") * m_level * (float)100, 2);    // 当前被动技能被动值
        ObscuredFloat reSkillValuez = (float)System.Math.Round(uac.Instance().getFloatById(droneidStr, "uac_skill_reactive_step") * (m_level + 1) * (float)100, 2);   // 下级被动技能被动值
        m_skillCurDesText.text = string.Format("当前：{0}+{1}%", uac.Instance().getById(droneidStr, "uac_skill_reactive_describe"), reSkillValue);    //被动技能描述
        m_skillNextDesText.text = string.Format("下级：{0}+{1}%", uac.Instance().getById(droneidStr, "uac_skill_reactive_describe"), reSkillValuez);   //下级被动技能描述

        // The next passive line disappears once the level reaches the table size from
        // uac_lvup_cost.
        m_skillNextDesText.gameObject.SetActive(m_level < iMax);
        ObscuredString icon_uac = uac_skill.Instance().getById(activeId, "uac_skill_active_ui");    // 当前技能ico
        m_skillImage.sprite = IconManager.Instance.GetSpriteByImgName(icon_uac);
        // The skill icon keeps its sprite's own pixel size, so icons of different sizes change the
        // layout.
        m_skillImage.SetNativeSize();

        // Every perk widget is refreshed on each RefreshUI, including for a drone the player does
        // not own (level 40), with indices 1 to 3.
        for (int i = 0; i < m_perks.Length; i++)
        {
            m_perks[i].getData(m_droneID,m_level,i+1);
        }
    }
    void OnBackMain()
    {
        MainFunc.back();
    }

    /// <summary>
    /// 加载装备材料
    /// </summary>
    void LoadMaters(ST_DroneLevel data)
    {
        // A count of zero or less shows the "no materials" note, hides the grid and returns after
        // every pooled slot is hidden.
        m_noMatter.SetActive(data.RequsetCount <= 0);
        m_horizontallGrid.gameObject.SetActive(data.RequsetCount > 0);
        for (int i = 0; i < m_materItems.Count; i++)
        {
            m_materItems[i].gameObject.SetActive(false);
        }
        if (data.RequsetCount == 0)
        {
            return;
        }
        // First use: the template is taken from the grid and RequsetCount clones are created. On
        // later calls the pool is reused, and it only grows when a level needs more slots than it
        // already has.
        if (m_materItemPrefab == null) // 如果没有panel的空引用
        {
            m_materItemPrefab = m_horizontallGrid.transform.FindChild("materItem").gameObject;
            for (int i = 0; i < data.RequsetCount; i++)
            {
                GameObject goClone = Instantiate(m_materItemPrefab) as GameObject;
                EquipMaterItem item_controller = goClone.GetComponent<EquipMaterItem>();
                goClone.gameObject.SetActive(true);
                goClone.transform.SetParent(m_horizontallGrid.transform);
                goClone.transform.localPosition = Vector3.zero;
                goClone.transform.localRotation = Quaternion.identity;
                goClone.transform.localScale = Vector3.one;
                m_materItems.Add(item_controller);
            }
        }
        else if (data.RequsetCount <= m_materItems.Count)
        {
            for (int i = 0; i < data.RequsetCount; i++)
            {
                m_materItems[i].gameObject.SetActive(true);
            }
        }
        else
        {
            for (int i = 0; i < m_materItems.Count; i++)
            {
                m_materItems[i].gameObject.SetActive(true);
            }
            // This adds exactly RequsetCount - Count clones. For example, with 2 pooled slots and
            // 4 needed, i runs over 1 and 2, which gives 2 clones and 4 slots in all.
            for (int i = m_materItems.Count - 1; i < data.RequsetCount - 1; i++)
            {
                GameObject goClone = Instantiate(m_materItemPrefab) as GameObject;
                EquipMaterItem item_controller = goClone.GetComponent<EquipMaterItem>();
                goClone.gameObject.SetActive(true);
                goClone.transform.parent = m_horizontallGrid.transform;
                goClone.transform.localPosition = Vector3.zero;
                goClone.transform.localRotation = Quaternion.identity;
                goClone.transform.localScale = Vector3.one;
                m_materItems.Add(item_controller);
            }
        }
        // The slots are filled in order from RequsetMaters, which is assumed to hold at least
        // RequsetCount entries.
        for (int i = 0; i < data.RequsetCount; i++)
        {
            m_materItems[i].InitUIByPartDAta(data.RequsetMaters[i]);
        }
    
    }
    /// <summary>
    /// 刷新货币数值
    /// </summary>
    void RefreshCost()
    {
        // For an owned drone the upgrade costs come from m_levelData. For a drone the player does
        // not own, only the purchase price is shown, and every upgrade control is hidden behind
        // the lock image.
        if (SaveManager.Instance.HaveDrone(m_droneID))
        {
            // A cost above the balance is drawn in red using rich-text color tags; otherwise it is
            // white.
            if (m_levelData.NeedGold > PlayerDataManager.GetInstance().GoldMoney)
            {
                m_goldUpgradeNumText.text = string.Format("<color=#ff0000>{0}</color>", m_levelData.NeedGold);
            }
            else
            {
                m_goldUpgradeNumText.text = string.Format("<color=#ffffff>{0}</color>", m_levelData.NeedGold);
            }
            if (m_levelData.NeedDiamond > PlayerDataManager.GetInstance().Diamonds)
            {
                m_diamondUpgradeNumText.text = string.Format("<color=#ff0000>{0}</color>", m_levelData.NeedDiamond);
            }
            else
            {
                m_diamondUpgradeNumText.text = string.Format("<color=#ffffff>{0}</color>", m_levelData.NeedDiamond);
            }
            // A NeedDiamond of -1 means this level has no diamond upgrade. The gold button then
            // moves to x 0, and otherwise it sits at x 103.5 beside the diamond button.
            if (m_levelData.NeedDiamond != -1)
            {
                m_diamondUpgradeButton.gameObject.SetActive(true);
                (m_goldUpgradeButton.transform as RectTransform).anchoredPosition = new Vector2(103.5f, 40.4f);
            }
            else
            {
                m_diamondUpgradeButton.gameObject.SetActive(false);
                (m_goldUpgradeButton.transform as RectTransform).anchoredPosition = new Vector2(0, 40.4f);
            }

            // From level 40 upward the gold and max-upgrade buttons and the consume text are
            // hidden and the max image is shown. The diamond button keeps the state set above.
            if (m_level >= 40)
            {
                m_goldUpgradeButton.gameObject.SetActive(false);
                m_allButton.gameObject.SetActive(false);
                m_consumeText.SetActive(false);
                m_noMatter.SetActive(false);
                m_max.SetActive(true);
            }
            else
            {
                m_goldUpgradeButton.gameObject.SetActive(true);
                m_allButton.gameObject.SetActive(true);
                m_consumeText.SetActive(true);
                m_max.SetActive(false);
            }
            m_lock.SetActive(false);
        }
        else
        {
            m_cost = uac.Instance().getIntById(m_droneID.ToString(), "uac_price");
            // The purchase price is coloured by comparison with the diamond balance, whichever
            // unit m_type names.
            if (m_cost > PlayerDataManager.GetInstance().Diamonds)
            {
                m_dronePriceText.text = string.Format("<color=#ff0000>{0}</color>", m_cost);
            }
            else
            {
                m_dronePriceText.text = string.Format("<color=#ffffff>{0}</color>", m_cost);
            }
            m_diamondUpgradeButton.gameObject.SetActive(false);
            m_goldUpgradeButton.gameObject.SetActive(false);
            m_allButton.gameObject.SetActive(false);
            m_horizontallGrid.gameObject.SetActive(false);
            m_consumeText.SetActive(false);
            m_noMatter.SetActive(false);
            m_lock.SetActive(true);
            m_max.SetActive(false);
        }
        // The bottom background follows the gold button. Because activeInHierarchy is used, it
        // also stays off while the skill panel itself is inactive.
        m_bottmBG.SetActive(m_goldUpgradeButton.gameObject.activeInHierarchy);
    }

    void LoadModel()
    {

        // The previous preview is destroyed before the new one is loaded, so at most one model
        // exists under m_modelPos.
        if (m_drone != null)
        {
            Destroy(m_drone);
            m_drone = null;
        }
        string modelName = uac.Instance().getById(m_droneID.ToString(), "uac_prefab");
        // The prefab is found by the "uac_prefab" column under Resources/actor/player. If it is
        // missing, the preview stays empty and only a log line is written.
        GameObject go = Resources.Load("actor/player/" + modelName) as GameObject;

        if (go != null)
        {

            m_drone = Instantiate(go) as GameObject;
            m_drone.transform.SetParent(m_modelPos);
            // Fixed local pose and a scale of 500 make the world-space model fit the UI layout at
            // m_modelPos.
            m_drone.transform.localPosition = new Vector3(0, -30, -150);
            m_drone.transform.localEulerAngles = new Vector3(25, 205, 6);
            m_drone.transform.localScale = new Vector3(500, 500, 500);
            // The drag controller is added only once per instance, and m_uiController is then told
            // to pick it up.
            if (!m_drone.gameObject.GetComponent<UIDroneController>())
            {
                m_drone.gameObject.AddComponent<UIDroneController>();
                m_uiController.GetController();
            }
        }
        else
        {
            Debug.Log("Obj is null !");
        }
    }


    /// <summary>
    /// 提示获取无人机途径
    /// </summary>
    /// <param name="id">无人机UACID</param>
    void ShowItemSourceOfGet(int id)
    {
        // The preview model is removed while the item-source panel is open, and the close button's
        // handler rebuilds it with LoadModel.
        if (m_drone != null)
        {
            Destroy(m_drone);
            m_drone = null;
        }
        m_itemGetGo.SetActive(true);
        MainFunc.m_gunUi.SetActive(false);
        ItemGet get=m_itemGetGo.GetComponent(typeof(ItemGet)) as ItemGet;
        get.setData(id);
        Button closeBtn = get.transform.Find("Panel/Button").GetComponent(typeof(Button)) as Button;
        // Each open adds a close handler. The handler clears all listeners on that button when it
        // runs, so listeners do not pile up over repeated opens, and it restores the gun UI before
        // it reloads the model.
        closeBtn.onClick.AddListener(() =>
        {
            MainFunc.m_gunUi.SetActive(true);
            closeBtn.onClick.RemoveAllListeners();
            LoadModel();
        });
    }

}
