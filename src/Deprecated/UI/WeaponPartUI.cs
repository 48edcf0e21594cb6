/*
 * Drives the weapon part upgrade panel: it shows seven part buttons, the current and next stats of
 * the selected part, and runs gold, diamond and paid-to-max upgrades. Awake finds the widgets and
 * clones one button per part. OnEnable selects the first part and subscribes to payment and
 * data-change events. SetUIData supplies the GunData and star key that Refesh needs. Every upgrade
 * path reads the weapon's CE before and after changing part levels, reports the change, records
 * statistics, redraws, plays the effect and sends FIGHTNUMCHANGE. selectButtonGo, curData and
 * wpnStarID are the state these methods share.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class WeaponPartUI : MonoBehaviour
{
    /// <summary>
    /// Parts are numbered 1 to PARTSNUM and cast to EN_WEAPONPART, while m_partItems and
    /// partInfoNames are indexed by part minus one.
    /// </summary>
    const int PARTSNUM = 7;
    private Text m_curLevel;
    private Text m_nextLevel;
    private Text m_curFire;
    private Text m_nextFire;
    private Text m_curDamage;
    private Text m_nextDamage;
    private Text m_curAccuracy;
    private Text m_nextAccuracy;
    private Text m_needGold;
    private Text m_nameText;
    private Button m_partPrefab;
    private GridLayoutGroup m_partGrid;
    private Button[] m_partItems;
    private Button m_curSelectBtn;
    private Button m_upgradeBtn;
    private Button m_diamondUpgradeBtn;
    private Text m_diamondText;
    /// <summary>
    /// Label for the stat row whose values go into m_curAccuracy and m_nextAccuracy; Refesh picks
    /// the label from partInfoNames by the selected part.
    /// </summary>
    private Text m_localText_4;
    private HorizontalLayoutGroup m_horizontallGrid;
    private GameObject m_materItemPrefab;
    /// <summary>
    /// Pool of material slots that only grows; LoadMaters hides every slot and then shows the count
    /// it needs.
    /// </summary>
    private List<EquipMaterItem> m_materItems = new List<EquipMaterItem>();

    private Text m_typeName;
    private Text m_weaponName;
    /// <summary>
    /// Built in SetUIData as "WeaponID_WeaponStar", so weapon 3 at star 1 gives "3_1". It is the
    /// key for part levels, the all-max check and the wpn_star name lookups.
    /// </summary>
    private string wpnStarID;

    /// <summary>
    /// One label per part, read with PartIndex - 1, so the order must follow the EN_WEAPONPART
    /// values 1 to 7.
    /// </summary>
    private string[] partInfoNames = new string[]{
        "穿 透 率：",
        "弹夹容量：",
        "暴 击 率：",
        "后 座 力：",
        "精 准 度：",
        "射    速：",
        "换弹速度："
    };

    private GunData curData;

    /// <summary>
    /// GetComponentsInChildren also returns the "start" transform itself. SetUIData shows indices 0
    /// through WeaponStar.
    /// </summary>
    private Transform[] m_startArray;
    private Transform m_arrows;
    private Transform m_gold;
    private GameObject m_max;

    private AudioSource m_audio;
    public GameObject UpgradeEffectPrefab;
    private ParticleSystem m_upgradeParticle;

    /// <summary>
    /// Maps the 0-based part index to that button's "UpIdentify" child; filled once in Awake.
    /// </summary>
    private Dictionary<int, Transform> m_upIdentify = new Dictionary<int, Transform>();

    private Button m_onceButton;
    private Button m_allButton;

    private int m_weaponID;

    private GameObject m_noMaters;
    private GameObject m_needMaters;
    private Image m_partIcon;
    private Text m_levelText;

    /// <summary>
    /// Widgets are resolved by fixed hierarchy paths. If a child is renamed, Find returns null and
    /// the chained GetComponent call throws.
    /// </summary>
    void Awake()
    {
        m_partPrefab = transform.Find("part/grid/partItem").GetComponent<Button>();
        m_partGrid = transform.Find("part/grid").GetComponent<GridLayoutGroup>();

        m_curLevel = transform.Find("partInfo/level/curText").GetComponent<Text>();
        m_nextLevel = transform.Find("partInfo/level/nextText").GetComponent<Text>();

        m_curFire = transform.Find("partInfo/fire/curText").GetComponent<Text>();
        m_nextFire = transform.Find("partInfo/fire/nextText").GetComponent<Text>();

        m_curDamage = transform.Find("partInfo/damage/curText").GetComponent<Text>();
        m_nextDamage = transform.Find("partInfo/damage/nextText").GetComponent<Text>();

        m_curAccuracy = transform.Find("partInfo/accuracy/curText").GetComponent<Text>();
        m_nextAccuracy = transform.Find("partInfo/accuracy/nextText").GetComponent<Text>();

        m_needGold = transform.Find("partInfo/buttonGrid/upgradeButton/gold/costGoldNumber").GetComponent<Text>();

        m_localText_4 = transform.Find("partInfo/localize/Text_4").GetComponent<Text>();

        m_upgradeBtn = transform.Find("partInfo/buttonGrid/upgradeButton").GetComponent<Button>();
        m_diamondUpgradeBtn = transform.Find("partInfo/buttonGrid/diamondUpgrade").GetComponent<Button>();
        m_diamondText = transform.Find("partInfo/buttonGrid/diamondUpgrade/numText").GetComponent<Text>();

        m_horizontallGrid = transform.Find("partInfo/grid").GetComponent<HorizontalLayoutGroup>();

        m_typeName = transform.Find("name/typeNameText").GetComponent<Text>();
        m_weaponName = transform.Find("name/weaponNameText").GetComponent<Text>();

        m_startArray = transform.Find("start").GetComponentsInChildren<Transform>();

        m_nameText = transform.Find("partInfo/nameText").GetComponent<Text>();

        m_arrows = transform.Find("partInfo/arrow");
        m_gold = transform.Find("partInfo/buttonGrid/upgradeButton/gold");

        m_max = transform.Find("partInfo/max").gameObject;

        m_onceButton = transform.Find("onceButton").GetComponent<Button>();
        m_allButton = transform.Find("allButton").GetComponent<Button>();

        m_noMaters = transform.Find("partInfo/noMaters").gameObject;
        m_needMaters = transform.Find("partInfo/needMaters").gameObject;

        m_partIcon = transform.Find("partInfo/particon").GetComponent<Image>();
        m_levelText = transform.Find("partInfo/levelText").GetComponent<Text>();

        m_audio = GetComponent<AudioSource>();

        m_partItems = new Button[PARTSNUM];
        GameObject go;
        // Each clone is named by its 1-based part number. Refesh receives that name as partID and
        // checks it against "1", "2" and "3".
        for (int i = 1; i <= PARTSNUM; i++)
        {
            go = Instantiate(m_partPrefab.gameObject);
            go.SetActive(true);
            go.transform.SetParent(m_partGrid.transform);
            go.transform.localPosition = Vector3.zero;
            go.transform.localEulerAngles = Vector3.zero;
            go.transform.localScale = Vector3.one;
            go.name = i.ToString();
            m_partItems[i - 1] = go.GetComponent<Button>();
            // All seven buttons share one listener, so the clicked part is read from
            // EventSystem.current.currentSelectedGameObject.
            m_partItems[i - 1].onClick.AddListener(OnClickButtonGO);

            Transform upIdentify = go.transform.Find("UpIdentify");
            m_upIdentify.Add((i - 1), upIdentify);
        }

        // The upgrade effect is created once and reused. It stays hidden until an upgrade turns it
        // on and plays it, and OnDisable hides it again.
        go = Instantiate(UpgradeEffectPrefab) as GameObject;
        go.transform.SetParent(transform);
        m_upgradeParticle = go.GetComponent<ParticleSystem>();
        go.transform.localPosition = new Vector3(-200, 35, -160);
        go.SetActive(false);

        m_upgradeBtn.onClick.AddListener(GoldUpgrade);
        m_diamondUpgradeBtn.onClick.AddListener(DiamondUpgrade);
        m_onceButton.onClick.AddListener(OnePartUpgradeMax);
        m_allButton.onClick.AddListener(AllPartUpgradeMax);
    }

    /// <summary>
    /// The selected part item. Its CurData, NextData, PartIndex and WpnStarID feed Refesh and every
    /// upgrade path. OnEnable sets it before SetUIData calls Refesh with its name.
    /// </summary>
    UIPartItem selectButtonGo;
    void OnClickButtonGO()
    {
        // The previous selection is cancelled first, so only one item looks selected. If the
        // clicked object has no UIPartItem, selectButtonGo becomes null and OnDataChange then
        // skips its redraw.
        if (selectButtonGo != null)
        {
            selectButtonGo.Cancel();
        }
        selectButtonGo = EventSystem.current.currentSelectedGameObject.GetComponent<UIPartItem>();
        if (selectButtonGo != null)
        {
            selectButtonGo.Select();
            Refesh(selectButtonGo.name);
        }
    }

    void OnEnable()
    {
        // Clears the clip so no earlier sound is left on the source when the panel opens.
        m_audio.clip = null;
        // The first part is selected each time the panel is shown. Before SetUIData has run,
        // Refesh returns early because curData is still null.
        selectButtonGo = m_partItems[0].GetComponent<UIPartItem>();
        if (selectButtonGo != null)
        {
            selectButtonGo.Select();
            Refesh(selectButtonGo.name);
        }
        // These handlers are registered here and unregistered in OnDisable, so payment results and
        // data changes reach the panel only while it is active.
        vp_GlobalEvent<BuyManager.EN_KindType, EN_PAYSTATE>.Register(EventName.SDKPAYHANDLE, OnPayCallBack);
        vp_GlobalEvent.Register(EventName.PLAYERDATACHANGE, OnDataChange);
        vp_GlobalEvent<string, string>.Send("GuideSystemEventName", "EnterUI", "wpnLevelUpUI");
    }
    void OnDisable()
    {
        vp_GlobalEvent<BuyManager.EN_KindType, EN_PAYSTATE>.Unregister(EventName.SDKPAYHANDLE, OnPayCallBack);
        vp_GlobalEvent.Unregister(EventName.PLAYERDATACHANGE, OnDataChange);
        m_upgradeParticle.gameObject.SetActive(false);

        selectButtonGo.Cancel();
    }

    /// <summary>
    /// Redraws the selected part when player data changes, for example to recolour the gold cost.
    /// </summary>
    void OnDataChange()
    {
        if (selectButtonGo != null)
        {
            Refesh(selectButtonGo.name);
        }
    }

    void OnPayCallBack(BuyManager.EN_KindType arg1, EN_PAYSTATE arg2)
    {
        // Only a successful payment acts. The purchased kind chooses the single-part or all-part
        // maximum, and other kinds are ignored. The level change happens here, not when the button
        // is clicked.
        switch (arg2)
        {
            case EN_PAYSTATE.PAY_SUCESSED:
                {
                    if (arg1 == BuyManager.EN_KindType.e_OnceMaxLevel)
                    {
                        OnePartToMax();
                    }
                    else if (arg1 == BuyManager.EN_KindType.e_WEAPONALLMAX)
                    {
                        AllPartToMax();
                    }
                }
                break;
            default:
                break;
        }
    }

    public void SetUIData(GunData data)
    {
        curData = data;
        // For example, WeaponID 5 and WeaponStar 2 give the key "5_2".
        wpnStarID = string.Format("{0}_{1}", data.WeaponID, data.WeaponStar);
        m_weaponName.text = wpn_star.Instance().getById(wpnStarID, "type_name");
        m_typeName.text = wpn_star.Instance().getById(wpnStarID, "wpn_name");
        // Every star marker is hidden first, and then indices 0 through WeaponStar are shown,
        // which is WeaponStar + 1 entries. m_startArray must have more entries than WeaponStar.
        for (int i = 0; i < m_startArray.Length; i++)
        {
            m_startArray[i].gameObject.SetActive(false);
        }

        int count = (int)data.WeaponStar;
        for (int i = 0; i <= count; i++)
        {
            m_startArray[i].gameObject.SetActive(true);
        }
        // Uses the selection made in OnEnable, so this must not run before the panel has been
        // enabled.
        Refesh(selectButtonGo.name);
    }

    void Refesh(string partID)
    {
        // Without GunData there is no star key, so nothing is drawn.
        if (curData == null)
            return;
        // The all-max purchase button is hidden once every part of this weapon star is at its
        // maximum.
        m_allButton.gameObject.SetActive(!WeaponPartManager.Instance.IsAllPartAlReadyMax(wpnStarID));
        // All seven items are refreshed with their current and next level data before the detail
        // fields below are read from selectButtonGo.
        for (int i = 1; i <= PARTSNUM; i++)
        {
            int level = WeaponPartManager.Instance.GetWeaponPartLevel(wpnStarID, (EN_WEAPONPART)i);
            ST_WEAPONPART curPartData = WeaponPartManager.Instance.GetPartData(wpnStarID, i, level);
            // level + 1 gives the data shown in the "next" column.
            ST_WEAPONPART nextPartData = WeaponPartManager.Instance.GetPartData(wpnStarID, i, level + 1);
            m_partItems[i - 1].GetComponent<UIPartItem>().Refresh(curPartData, nextPartData, (EN_WEAPONPART)i, wpnStarID);
        }

        m_levelText.text = "Lv." + selectButtonGo.CurData.Level.ToString();
        m_nameText.text = selectButtonGo.CurData.PartName;

        m_partIcon.sprite = IconManager.Instance.GetSpriteByImgName(selectButtonGo.CurData.IconName);
        m_curLevel.text = selectButtonGo.CurData.Level.ToString();
        m_curFire.text = selectButtonGo.CurData.CE.ToString();
        m_curDamage.text = selectButtonGo.CurData.Attack.ToString();
        // Addition is formatted with three decimals by default. Parts "1" and "3" override this
        // below as a percentage, and part "2" as a plain number.
        m_curAccuracy.text = selectButtonGo.CurData.Addition.ToString("F3");

        m_nextLevel.text = selectButtonGo.NextData.Level.ToString();
        m_nextFire.text = selectButtonGo.NextData.CE.ToString();
        m_nextDamage.text = selectButtonGo.NextData.Attack.ToString();
        m_nextAccuracy.text = selectButtonGo.NextData.Addition.ToString();

        m_localText_4.text = partInfoNames[((int)selectButtonGo.PartIndex - 1)];
        m_diamondText.text = selectButtonGo.CurData.NeedDiamond.ToString();

        // The cost is red when NeedGold is more than the player's gold and white otherwise. For
        // example, a cost of 500 with 300 gold is red. The colour tags are rich text.
        if (selectButtonGo.CurData.NeedGold > PlayerDataManager.GetInstance().GoldMoney)
        {
            m_needGold.text = string.Format("<color=#ff0000>{0}</color>", selectButtonGo.CurData.NeedGold);
        }
        else
        {
            m_needGold.text = string.Format("<color=#ffffff>{0}</color>", selectButtonGo.CurData.NeedGold);
        }

        if (partID.Equals("1") || partID.Equals("3"))
        {
            // Addition is a fraction here, so 0.125 is shown as "12.50%".
            m_curAccuracy.text = ((float)selectButtonGo.CurData.Addition * 100).ToString("F2") + "%";
            m_nextAccuracy.text = ((float)selectButtonGo.NextData.Addition * 100).ToString("F2") + "%";
        }
        else if (partID.Equals("2"))
        {
            m_curAccuracy.text = selectButtonGo.CurData.Addition.ToString();
        }

        // RequsetCount sets how many material slots are shown for the current level.
        LoadMaters(selectButtonGo.CurData.RequsetCount, selectButtonGo.CurData);

        // A NeedDiamond of -1 means the level has no diamond price. The diamond button is then
        // hidden and the gold button moves to a different anchored position.
        if (selectButtonGo.CurData.NeedDiamond != -1)
        {
            m_diamondUpgradeBtn.gameObject.SetActive(true);
            (m_upgradeBtn.transform as RectTransform).anchoredPosition = new Vector2(310, -50);
        }
        else
        {
            m_diamondUpgradeBtn.gameObject.SetActive(false);
            (m_upgradeBtn.transform as RectTransform).anchoredPosition = new Vector2(200, -50);
        }

        // Level 40 is treated as the cap: next-level values, materials, arrows and all upgrade
        // buttons are hidden and the max marker is shown.
        if (selectButtonGo.CurData.Level == 40)
        {
            m_max.SetActive(true);
            m_nextLevel.gameObject.SetActive(false);
            m_nextFire.gameObject.SetActive(false);
            m_nextDamage.gameObject.SetActive(false);
            m_nextAccuracy.gameObject.SetActive(false);
            m_horizontallGrid.gameObject.SetActive(false);
            m_arrows.gameObject.SetActive(false);
            m_upgradeBtn.gameObject.SetActive(false);
            m_diamondUpgradeBtn.gameObject.SetActive(false);
            m_gold.gameObject.SetActive(false);
            m_onceButton.gameObject.SetActive(false);
            m_onceButton.gameObject.SetActive(false);
            m_noMaters.SetActive(false);
        }
        else
        {
            // The same widgets serve every part, so they must be shown again here after a capped
            // part was displayed. The diamond button is left as the NeedDiamond check above set
            // it.
            m_onceButton.interactable = true;
            m_onceButton.gameObject.SetActive(true);
            m_nextLevel.gameObject.SetActive(true);
            m_nextFire.gameObject.SetActive(true);
            m_nextDamage.gameObject.SetActive(true);
            m_nextAccuracy.gameObject.SetActive(true);
            m_horizontallGrid.gameObject.SetActive(true);
            m_arrows.gameObject.SetActive(true);
            m_upgradeBtn.gameObject.SetActive(true);
            m_gold.gameObject.SetActive(true);
            m_max.SetActive(false);
        }
    }

    /// <summary>
    /// Only starts the SDK purchase. The level change happens in OnePartToMax when OnPayCallBack
    /// gets a success.
    /// </summary>
    void OnePartUpgradeMax()
    {
        AudioMusicManager.PlayEffectByID("UI_button", m_audio, 0, false, false);
        GuideManager.Instance().SetGuideModeStatus(1);
        GuideStateManager.Instance().setLevelUpWpnTrue();
        BuyManager.GetInstance().m_payWay = DataReportManager.EN_PAY_WAY.POP_UP_WEAPON_MAXLEVEL;
        BuyManager.GetInstance().ShopBuy(BuyManager.EN_KindType.e_OnceMaxLevel, SdkDataManager.pos_wuQi, EN_PAYMENT.SDK);
    }

    /// <summary>
    /// Sets the selected part straight to level 40. CE is read before and after so that RecodeCE
    /// reports the change. The statistics count 40 no matter what the previous level was.
    /// </summary>
    void OnePartToMax()
    {
        GuideStateManager.Instance().setLevelUpWpnTrue();
        GuideManager.Instance().SetGuideModeStatus(1);
        GuideStateManager.Instance().setLevelUpWpnTrue();
        int oldCE;
        int newCE;
        {
            ST_WEAPON temp = WeaponDataManager.instance.GetWeaponData(selectButtonGo.WpnStarID);
            oldCE = temp.CE;
        }
        WeaponPartManager.Instance.SetWeaponPartLevel(selectButtonGo.WpnStarID, selectButtonGo.PartIndex, 40);

        {
            ST_WEAPON temp = WeaponDataManager.instance.GetWeaponData(selectButtonGo.WpnStarID);
            newCE = temp.CE;
        }
        RecodeCE(oldCE, newCE);
        UDActMgr.Instance.StatisticsData(EN_CDTYPE.UpgradeWeaponPart, 40);
        SaveManager.Instance.addWeaponUpNum(40);
        SaveManager.Instance.addDailyDataByType(GameDefine.DailyDataType.e_weaponUp, 40);
        AudioMusicManager.PlayEffectByID("UI_levelup_wpn", m_audio, 0, false, false);
        m_upgradeParticle.gameObject.SetActive(true);
        m_upgradeParticle.Play();
        // Refesh runs before initWeapenData and before FIGHTNUMCHANGE is sent to other listeners.
        Refesh(selectButtonGo.name);
        PlayerDataManager.GetInstance().initWeapenData();
        vp_GlobalEvent.Send(EventName.FIGHTNUMCHANGE);
    }

    /// <summary>
    /// Starts the all-part purchase; OnPayCallBack calls AllPartToMax when it succeeds.
    /// </summary>
    void AllPartUpgradeMax()
    {
        AudioMusicManager.PlayEffectByID("UI_button", m_audio, 0, false, false);
        BuyManager.GetInstance().ShopBuy(BuyManager.EN_KindType.e_WEAPONALLMAX, SdkDataManager.pos_wuQi, EN_PAYMENT.SDK);
    }

    void AllPartToMax()
    {
        GuideManager.Instance().SetGuideModeStatus(1);
        GuideStateManager.Instance().setLevelUpWpnTrue();
        int oldCE;
        int newCE;
        {
            ST_WEAPON temp = WeaponDataManager.instance.GetWeaponData(selectButtonGo.WpnStarID);
            oldCE = temp.CE;
        }
        // Raises every part of the selected weapon star to its maximum in a single call.
        WeaponPartManager.Instance.SetmaxWeaponData(selectButtonGo.WpnStarID);
        {
            ST_WEAPON temp = WeaponDataManager.instance.GetWeaponData(selectButtonGo.WpnStarID);
            newCE = temp.CE;
        }
        RecodeCE(oldCE, newCE);
        // 280 is PARTSNUM (7) times the level cap of 40. This path also calls saveWeaponLevel,
        // which the other upgrade paths do not call here.
        SaveManager.Instance.addWeaponUpNum(280);
        SaveManager.Instance.addDailyDataByType(GameDefine.DailyDataType.e_weaponUp, 280);
        SaveManager.Instance.saveWeaponLevel();
        Refesh(selectButtonGo.name);
        UDActMgr.Instance.StatisticsData(EN_CDTYPE.UpgradeWeaponPart, 280);
        m_upgradeParticle.gameObject.SetActive(true);
        m_upgradeParticle.Play();
        PlayerDataManager.GetInstance().initWeapenData();
        vp_GlobalEvent.Send(EventName.FIGHTNUMCHANGE);
    }

    /// <summary>
    /// Shows requestCount material slots and fills them from data.RequsetMaters, so that array
    /// needs at least requestCount entries.
    /// </summary>
    void LoadMaters(int requestCount, ST_WEAPONPART data)
    {
        // With a count of 0, the "no materials" placeholder is shown, every slot is hidden and the
        // method returns.
        m_noMaters.SetActive(requestCount == 0);
        m_needMaters.SetActive(requestCount > 0);
        for (int i = 0; i < m_materItems.Count; i++)
        {
            m_materItems[i].gameObject.SetActive(false);
        }
        if (requestCount == 0)
            return;
        // A null template marks the first call that needs slots. The template is the "materItem"
        // child of the grid, and requestCount clones of it are made.
        if (m_materItemPrefab == null)
        {
            m_materItemPrefab = m_horizontallGrid.transform.FindChild("materItem").gameObject;
            for (int i = 0; i < requestCount; i++)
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
        else
        {
            // When the pool is large enough, only the first requestCount slots are shown again.
            if (requestCount <= m_materItems.Count)
            {
                for (int i = 0; i < requestCount; i++)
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
                // Starting at Count - 1 and stopping before requestCount - 1 adds requestCount -
                // Count clones. With 2 pooled and 4 needed, i takes the values 1 and 2, so two
                // clones are added and the pool reaches 4.
                for (int i = m_materItems.Count - 1; i < requestCount - 1; i++)
                {
                    GameObject go = Instantiate(m_materItemPrefab);
                    EquipMaterItem item = go.GetComponent<EquipMaterItem>();
                    go.gameObject.SetActive(true);
                    go.transform.parent = m_horizontallGrid.transform;
                    go.transform.localPosition = Vector3.zero;
                    go.transform.localRotation = Quaternion.identity;
                    go.transform.localScale = Vector3.one;
                    m_materItems.Add(item);
                }
            }
        }
        // Slots are bound only after the pool has reached the needed size.
        for (int i = 0; i < requestCount; i++)
        {
            m_materItems[i].InitUIByPartDAta(data.RequsetMaters[i]);
        }
    }
    private void GoldUpgrade()
    {
        // Guide events are sent on every click, before any check.
        vp_GlobalEvent<int>.Send("GUIDE_FINISH", 50);
        vp_GlobalEvent<string, string>.Send("GuideSystemEventName", "ClickButton", "info/buttonGrid/goldUpgrade");

        AudioMusicManager.PlayEffectByID("UI_button", m_audio, 0, false, false);
        // The checks run in order: materials, then gold, then IsSuccess. When IsSuccess returns
        // false, nothing further happens and no message is shown.
        if (WeaponPartManager.Instance.IsMaterEnough(selectButtonGo.CurData))
        {
            if (WeaponPartManager.Instance.IsGoldEnough((int)selectButtonGo.CurData.NeedGold))
            {
                if (WeaponPartManager.Instance.IsSuccess(selectButtonGo.CurData))
                {
                    GuideManager.Instance().SetGuideModeStatus(1);
                    GuideStateManager.Instance().setLevelUpWpnTrue();
                    int oldCE;
                    int newCE;
                    {
                        ST_WEAPON temp = WeaponDataManager.instance.GetWeaponData(selectButtonGo.WpnStarID);
                        oldCE = temp.CE;
                    }
                    // Materials are spent only on this success path, before the level is raised by
                    // one.
                    WeaponPartManager.Instance.CostPartMater(selectButtonGo.CurData);
                    WeaponPartManager.Instance.SetWeaponPartLevel(selectButtonGo.WpnStarID, selectButtonGo.PartIndex, selectButtonGo.CurData.Level + 1);

                    {
                        ST_WEAPON temp = WeaponDataManager.instance.GetWeaponData(selectButtonGo.WpnStarID);
                        newCE = temp.CE;
                    }

                    RecodeCE(oldCE, newCE);
                    Refesh(selectButtonGo.name);
                    AudioMusicManager.PlayEffectByID("UI_levelup_wpn", m_audio, 0, false, false);
                    m_upgradeParticle.gameObject.SetActive(true);
                    m_upgradeParticle.Play();
                    UDActMgr.Instance.StatisticsData(EN_CDTYPE.UpgradeWeaponPart, 1);
                    SaveManager.Instance.addWeaponUpNum(1);
                    SaveManager.Instance.addDailyDataByType(GameDefine.DailyDataType.e_weaponUp, 1);
                    PlayerDataManager.GetInstance().initWeapenData();
                    vp_GlobalEvent.Send(EventName.FIGHTNUMCHANGE);
                }


            }
            else
            {
                // The shortage flag and the report source are set before the gold gift popup
                // opens.
                PresentModel.m_isDeficiency = true;
                DataReportManager.instance.POP_PLACE = DataReportManager.EN_ITEMSOURCE.ITEM_WEAPONUPGRADE;
                PopUiManager.GetInstance().ShowGoldGift();

            }
        }
        else
        {
            // Shows a dialog saying materials are missing and that tapping a material icon shows
            // where to get it.
            PopUiManager.GetInstance().ShowPresentPopUI(PopUiManager.EN_PopType.e_CustomDialog, "升级材料不足\n\n点击材料图标可以查看获取途径", false, 0);
        }
    }

    /// <summary>
    /// The diamond path has no material check and no IsSuccess roll; with enough diamonds the level
    /// always rises by one.
    /// </summary>
    private void DiamondUpgrade()
    {
        AudioMusicManager.PlayEffectByID("UI_button", m_audio, 0, false, false);
        if (WeaponPartManager.Instance.IsDiamondEnough((int)selectButtonGo.CurData.NeedDiamond))

        {
            GuideManager.Instance().SetGuideModeStatus(1);
            GuideStateManager.Instance().setLevelUpWpnTrue();
            int oldCE;
            int newCE;
            {
                ST_WEAPON temp = WeaponDataManager.instance.GetWeaponData(selectButtonGo.WpnStarID);
                oldCE = temp.CE;
            }
            WeaponPartManager.Instance.SetWeaponPartLevel(selectButtonGo.WpnStarID, selectButtonGo.PartIndex, selectButtonGo.CurData.Level + 1);
            {
                ST_WEAPON temp = WeaponDataManager.instance.GetWeaponData(selectButtonGo.WpnStarID);
                newCE = temp.CE;
            }
            RecodeCE(oldCE, newCE);
            Refesh(selectButtonGo.name);
            AudioMusicManager.PlayEffectByID("UI_levelup_wpn", m_audio, 0, false, false);
            m_upgradeParticle.gameObject.SetActive(true);
            m_upgradeParticle.Play();
            UDActMgr.Instance.StatisticsData(EN_CDTYPE.UpgradeWeaponPart, 1);
            SaveManager.Instance.addWeaponUpNum(1);
            SaveManager.Instance.addDailyDataByType(GameDefine.DailyDataType.e_weaponUp, 1);
            PlayerDataManager.GetInstance().initWeapenData();
            vp_GlobalEvent.Send(EventName.FIGHTNUMCHANGE);

        }
        else
        {
            PresentModel.m_isDeficiency = true;
            DataReportManager.instance.POP_PLACE = DataReportManager.EN_ITEMSOURCE.ITEM_WEAPONUPGRADE;
            // m_diamondText holds the NeedDiamond value that Refesh wrote, so the popup receives
            // the required amount.
            PopUiManager.GetInstance().ShowDiamondGift(int.Parse(m_diamondText.text));

        }
    }

    /// <summary>
    /// Reports a CE change under the weapon's wpn_name looked up by WeaponID alone, with the star
    /// passed separately, for example a change from 1200 to 1350.
    /// </summary>
    void RecodeCE(int lastCE, int CurCE)
    {
        string weaponNameID = wpnConfig.Instance().getById(curData.WeaponID.ToString(), "wpn_name");
        int star = (int)curData.WeaponStar;
        DataReportManager.instance.CEChange(weaponNameID, star, DataReportManager.EN_ITEMSOURCE.ITEM_WEAPONUPGRADE, lastCE, CurCE);
    }
}
