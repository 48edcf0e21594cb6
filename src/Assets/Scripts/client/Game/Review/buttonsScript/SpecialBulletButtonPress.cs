/*
 * Runs the special-ammo button in the battle HUD. It tracks three things: rounds left in the
 * current magazine, spare clips held in inventory, and whether special ammo is selected. It talks
 * to the rest of the game through global events: it listens for add-bullet, purchase, data-refresh
 * and unselect events, and sends RELOADCLIP and RELOADSPECIALCLIP to request reloads and announce
 * the selection. A click toggles special ammo on or asks for a reload, and Shoot spends a round
 * and schedules a reload when the magazine runs dry. After UIAddBullet waits the weapon's reload
 * time, ReloadBulletSucess refills the magazine and takes one clip out of inventory. Start fills
 * the counters and looks up the UI objects before its first UpdateUI, which writes to those
 * objects.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections.Generic;
using System.Text;
using DG.Tweening;
using CodeStage.AntiCheat.ObscuredTypes;

public class SpecialBulletButtonPress : BaseButton {

    /// <summary>
    /// Fetched in Start through GETPLAYERDATA; reload speed, magazine size and the bullet item all
    /// come from its WeaponData.
    /// </summary>
    public PlayerData m_PlayerData;
    public bool m_IsUseSpecialBullet = false;
    private Text m_tBulletClipNum;
    private Image m_ibuttonBackImage;
    private Image m_iSelectImage;

    private Button m_BulletButton;
    /// <summary>
    /// Rounds left in the magazine of the current weapon type; it is saved into m_curBulletArr
    /// whenever the type changes or a purchase happens.
    /// </summary>
    private ObscuredInt m_CurBulletnum;
    public ObscuredInt m_MaxBulletnum;
    /// <summary>
    /// Spare clips, read from the inventory count of the weapon's bullet item and clamped to zero
    /// when negative.
    /// </summary>
    private ObscuredInt m_BulletClipnum;
    /// <summary>
    /// Reload time in seconds, used both as the Invoke delay and as the divisor of the progress
    /// bar.
    /// </summary>
    private ObscuredFloat reloadSpeed;
    bool m_IsLoadSpecialBullet;
    /// <summary>
    /// Set by SetIsVisiable; clicks are ignored while it is false.
    /// </summary>
    bool m_IsEnable = true;
    /// <summary>
    /// Tells ReloadBulletSucess whether to refill the magazine and consume a clip; when false, that
    /// call only resets flags and UI.
    /// </summary>
    bool m_IsReload;
    /// <summary>
    /// Set when Shoot empties the magazine and cleared in ReloadBulletSucess; while it is set,
    /// Shoot does nothing.
    /// </summary>
    bool m_IsReloading;
    private StringBuilder m_BulletNum;
    private BattleUIManager m_BattleUIManager;
    private GameObject m_addBulletEffect;
    private Image m_addBulletProgress;
    private Text m_addBulletText;
    private ObscuredFloat m_updateTime;
    /// <summary>
    /// True from UIAddBullet until ReloadBulletSucess; clicks are ignored during that window.
    /// </summary>
    private bool m_isAddBullet;
    /// <summary>
    /// Saved rounds per weapon type, indexed by the EN_WeaponTakeType value, so only types 0 to 2
    /// fit. For example, leaving Carbine with 5 rounds stores 5 in its slot.
    /// </summary>
    private int[] m_curBulletArr = new int[3];

    private ChangeWeapon.EN_WeaponTakeType m_curBulletType = ChangeWeapon.EN_WeaponTakeType.e_Carbine;

    private GameObject m_SpecialEffect;
    Text m_CostText;
    /// <summary>
    /// Start position of the cost text, restored before each purchase animation so repeated buys
    /// start from the same spot.
    /// </summary>
    private Vector3 m_costTextOrgPos;

    public ObscuredInt CurBulletnum
    {
        get { return m_CurBulletnum; }
        set { m_CurBulletnum = value; }
    }

    private void Awake()
    {
        base.Awake();
        // Handlers are registered here and removed in OnDestroy so they don't outlive the
        // component.
        vp_GlobalEvent<int>.Register(EventName.UIADDBULLET, UIAddBullet);
        vp_GlobalEvent.Register(EventName.BUYSPECIALBULLET, BuyBulletSucess);
        vp_GlobalEvent.Register(EventName.UPDATESPECIALBULLET, UpdateDataAUI);
        vp_GlobalEvent.Register(EventName.UNUSESPECIALBULLET, UnUseSpecialBulletCip);
    }

    void OnDestroy()
    {
        vp_GlobalEvent<int>.Unregister(EventName.UIADDBULLET, UIAddBullet);
        vp_GlobalEvent.Unregister(EventName.BUYSPECIALBULLET, BuyBulletSucess);
        vp_GlobalEvent.Unregister(EventName.UNUSESPECIALBULLET, UnUseSpecialBulletCip);
        vp_GlobalEvent.Unregister(EventName.UPDATESPECIALBULLET, UpdateDataAUI);
    }


    public override void SetIsEnable(bool _isEnabled)
    {
        // Without a Button the colours are left unchanged, so the text and image are only touched
        // once InitUI has run.
        if (m_BulletButton != null)
        {
            m_BulletButton.interactable = _isEnabled;
        }
        else
        {
            return;
        }
        if (_isEnabled)
        {
            m_tBulletClipNum.color = m_ColorEnable;
            m_ibuttonBackImage.color = m_ColorEnable;
        }
        else
        {
            m_tBulletClipNum.color = m_ColorDisable;
            m_ibuttonBackImage.color = m_ColorDisable;
        }
    }

    public override void SetIsVisiable(bool _IsVisiable)
    {
        // Looks up the activation effect by name if it isn't cached yet, then hides it; only
        // UpdateSelectState shows it again.
        if (m_SpecialEffect == null)
        {
            if (GameObject.Find("ef_teshudanjia_jihuo") != null)
            {
                m_SpecialEffect = GameObject.Find("ef_teshudanjia_jihuo");
            }
        }

        if (m_SpecialEffect)
        {
            m_SpecialEffect.SetActive(false);
        }

        m_IsEnable = _IsVisiable;
        base.SetIsVisiable(_IsVisiable);
        // Showing the button re-enables it; hiding it only paints the text and background with the
        // invisible colour and leaves interactable unchanged.
        if (_IsVisiable)
        {
            SetIsEnable(_IsVisiable);
        }
        else
        {
            if (m_tBulletClipNum)
            {
                m_tBulletClipNum.color = m_ColorDisVisiable;

            }
            if (m_ibuttonBackImage)
            {
                m_ibuttonBackImage.color = m_ColorDisVisiable;
            }
        }
    }


    void Start()
    {
        m_BulletNum = new StringBuilder();
        m_PlayerData = vp_GlobalEventReturn<PlayerData>.Send(EventName.GETPLAYERDATA);
        m_IsLoadSpecialBullet = false;
        InitData();
        InitUI();
        SetIsEnable(true);
        UpdateUI();
        BattleUIManager.Instance.HideEventMask(false, BattleUIManager.HideMaskType.E_commom);

        // The button starts hidden while the interface lock btnId_index1 is set, and a second lock
        // decides the reload-special-bullet setting.
        if (LevelLockManager.Instance().GetInterfaceIsLock(LevelLockManager.btnId_index1))
        {
            SetIsVisiable(false);
        }
        else
        {
            SetIsVisiable(true);
        }

        if (LevelLockManager.Instance().GetInterfaceIsLock(LevelLockManager.btnId_ReloadSpecialBullet))
        {
            LevelLockManager.Instance().setReloadSpecialBullet(false);
        }
        else
        {
            LevelLockManager.Instance().setReloadSpecialBullet(true);
        }
    }

    void UpdateDataAUI()
    {
        // Rereads reload speed and clip count and clears the add-bullet flag; rounds in the
        // magazine are left as they are.
        reloadSpeed = m_PlayerData.WeaponData.Weapon_reload_speed;
        m_BulletClipnum = ItemManager.instance.getItemNumById((int)m_PlayerData.WeaponData.BulletItem.item_ID);
        if (m_BulletClipnum < 0)
            m_BulletClipnum = 0;
        m_isAddBullet = false;
        UpdateUI();
    }
    void BuyBulletSucess()
    {
        // Adds the purchased quantity of the bullet item to inventory.
        GameDefine.ObjectInfo sceneObj = new GameDefine.ObjectInfo();
        sceneObj.objectType = GameDefine.EN_ObjectType.ObjectItem;
        sceneObj.objectNum = m_PlayerData.WeaponData.BulletItem.item_number;
        sceneObj.objectId = m_PlayerData.WeaponData.BulletItem.item_ID;
        AddObjectManager.Instance.AddObjectByObjectInfo(sceneObj);

        double Prize = 1000.0f;
        // Reports the gold use with a fixed amount of 1000, not the item's price.
        DataReportManager.instance.useGold(DataReportManager.EN_WHERE_CONSUME.E_BULLETSHOP, Prize, int.Parse(PlayerDataManager.GetInstance().GoldMoney.ToString()));


        // Saves the current rounds first, because InitData reloads m_CurBulletnum from this array.
        m_curBulletArr[(int)m_curBulletType] = m_CurBulletnum;
        InitData();
        m_BulletClipnum = ItemManager.instance.getItemNumById((int)m_PlayerData.WeaponData.BulletItem.item_ID);
        UpdateUI();

        if (m_CostText != null)
        {
            m_CostText.transform.position = m_costTextOrgPos;
            m_CostText.color = Color.green;
            // Shows the item price as a green "-price" label that fades out over 1.5 seconds while
            // it tweens its Y position.
            m_CostText.text = "-" + m_PlayerData.WeaponData.BulletItem.item_price;
            m_CostText.gameObject.SetActive(true);
            m_CostText.DOFade(0, 1.5f);
            m_CostText.transform.DOLocalMoveY(m_CostText.transform.position.y + 100, 1.5f);
        }
    }

    public void SweapBullet(int _type)
    {
        // Stores the old type's rounds before switching. For example, Carbine with 5 rounds and a
        // switch to type 1 holding 12 leaves slot 0 at 5 and the display at 12.
        m_curBulletArr[(int)m_curBulletType] = m_CurBulletnum;
        InitData();
        m_CurBulletnum = m_curBulletArr[_type];
        m_curBulletType = (ChangeWeapon.EN_WeaponTakeType)_type;
        UpdateUI();
        if (m_BattleUIManager != null)
        {
            m_BattleUIManager.CommonBulletClick();
        }
    }


    void InitUI()
    {
        // Needs objects named SelectImage, bulletClipNum, joyStickControl, addBulletEffect and
        // CostText; GameObject.Find returns null for a missing name, and GetComponent on that
        // throws.
        m_ibuttonBackImage = GetComponent<Image>();
        m_BulletButton = GetComponent<Button>();
        m_iSelectImage = transform.FindChild("SelectImage").GetComponent<Image>();
        m_iSelectImage.color = m_ColorDisVisiable;

        m_tBulletClipNum = transform.FindChild("bulletClipNum").GetComponent<Text>();

        m_BattleUIManager = GameObject.Find("joyStickControl").GetComponent<BattleUIManager>();
        m_SpecialEffect = GameObject.Find("ef_teshudanjia_jihuo");

        GameObject addbullet = GameObject.Find("addBulletEffect");
        m_addBulletEffect = addbullet.transform.Find("addBulletEffectImage").gameObject;
        m_addBulletProgress = m_addBulletEffect.transform.Find("addbullet_progress").gameObject.GetComponent<Image>();
        m_addBulletText = m_addBulletEffect.transform.Find("addbullet_text").gameObject.GetComponent<Text>();
        m_CostText = GameObject.Find("CostText").GetComponent<Text>();
        if (m_CostText)
        {
            m_CostText.gameObject.SetActive(false);
            m_costTextOrgPos = m_CostText.transform.position;
        }
    }

    void InitData()
    {
        // Without player or weapon data, every counter keeps its previous value.
        if (m_PlayerData == null || m_PlayerData.WeaponData == null)
        {
            return;
        }
        reloadSpeed = m_PlayerData.WeaponData.Weapon_reload_speed;
        m_MaxBulletnum = (int)m_PlayerData.WeaponData.Weapon_magazine_size;
        // Rounds are restored from the saved slot of the current weapon type.
        m_CurBulletnum = m_curBulletArr[(int)m_curBulletType];
        m_BulletClipnum = ItemManager.instance.getItemNumById((int)m_PlayerData.WeaponData.BulletItem.item_ID);
        if (m_BulletClipnum < 0)
            m_BulletClipnum = 0;
        m_isAddBullet = false;
    }

    public void UnUseSpecialBulletCip()
    {
        m_IsLoadSpecialBullet = false;
        UpdateSelectState();

        // Switches the HUD back to common bullets only when a ReloadSpecialBullet object exists in
        // the scene.
        if (GameObject.Find("ReloadSpecialBullet") != null && m_BattleUIManager != null)
        {
            m_BattleUIManager.CommonBulletClick();
        }
    }

    public override void OnPointerClick(PointerEventData eventData)
    {
        // Clicks are ignored while the button is inactive, hidden, or waiting for a reload to
        // finish.
        if (!this.gameObject.activeInHierarchy)
        {
            return;
        }

        if (!m_IsEnable)
        {
            return;
        }
        if (m_isAddBullet)
        {
            return;
        }

        vp_GlobalEvent<int>.Send("GUIDE_FINISH", 53);
        if (m_IsLoadSpecialBullet)
        {

            // Already selected: it reloads only when the magazine isn't full and clips remain. For
            // example, 3/10 with 2 clips sends RELOADCLIP and disables the button.
            if (m_CurBulletnum < m_MaxBulletnum && m_BulletClipnum > 0)
            {

                m_IsReload = true;
                vp_GlobalEvent<int>.Send(EventName.RELOADCLIP, 1);
                SetIsEnable(false);
            }
        }
        else if (m_CurBulletnum > 0 || m_BulletClipnum > 0)
        {
            m_IsReload = false;
            if (m_CurBulletnum <= 0 && m_BulletClipnum > 0)
            {
                m_IsReload = true;
            }
            m_IsLoadSpecialBullet = !m_IsLoadSpecialBullet;
            vp_GlobalEvent<bool>.Send(EventName.RELOADSPECIALCLIP, m_IsLoadSpecialBullet);
            vp_GlobalEvent<int>.Send(EventName.RELOADCLIP, 1);
            SetIsEnable(false);
        }
        UpdateSelectState();


        // With no rounds and no clips, it either opens the buy popup or buys straight away,
        // depending on the player setting.
        if (m_CurBulletnum <= 0 && m_BulletClipnum <= 0)
        {
            if (PlayerDataManager.GetInstance().IsPopBuyUI)
            {
                PopUiManager.GetInstance().ShowPopUI(PopUiManager.EN_PopType.e_BuybulletBoard, true);
            }
            else
            {
                BuyBullet();
            }
        }
    }

    void BuyBullet()
    {
        // Deducts the price and then goes down the same path as a completed purchase.
        PlayerDataManager.GetInstance().MoneyChange((int)(-m_PlayerData.WeaponData.BulletItem.item_price));
        BuyBulletSucess();
    }

    public void SelectBullet(bool _select)
    {
        // Sets and broadcasts the selection without asking for a reload.
        m_IsLoadSpecialBullet = _select;
        vp_GlobalEvent<bool>.Send(EventName.RELOADSPECIALCLIP, m_IsLoadSpecialBullet);
        UpdateSelectState();
    }

    public bool GetIsLoadSpecialBullet()
    {
        return m_IsLoadSpecialBullet;
    }

    public void Shoot(float _deley = 0.75f)
    {
        // Checks the weapon data's special-ammo flag, not this button's m_IsLoadSpecialBullet.
        if (!m_PlayerData.WeaponData.m_IsLoadSpecialBullet || m_IsReloading)
        {
            return;
        }

        if (m_CurBulletnum > 0)
        {
            m_CurBulletnum--;
        }
        // An empty magazine starts a reload. For example, 1 round with 2 clips drops to 0, and
        // RELOADCLIP is sent after the delay (0.75 s by default).
        if (m_CurBulletnum <= 0)
        {
            m_IsReloading = true;
            if (m_BulletClipnum > 0)
            {
                m_IsReload = true;
                Invoke("ReloadBulletDelay", _deley);

                SetIsEnable(false);
            }
            else
            {
                if (m_BattleUIManager != null)
                {
                    m_BattleUIManager.CommonBulletClick();
                }

                // With no clips left, the reload request is still scheduled but marked as no
                // refill, and special ammo is deselected.
                m_IsReload = false;
                Invoke("ReloadBulletDelay", _deley);
                SetIsEnable(false);
                m_ibuttonBackImage.color = m_ColorDisable;
                m_BulletClipnum = 0;
                m_IsLoadSpecialBullet = false;
                vp_GlobalEvent<bool>.Send(EventName.RELOADSPECIALCLIP, m_IsLoadSpecialBullet);
                UpdateSelectState();
            }
        }

        UpdateUI();
    }


    /// <summary>
    /// Called through Invoke by its name, so renaming it breaks the delayed reload.
    /// </summary>
    private void ReloadBulletDelay()
    {
        vp_GlobalEvent<int>.Send(EventName.RELOADCLIP, 1);
    }

    void UpdateUI()
    {
        // UpdateBulletNum sets the enabled state before the clip text and the selection are
        // refreshed.
        UpdateBulletNum();
        UpdateBulletClipNum();
        UpdateSelectState();
    }

    void UpdateSelectState()
    {
        if (m_IsLoadSpecialBullet)
        {
            if (m_BattleUIManager != null)
            {
                m_BattleUIManager.SpecialBulletClick();
            }
        }

        if (m_SpecialEffect)
        {
            m_SpecialEffect.SetActive(m_IsLoadSpecialBullet);
        }
    }


    void UpdateBulletNum()
    {
        if (m_BulletNum == null)
            return;
        // Builds the "current/max" text in the shared builder, which UpdateBulletClipNum clears
        // straight afterwards.
        m_BulletNum.Remove(0, m_BulletNum.Length);
        m_BulletNum.Append(m_CurBulletnum.ToString());
        m_BulletNum.Append("/");
        m_BulletNum.Append(m_MaxBulletnum.ToString());
        // The button stays enabled while either rounds or clips remain; 0/10 with 0 clips disables
        // it.
        if (m_CurBulletnum <= 0 && m_BulletClipnum <= 0)
        {
            SetIsEnable(false);
        }
        else
        {
            SetIsEnable(true);
        }
    }

    void UpdateBulletClipNum()
    {
        if (m_BulletNum == null)
            return;
        m_BulletNum.Remove(0, m_BulletNum.Length);
        m_BulletNum.Append(m_BulletClipnum.ToString());
        m_tBulletClipNum.text = m_BulletNum.ToString();
        if (m_BulletClipnum < 0)
        {
            m_tBulletClipNum.color = m_ColorDisable;
        }
    }

    void UIAddBullet(int _type)
    {
        // Only the special-bullet HUD type starts the timed reload, which finishes after
        // reloadSpeed seconds.
        if (_type == (int)BattleUIManager.hudType.specialBulletUI)
        {
            Invoke("ReloadBulletSucess", (float)reloadSpeed);
            m_isAddBullet = true;
        }

    }

    void ReloadBulletSucess()
    {
        m_IsReloading = false;
        m_addBulletEffect.SetActive(false);
        m_isAddBullet = false;
        m_updateTime = 0;

        // A refill fills the magazine, removes one clip (floored at zero), and takes one bullet
        // item out of inventory. For example, 0/10 with 3 clips becomes 10/10 with 2.
        if (m_IsReload)
        {
            m_CurBulletnum = m_MaxBulletnum;
            m_BulletClipnum--;
            if (m_BulletClipnum <= 0)
            {
                m_BulletClipnum = 0;
            }
            
            GameDefine.ObjectInfo sceneObj = new GameDefine.ObjectInfo();
            sceneObj.objectType = GameDefine.EN_ObjectType.ObjectItem;
            sceneObj.objectNum = -1;
            sceneObj.objectId = m_PlayerData.WeaponData.BulletItem.item_ID;

            AddObjectManager.Instance.AddObjectByObjectInfo(sceneObj);
        }


        UpdateUI();
        if (m_BattleUIManager != null)
        {
            m_BattleUIManager.ChangeWeapon();
        }
    }

    private void addBulletProgressAction()
    {
        m_updateTime += Time.deltaTime;

        // Progress is elapsed time over reload time, clamped to 0 to 1 by Lerp, and the text shows
        // the remaining seconds to one decimal. For example, a 2 s reload after 0.5 s shows fill
        // 0.25 and "1.5".
        var _progress = Mathf.Lerp(0, 1, (float)m_updateTime / (float)reloadSpeed);

        m_addBulletProgress.fillAmount = _progress;
        m_addBulletText.text = ((float)reloadSpeed - (float)m_updateTime).ToString("f1");

    }

    public void GameCount()
    {

        // Only a completely full magazine turns back into one clip. For example, 10/10 with 2
        // clips becomes 0/10 with 3, and a bullet item is added to inventory when player data
        // exists.
        if (m_CurBulletnum == m_MaxBulletnum)
        {
            m_BulletClipnum += 1;
            m_CurBulletnum = 0;
            GameDefine.ObjectInfo sceneObj = new GameDefine.ObjectInfo();
            sceneObj.objectType = GameDefine.EN_ObjectType.ObjectItem;
            sceneObj.objectNum = 1;
            if (m_PlayerData != null)
            {
                sceneObj.objectId = m_PlayerData.WeaponData.BulletItem.item_ID;
                AddObjectManager.Instance.AddObjectByObjectInfo(sceneObj);
            }
        }


    }


    void SaveDate()
    {

    }
}
