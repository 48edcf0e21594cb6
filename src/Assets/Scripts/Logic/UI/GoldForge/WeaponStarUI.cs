/*
 * Drives the star-upgrade and breakthrough panel for one GunData. SetWeaponUI builds the
 * "weaponID_star" keys for the current and next star and draws the header and star icons.
 * UpdateStarInfoUI then loads three ST_WEAPON rows (current stats, next-star stats and the current
 * cost row) and fills the comparison, cost and material views. It switches to the breakthrough
 * layout or the max layout when the star count calls for it. Button handlers ask WeaponStarManager
 * to perform an upgrade or breakthrough, show a success board built from the pre-upgrade rows,
 * write the new star back through WeaponDataManager and redraw. While enabled, the panel also
 * redraws on every PLAYERDATACHANGE event.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class WeaponStarUI : MonoBehaviour
{

    private const int PARTSNUM = 7;

    //升级星级信息
    private Text m_curStar;
    private GameObject m_starToImage;
    private Text m_nextStar;
    private Text m_curCE, m_curAttack, m_curPenetrate, m_curCrit;
    private Text m_curFireRate, m_curMagazineSize, m_curReloadSpeed, m_curAccuracy, m_curRecoil;
    private Text m_nextCE, m_nextAttack, m_nextPenetrate, m_nextCrit, m_nextFireRate, m_nextMagazineSize,m_nextReloadSpeed, m_nextAccuracy, m_nextRecoil;
    private Text m_MaxStar;
    private Text m_needGold;
    private Button m_upgradeBtn;
    private Button m_diamondUpgradeBtn;
    private Text m_diamondText;
    /// <summary>
    /// Diamond price of the quick star upgrade, cached from the cost row in UpdateStarInfoUI and
    /// passed to ShowDiamondGift when a diamond upgrade or diamond breakthrough fails.
    /// </summary>
    private int m_needDiamond;
    private HorizontalLayoutGroup m_horizontallGrid;
    private GameObject m_materItemPrefab;
    /// <summary>
    /// Pool of material slots cloned from the grid's materItem template. LoadMaters hides all of
    /// them, turns back on only as many as the current request needs, and grows the pool when it is
    /// too small.
    /// </summary>
    private List<EquipMaterItem> m_materItems = new List<EquipMaterItem>();
    private Text m_typeName;
    private Text m_weaponName;
    /// <summary>
    /// Star icon Images under start. The first WeaponStar entries are lit, so the number of Images
    /// bounds the star value this panel can draw.
    /// </summary>
    private Image[] m_startArray;
    private Transform m_gold;
    private GameObject m_max;

    private AudioSource m_audio;

    public GameObject UpgradeEffectPrefab;
    private ParticleSystem m_upgradeParticle;

    //部件属性
    private int m_weaponID;
    /// <summary>
    /// Key of the form weaponID_star, e.g. 1001_3, used to look up the stat and cost rows and
    /// passed to every WeaponStarManager call.
    /// </summary>
    private string m_weaponStarID;
    /// <summary>
    /// Same key form for the star returned by GetNextWeaponStar, used only to read the next-star
    /// stat row.
    /// </summary>
    private string m_nextWeaponStarID;
    private GameObject m_noMaters;
    private GameObject m_needMaters;

    //升级箭头
    private Transform m_panelAll;
    /// <summary>
    /// ToImage arrow under each stat row, filled in Awake in the child order of PanelAll.
    /// </summary>
    private GameObject[] m_arrows;

    //进阶信息
    private Button m_freeButton;

    private UIStarSuccess m_starSuccess;

    //介绍
    private Text m_introduceText;

    /// <summary>
    /// Stat row for the current star.
    /// </summary>
    private ST_WEAPON st;
    /// <summary>
    /// Stat row for the next star; together with st it feeds the comparison columns and the success
    /// board.
    /// </summary>
    private ST_WEAPON nst;
    /// <summary>
    /// Cost row for the current star (gold, diamonds, materials and breakthrough costs).
    /// OpenBreakThroughPanel and CloseBreakThroughPanel flip its m_loadBreak flag, which LoadMaters
    /// reads.
    /// </summary>
    private ST_WEAPON sst;

    //突破
    private GameObject m_breakThroughImage;
    private Button m_diamondBreakBtn;
    private Button m_goldBreakBtn;
    private Text m_breakGold;
    private Text m_breakDiamond;


    private UIBreakSuccess m_breakSuccess;

    //强化信息板
    private GameObject m_star;
    private GameObject m_scrollProperty;
    private GameObject m_scrollBG;
    private GameObject m_bottmBG;
    private GameObject m_consumeText;

    /// <summary>
    /// Transforms under startbg. GetComponentsInChildren includes startbg itself at index 0, so
    /// SetWeaponUI's i &lt;= a test shows the root plus a descendants.
    /// </summary>
    private Transform[] m_startbgArray;

    private enum UPGRADE_TYPE
    {
        StarUpgrade = 0,
        BreakUpgrade = 1
    }
    private GunData curData;

    /// <summary>
    /// Caches every widget by hierarchy path, so renaming or moving a child in the prefab makes
    /// Find return null and the GetComponent call throw here. It also wires the button listeners
    /// once and leaves the breakthrough widgets hidden.
    /// </summary>
    void Awake()
    {
        //升级介绍
        m_introduceText = transform.Find("introduce/weaponText").GetComponent<Text>();

        //升级星级信息
        m_curStar = transform.Find("info/Star/curText").GetComponent<Text>();
        m_starToImage = transform.Find("info/Star/ToImage").gameObject;

        //属性项目（当前：“当前属性值”；下一级：“箭头”+“下一级属性值”）
        m_curCE = transform.Find("info/scrollProperty/PanelAll/CE/Text").GetComponent<Text>();
        m_curAttack = transform.Find("info/scrollProperty/PanelAll/Attack/Text").GetComponent<Text>();
        m_curPenetrate = transform.Find("info/scrollProperty/PanelAll/Penetrate/Text").GetComponent<Text>();
        m_curCrit = transform.Find("info/scrollProperty/PanelAll/Crit/Text").GetComponent<Text>();
        m_curFireRate = transform.Find("info/scrollProperty/PanelAll/FireRate/Text").GetComponent<Text>();
        m_curMagazineSize = transform.Find("info/scrollProperty/PanelAll/MagazineSize/Text").GetComponent<Text>();
        m_curReloadSpeed = transform.Find("info/scrollProperty/PanelAll/ReloadSpeed/Text").GetComponent<Text>();
        m_curAccuracy = transform.Find("info/scrollProperty/PanelAll/Accuracy/Text").GetComponent<Text>();
        m_curRecoil = transform.Find("info/scrollProperty/PanelAll/Recoil/Text").GetComponent<Text>();

        m_nextStar = transform.Find("info/Star/nextText").GetComponent<Text>();
        m_nextCE = transform.Find("info/scrollProperty/PanelAll/CE/nextText").GetComponent<Text>();
        m_nextAttack = transform.Find("info/scrollProperty/PanelAll/Attack/nextText").GetComponent<Text>();
        m_nextPenetrate = transform.Find("info/scrollProperty/PanelAll/Penetrate/nextText").GetComponent<Text>();
        m_nextCrit = transform.Find("info/scrollProperty/PanelAll/Crit/nextText").GetComponent<Text>();
        m_nextFireRate = transform.Find("info/scrollProperty/PanelAll/FireRate/nextText").GetComponent<Text>();
        m_nextMagazineSize = transform.Find("info/scrollProperty/PanelAll/MagazineSize/nextText").GetComponent<Text>();
        m_nextReloadSpeed = transform.Find("info/scrollProperty/PanelAll/ReloadSpeed/nextText").GetComponent<Text>();
        m_nextAccuracy = transform.Find("info/scrollProperty/PanelAll/Accuracy/nextText").GetComponent<Text>();
        m_nextRecoil = transform.Find("info/scrollProperty/PanelAll/Recoil/nextText").GetComponent<Text>();

        m_MaxStar = transform.Find("info/BreakThroughImage/leve").GetComponent<Text>();

        m_panelAll = transform.Find("info/scrollProperty/PanelAll");
        // One slot per stat row; each child of PanelAll must have a ToImage child.
        m_arrows = new GameObject[m_panelAll.childCount];
        for (int i = 0; i < m_panelAll.childCount; i++)
        {
            m_arrows[i] = m_panelAll.GetChild(i).FindChild("ToImage").gameObject;
        }

        m_needGold = transform.Find("info/buttonGrid/upgradeButton/gold/costGoldNumber").GetComponent<Text>();
        m_upgradeBtn = transform.Find("info/buttonGrid/upgradeButton").GetComponent<Button>();
        m_diamondUpgradeBtn = transform.Find("info/buttonGrid/diamondUpgrade").GetComponent<Button>();
		m_diamondText = transform.Find("info/buttonGrid/diamondUpgrade/numText").GetComponent<Text>();

        m_horizontallGrid = transform.Find("info/grid").GetComponent<HorizontalLayoutGroup>();

        m_typeName = transform.Find("name/typeNameText").GetComponent<Text>();
        m_weaponName = transform.Find("name/weaponNameText").GetComponent<Text>();
        m_startArray = transform.Find("start").GetComponentsInChildren<Image>();

        m_startbgArray = transform.FindChild("startbg").GetComponentsInChildren<Transform>();

        m_gold = transform.Find("info/buttonGrid/upgradeButton/gold");
        m_freeButton = transform.Find("info/freeButton").GetComponent<Button>();
        m_max = transform.Find("info/max").gameObject;

        // Listeners are added in Awake rather than OnEnable, so re-enabling the panel does not
        // register them twice.
        m_upgradeBtn.onClick.AddListener(UpgradePart);
        m_diamondUpgradeBtn.onClick.AddListener(DiamondUpgrade);

        m_freeButton.onClick.AddListener(FreeUpgrade);

        m_noMaters = transform.Find("info/noMaters").gameObject;
        m_needMaters = transform.Find("info/needMaters").gameObject;

        m_bottmBG = transform.Find("info/ButtonBGImage").gameObject;

        m_audio = GetComponent<AudioSource>();

        //突破ui
        m_breakThroughImage = transform.Find("info/BreakThroughImage").gameObject;
        m_goldBreakBtn = transform.Find("info/buttonGrid/goldBreak").GetComponent<Button>();
        m_diamondBreakBtn = transform.Find("info/buttonGrid/diamondBreak").GetComponent<Button>();
        m_breakGold = transform.Find("info/buttonGrid/goldBreak/gold/costGoldNumber").GetComponent<Text>();
        m_breakDiamond = transform.Find("info/buttonGrid/diamondBreak/numText").GetComponent<Text>();

        m_goldBreakBtn.onClick.AddListener(GoldBreak);
        m_diamondBreakBtn.onClick.AddListener(DiamondBreak);
        m_breakThroughImage.SetActive(false);
        m_diamondBreakBtn.gameObject.SetActive(false);
        m_goldBreakBtn.gameObject.SetActive(false);

        m_consumeText = transform.Find("info/consumeText").gameObject;
        m_consumeText.SetActive(false);

        m_star = transform.Find("info/Star").gameObject;
        m_scrollProperty = transform.Find("info/scrollProperty").gameObject;
        m_scrollBG = transform.Find("info/scrollBG").gameObject;

        // UpgradeEffectPrefab must be assigned in the inspector. The effect is created once,
        // parented to this panel at a fixed local offset, and kept inactive until an upgrade plays
        // it.
        GameObject particle = GameObject.Instantiate(UpgradeEffectPrefab);
        particle.transform.SetParent(transform);
        m_upgradeParticle = particle.GetComponent<ParticleSystem>();
        particle.transform.localPosition = new Vector3(-200f, 35f, -160f);
        particle.SetActive(false);
    }

    /// <summary>
    /// Clears the audio clip and subscribes to PLAYERDATACHANGE so the cost colors and the rest of
    /// the panel redraw when player data changes. UpdateStarInfoUI reads curData, so SetWeaponUI
    /// must have run before such an event arrives.
    /// </summary>
    void OnEnable()
    {
        m_audio.clip = null;
        vp_GlobalEvent.Register(EventName.PLAYERDATACHANGE, UpdateStarInfoUI);
    }
    /// <summary>
    /// Undoes OnEnable's subscription, hides the upgrade effect and restores the normal upgrade
    /// layout so the panel does not reopen in breakthrough mode. CloseBreakThroughPanel writes
    /// sst.m_loadBreak, so sst must already have been loaded.
    /// </summary>
    void OnDisable()
    {
        m_audio.clip = null;
        m_upgradeParticle.gameObject.SetActive(false);
        vp_GlobalEvent.Unregister(EventName.PLAYERDATACHANGE, UpdateStarInfoUI);
        CloseBreakThroughPanel();
    }

    /// <summary>
    /// Stores the weapon, rebuilds both lookup keys, draws the header and star icons, then runs the
    /// full refresh. It is called again after every star upgrade so the keys move to the new star.
    /// </summary>
    public void SetWeaponUI(GunData data)
    {
        curData = data;
        m_weaponID = (int)curData.WeaponID;
        // For WeaponID 1001 at star 3 the current key is 1001_3; the next key uses the star number
        // that WeaponStarManager derives from the current key.
        m_weaponStarID = curData.WeaponID + "_" + curData.WeaponStar;
        m_nextWeaponStarID = m_weaponID + "_" + WeaponStarManager.Instance.GetNextWeaponStar(m_weaponStarID);

        //星级信息
        m_typeName.text = wpnConfig.Instance().getById(m_weaponID.ToString(), "wpn_name");
        m_weaponName.text = wpnConfig.Instance().getById(m_weaponID.ToString(), "type_name");

        m_introduceText.text = wpnConfig.Instance().getById(m_weaponID.ToString(), "wpn_introduce");

        // Highest star allowed for this weapon at its current star, read from the wpn_star table.
        m_MaxStar.text = wpn_star.Instance().getIntById((m_weaponID + "_" + curData.WeaponStar).ToString(), "highest_star").ToString();

        //数据更新
        for (int i = 0; i < m_startArray.Length; i++)
        {
            // Every icon is hidden first so that a lower star count after a refresh leaves no
            // stale icons lit.
            m_startArray[i].gameObject.SetActive(false);
        }
        int weaponStar = data.WeaponStar;
        for (int i = 0; i < weaponStar; i++)
        {
            // Lights icons 0 through WeaponStar-1; WeaponStar must not exceed the number of Images
            // under start.
            m_startArray[i].gameObject.SetActive(true);
            WeaponDataManager.instance.SetStars(m_startArray[i], weaponStar);
        }

        int a = wpn_star.Instance().getIntById((m_weaponID + "_" + weaponStar).ToString(), "highest_star");
        for (int i = 0; i < m_startbgArray.Length; i++)
        {
            m_startbgArray[i].gameObject.SetActive(false);
            // With a = 7, indices 0 through 7 stay active: the startbg root plus seven slot
            // backgrounds.
            if(i <= a){
                m_startbgArray[i].gameObject.SetActive(true);
            }
        }
        
        UpdateStarInfoUI();
    }
    /// <summary>
    /// Full redraw, also used as the PLAYERDATACHANGE handler. UpgradeShow first restores the
    /// ordinary layout, then stats and costs are written, and only afterwards does the breakthrough
    /// or max branch hide what does not apply. Reversing that order would leave hidden parts
    /// showing.
    /// </summary>
    void UpdateStarInfoUI()
    {
        UpgradeShow();

        // st and nst come from WeaponDataManager and sst from WeaponStarManager, keyed by the
        // current or next key.
        st = WeaponDataManager.instance.GetWeaponData(m_weaponStarID);
        nst = WeaponDataManager.instance.GetWeaponData(m_nextWeaponStarID);
        sst = WeaponStarManager.Instance.GetWeaponData(m_weaponStarID);

        m_curStar.text = curData.WeaponStar + " 星";
        m_curCE.text = "" + st.CE;
        m_curAttack.text = "" + st.Attack;
        // Penetrate and Crit are fractions shown as percentages with two decimals, e.g. 0.125
        // becomes 12.50%.
        m_curPenetrate.text = (st.Penetrate * 100).ToString("F2") + "%";
        m_curCrit.text = (st.Crit * 100).ToString("F2") + "%";
        m_curFireRate.text = "" + st.FireRate;
        m_curMagazineSize.text = "" + st.MagazineSize;
        m_curReloadSpeed.text = "" + st.ReloadSpeed;
        m_curAccuracy.text = "" + st.Accuracy;
        m_curRecoil.text = "" + st.Recoil;

        m_nextStar.text = nst.Star + " 星";
        m_nextCE.text = "" + nst.CE;
        m_nextAttack.text = "" + nst.Attack;
        m_nextPenetrate.text = (nst.Penetrate * 100).ToString("F2") + "%";
        m_nextCrit.text = (nst.Crit * 100).ToString("F2") + "%";
        m_nextFireRate.text = "" + nst.FireRate;
        m_nextMagazineSize.text = "" + nst.MagazineSize;
        m_nextReloadSpeed.text = "" + nst.ReloadSpeed;
        m_nextAccuracy.text = "" + nst.Accuracy;
        m_nextRecoil.text = "" + nst.Recoil;
        m_diamondText.text = sst.NeedDiamond + "";
        // Cached for the diamond purchase popup used on failure.
        m_needDiamond = (int)sst.NeedDiamond;
        // Each cost turns red when it exceeds the player's balance and stays white otherwise; a
        // cost equal to the balance counts as affordable.
        if (sst.m_needGold > PlayerDataManager.GetInstance().GoldMoney)
        {
            m_needGold.text = string.Format("<color=#ff0000>{0}</color>", sst.m_needGold);
        }
        else
        {
            m_needGold.text = string.Format("<color=#ffffff>{0}</color>", sst.m_needGold);
        }

        if (sst.NeedDiamond > PlayerDataManager.GetInstance().Diamonds)
        {
            m_diamondText.text = string.Format("<color=#ff0000>{0}</color>", sst.NeedDiamond);
        }
        else 
        {
            m_diamondText.text = string.Format("<color=#ffffff>{0}</color>", sst.NeedDiamond);
        }

        // A weapon at star 7 or more that has not broken through (WeaponBreak 0) gets the
        // breakthrough layout with break materials. Otherwise it gets the normal layout with
        // m_reqestCount star-upgrade materials.
        if (curData.WeaponStar >= 7 && curData.WeaponBreak == 0)
        {
            OpenBreakThroughPanel();
        }
        else {
            CloseBreakThroughPanel();
            LoadMaters(sst.m_reqestCount, sst);          
        }
        // Once the star reaches the table's highest star, MaxShow overrides whatever the branch
        // above showed.
        int a = wpn_star.Instance().getIntById((curData.WeaponID + "_" + curData.WeaponStar).ToString(), "highest_star");
        if (curData.WeaponStar >= a)
        {
            MaxShow();
        }
        PlayerDataManager.GetInstance().initWeapenData();
    }

    /// <summary>
    /// Swaps the star comparison and upgrade buttons for the breakthrough image and the gold and
    /// diamond breakthrough buttons, colors both breakthrough prices against the balances, then
    /// loads the break materials. m_loadBreak is set before LoadMaters because that flag selects
    /// m_breakMaters over m_requestMaters.
    /// </summary>
    private void OpenBreakThroughPanel()
    {
        m_breakThroughImage.SetActive(true);
        m_star.SetActive(false);
        m_scrollProperty.SetActive(false);
        m_scrollBG.SetActive(false);
        sst.m_loadBreak = true;
        m_diamondBreakBtn.gameObject.SetActive(true);
        m_goldBreakBtn.gameObject.SetActive(true);
        m_upgradeBtn.gameObject.SetActive(false);
        m_diamondUpgradeBtn.gameObject.SetActive(false);
        m_consumeText.SetActive(true);

        if (sst.m_breakDiamond > PlayerDataManager.GetInstance().Diamonds)
        {
            m_breakDiamond.text = string.Format("<color=#ff0000>{0}</color>", sst.m_breakDiamond);
        }
        else {
            m_breakDiamond.text = string.Format("<color=#ffffff>{0}</color>", sst.m_breakDiamond);
        }
        
        if (sst.m_breakGold > PlayerDataManager.GetInstance().GoldMoney)
        {
            m_breakGold.text = string.Format("<color=#ff0000>{0}</color>", sst.m_breakGold);
        }
        else {
            m_breakGold.text = string.Format("<color=#ffffff>{0}</color>", sst.m_breakGold);
        }
        LoadMaters(sst.m_breakCount, sst);
    }
    /// <summary>
    /// Inverse of OpenBreakThroughPanel. It clears m_loadBreak so the next LoadMaters reads the
    /// star-upgrade materials, but it does not reload materials itself.
    /// </summary>
    private void CloseBreakThroughPanel()
    {
        m_breakThroughImage.SetActive(false);
        m_star.SetActive(true);
        m_scrollProperty.SetActive(true);
        m_scrollBG.SetActive(true);
        sst.m_loadBreak = false;
        m_diamondBreakBtn.gameObject.SetActive(false);
        m_goldBreakBtn.gameObject.SetActive(false);

        m_upgradeBtn.gameObject.SetActive(true);
        m_diamondUpgradeBtn.gameObject.SetActive(true);
        m_consumeText.SetActive(false);
    }
    /// <summary>
    /// Final-star layout: shows only the max marker and hides the stat comparison, costs, buttons
    /// and material grid. It must run after anything that re-shows those parts, since UpgradeShow
    /// and CloseBreakThroughPanel turn them back on.
    /// </summary>
    private void MaxShow()
    {
        m_horizontallGrid.gameObject.SetActive(false);
        m_upgradeBtn.gameObject.SetActive(false);
        m_diamondUpgradeBtn.gameObject.SetActive(false);
        m_gold.gameObject.SetActive(false);
        m_max.SetActive(true);

        m_bottmBG.SetActive(false);
        m_noMaters.SetActive(false);
        m_needMaters.SetActive(false);
        m_star.SetActive(false);
        m_scrollProperty.SetActive(false);
        m_scrollBG.SetActive(false);
    }

    //小于最高星级显示
    private void UpgradeShow()
    {
        // Resets to the below-max layout: next-star values and arrows, the material grid, both
        // upgrade buttons and the gold cost are visible, and the max marker and free button are
        // hidden. ShowFree has to be called again after a refresh to bring the free button back.
        m_starToImage.SetActive(true);
        for (int i = 0; i < m_arrows.Length; i++)
        {
            m_arrows[i].SetActive(true);
        }
        m_nextStar.gameObject.SetActive(true);
        m_nextCE.gameObject.SetActive(true);
        m_nextAttack.gameObject.SetActive(true);
        m_nextPenetrate.gameObject.SetActive(true);
        m_nextCrit.gameObject.SetActive(true);
        m_nextFireRate.gameObject.SetActive(true);
        m_nextMagazineSize.gameObject.SetActive(true);
        m_nextReloadSpeed.gameObject.SetActive(true);
        m_nextAccuracy.gameObject.SetActive(true);
        m_nextRecoil.gameObject.SetActive(true);

        m_horizontallGrid.gameObject.SetActive(true);
        m_upgradeBtn.gameObject.SetActive(true);
        m_diamondUpgradeBtn.gameObject.SetActive(true);
        m_gold.gameObject.SetActive(true);
        m_max.SetActive(false);

        m_bottmBG.SetActive(true);
        m_star.SetActive(true);
        m_scrollProperty.SetActive(true);
        m_scrollBG.SetActive(true);
        m_noMaters.SetActive(true);
        m_needMaters.SetActive(true);
        m_freeButton.gameObject.SetActive(false);
    }

    #region Upgrade btn
    /// <summary>
    /// Gold star upgrade. It stops silently at max star, checks materials, then asks
    /// WeaponStarUpgrade to perform the upgrade. A false result opens the gold purchase offer; a
    /// material shortage opens a dialog pointing to the material icons. The success board is shown
    /// before the refresh so st, nst and sst still describe the old and next star.
    /// </summary>
    void UpgradePart()
    {
        vp_GlobalEvent<int>.Send("GUIDE_FINISH", 50);
        AudioMusicManager.PlayEffectByID("UI_button", m_audio);
        //升级级别已满
        if (WeaponStarManager.Instance.IsWeaponStarMax(m_weaponStarID))
        {
            return;
        }
        if (WeaponStarManager.Instance.CheckUpStarMater(m_weaponStarID))
        {
            if (WeaponStarManager.Instance.WeaponStarUpgrade(m_weaponStarID))
            {
                LoadWeaponSuccessBoard();
				// m_weaponStarID still holds the old key here, so GetWeaponStar returns the
				// pre-upgrade star and +1 is the new one, e.g. 3 becomes 4.
				int weaponId = WeaponStarManager.Instance.GetWeaponID(m_weaponStarID);
				int weaponCurStar = WeaponStarManager.Instance.GetWeaponStar(m_weaponStarID);
                // Materials are deducted only after WeaponStarUpgrade has reported success.
                WeaponStarManager.Instance.CostStarMater(m_weaponStarID);//扣消耗品


                WeaponDataManager.instance.SetWeaponStar(curData, (weaponCurStar+1));
				string gunName	= wpnConfig.Instance ().getById (weaponId.ToString (), "wpn_name");
				int gunLevel	= GunLevelManager.Instance.GetGunLevelData (m_weaponStarID).Level;
				int skillLevel	= SkillDataManager.Instance.GetSKillLevel ((int)curData.UniqueID);
				DataReportManager.instance.GunStarUp (gunName,weaponCurStar+1,gunLevel,skillLevel);

                PlayerDataManager.GetInstance().initWeapenData();
                // SetWeaponUI rebuilds the keys from curData and redraws, moving the panel to the
                // new star.
                SetWeaponUI(curData);

                // RecodeCE treats curData.WeaponStar as the new star and subtracts one for the old
                // one, so it runs after SetWeaponStar.
                RecodeCE(DataReportManager.EN_ITEMSOURCE.ITEM_WEAPONUPSTAR);


                AudioMusicManager.PlayEffectByID("UI_levelup_wpn", m_audio);
                // The effect object is activated before Play because it stays inactive between
                // upgrades.
                m_upgradeParticle.gameObject.SetActive(true);
                m_upgradeParticle.Play();
                UDActMgr.Instance.StatisticsData(EN_CDTYPE.UpgradeWeaponStar, 1);
                vp_GlobalEvent.Send(EventName.FIGHTNUMCHANGE);

            }
            else
            {
                PresentModel.m_isDeficiency = true;
                DataReportManager.instance.POP_PLACE = DataReportManager.EN_ITEMSOURCE.ITEM_WEAPONUPSTAR;
                PopUiManager.GetInstance().ShowGoldGift();//资源不足，弹出购买
            }
            return;
        }
        PresentModel.m_isDeficiency = true;
        PopUiManager.GetInstance().ShowPresentPopUI(PopUiManager.EN_PopType.e_CustomDialog, "升级材料不足\n\n点击材料图标可以查看获取途径", false, 0);
    }

    /// <summary>
    /// Diamond star upgrade. Unlike UpgradePart it makes no max-star or material check and deducts
    /// no materials here; QuickStarUpgrade's result alone decides. A false result opens the diamond
    /// offer with m_needDiamond. Otherwise the success path mirrors UpgradePart.
    /// </summary>
    void DiamondUpgrade()
    {
        AudioMusicManager.PlayEffectByID("UI_button", m_audio);

        if (WeaponStarManager.Instance.QuickStarUpgrade(m_weaponStarID))
        {
            LoadWeaponSuccessBoard();
            int weaponId = WeaponStarManager.Instance.GetWeaponID(m_weaponStarID);
						int weaponCurStar = WeaponStarManager.Instance.GetWeaponStar(m_weaponStarID);

            WeaponDataManager.instance.SetWeaponStar(curData, (weaponCurStar+1));
						string gunName	= wpnConfig.Instance ().getById (weaponId.ToString (),"wpn_name");
						int gunLevel	= GunLevelManager.Instance.GetGunLevelData (m_weaponStarID).Level;
						int skillLevel	= SkillDataManager.Instance.GetSKillLevel ((int)curData.UniqueID);
						DataReportManager.instance.GunStarUp (gunName,weaponCurStar+1,gunLevel,skillLevel);

            PlayerDataManager.GetInstance().initWeapenData();
            SetWeaponUI(curData);
            RecodeCE(DataReportManager.EN_ITEMSOURCE.ITEM_WEAPONUPSTAR);
            AudioMusicManager.PlayEffectByID("UI_levelup_wpn", m_audio);
            m_upgradeParticle.gameObject.SetActive(true);
            m_upgradeParticle.Play();
            UDActMgr.Instance.StatisticsData(EN_CDTYPE.UpgradeWeaponStar, 1);
            vp_GlobalEvent.Send(EventName.FIGHTNUMCHANGE);

        }
        else
        {
            PresentModel.m_isDeficiency = true;
            DataReportManager.instance.POP_PLACE = DataReportManager.EN_ITEMSOURCE.ITEM_WEAPONUPSTAR;
            PopUiManager.GetInstance().ShowDiamondGift((float)m_needDiamond);
        }
    }

    /// <summary>
    /// Handler for the free button that ShowFree reveals. It asks no manager to validate or charge
    /// anything, raises the star by one directly through SetWeaponStar, then reports guide
    /// progress.
    /// </summary>
    void FreeUpgrade()
    {
            LoadWeaponSuccessBoard();
            int weaponCurStar = WeaponStarManager.Instance.GetWeaponStar(m_weaponStarID); 

            WeaponDataManager.instance.SetWeaponStar(curData, (weaponCurStar + 1));
            PlayerDataManager.GetInstance().initWeapenData();
            SetWeaponUI(curData);
            RecodeCE(DataReportManager.EN_ITEMSOURCE.ITEM_WEAPONUPSTAR);
            AudioMusicManager.PlayEffectByID("UI_levelup_wpn", m_audio);
            m_upgradeParticle.gameObject.SetActive(true);
            m_upgradeParticle.Play();
            UDActMgr.Instance.StatisticsData(EN_CDTYPE.UpgradeWeaponStar, 1);
            vp_GlobalEvent.Send(EventName.FIGHTNUMCHANGE);
        vp_GlobalEvent<int>.Send("GUIDE_FINISH", 202);
        vp_GlobalEvent<string, string>.Send("GuideSystemEventName", "ClickButton", "freeButton");
    }
    #endregion

    #region Break Btn
    /// <summary>
    /// Gold breakthrough, checked like UpgradePart but against the break materials. Success sets
    /// WeaponBreak to 1, which makes the star &gt;= 7 &amp;&amp; WeaponBreak == 0 test in
    /// UpdateStarInfoUI fail, so the normal upgrade layout returns. The star is written back
    /// unchanged, and UpdateStarInfoUI is used instead of SetWeaponUI because the lookup keys do
    /// not move.
    /// </summary>
    private void GoldBreak()
    {
        vp_GlobalEvent<int>.Send("GUIDE_FINISH", 50);
        AudioMusicManager.PlayEffectByID("UI_button", m_audio);
        //升级级别已满
        if (WeaponStarManager.Instance.IsWeaponStarMax(m_weaponStarID))
        {
            return;
        }
        if (WeaponStarManager.Instance.CheckUpBreakMater(m_weaponStarID))
        {
            if (WeaponStarManager.Instance.GoldBreakUpgrade(m_weaponStarID))
            {
                LoadWeaponBreakBoard();
                // WeaponBreak is set before SetWeaponStar and the redraw so both see the
                // broken-through state.
                curData.WeaponBreak = 1;
                int weaponStar = WeaponStarManager.Instance.GetWeaponStar(m_weaponStarID);
                WeaponStarManager.Instance.CostBreakMater(m_weaponStarID);//扣消耗品

                WeaponDataManager.instance.SetWeaponStar(curData, weaponStar);
                CloseBreakThroughPanel();
                UpdateStarInfoUI();
                RecodeCE(DataReportManager.EN_ITEMSOURCE.ITEM_WEAPONBREAK);
            }
            else
            {
                PresentModel.m_isDeficiency = true;
                DataReportManager.instance.POP_PLACE = DataReportManager.EN_ITEMSOURCE.ITEM_WEAPONUPSTAR;
                PopUiManager.GetInstance().ShowGoldGift();//资源不足，弹出购买
            }
            return;
        }
        PresentModel.m_isDeficiency = true;
        PopUiManager.GetInstance().ShowPresentPopUI(PopUiManager.EN_PopType.e_CustomDialog, "升级材料不足\n\n点击材料图标可以查看获取途径", false, 0);
    }

    /// <summary>
    /// Diamond breakthrough. DiamondBreakUpgrade's result alone decides, with no max or material
    /// check here. On failure the diamond offer receives m_needDiamond, the star-upgrade diamond
    /// price cached in UpdateStarInfoUI.
    /// </summary>
    private void DiamondBreak()
    {
        AudioMusicManager.PlayEffectByID("UI_button", m_audio);

        if (WeaponStarManager.Instance.DiamondBreakUpgrade(m_weaponStarID))
        {
            LoadWeaponBreakBoard();
            curData.WeaponBreak = 1;
            int weaponStar = WeaponStarManager.Instance.GetWeaponStar(m_weaponStarID);

            WeaponDataManager.instance.SetWeaponStar(curData, weaponStar);
            CloseBreakThroughPanel();
            UpdateStarInfoUI();

            RecodeCE(DataReportManager.EN_ITEMSOURCE.ITEM_WEAPONBREAK);
        }
        else
        {
            PresentModel.m_isDeficiency = true;
            DataReportManager.instance.POP_PLACE = DataReportManager.EN_ITEMSOURCE.ITEM_WEAPONUPSTAR;
            PopUiManager.GetInstance().ShowDiamondGift((float)m_needDiamond);//资源不足，弹出购买
        }
    }
    #endregion

    /// <summary>
    /// Shows requestCount material slots and binds each one to its entry from data. noMaters is
    /// shown only when nothing is required, and every pooled slot is hidden before the needed ones
    /// are turned back on. The first call takes the grid's materItem child as a template and clones
    /// requestCount slots; later calls reuse the pool and clone only the shortfall.
    /// </summary>
    void LoadMaters(int requestCount, ST_WEAPON data)
    {
        m_noMaters.SetActive(requestCount == 0);
        m_needMaters.SetActive(requestCount > 0);
        for (int i = 0; i < m_materItems.Count; i++)
        {
            m_materItems[i].gameObject.SetActive(false);
        }

        if (requestCount == 0)
        {
            return;
        }

        // The template itself never enters m_materItems; only its clones do.
        if (m_materItemPrefab == null)
        {
            m_materItemPrefab = m_horizontallGrid.transform.FindChild("materItem").gameObject;
            for (int i = 0; i < requestCount; i++)
            {
                GameObject item = Instantiate(m_materItemPrefab);
                EquipMaterItem materItem = item.GetComponent<EquipMaterItem>();
                item.gameObject.SetActive(true);
                item.transform.SetParent(m_horizontallGrid.transform);
                item.transform.localPosition = Vector3.zero;
                item.transform.localRotation = Quaternion.identity;
                item.transform.localScale = Vector3.one;
                
                
                m_materItems.Add(materItem);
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
                for (int i = 0; i < m_materItems.Count; i++)
                {
                    m_materItems[i].gameObject.SetActive(true);
                }
                // Creates exactly requestCount minus Count new slots: with 3 pooled and 5
                // requested, i runs 2 and 3, adding two.
                for (int i = m_materItems.Count - 1; i < requestCount-1; i++)
                {
                    GameObject item = Instantiate(m_materItemPrefab);
                    EquipMaterItem materItem = item.GetComponent<EquipMaterItem>();
                    item.gameObject.SetActive(true);
                    item.transform.parent = m_horizontallGrid.transform;
                    item.transform.localPosition = Vector3.zero;
                    item.transform.localRotation = Quaternion.identity;
                    item.transform.localScale = Vector3.one;
                    m_materItems.Add(materItem);
                }
            }
        }

        // m_loadBreak, set by OpenBreakThroughPanel and CloseBreakThroughPanel, picks the break
        // list; whichever list is used must hold at least requestCount entries.
        if (!data.m_loadBreak)
        {
            for (int i = 0; i < requestCount; i++)
            {
                m_materItems[i].InitUIByPartDAta(data.m_requestMaters[i]);
            }
        }
        else
        {
            for (int i = 0; i < requestCount; i++)
            {
                m_materItems[i].InitUIByPartDAta(data.m_breakMaters[i]);
            }
        }
    }

    /// <summary>
    /// Loads the success board prefab from Resources on first use and reuses it afterwards. Callers
    /// invoke it before redrawing, so st, nst and sst still hold the old star, the next star and
    /// the cost row that was paid.
    /// </summary>
    void LoadWeaponSuccessBoard()
    {

        if (m_starSuccess == null)
        {
            GameObject stars = Instantiate(Resources.Load("common/WeaponStarSuccessBoard")) as GameObject;
            m_starSuccess = stars.GetComponent<UIStarSuccess>();
        }
        m_starSuccess.ShowBoard(st, nst, sst);
    }

    /// <summary>
    /// Same lazy load for the breakthrough board, shown with the next-star stats and the cost row.
    /// </summary>
    void LoadWeaponBreakBoard()
    {

        if (m_breakSuccess == null)
        {
            GameObject stars = Instantiate(Resources.Load("common/WeaponBreakSuccessBoard")) as GameObject;
            m_breakSuccess = stars.GetComponent<UIBreakSuccess>();
        }
        m_breakSuccess.ShowBoard(nst, sst);
    }

    /// <summary>
    /// Public switch to the free-upgrade layout: shows the free button and hides the material grid,
    /// both paid upgrade buttons and the material labels. UpgradeShow hides the button again, so
    /// any later refresh undoes this.
    /// </summary>
    public void ShowFree()
    {
        m_freeButton.gameObject.SetActive(true);


        m_horizontallGrid.gameObject.SetActive(false);
        m_upgradeBtn.gameObject.SetActive(false);
        m_diamondUpgradeBtn.gameObject.SetActive(false);
        m_noMaters.SetActive(false);
        m_needMaters.SetActive(false);
    }

    /// <summary>
    /// Reports the combat-power change for the current weapon using the stat rows for the star
    /// below and the current star, e.g. star 4 compares 1001_3 with 1001_4. A breakthrough leaves
    /// the star unchanged, so its report passes the current CE as both the before and after value.
    /// </summary>
    private void RecodeCE(DataReportManager.EN_ITEMSOURCE source)
    {
        string weaponName = wpnConfig.Instance().getById(curData.WeaponID.ToString(), "wpn_name");
        int weaponCurStar = (int)curData.WeaponStar;
        int weaponBeforeStar = weaponCurStar - 1;

        ST_WEAPON beforeGun = WeaponDataManager.instance.GetWeaponData(curData.WeaponID + "_" + weaponBeforeStar);
        int beforeCE = beforeGun.CE;

        ST_WEAPON afterGun = WeaponDataManager.instance.GetWeaponData(curData.WeaponID + "_" + weaponCurStar);
        int afterCE = afterGun.CE;

        if (source == DataReportManager.EN_ITEMSOURCE.ITEM_WEAPONBREAK)
        {
            DataReportManager.instance.CEChange(weaponName, weaponCurStar, source, afterCE, afterCE);
        }
        else
        {
            DataReportManager.instance.CEChange(weaponName, weaponCurStar, source, beforeCE, afterCE);
        }

    }
}
