/*
 * Drives the weapon level-up panel. Awake finds child widgets by fixed paths, wires the three
 * buttons and prepares a hidden particle effect. SetUIData must run before any button is used: it
 * sets curWpnStarID as "WeaponID_WeaponStar" (12 and 3 give "12_3") and, through RefreshUI, sets
 * levelData, which every handler reads. RefreshUI shows current against next-level values, costs
 * and materials. The gold and diamond buttons raise the level by one. The all-levels button only
 * starts a purchase; the jump to 40 happens in OnPayCallBack on success. Every upgrade records CE
 * before and after, updates counters and refreshes the panel.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class UIGunLevel : MonoBehaviour {

    Text m_typeName;            //武器类型名字
    Text m_weaponName;          //武器名字
    /// <summary>
    /// Star icons. SetUIData shows the first WeaponStar of them.
    /// </summary>
    Image[] m_startArray;                //武器星级
    /// <summary>
    /// Filled by GetComponentsInChildren&lt;Transform&gt;, which also returns the "startbg"
    /// transform itself, at index 0.
    /// </summary>
    Transform[] m_startbgArray;          //武器的星级背景
    Text m_introduceWeapon;     //武器简介
    Button m_goldUpgradeBtn;    //金币升级按钮
    Text m_goldText;            //需要的金币数量
    Button m_diamondUpgradeBtn;    //钻石升级按钮
    Text m_diamondText;            //需要的钻石数量
    HorizontalLayoutGroup m_horizontallGrid;//材料存放Grid组件
    GameObject m_materItemPrefab;   //材料预制体
    GameObject m_noMaters;     //没有需要的材料
    GameObject m_needMaters;    // 材料显示
    GameObject m_matersTitleGo;
    GameObject m_max;  //满级显示菜单
    Button m_freeButton;
    Button m_allButton;
    AudioSource m_audio;
    [SerializeField]
    public GameObject UpgradeEffectPrefab;
    ParticleSystem m_upgradeParticle;


    GunData gunData;
    /// <summary>
    /// Data for the weapon's current level, rebuilt by every RefreshUI call. The upgrade handlers
    /// take the costs, materials and Level from here.
    /// </summary>
    ST_GUNLEVEL levelData;
    string curWpnStarID;  //当前升级武器的StarID
    /// <summary>
    /// RefreshUI writes rows 0 to 9 in a fixed order, so at least ten UIGunLevelAttribute
    /// components are needed under PanelAll.
    /// </summary>
    UIGunLevelAttribute[] attributes;
    /// <summary>
    /// Pool of material views that LoadMaters grows and reuses. Items beyond the current need are
    /// hidden, not destroyed.
    /// </summary>
    List<EquipMaterItem> m_materItems = new List<EquipMaterItem>(); //存放的材料列表
    GameObject m_bottmBG;

    private Animation m_ani;
    /// <summary>
    /// Set by OnEnable and cleared by Update after the opening animation has stopped.
    /// </summary>
    private bool m_isStartAni = false;
    void Update()
    {
        if(m_isStartAni)
        {
            // Polls every frame, so the guide is told the panel has been entered only after the
            // Animation stops playing. Touch shielding is lifted at the same moment, once per
            // enable.
            if(m_ani != null && !m_ani.isPlaying)
            {
                m_isStartAni = false;
                vp_GlobalEvent<string, string>.Send("GuideSystemEventName", "EnterUI", "wpnLevelUpUI");
                GuideSystem.NoShieldTouch();
            }
        }
    }
    void Awake()
    {
        m_ani = this.transform.GetComponent<Animation>();
        // Every lookup uses a fixed child path. Transform.Find returns null for a missing path, so
        // the chained GetComponent call would throw.
        m_typeName = this.transform.Find("name/typeNameText").GetComponent<Text>();
        m_weaponName = this.transform.Find("name/weaponNameText").GetComponent<Text>();
        m_startArray = this.transform.Find("start").GetComponentsInChildren<Image>();
        m_startbgArray = this.transform.Find("startbg").GetComponentsInChildren<Transform>();
        m_introduceWeapon = this.transform.Find("introduce/weaponText").GetComponent<Text>();
        attributes = this.transform.Find("info/scrollProperty/PanelAll").GetComponentsInChildren<UIGunLevelAttribute>();
        m_goldUpgradeBtn = this.transform.Find("info/buttonGrid/goldUpgrade").GetComponent<Button>();
        m_goldText = this.transform.Find("info/buttonGrid/goldUpgrade/numText").GetComponent<Text>();
        m_diamondUpgradeBtn = this.transform.Find("info/buttonGrid/diamondUpgrade").GetComponent<Button>();
        m_diamondText = this.transform.Find("info/buttonGrid/diamondUpgrade/numText").GetComponent<Text>();
        m_horizontallGrid = this.transform.Find("info/grid").GetComponent<HorizontalLayoutGroup>();
        m_freeButton = this.transform.Find("info/freeButton").GetComponent<Button>();
        m_noMaters = this.transform.Find("info/noMaters").gameObject;
        m_needMaters = this.transform.Find("info/needMaters").gameObject;
        m_matersTitleGo = this.transform.Find("info/consumeText").gameObject;
        m_bottmBG = this.transform.Find("info/ButtonBGImage").gameObject;
        m_max = this.transform.Find("info/max").gameObject;
        m_freeButton.gameObject.SetActive(false);
        m_allButton = this.transform.Find("allButton").GetComponent<Button>();
        // Listeners are added once here, not in OnEnable, so they are not duplicated when the
        // panel is shown again.
        m_allButton.onClick.AddListener(GunUpgradeMax);
        m_audio = this.GetComponent<AudioSource>();
        m_goldUpgradeBtn.onClick.AddListener(GoldUpgrade);
        m_diamondUpgradeBtn.onClick.AddListener(DiamondUpgrade);

        // The effect is created once, parented to the panel at a fixed local offset, and kept
        // hidden until an upgrade activates and plays it.
        GameObject upEt = Instantiate(UpgradeEffectPrefab) as GameObject;
        upEt.transform.SetParent(this.transform);
        m_upgradeParticle = upEt.GetComponent<ParticleSystem>();
        upEt.transform.localPosition = new Vector3(-200f, 35f, -160f);
        upEt.SetActive(false);
    }
    
    void OnEnable()
    {
        m_isStartAni = true;
        // Paired with the unregistering in OnDisable, so pay results and player-data changes are
        // handled only while the panel is enabled.
        vp_GlobalEvent<BuyManager.EN_KindType, EN_PAYSTATE>.Register(EventName.SDKPAYHANDLE, OnPayCallBack);
        vp_GlobalEvent.Register(EventName.PLAYERDATACHANGE, RefreshUI);
    }

    void OnDisable()
    {
        vp_GlobalEvent<BuyManager.EN_KindType, EN_PAYSTATE>.Unregister(EventName.SDKPAYHANDLE, OnPayCallBack);
        vp_GlobalEvent.Unregister(EventName.PLAYERDATACHANGE, RefreshUI);
        // Hides the effect so that a playing effect does not show when the panel opens again.
        m_upgradeParticle.gameObject.SetActive(false);
    }

    private void OnPayCallBack(BuyManager.EN_KindType arg1, EN_PAYSTATE arg2)
    {
        // Only a successful purchase of the all-levels kind leads to GunToMax. Other kinds and
        // states are ignored here.
        if(arg2 == EN_PAYSTATE.BUY_SUCCEESS)
        {
            if(arg1 == BuyManager.EN_KindType.e_WEAPONALLMAX)
            {
                GunToMax();
            }
        }
    }

    /// <summary>
    /// 一键升级，按钮响应
    /// </summary>
    private void GunUpgradeMax()
    {
        AudioMusicManager.PlayEffectByID("UI_button", m_audio);

        // The level does not change here. It changes later, when OnPayCallBack receives the
        // purchase result.
        BuyManager.GetInstance().ShopBuy(BuyManager.EN_KindType.e_WEAPONALLMAX, SdkDataManager.pos_wuQi, EN_PAYMENT.SDK);
        {
            return;
        }
    }

    private void GunToMax()
    {
        GuideManager.Instance().SetGuideModeStatus(1);
        GuideStateManager.Instance().setLevelUpWpnTrue();
        int previousCe;
        int curCe;
        // The previous CE must be read before SetGunLevel. Read afterwards, both values would
        // reflect the new level and the reported change would be zero.
        ST_WEAPON previousWpn = WeaponDataManager.instance.GetWeaponData(curWpnStarID);
        previousCe = previousWpn.CE;
        // Sets the level straight to 40 with no material or gold check, because this path follows
        // a paid purchase.
        GunLevelManager.Instance.SetGunLevel(curWpnStarID, 40);
        curCe = WeaponDataManager.instance.GetWeaponData(curWpnStarID).CE;
        this.RecodeCE(previousCe, curCe);
        // The counters are credited with a fixed 40 levels.
        UDActMgr.Instance.StatisticsData(EN_CDTYPE.UpgradeWeaponPart, 40);
        SaveManager.Instance.addWeaponUpNum(40);
        SaveManager.Instance.addDailyDataByType(GameDefine.DailyDataType.e_weaponUp, 40);
        PlayerDataManager.GetInstance().initWeapenData();
        vp_GlobalEvent.Send(EventName.FIGHTNUMCHANGE);
        AudioMusicManager.PlayEffectByID("UI_levelup_wpn", m_audio);
        m_upgradeParticle.gameObject.SetActive(true);
        m_upgradeParticle.Play();
        // RefreshUI runs last, so the panel switches to its max-level state.
        this.RefreshUI();
    }

    /// <summary>
    /// 金币升级
    /// </summary>
    private void GoldUpgrade()
    {
        // The guide click event is sent before any check, so it fires even when the upgrade fails.
        vp_GlobalEvent<string, string>.Send("GuideSystemEventName", "ClickButton", "info/buttonGrid/goldUpgrade");

        AudioMusicManager.PlayEffectByID("UI_button", m_audio);
        // Materials are checked before gold because IsGoldEnough passes the negated cost to
        // MoneyChange. In this order, gold reaches MoneyChange only after the materials are known
        // to be enough.
        if (GunLevelManager.Instance.IsMaterEnough(levelData))
        {
            if (GunLevelManager.Instance.IsGoldEnough(levelData.NeedGold))
            {
                GuideStateManager.Instance().setLevelUpWpnTrue();
                GuideManager.Instance().SetGuideModeStatus(1);
                vp_GlobalEvent<int>.Send("GUIDE_FINISH", 50);

                // Materials are subtracted only after the gold step has succeeded.
                GunLevelManager.Instance.CostMater(levelData);
                int previousCe;
                int curCe;
                ST_WEAPON previousWpn = WeaponDataManager.instance.GetWeaponData(curWpnStarID);
                previousCe = previousWpn.CE;
                // The new level is levelData.Level + 1 from the last RefreshUI, so 7 becomes 8.
                // The following RefreshUI then reloads levelData for level 8.
                GunLevelManager.Instance.SetGunLevel(curWpnStarID, levelData.Level + 1);
                curCe = WeaponDataManager.instance.GetWeaponData(curWpnStarID).CE;
                this.RecodeCE(previousCe, curCe);
                RefreshUI();
                UDActMgr.Instance.StatisticsData(EN_CDTYPE.UpgradeWeaponPart, 1);
                SaveManager.Instance.addWeaponUpNum(1);
                SaveManager.Instance.addDailyDataByType(GameDefine.DailyDataType.e_weaponUp, 1);
                PlayerDataManager.GetInstance().initWeapenData();
                vp_GlobalEvent.Send(EventName.FIGHTNUMCHANGE);
                AudioMusicManager.PlayEffectByID("UI_levelup_wpn", m_audio);
                m_upgradeParticle.gameObject.SetActive(true);
                m_upgradeParticle.Play();
            }
            else
            {
                // Gold shortfall: marks the deficiency, tags the popup source and shows the gold
                // offer. It then reports the weapon name, the wpn_star value (held in weaponName)
                // and the current level.
                PresentModel.m_isDeficiency = true;
                DataReportManager.instance.POP_PLACE = DataReportManager.EN_ITEMSOURCE.ITEM_WEAPONUPGRADE;
                PopUiManager.GetInstance().ShowGoldGift();
                int weaponId = wpn_star.Instance().getIntById(curWpnStarID, "wpn_ID");
                int weaponName = wpn_star.Instance().getIntById(curWpnStarID, "wpn_star");
                string wpnid = wpnConfig.Instance().getById(weaponId.ToString(), "wpn_name");
                DataReportManager.instance.IntensifyCardPoint(wpnid, weaponName, levelData.Level);
            }
        }
        else
        {
            // Shown when materials are short. Gold is never passed to MoneyChange on this path.
            PopUiManager.GetInstance().ShowPresentPopUI(PopUiManager.EN_PopType.e_CustomDialog, "升级材料不足\n\n点击材料图标可以查看获取途径", false, 0);
        }
    }

    private void DiamondUpgrade()
    {
        // The diamond path checks and subtracts no materials; only IsDiamondEnough gates it. It
        // also sends no guide click event.
        if (GunLevelManager.Instance.IsDiamondEnough(levelData.NeedDiamond))
        {
            GuideStateManager.Instance().setLevelUpWpnTrue();
            GuideManager.Instance().SetGuideModeStatus(1);
            int previousCe;
            int curCe;
            ST_WEAPON previousWpn = WeaponDataManager.instance.GetWeaponData(curWpnStarID);
            previousCe = previousWpn.CE;
            GunLevelManager.Instance.SetGunLevel(curWpnStarID, levelData.Level + 1);
            curCe = WeaponDataManager.instance.GetWeaponData(curWpnStarID).CE;
            this.RecodeCE(previousCe, curCe);
            RefreshUI();
            UDActMgr.Instance.StatisticsData(EN_CDTYPE.UpgradeWeaponPart, 1);
            SaveManager.Instance.addWeaponUpNum(1);
            SaveManager.Instance.addDailyDataByType(GameDefine.DailyDataType.e_weaponUp, 1);
            PlayerDataManager.GetInstance().initWeapenData();
            vp_GlobalEvent.Send(EventName.FIGHTNUMCHANGE);
            AudioMusicManager.PlayEffectByID("UI_levelup_wpn", m_audio);
            m_upgradeParticle.gameObject.SetActive(true);
            m_upgradeParticle.Play();
        }
        else
        {
            // Mirrors the gold shortfall path, but passes the needed diamond amount to the gift
            // popup.
            PresentModel.m_isDeficiency = true;
            DataReportManager.instance.POP_PLACE = DataReportManager.EN_ITEMSOURCE.ITEM_WEAPONUPGRADE;
            PopUiManager.GetInstance().ShowDiamondGift((int)levelData.NeedDiamond);
            int weaponId = wpn_star.Instance().getIntById(curWpnStarID, "wpn_ID");
            int weaponName = wpn_star.Instance().getIntById(curWpnStarID, "wpn_star");
            string wpnid = wpnConfig.Instance().getById(weaponId.ToString(), "wpn_name");
            DataReportManager.instance.IntensifyCardPoint(wpnid, weaponName, levelData.Level);
        }
    }

    public void SetUIData(GunData data)
    {
        gunData = data;

        m_weaponName.text = wpnConfig.Instance().getById(gunData.WeaponID.ToString(), "type_name");
        m_typeName.text = wpnConfig.Instance().getById(gunData.WeaponID.ToString(), "wpn_name");
        m_introduceWeapon.text = wpnConfig.Instance().getById(gunData.WeaponID.ToString(), "wpn_introduce");
       //星级设置
        for (int i = 0; i < m_startArray.Length; i++)
        {
            // All stars are hidden first, so stars from an earlier call with a higher count do not
            // stay visible.
            m_startArray[i].gameObject.SetActive(false);
        }
        // WeaponStar must not exceed m_startArray.Length, or the indexing below throws.
        int star = gunData.WeaponStar;
        for (int i = 0; i < star; i++)
        {
            m_startArray[i].gameObject.SetActive(true);
            WeaponDataManager.instance.SetStars(m_startArray[i],star);
        }

        //当前武器ID
        curWpnStarID = gunData.WeaponID + "_" + gunData.WeaponStar;
        //武器星级
        int highStar = wpn_star.Instance().getIntById((gunData.WeaponID + "_" + star).ToString(), "highest_star");
        // Index 0 is the startbg transform itself. So a highest_star of 3 activates startbg and
        // the next three transforms.
        for (int i = 0; i < m_startbgArray.Length; i++)
        {
            m_startbgArray[i].gameObject.SetActive(false);
            if(i <= highStar)
            {
                m_startbgArray[i].gameObject.SetActive(true);
            }
        }
        // Runs last because RefreshUI needs both gunData and curWpnStarID.
        RefreshUI();
    }

    public void RefreshUI()
    {
        // The level is read from WeaponDataManager on every refresh, so the panel follows changes
        // made elsewhere, such as a data-change event.
        int level = WeaponDataManager.instance.GetParts(gunData.WeaponID).m_gunLevel;
        // levelData comes from GunLevelManager, while the displayed current and next values come
        // from WeaponDataManager.
        levelData = GunLevelManager.Instance.GetGunLevelData(curWpnStarID, level);
        int upLevel = level + 1;
        ST_WEAPON curWpnData = WeaponDataManager.instance.GetWeaponData(curWpnStarID);
        ST_WEAPON upWpnData = WeaponDataManager.instance.GetAssignWeaponData(curWpnStarID, upLevel);
        attributes[0].SetUIData("等    级:", level.ToString(), upLevel.ToString());
        attributes[1].SetUIData("火    力:", curWpnData.CE.ToString(), upWpnData.CE.ToString());
        attributes[2].SetUIData("伤    害:", curWpnData.Attack.ToString(), upWpnData.Attack.ToString());
        // Fractions are shown as percentages with two decimals, so 0.125 is shown as "12.50%".
        attributes[3].SetUIData("穿 透 率:", ((float)curWpnData.Penetrate * 100f).ToString("F2") + "%", ((float)upWpnData.Penetrate * 100f).ToString("F2") + "%");
        attributes[4].SetUIData("暴    击:", ((float)curWpnData.Crit * 100f).ToString("F2") + "%", ((float)upWpnData.Crit * 100f).ToString("F2") + "%");
        attributes[5].SetUIData("射    速:", curWpnData.FireRate.ToString("F2"), upWpnData.FireRate.ToString("F2"));
        attributes[6].SetUIData("弹夹容量:", curWpnData.MagazineSize.ToString(), upWpnData.MagazineSize.ToString());
        attributes[7].SetUIData("换弹速度:", curWpnData.ReloadSpeed.ToString("F3"), upWpnData.ReloadSpeed.ToString("F3"));
        attributes[8].SetUIData("精 准 度:", curWpnData.Accuracy.ToString(), upWpnData.Accuracy.ToString());
        attributes[9].SetUIData("后 座 力:", curWpnData.Recoil.ToString(), upWpnData.Recoil.ToString());

        // Rich-text colour tags mark the cost red when it exceeds the balance and white otherwise.
        // The diamond text below follows the same rule.
        if(levelData.NeedGold > PlayerDataManager.GetInstance().GoldMoney)
        {
            m_goldText.text = string.Format("<color=#ff0000>{0}</color>", levelData.NeedGold);
        }
        else
        {
            m_goldText.text = string.Format("<color=#ffffff>{0}</color>", levelData.NeedGold);
        }
        if(levelData.NeedDiamond > PlayerDataManager.GetInstance().Diamonds)
        {
            m_diamondText.text = string.Format("<color=#ff0000>{0}</color>", levelData.NeedDiamond);
        }
        else
        {
            m_diamondText.text = string.Format("<color=#ffffff>{0}</color>", levelData.NeedDiamond);
        }
        // A NeedDiamond of -1 hides the diamond button and moves the gold button from x 310 to x
        // 194.
        if(levelData.NeedDiamond != -1)
        {
            m_diamondUpgradeBtn.gameObject.SetActive(true);
            (m_goldUpgradeBtn.transform as RectTransform).anchoredPosition = new Vector2(310f, -50f);
        }
        else
        {
            m_diamondUpgradeBtn.gameObject.SetActive(false);
            (m_goldUpgradeBtn.transform as RectTransform).anchoredPosition = new Vector2(194f, -50f);
        }
        // Runs before the max-level branch, which then overrides the material-panel visibility
        // that LoadMaters sets.
        LoadMaters(levelData);


        // At level 40 or above, the rows switch to their max display and the upgrade controls are
        // hidden. Below 40, everything is restored, because the same panel is reused across
        // weapons.
        if(level >= 40)
        {
            for(int i=0; i < attributes.Length; i++)
            {
                attributes[i].MaxNeedHide();
            }
            m_goldUpgradeBtn.gameObject.SetActive(false);
            m_matersTitleGo.gameObject.SetActive(false);
            m_allButton.gameObject.SetActive(false);
            m_noMaters.SetActive(false);
            m_needMaters.SetActive(false);
            m_max.SetActive(true);
        }
        else
        {
            for (int i = 0; i < attributes.Length; i++)
            {
                attributes[i].NoMaxActive();
            }
            m_goldUpgradeBtn.gameObject.SetActive(true);
            m_matersTitleGo.gameObject.SetActive(true);
            m_allButton.gameObject.SetActive(true);
            m_max.SetActive(false);
        }

        // Uses activeInHierarchy, so the background is also hidden when an inactive parent hides
        // the gold button.
        m_bottmBG.SetActive(m_goldUpgradeBtn.gameObject.activeInHierarchy);
    }

    
    ///材料的加载，并显示出来
    private void LoadMaters(ST_GUNLEVEL data)
    {
        // When the count is zero or less, the "no materials" view is shown and the list is hidden.
        m_noMaters.SetActive(data.RequsetCount <= 0);
        m_needMaters.SetActive(data.RequsetCount > 0);
        m_horizontallGrid.gameObject.SetActive(data.RequsetCount > 0);
        // Hides every pooled item. The ones needed are reactivated below.
        for(int i=0; i < m_materItems.Count; i++)
        {
            m_materItems[i].gameObject.SetActive(false);
        }
        if(data.RequsetCount == 0)
        {
            return;
        }

        if(m_materItemPrefab == null)
        {
            // First load: the grid's "materItem" child becomes the template, and RequsetCount
            // clones are made. The template itself is not added to the pool.
            m_materItemPrefab = m_horizontallGrid.transform.FindChild("materItem").gameObject;
            for (int j = 0; j < data.RequsetCount; j++)
            {
                GameObject go = Instantiate(m_materItemPrefab) as GameObject;
                EquipMaterItem item = go.GetComponent<EquipMaterItem>();
                go.gameObject.SetActive(true);
                go.transform.SetParent(m_horizontallGrid.transform);
                go.transform.localPosition = Vector3.zero;
                go.transform.localRotation = Quaternion.identity;
                go.transform.localScale = Vector3.one;
                m_materItems.Add(item);
            }
        }
        else if(data.RequsetCount <= m_materItems.Count)
        {
            // The pool is large enough, so the first RequsetCount items are simply reactivated.
            for (int j = 0; j < data.RequsetCount; j++)
            {
                m_materItems[j].gameObject.SetActive(true);
            }
        }
        else
        {
            // The pool is too small, so all items are reactivated and the shortfall is cloned. The
            // second loop runs RequsetCount - Count times: with Count 2 and 4 needed, i takes the
            // values 1 and 2, making two clones and a pool of 4.
            for (int j = 0; j < m_materItems.Count; j++)
            {
                m_materItems[j].gameObject.SetActive(true);
            }
            for (int i = m_materItems.Count - 1; i < data.RequsetCount - 1; i++)
            {
                GameObject go = Instantiate(m_materItemPrefab) as GameObject;
                EquipMaterItem item = go.GetComponent<EquipMaterItem>();
                go.gameObject.SetActive(true);
                go.transform.parent = m_horizontallGrid.transform;
                go.transform.localPosition = Vector3.zero;
                go.transform.localRotation = Quaternion.identity;
                go.transform.localScale = Vector3.one;
                m_materItems.Add(item);
            }
        }
        // Binds the first RequsetCount pooled items to their material entries, in order.
        for (int i = 0; i < data.RequsetCount; i++)
        {
            m_materItems[i].InitUIByPartDAta(data.RequsetMaters[i]);
        }
    }
    /// <summary>
    /// 武力值改变记录
    /// </summary>
    /// <param name="lastCE"></param>
    /// <param name="CurCE"></param>
    private void RecodeCE(int lastCE, int CurCE)
    {
        // Resolves the weapon name through wpn_ID. weaponName holds the wpn_star column. The
        // change is reported with the weapon-upgrade source.
        int weaponId = wpn_star.Instance().getIntById(this.curWpnStarID, "wpn_ID");
        int weaponName = wpn_star.Instance().getIntById(this.curWpnStarID, "wpn_star");
        string weapon = wpnConfig.Instance().getById(weaponId.ToString(), "wpn_name");

        DataReportManager.instance.CEChange(weapon, weaponName, DataReportManager.EN_ITEMSOURCE.ITEM_WEAPONUPGRADE, lastCE, CurCE);
    }
}
