/*
 * Drives the equipment upgrade screen: five slot buttons choose one piece of gear, a detail panel
 * shows its stats, and buttons raise its level with gold, diamonds, a free guide step or a paid
 * purchase. Awake looks up every widget by hierarchy path, copies saved levels into the shared
 * equipment data, and draws slot 0 once. SelectEquip stores the chosen index in m_selectIndex,
 * moves the highlight effects and calls SetData, which recomputes the stats and then rebuilds the
 * whole detail panel. Every upgrade path calls the matching EquipDataManager method, then SetData
 * and RefreshData, then plays particles and sound. Global events refresh the view when player data
 * or a payment result changes.
 */
using System;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class EquipManager : MonoBehaviour
{
    /// <summary>
    /// All three lengths are 5, one per EN_EQUIP slot. m_scheduleImg uses m_equipTextLength - 1
    /// because the power row has no progress bar.
    /// </summary>
    const int m_normalLength = 5;
    const int m_equipLength = 5;
    const int m_equipTextLength = 5;

    /// <summary>
    /// Equipment art indexed by slot number. It is read with m_selectIndex, so it needs at least
    /// five entries in EN_EQUIP order.
    /// </summary>
    [SerializeField]
    Sprite[] m_sprite;
    /// <summary>
    /// Field initializer that takes the same array object EquipDataManager holds. Level changes
    /// made here or there are therefore seen by both.
    /// </summary>
    EquipUIData[] m_equipDatas = EquipDataManager.Instance.m_equipDatas;
    Transform m_equipSelectImg;
    Button[] m_equipNormalImg;
    GameObject[] m_canLevelUp;

    [SerializeField]
    GameObject m_effect;
    [SerializeField]
    GameObject m_effectSmall;

    /// <summary>
    /// Small markers per slot. The single marklightSelect transform is moved onto the chosen one.
    /// </summary>
    Transform[] m_markSmallImg;
    Transform m_markLightSelectImg;
    GameObject[] m_lineEffects;
    /// <summary>
    /// Line and frame effects currently shown, so SelectEquip can hide the previous one when the
    /// choice changes.
    /// </summary>
    GameObject m_curLineEffect;
    GameObject[] m_frameEffect;
    GameObject m_curFrameEffect;
    public static EquipManager Instance;

    GameObject m_itemGetGo;
    GameObject m_maxGo;
    GameObject m_consumeText;
    GameObject m_detailPanel;
    GameObject m_weaponPanel;
    Button m_backButton;
    Button m_onceButton;
    Button m_allButton;
    Button m_freeButton;

    GameObject m_noMaters;
    GameObject m_needMaters;

    Image m_curIcon;
    Text m_curEquipLevel;

    Button m_equipWeapon;

    Text m_equipName;
    int m_selectIndex;
    Text m_hpText;
    Text m_nextHpText;
    Image[] m_scheduleImg;
    Image m_equipBigImg;  
    Text m_needGold;
    Text m_powerOldText;
    Text m_powerNewText;
    Text m_levelOldText;
    Text m_levelNewText;
    Text m_defOldText;
    Text m_defNewText;
    Text m_otherText;
    Text m_otherOldText;
    Text m_otherNewText;

    GameObject m_LevelUpeffect;
    GameObject m_LevelUpeffectSmall;
    GameObject[] m_arrows;

    Button m_LevelUp;
    Button m_diamondUpgradeBtn;
    Text m_diamondText;
    Text m_LevelUpText;

    HorizontalLayoutGroup m_horizontallGrid;

    [SerializeField]
    GameObject m_materItemPrefab;
    /// <summary>
    /// Material slot views created by MatersInit. They are kept and reused across selections, and
    /// entries past the current request count are only hidden.
    /// </summary>
    List<EquipMaterItem> m_materItems = new List<EquipMaterItem>();

    /// <summary>
    /// Delay handed to the level-up sound on each upgrade path, set to 0.25 seconds in Awake.
    /// </summary>
    protected float m_levelUpDelay;
    void Awake()
    {
        // Registers the lifetime events: player data changes, main menu back and detail panel
        // back. OnDestroy removes them. The SDK payment and item-source events are tied to
        // OnEnable and OnDisable instead.
        RegisterAll();
        Instance = this;
        m_selectIndex = 0;
        m_equipSelectImg = transform.Find("equipBg/gearPanel/equipSingleSelect");
        m_equipNormalImg = new Button[m_normalLength];
        m_canLevelUp = new GameObject[m_normalLength];
        for (int i = 0; i < m_normalLength; i++)
        {
            // Slot widgets are found by the suffix _0 to _4. That makes the array index match the
            // EN_EQUIP value each click listener below passes to SelectEquip.
            m_equipNormalImg[i] = transform.Find("equipBg/gearPanel/equipSingleNormal_"+ i).GetComponent<Button>();
            m_canLevelUp[i] = transform.Find("equipBg/gearPanel/canLevelUp_" + i).gameObject;           
        }
        m_equipNormalImg[(int)EN_EQUIP.EQUIP_GLASS].onClick.AddListener(() =>
        {
            SelectEquip((int)EN_EQUIP.EQUIP_GLASS);
        });
        m_equipNormalImg[(int)EN_EQUIP.EQUIP_ARMOR].onClick.AddListener(() =>
        {
            SelectEquip((int)EN_EQUIP.EQUIP_ARMOR);
        });
        m_equipNormalImg[(int)EN_EQUIP.EQUIP_HELMET].onClick.AddListener(() =>
        {
            SelectEquip((int)EN_EQUIP.EQUIP_HELMET);
        });
        m_equipNormalImg[(int)EN_EQUIP.EQUIP_SHOES].onClick.AddListener(() =>
        {
            SelectEquip((int)EN_EQUIP.EQUIP_SHOES);
        });
        m_equipNormalImg[(int)EN_EQUIP.EQUIP_GLOVE].onClick.AddListener(() =>
        {
            SelectEquip((int)EN_EQUIP.EQUIP_GLOVE);
        });
        m_markSmallImg = new Transform[m_normalLength];
        m_markSmallImg[(int)EN_EQUIP.EQUIP_GLASS] = transform.Find("equipBg/gearPanel/Mark/eyeMarkSmall");
        m_markSmallImg[(int)EN_EQUIP.EQUIP_ARMOR] = transform.Find("equipBg/gearPanel/Mark/armorMarkSmall");
        m_markSmallImg[(int)EN_EQUIP.EQUIP_HELMET] = transform.Find("equipBg/gearPanel/Mark/bduMarkSmall");
        m_markSmallImg[(int)EN_EQUIP.EQUIP_SHOES] = transform.Find("equipBg/gearPanel/Mark/shoeMarkSmall");
        m_markSmallImg[(int)EN_EQUIP.EQUIP_GLOVE] = transform.Find("equipBg/gearPanel/Mark/gloveMarkSmall");
        m_markLightSelectImg = transform.Find("equipBg/gearPanel/Mark/marklightSelect");
        m_lineEffects = new GameObject[m_normalLength];
        m_lineEffects[(int)EN_EQUIP.EQUIP_GLASS] = transform.Find("equipBg/gearPanel/Mark/uief_tuowei_zuo1").gameObject;
        m_lineEffects[(int)EN_EQUIP.EQUIP_ARMOR] = transform.Find("equipBg/gearPanel/Mark/uief_tuowei_zuo2").gameObject;
        m_lineEffects[(int)EN_EQUIP.EQUIP_HELMET] = transform.Find("equipBg/gearPanel/Mark/uief_tuowei_you1").gameObject;
        m_lineEffects[(int)EN_EQUIP.EQUIP_SHOES] = transform.Find("equipBg/gearPanel/Mark/uief_tuowei_zuo3").gameObject;
        m_lineEffects[(int)EN_EQUIP.EQUIP_GLOVE] = transform.Find("equipBg/gearPanel/Mark/uief_tuowei_you2").gameObject;
        // All trail effects start hidden. SelectEquip turns on only the one for the chosen slot.
        for (int i = 0; i < m_lineEffects.Length; i++)
        {
            m_lineEffects[i].SetActive(false);
        }
        m_frameEffect = new GameObject[m_normalLength];          
        m_frameEffect[(int)EN_EQUIP.EQUIP_GLASS] = transform.Find("equipBg/gearPanel/frame/eyeFrame").gameObject;
        m_frameEffect[(int)EN_EQUIP.EQUIP_ARMOR] = transform.Find("equipBg/gearPanel/frame/armorFrame").gameObject;
        m_frameEffect[(int)EN_EQUIP.EQUIP_HELMET] = transform.Find("equipBg/gearPanel/frame/budFrame").gameObject;
        m_frameEffect[(int)EN_EQUIP.EQUIP_SHOES] = transform.Find("equipBg/gearPanel/frame/shoeFrame").gameObject;
        m_frameEffect[(int)EN_EQUIP.EQUIP_GLOVE] = transform.Find("equipBg/gearPanel/frame/gloveFrame").gameObject;
        for (int i = 0; i < m_frameEffect.Length; i++)
        {
            m_frameEffect[i].SetActive(false);
        }
        // Progress bars by index: 0 level, 1 hp, 2 defense, 3 other. SetData fills them in that
        // order.
        m_scheduleImg = new Image[m_equipTextLength - 1];
        m_scheduleImg[0] = transform.Find("equipBg/detailPanel/TextBG/levelText/progress").gameObject.GetComponent<Image>();
        m_scheduleImg[1] = transform.Find("equipBg/detailPanel/TextBG/hpText/progress").gameObject.GetComponent<Image>();
        m_scheduleImg[2] = transform.Find("equipBg/detailPanel/TextBG/defText/progress").gameObject.GetComponent<Image>();
        m_scheduleImg[3] = transform.Find("equipBg/detailPanel/TextBG/otherText/progress").gameObject.GetComponent<Image>();
        
        // Arrow order differs from the bar order. This is harmless because SetEquipm_maxData
        // toggles all arrows together.
        m_arrows = new GameObject[m_equipTextLength];
        m_arrows[0] = transform.Find("equipBg/detailPanel/TextBG/powerText/arrows").gameObject;
        m_arrows[1] = transform.Find("equipBg/detailPanel/TextBG/levelText/arrows").gameObject;
        m_arrows[2] = transform.Find("equipBg/detailPanel/TextBG/hpText/arrows").gameObject;
        m_arrows[3] = transform.Find("equipBg/detailPanel/TextBG/otherText/arrows").gameObject;
        m_arrows[4] = transform.Find("equipBg/detailPanel/TextBG/defText/arrows").gameObject;

        m_LevelUp = transform.Find("equipBg/detailPanel/buttonGrid/upgradeButton").gameObject.GetComponent<Button>();
        m_diamondUpgradeBtn = transform.Find("equipBg/detailPanel/buttonGrid/diamondUpgrade").GetComponent<Button>();
        m_diamondText = transform.Find("equipBg/detailPanel/buttonGrid/diamondUpgrade/numText").GetComponent<Text>();
        m_equipName = transform.Find("equipBg/detailPanel/equipName").gameObject.GetComponent<Text>();
        m_hpText = transform.Find("equipBg/detailPanel/TextBG/hpText/hpOldText").gameObject.GetComponent<Text>();
        m_nextHpText = transform.Find("equipBg/detailPanel/TextBG/hpText/hpNewText").gameObject.GetComponent<Text>();
        m_equipBigImg = transform.Find("equipBg/gearPanel/equip_big").gameObject.GetComponent<Image>();
        m_needGold = transform.Find("equipBg/detailPanel/buttonGrid/upgradeButton/gold/costGoldNumber").gameObject.GetComponent<Text>();       
        m_powerOldText = transform.Find("equipBg/detailPanel/TextBG/powerText/powerOldText").gameObject.GetComponent<Text>();
        m_powerNewText = transform.Find("equipBg/detailPanel/TextBG/powerText/powerNewText").gameObject.GetComponent<Text>();
        m_levelOldText = transform.Find("equipBg/detailPanel/TextBG/levelText/levelOldText").gameObject.GetComponent<Text>();
        m_levelNewText = transform.Find("equipBg/detailPanel/TextBG/levelText/levelNewText").gameObject.GetComponent<Text>();
        m_defOldText = transform.Find("equipBg/detailPanel/TextBG/defText/defOldText").gameObject.GetComponent<Text>();
        m_defNewText = transform.Find("equipBg/detailPanel/TextBG/defText/defNewText").gameObject.GetComponent<Text>();
        m_otherText = transform.Find("equipBg/detailPanel/TextBG/otherText").gameObject.GetComponent<Text>();
        m_otherOldText = transform.Find("equipBg/detailPanel/TextBG/otherText/otherOldText").gameObject.GetComponent<Text>();
        m_otherNewText = transform.Find("equipBg/detailPanel/TextBG/otherText/otherNewText").gameObject.GetComponent<Text>();
        m_maxGo = transform.Find("equipBg/detailPanel/max").gameObject;
        m_consumeText = transform.Find("equipBg/detailPanel/ConsumeText").gameObject;
        m_onceButton = transform.Find("equipBg/detailPanel/onceButton").GetComponent<Button>();
        m_allButton = transform.Find("equipBg/gearPanel/allButton").GetComponent<Button>();
        m_noMaters = transform.Find("equipBg/detailPanel/noMaters").gameObject;
        m_needMaters = transform.Find("equipBg/detailPanel/needMaters").gameObject;
        m_curIcon = transform.Find("equipBg/detailPanel/Icon/curIcon").GetComponent<Image>();
        m_curEquipLevel = transform.Find("equipBg/detailPanel/curEquipLevelText").GetComponent<Text>();
        // The large level-up effect is parented to the big equipment image with z at -16. The
        // small effect is instead moved under the upgraded slot button on each upgrade.
        m_LevelUpeffect = Instantiate(m_effect) as GameObject;
        m_LevelUpeffect.transform.parent = m_equipBigImg.transform;
        m_LevelUpeffect.transform.localPosition = new Vector3(0, 0, -16);
        m_LevelUpeffectSmall = Instantiate(m_effectSmall) as GameObject;
        m_levelUpDelay = 0.25f;
        m_horizontallGrid = transform.Find("equipBg/detailPanel/grid").gameObject.GetComponent<HorizontalLayoutGroup>();
        m_itemGetGo = transform.Find("ItemGetUi").gameObject;
        m_detailPanel = transform.Find("equipBg/detailPanel").gameObject;
        m_weaponPanel = transform.Find("equipBg/scroll/weaponPanel").gameObject;
        m_backButton = transform.Find("equipBg/detailPanel/backButton").gameObject.GetComponent<Button>();
        m_freeButton = transform.Find("equipBg/detailPanel/freeButton").GetComponent<Button>();
        m_equipWeapon = transform.Find("equipBg/gearPanel/equipWeapon").GetComponent<Button>();
        // Starting state: no slot is highlighted, the free button and item-source popup are
        // closed, and the weapon list shows in place of the detail panel.
        m_equipSelectImg.gameObject.SetActive(false);
        m_freeButton.gameObject.SetActive(false);
        m_itemGetGo.SetActive(false);
        m_detailPanel.SetActive(false);
        m_weaponPanel.SetActive(true);

        m_diamondUpgradeBtn.onClick.AddListener(DiamondUpgrade);
        m_onceButton.onClick.AddListener(ClickOnceButton);
        m_allButton.onClick.AddListener(ClickAllButton);       
        m_LevelUp.onClick.AddListener(GoldUpgrade);  
        m_backButton.onClick.AddListener(backFromDetailPanel);             
        m_freeButton.onClick.AddListener(FreeUpgrade);
       
        // Seeds each slot's level from the saved equipment IDs by keeping the last two decimal
        // digits. For example, ID 1305 gives level 5. m_equipDatas must have at least as many
        // entries as m_equipID.
        int equipId = 1;
        for (int i = 0; i < PlayerDataManager.GetInstance().P_playerData.m_equipID.Length; i++)
        {
            equipId = (int)PlayerDataManager.GetInstance().P_playerData.m_equipID[i];
            equipId = equipId % 100;
            m_equipDatas[i].m_mainData.m_level = (ObscuredInt)equipId;
        }
        // Recomputes max state and derived data for every slot before SetCanLevelUpTag reads them.
        for (int i = 0; i < m_equipDatas.Length; i++)
        {
            m_equipDatas[i].SetEquipMaxState();
            m_equipDatas[i].SetUpData();
        }
        SetCanLevelUpTag();
        // Draws the panel for slot 0. SetEquipm_maxData inside it shows the once-max button when
        // the slot is not maxed, so the next line hides it again until a slot is chosen.
        SetData();
        m_onceButton.gameObject.SetActive(false);
    }
    void Start()
    {

    }
    void RegisterAll()
    {
        // Uses the transform-scoped events so that BackFromEquip's DETAILPANELBACK send reaches
        // this component's backFromDetailPanel.
        vp_GlobalEvent.Register(EventName.PLAYERDATACHANGE, RefreshData);
        vp_TargetEvent.Register(transform, EventName.MAINMENUBACK, BackFromEquip);
        vp_TargetEvent.Register(transform, EventName.DETAILPANELBACK, backFromDetailPanel);
    }
   
    void UnRegisterAll()
    {
        vp_TargetEvent.Unregister(transform, EventName.MAINMENUBACK, BackFromEquip);
        vp_GlobalEvent.Unregister(EventName.PLAYERDATACHANGE, RefreshData);
        vp_TargetEvent.Unregister(transform, EventName.DETAILPANELBACK, backFromDetailPanel);
    }
    void OnEnable()
    {
        // The weapon button listener is added on enable and cleared with RemoveAllListeners on
        // disable. Repeated enabling therefore does not stack handlers.
        m_equipWeapon.onClick.AddListener(ChangeWeaponShow);
        vp_GlobalEvent<BuyManager.EN_KindType, EN_PAYSTATE>.Register(EventName.SDKPAYHANDLE, OnPayCallBack);
        vp_GlobalEvent<int>.Register(EventName.ITEMSOURCEOFGETOPEN, ShowItemSourceOfGet);
        m_LevelUpeffectSmall.gameObject.SetActive(false);
        this.GetComponent<AudioSource>().clip = null;
    }
    void OnDisable()
    {
        m_equipWeapon.onClick.RemoveAllListeners();
        vp_GlobalEvent<int>.Unregister(EventName.ITEMSOURCEOFGETOPEN, ShowItemSourceOfGet);
        vp_GlobalEvent<BuyManager.EN_KindType, EN_PAYSTATE>.Unregister(EventName.SDKPAYHANDLE, OnPayCallBack);        
    }
    void OnDestroy()
    {
        UnRegisterAll();
    }
    void ChangeWeaponShow()
    {
        // Moves the default weapon to the next owned weapon, wrapping around. For example, with 4
        // weapons and default 2, indices 3, 0 and 1 are tried in that order. The first with wpn_ID
        // > 0 wins. If none is found, nothing is saved or sent.
        int defaultWpnidx = SaveManager.Instance.GetDefaultWpnidx();
        int curIndex = defaultWpnidx;
        int length = PlayerDataManager.GetInstance().m_weaponData.Length;
        for (int i = defaultWpnidx+1; i < defaultWpnidx + length; i++)
        {
            int index = i % length;
            if (PlayerDataManager.GetInstance().m_weaponData[index].wpn_ID > 0&&index != curIndex)
            {
                defaultWpnidx = index;
                break;
            }
        }

        if (curIndex != defaultWpnidx)
        {
            SaveManager.Instance.SetDefaultWpnidx(defaultWpnidx);
               vp_GlobalEvent.Send(EventName.WEAPONEQUIPCHANGE);
        }    
    }
    void SetData()
    {
        //全部升级按钮的显示判断
        if (EquipDataManager.Instance.AllEquipIsMax())
        {
            // The buy-all-max button is hidden once every equipment piece is at max level.
            m_allButton.gameObject.SetActive(false);
        }
        else
        {
            m_allButton.gameObject.SetActive(true);
        }

        //细节小页面界面基础设置
        EquipUIData selectData = GetSeleteData();
        m_curIcon.sprite = m_sprite[m_selectIndex];
        m_curEquipLevel.text = "等级."+selectData.m_nowData.m_level.ToString();

        // SetEquipMaxState and SetUpData must run before the three data structs are read below.
        // They set m_isMax and the current, next and max values used for the text and bars.
        selectData.SetEquipMaxState();
        if (selectData.m_isMax)
        {
            m_canLevelUp[m_selectIndex].SetActive(false);
        }
        selectData.SetUpData();
        // Sets the default visibility for the non-max widgets. Lines below then override some of
        // it: the diamond button is set by IsShowQuickUpgrade, the material row by MatersInit, and
        // m_noMaters by the request count.
        SetEquipm_maxData();
        EquipUIData.ST_EQUIPINFO info = selectData.m_mainData;
        EquipUIData.ST_EQUIPINFO nowData = selectData.m_nowData;
        EquipUIData.ST_EQUIPINFO nextData = selectData.m_nextData;

        m_equipName.text = info.m_name;
        // Displayed stats are the base value in m_mainData plus the level bonus in m_nowData. The
        // "new" columns use m_nextData in the same way.
        m_hpText.text = (info.m_hp + nowData.m_hp).ToString();    
        m_equipBigImg.sprite = m_sprite[m_selectIndex];
        m_equipBigImg.SetNativeSize();
        m_needGold.text = nowData.m_need_gold.ToString();
        if (selectData.IsShowQuickUpgrade())
        {
            m_diamondUpgradeBtn.gameObject.SetActive(true);
        }
        else
        {
            m_diamondUpgradeBtn.gameObject.SetActive(false);
        }
        m_diamondText.text = nowData.m_need_diamond.ToString();

        m_powerOldText.text = (info.m_power + nowData.m_power).ToString();      
        m_levelOldText.text = (info.m_level).ToString();      
        m_defOldText.text = (info.m_defense + nowData.m_defense).ToString();
        // Magnitudes of the slot's extra stat: current percent, current value, next value and next
        // percent. Old text shows percent plus current value, new text shows percent plus next
        // value.
        float otherOldValue1 = Mathf.Abs(selectData.GetOtherInfo((int)EN_EQUIP_OPTION.CURPER, EquipDataManager.Instance.GetOtherTypeByIndex(m_selectIndex)));
        float otherOldValue2 = Mathf.Abs(selectData.GetOtherInfo((int)EN_EQUIP_OPTION.CURVALUE, EquipDataManager.Instance.GetOtherTypeByIndex(m_selectIndex)));
        float otherOldValue3 = Mathf.Abs(selectData.GetOtherInfo((int)EN_EQUIP_OPTION.NEXTVALUE, EquipDataManager.Instance.GetOtherTypeByIndex(m_selectIndex)));
        float otherOldValue4 = Mathf.Abs(selectData.GetOtherInfo((int)EN_EQUIP_OPTION.NEXTPER, EquipDataManager.Instance.GetOtherTypeByIndex(m_selectIndex)));
        m_otherText.text = TextAll.EQUIP_OTHER_NAME[m_selectIndex];

        MatersInit((int)nowData.m_request_count, nowData);

        // The "no materials" note appears only when this level asks for zero materials and the
        // slot is not maxed.
        m_noMaters.SetActive(((int)nowData.m_request_count == 0&&!selectData.m_isMax));

        // Glass and glove format the extra stat as a percentage. The other three slots print it as
        // two added values.
        if (m_selectIndex == (int)EN_EQUIP.EQUIP_GLASS || m_selectIndex == (int)EN_EQUIP.EQUIP_GLOVE)
        {
            m_otherOldText.text = Tools.getPercentToFloat(otherOldValue1 + otherOldValue2);
        }
        else
        {
            m_otherOldText.text = Tools.GetTwoValueAdd(otherOldValue1,otherOldValue2);
        }  
        //细节小页面界面进度条设置
        if (selectData.m_isMax)
        {
            m_LevelUp.interactable = false;
            for (int i = 0; i < m_scheduleImg.Length; i++)
            {
                m_scheduleImg[i].fillAmount = 1.0f;
            }
        }
        else
        {
            m_LevelUp.interactable = true;
            // Level bar divides by max level + 1. For example, level 4 with max level 9 fills 0.4.
            m_scheduleImg[0].fillAmount = (float)(int)info.m_level / (float)((int)selectData.m_maxData.m_level+1);
            m_scheduleImg[1].fillAmount = (float)(info.m_hp + nowData.m_hp) / (float)(info.m_hp + selectData.m_maxData.m_hp);
            m_scheduleImg[2].fillAmount = (info.m_defense + nowData.m_defense) / (info.m_defense + selectData.m_maxData.m_defense);
            // Extra-stat bar is (current percent + current value) / (current percent + next
            // percent).
            m_scheduleImg[3].fillAmount = (otherOldValue1 + otherOldValue2) / (otherOldValue1 + otherOldValue4);
            m_nextHpText.text = (info.m_hp + nextData.m_hp).ToString();          
            m_powerNewText.text = (info.m_power + nextData.m_power).ToString();          
            m_levelNewText.text = ((int)info.m_level + 1).ToString();          
            m_defNewText.text = (info.m_defense + nextData.m_defense).ToString();
            if (m_selectIndex == (int)EN_EQUIP.EQUIP_GLASS || m_selectIndex == (int)EN_EQUIP.EQUIP_GLOVE)
            {
                m_otherNewText.text = Tools.getPercentToFloat(otherOldValue1 + otherOldValue3);
            }
            else
            {
                m_otherNewText.text = Tools.GetTwoValueAdd(otherOldValue1, otherOldValue3);
            }  
            // Only the non-max branch recolours the gold cost and refreshes the slot tags here.
            // The upgrade paths call RefreshData themselves afterwards.
            RefreshData();
        }
    }
    EquipUIData GetSeleteData()
    {
        EquipUIData equipData;
        // No bounds check: m_selectIndex is only set from SelectEquip's index or the initial 0.
        equipData = m_equipDatas[m_selectIndex];
        return equipData;
    }
    void SetEquipm_maxData()
    {     
        EquipUIData equipData;
        equipData = GetSeleteData();
        // One flag swaps between the next-level widgets and the max marker. The consume text and
        // material rows follow the same flag.
        bool isShow = !equipData.m_isMax;
        m_nextHpText.gameObject.SetActive(isShow);
        m_powerNewText.gameObject.SetActive(isShow);
        m_levelNewText.gameObject.SetActive(isShow);
        m_defNewText.gameObject.SetActive(isShow);
        m_otherNewText.gameObject.SetActive(isShow);
        for (int i = 0; i < m_arrows.Length; i++)
        {
            m_arrows[i].SetActive(isShow);
        }
        m_needGold.gameObject.SetActive(isShow);
        m_horizontallGrid.gameObject.SetActive(isShow);
        m_LevelUp.gameObject.SetActive(isShow);
        m_diamondUpgradeBtn.gameObject.SetActive(isShow);
        m_onceButton.gameObject.SetActive(isShow);

        m_maxGo.SetActive(!isShow);
        m_consumeText.SetActive(isShow);
        m_noMaters.SetActive(isShow);
        m_needMaters.SetActive(isShow);
    }
    void SetCanLevelUpTag()
    {
        for (int i = 0; i < m_canLevelUp.Length; i++)
        {
            // A slot's "can level up" tag follows CheckUpgradeCondition, but a maxed slot is
            // always hidden, whatever that check returns.
            if (m_equipDatas[i].CheckUpgradeCondition())
            {
                m_canLevelUp[i].SetActive(true);
            }
            else
            {
                m_canLevelUp[i].SetActive(false);
            }
            if (m_equipDatas[i].m_isMax)
            {
                m_canLevelUp[i].SetActive(false);
            }
        }
    }
    /// <summary>
    /// Called through TimerUtil half a second after an upgrade. By then the small effect has been
    /// moved under the upgraded slot button. It plays the first ParticleSystem found in its
    /// children, if any.
    /// </summary>
    public void PlaySmallEquipEffect()
    {
        if (m_LevelUpeffectSmall != null)
        {
            m_LevelUpeffectSmall.gameObject.SetActive(true);
            ParticleSystem effect = m_LevelUpeffectSmall.GetComponentInChildren<ParticleSystem>();
            if (effect != null)
            {
                effect.Play();
            }
        }
    }
    public void SelectEquip(int index, bool isMusic = true)
    {
        // The guide click event always names equipSingleNormal_0, whichever slot is chosen.
        // Choosing the glass slot also reports guide steps 38 and 203 as finished.
        vp_GlobalEvent<string, string>.Send("GuideSystemEventName", "ClickButton", "equipSingleNormal_0");
        if (index == (int)EN_EQUIP.EQUIP_GLASS)
        {
            vp_GlobalEvent<int>.Send("GUIDE_FINISH", 38);
            vp_GlobalEvent<int>.Send("GUIDE_FINISH", 203);
        }
        m_equipSelectImg.gameObject.SetActive(true);
        m_equipSelectImg.localPosition = m_equipNormalImg[index].transform.localPosition;
        m_markLightSelectImg.localPosition = m_markSmallImg[index].localPosition;
        //线特效
        if (m_curLineEffect == null)
        {
            m_curLineEffect = m_lineEffects[index];
        }
        else if (m_curLineEffect != null && m_curLineEffect != m_lineEffects[index])
        {
            m_curLineEffect.SetActive(false);
            m_curLineEffect = m_lineEffects[index];
        }
        m_lineEffects[index].gameObject.SetActive(true);
        //框特效
        if (m_curFrameEffect == null)
        {
            m_curFrameEffect = m_frameEffect[index];
        }
        else if (m_curFrameEffect != null && m_curFrameEffect != m_frameEffect[index])
        {
            m_curFrameEffect.SetActive(false);
            m_curFrameEffect = m_frameEffect[index];
        }
        m_frameEffect[index].gameObject.SetActive(true);
        // The index must be stored before SetData, because SetData and everything it calls read
        // m_selectIndex.
        m_selectIndex = index;
        SetData();
        if (isMusic)
        {
            AudioMusicManager.PlayEffectByID("UI_button");
        }
        m_detailPanel.gameObject.SetActive(true);
        m_weaponPanel.gameObject.SetActive(false);
        // Overrides the visibility SetData chose for the once-max button, using EquipDataManager's
        // own max check for this slot.
        m_onceButton.gameObject.SetActive(!EquipDataManager.Instance.EquipIsMax(m_selectIndex));

		// During the guide's free-upgrade step, the paid controls are swapped for the free button
		// and the guide is told the level-up screen is open.
		if(GuideSystem.Instance().getSpecialType()==GuideConst.specialType_showFree)
		{
            ShowFree(true);
            vp_GlobalEvent<string,string>.Send("GuideSystemEventName","EnterUI","LevelUpEquip");
		}
    }
    void BackFromEquip()
    {
        vp_GlobalEvent.Send(EventName.EXITEQUIPMODEL);
        // Sent to this transform, so backFromDetailPanel runs and closes the detail panel before
        // leaving. DontRequireReceiver keeps the send from requiring a listener.
        vp_TargetEvent.Send(transform, EventName.DETAILPANELBACK,vp_TargetEventOptions.DontRequireReceiver);
        MainFunc.back();
    }
    void backFromDetailPanel()
    {
        if (m_detailPanel.activeSelf)
        {
            m_detailPanel.SetActive(false);
            m_weaponPanel.SetActive(true);
        }
        // Clears the slot highlight and frame effects. The active trail effect and m_curLineEffect
        // are left as they are.
        m_equipSelectImg.gameObject.SetActive(false);
        for (int i = 0; i < m_frameEffect.Length; i++)
        {
            if (m_frameEffect[i].gameObject.activeSelf)
            {
                m_frameEffect[i].gameObject.SetActive(false);
            }
        }
        m_onceButton.gameObject.SetActive(false);
    }
    void RefreshData()
    {
        EquipUIData selectEquipData = GetSeleteData();
        // Gold cost text is coloured by whether the player can afford the selected slot's current
        // upgrade. It also re-evaluates every slot's tag, and runs on each PLAYERDATACHANGE.
        if (selectEquipData.IsMoneyEnough())
        {
            m_needGold.color = new Color(255,255,255);
        }
        else
        {
            m_needGold.color = new Color(255, 0, 0);
        }
        SetCanLevelUpTag();
    }
    void OnPayCallBack(BuyManager.EN_KindType kindID, EN_PAYSTATE state)
    {
        // Reacts only to a successful buy-all-max payment, which ClickAllButton starts. Other
        // kinds and states are ignored here.
        if (kindID == BuyManager.EN_KindType.e_EQUIPALLMAX)
        {
            if (state == EN_PAYSTATE.OK)
            {
                OnceUpgradeAllMax();
            }
        }
    }
    public void MatersInit(int requestCount, EquipUIData.ST_EQUIPINFO data)
    {
        // Hides every existing material view first, so slots beyond requestCount stay hidden. A
        // zero count returns with the row hidden.
        m_needMaters.SetActive((requestCount > 0));
        for (int i = 0; i < m_materItems.Count; i++)
        {
            m_materItems[i].gameObject.SetActive(false);
        }
        if (requestCount == 0)
        {
            return;
        }
        if (m_materItemPrefab == null)
        {
            // When no prefab is assigned, the template child "materItem" inside the grid is used,
            // and requestCount copies are built under the grid.
            m_materItemPrefab = m_horizontallGrid.transform.FindChild("materItem").gameObject;
            for (int i = 0; i < requestCount; i++)
            {
                GameObject go = Instantiate(m_materItemPrefab) as GameObject;
                EquipMaterItem curFigure = go.GetComponent<EquipMaterItem>();
                go.gameObject.SetActive(true);
                go.transform.SetParent(m_horizontallGrid.transform);
                go.transform.localPosition = Vector3.zero;
                go.transform.localRotation = Quaternion.identity;
                go.transform.localScale = Vector3.one;
                m_materItems.Add(curFigure);
            }
        }
        else
        {
            if (requestCount <= m_materItems.Count)
            {
                for (int i = 0; i < requestCount; i++)
                {
                    m_materItems[i].gameObject.SetActive(true);
                }
            }
            else
            {
                // Grows the pool by requestCount - Count. For example, with Count 2 and
                // requestCount 4, i runs 1 and 2 and adds two items, making 4.
                for (int i = 0; i < m_materItems.Count; i++)
                {
                    m_materItems[i].gameObject.SetActive(true);
                }
                for (int i = m_materItems.Count - 1; i < requestCount-1; i++)
                {
                    GameObject go = Instantiate(m_materItemPrefab);  
                    EquipMaterItem curFigure = go.GetComponent<EquipMaterItem>();             
                    go.gameObject.SetActive(true);
                    go.transform.parent = m_horizontallGrid.transform;
                    go.transform.localPosition = Vector3.zero;
                    go.transform.localRotation = Quaternion.identity;
                    go.transform.localScale = Vector3.one;
                    m_materItems.Add(curFigure);
                }
            }
        }
        // data.m_request_maters must have at least requestCount entries, since each shown view is
        // filled from the same index.
        for (int i = 0; i < requestCount; i++)
        {
            m_materItems[i].InitUIByEquipData(data.m_request_maters[i]);
        }
    }
    void ShowItemSourceOfGet(int id)
    {
        // Opens the item-source popup and passes the item id to ItemGet.setData.
        m_itemGetGo.SetActive(true);
        m_itemGetGo.GetComponent<ItemGet>().setData(id);
    }
    public void GoldUpgrade()
    {
        AudioMusicManager.PlayEffectByID("UI_button");
        // EquipDataManager performs the gold spend and level change. The panel, effects and sound
        // are updated only when it reports success.
        if (EquipDataManager.Instance.GoldUpgrade(GetSeleteData(), m_selectIndex))
        {
            GuideStateManager.Instance().setLevelUpEquip();
            SetData();
            RefreshData();
            m_LevelUpeffect.GetComponent<ParticleSystem>().Play();
            TimerUtil.In(.5f,PlaySmallEquipEffect);
            m_LevelUpeffectSmall.transform.parent = m_equipNormalImg[m_selectIndex].transform;
            m_LevelUpeffectSmall.transform.localPosition = new Vector3(0, 0, -16);
            AudioMusicManager.PlayEffectByID("UI_levelup_wpn", GetComponent<AudioSource>(), m_levelUpDelay, false, false);
        }
    }
    /// <summary>
    /// Same flow as GoldUpgrade, but charged in diamonds through EquipDataManager.DiamondUpgrade.
    /// </summary>
    public void DiamondUpgrade()
    {
        AudioMusicManager.PlayEffectByID("UI_button"); 
        if (EquipDataManager.Instance.DiamondUpgrade(GetSeleteData(), m_selectIndex))
        {
            GuideStateManager.Instance().setLevelUpEquip();
            SetData();
            RefreshData();
            m_LevelUpeffect.GetComponent<ParticleSystem>().Play();
            TimerUtil.In(.5f, PlaySmallEquipEffect);
            m_LevelUpeffectSmall.transform.parent = m_equipNormalImg[m_selectIndex].transform;
            m_LevelUpeffectSmall.transform.localPosition = new Vector3(0, 0, -16);
            AudioMusicManager.PlayEffectByID("UI_levelup_wpn", GetComponent<AudioSource>(), m_levelUpDelay, false, false);
        }
    }
    public void FreeUpgrade()
    {
        // Unlike the gold and diamond paths, the result of FreeUpgrade is not checked. The free
        // button is hidden and the effects play on every click.
        vp_GlobalEvent<string, string>.Send("GuideSystemEventName", "ClickButton", "freeButton");
        GuideStateManager.Instance().setLevelUpEquip();
        EquipDataManager.Instance.FreeUpgrade(GetSeleteData(), m_selectIndex);
        ShowFree(false);     
        SetData();
        RefreshData();
        AudioMusicManager.PlayEffectByID("UI_button");

        m_LevelUpeffect.GetComponent<ParticleSystem>().Play();
        TimerUtil.In(.5f, PlaySmallEquipEffect);
        m_LevelUpeffectSmall.transform.parent = m_equipNormalImg[m_selectIndex].transform;
        m_LevelUpeffectSmall.transform.localPosition = new Vector3(0, 0, -16);
        AudioMusicManager.PlayEffectByID("UI_levelup_wpn", GetComponent<AudioSource>(), m_levelUpDelay, false, false);
    }
    void ClickOnceButton()
    {
        AudioMusicManager.PlayEffectByID("UI_button");
        // Marks the once-max purchase in BuyManager's static OnceUpgrade field and sets the report
        // pay way before opening the SDK purchase.
        BuyManager.OnceUpgrade = 2;
        BuyManager.GetInstance().m_payWay = DataReportManager.EN_PAY_WAY.POP_UP_EQUIP_MAXLEVEL;
        BuyManager.GetInstance().ShopBuy(BuyManager.EN_KindType.e_OnceMaxLevel,SdkDataManager.pos_zhuangBei,EN_PAYMENT.SDK);
    }
    void ClickAllButton()
    {
        AudioMusicManager.PlayEffectByID("UI_button");
        // Starts the buy-all-max SDK purchase. Completion comes back through OnPayCallBack, which
        // calls OnceUpgradeAllMax.
        BuyManager.GetInstance().ShopBuy(BuyManager.EN_KindType.e_EQUIPALLMAX,SdkDataManager.pos_zhuangBei,EN_PAYMENT.SDK);
    }
    /// <summary>
    /// Raises the selected slot to max through EquipDataManager, then redraws and plays the same
    /// effects as the other single-slot upgrades.
    /// </summary>
    public void OnceUpgradeMax()
    {
        GuideStateManager.Instance().setLevelUpEquip();
        EquipDataManager.Instance.OnceUpgradeMax(GetSeleteData(), m_selectIndex);
        SetData();
        RefreshData();
        m_LevelUpeffect.GetComponent<ParticleSystem>().Play();
        TimerUtil.In(.5f,PlaySmallEquipEffect);
        m_LevelUpeffectSmall.transform.parent = m_equipNormalImg[m_selectIndex].transform;
        m_LevelUpeffectSmall.transform.localPosition = new Vector3(0, 0, -16);
        AudioMusicManager.PlayEffectByID("UI_levelup_wpn", GetComponent<AudioSource>(), m_levelUpDelay, false, false);
    }
    public void OnceUpgradeAllMax()
    {
        GuideStateManager.Instance().setLevelUpEquip();
        // Maxes every slot at once. Only the level-up sound plays, with no particle effect.
        // FIGHTNUMCHANGE is sent after the panel refresh so listeners can update the combat
        // number.
        EquipDataManager.Instance.OnceUpgradeAllMax();
        AudioMusicManager.PlayEffectByID("UI_levelup_wpn", GetComponent<AudioSource>(), m_levelUpDelay, false, false);

        SetData();
        RefreshData();
        vp_GlobalEvent.Send(EventName.FIGHTNUMCHANGE);
    }
    /// <summary>
    /// Switches the detail panel between the free-upgrade button and the paid controls: material
    /// row, gold and diamond buttons and material notes.
    /// </summary>
    public void ShowFree(bool isShow)
    {
        m_freeButton.gameObject.SetActive(isShow);
        m_horizontallGrid.gameObject.SetActive(!isShow);
        m_LevelUp.gameObject.SetActive(!isShow);
        m_diamondUpgradeBtn.gameObject.SetActive(!isShow);
        m_noMaters.SetActive(!isShow);
        m_needMaters.SetActive(!isShow);
    }
}
