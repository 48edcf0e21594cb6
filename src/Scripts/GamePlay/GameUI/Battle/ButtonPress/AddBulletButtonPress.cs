/*
 * Runs the battle HUD's reload button, which tracks the current weapon's bullet count and shows
 * the timed reload display. Other components reach it through global events: REFRESHBULLETNUM
 * refills to the magazine size, GETCURRENTBULLET reads the count, and UIADDBULLET starts a timed
 * reload. A click only sends RELOADCLIP; the reload itself begins when UIADDBULLET arrives. While
 * it runs, FixedUpdate fills a progress bar until an Invoke callback ends it. Three per-slot
 * arrays keep current and maximum counts per weapon so that changeWeaponBullet can restore them,
 * and Start must find the scene objects before any handler runs.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;
using DG.Tweening;


public class AddBulletButtonPress : MonoBehaviour, IPointerClickHandler {
    /// <summary>
    /// Indexed by the cast weapon take type (0–2); a maximum of 0 means that slot has not been
    /// taken yet.
    /// </summary>
    private int[] m_maxBulletArr = new int[3];
    private int[] m_curBulletArr = new int[3];
    /// <summary>
    /// True only while the count differs from the maximum, so a reload is allowed.
    /// </summary>
    private bool m_canAddBullet = false;
    /// <summary>
    /// Seconds elapsed in the current reload; both completion callbacks reset it to 0.
    /// </summary>
    private ObscuredFloat m_updateTime;
    public bool m_isAddBullet = false;
    private Transform m_standCrossHair;
    private Transform m_addBulletEffect;
    public Image m_addBulletProgress;
    private Text m_addBulletText;
    private CrouchButtonPress m_crouchPress;
    private ThrowGrenades m_throwGrenades1;
    private ThrowGrenades m_throwGrenades2;
    private ObscuredInt m_maxBullet;
    private ObscuredInt m_currentBullet;
    private bool m_isShowButton = true;
    private ChangeWeapon.EN_WeaponTakeType m_curBulletType;
    private Color m_showColor;
    private Image m_iSelectImage;
    private bool m_IsButtonSelect = true;
    private BattleUIManager m_BattleUIManager = null;
    private PlayerData m_playerData = null;

    void Awake()
    {
        // Registered in Awake so queries work before Start. Each handler is unregistered in
        // OnDestroy so events never reach a destroyed object.
        vp_GlobalEventReturn<ObscuredInt>.Register(EventName.GETCURRENTBULLET, getCurrentBullet);
        vp_GlobalEvent.Register(EventName.REFRESHBULLETNUM, refreshBulletNum);
        // 装弹
        vp_GlobalEvent<int>.Register(EventName.UIADDBULLET, UIAddBullet);
        // 引导消息
        vp_GlobalEvent<GameDefine .MessageType,object>.Register("GlobalMessageType", EventMessageHandle);
    }
    void OnDestroy()
    {
        vp_GlobalEventReturn<ObscuredInt>.Unregister(EventName.GETCURRENTBULLET, getCurrentBullet);
        vp_GlobalEvent.Unregister(EventName.REFRESHBULLETNUM, refreshBulletNum);

        vp_GlobalEvent<int>.Unregister(EventName.UIADDBULLET, UIAddBullet);

        vp_GlobalEvent<GameDefine.MessageType,object>.Unregister("GlobalMessageType", EventMessageHandle);
    }
    // Use this for initialization
    void Start()
    {
        m_playerData = vp_GlobalEventReturn<PlayerData>.Send(EventName.GETPLAYERDATA);

        #region 无限子弹剧情特殊处理
        // && binds tighter than ||, so this reads (story level 1 with guide id below 18) or any
        // balloon level; either gives every slot a maximum of 999.
        if ((bool)GlobalLevelData.Instance.IsStory() && (int)GlobalLevelData.Instance.levelNum == 1 && GuideManager.Instance().GetCurrentID() < 18 || (bool)GlobalLevelData.Instance.IsBalloon())
        {
            for (int i = 0; i < 3; i++)
            {
                m_maxBulletArr[i] = 999;
            }
        }
        else
        {
            for (int i = 0; i < 3; i++)
            {
                m_maxBulletArr[i] = 0;
            }
        }
        #endregion 
        
        // The magazine size is the default, and a nonzero slot 0 overrides it: a magazine of 30 on
        // a balloon level gives 999/999.
        m_maxBullet = (int)m_playerData.WeaponData.Weapon_magazine_size;
        if (m_maxBulletArr[0] != 0)
        {
            m_maxBullet = m_maxBulletArr[0];
        }
        m_currentBullet = m_maxBullet;
        // Golden levels that are not balloon levels go back to the magazine size, and slot 0 is
        // written too so a later weapon switch keeps it.
        if ((bool)GlobalLevelData.Instance.IsGolden() && !(bool)GlobalLevelData.Instance.IsBalloon())
        {
            m_maxBullet = (int)m_playerData.WeaponData.Weapon_magazine_size;
            m_currentBullet = (int)m_playerData.WeaponData.Weapon_magazine_size;
            m_maxBulletArr[0] = (int)m_playerData.WeaponData.Weapon_magazine_size;
        }
        // Every slot starts full; slots still at 0 are filled on first take in changeWeaponBullet.
        for (int i = 0; i < 3; i++)
        {
            m_curBulletArr[i] = m_maxBulletArr[i];
        }

        m_isAddBullet = false;
        m_canAddBullet = false;
        setBulletStatus(m_canAddBullet);
        // The joyStickControl hierarchy must contain every path looked up below, or the later
        // member accesses throw.
        Transform battleUI = GameObject.Find("joyStickControl").transform;
        m_standCrossHair = battleUI.Find("Crosshair/CrouchCrosshair/crossHairImage");
        m_addBulletEffect = battleUI.Find("addBulletEffect/addBulletEffectImage");



        
        m_addBulletProgress = m_addBulletEffect.transform.Find("addbullet_progress").gameObject.GetComponent<Image>();
        m_addBulletText = m_addBulletEffect.transform.Find("addbullet_text").gameObject.GetComponent<Text>();

        m_iSelectImage = transform.FindChild("SelectImage").GetComponent<Image>();
        m_throwGrenades1 = battleUI.Find("itemManager/item_1").GetComponent<ThrowGrenades>();
        m_throwGrenades2 = battleUI.Find("itemManager/item_2").GetComponent<ThrowGrenades>();
        m_crouchPress = battleUI.Find("crouchButton").GetComponent<CrouchButtonPress>();

		m_BattleUIManager = battleUI.GetComponent<BattleUIManager>();

        updateBulletNum();
        // Visibility comes from the unlock state of "addBulletButton".
        if (ButtonUnblock.Instance().GetIsShow("addBulletButton"))
        {
            SetButtonStatus(true);
        }
        else
        {
            SetButtonStatus(false);
        }
    }

    private void EventMessageHandle(GameDefine.MessageType _msgType, object _arg)
    {
        switch (_msgType)
        {
            case GameDefine.MessageType.MSG_CHECKBULLETNOENEMY:
                // The guide check only answers when at least one bullet remains.
                if ((int)m_currentBullet >= 1)
                {
                    vp_GlobalEvent<GameDefine.MessageType, object>.Send("GlobalMessageType", GameDefine.MessageType.MSG_NOENEMYINSNAPER, "Guide");
                }
                break;
            case GameDefine.MessageType.MSG_UNLIMITBULLE:
                // Only the count changes, so it now differs from the maximum and updateBulletNum
                // enables the button.
                m_currentBullet = 9999;
                updateBulletNum();
                break;

        }
    }

    /// <summary>
    /// Progress advances only while a reload is running; Time.deltaTime read here gives the fixed
    /// timestep.
    /// </summary>
    void FixedUpdate()
    {
        if (m_isAddBullet)
        {
            addBulletProgressAction();
        }
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        // A hidden button ignores the click, but CommonBulletClick below still runs.
        if (m_isShowButton){
            addBullet();

            // When another weapon is selected, the click also sends a reload request and marks
            // this button selected again.
            if (!m_IsButtonSelect)
            {         
                vp_GlobalEvent<int>.Send(EventName.RELOADCLIP,0);
                SelectBullet(true);
            }
        }
		m_BattleUIManager.CommonBulletClick();
    }

    public void SelectBullet(bool _select)
    {
        m_IsButtonSelect = _select;
        if (m_IsButtonSelect)
        {
            m_iSelectImage.color = new Color(1, 1, 1, 1);
        }
        else
        {
            m_iSelectImage.color = new Color(1, 1, 1, 0);
        }
    }

    public void addBullet()
    {
        // A reload is requested only when the magazine is not full and neither grenade slot is
        // holding a grenade.
        if (m_canAddBullet && !m_throwGrenades1.GetIsCatchGrenades() && !m_throwGrenades2.GetIsCatchGrenades())
        {
            vp_GlobalEvent<int>.Send("GUIDE_FINISH", 9);
			vp_GlobalEvent<int>.Send(EventName.RELOADCLIP,0);
            vp_GlobalEvent<string, string>.Send("GuideSystemEventName", "ClickButton", "addBulletButton");

        }
    }


    private void UIAddBullet(int _type)
    {
        // Type 0 is a full reload: it disables the button and calls addBulletSurcess, which
        // refills the count, after Weapon_reload_speed seconds. Type 1 shows the same effect but
        // calls ReloadBulletSucess, which leaves the count unchanged.
        if (_type == 0)
        {
            m_crouchPress.playerCrouch();
            setBulletStatus(false);
            m_isAddBullet = true;
            m_standCrossHair.gameObject.SetActive(false);
            m_addBulletEffect.gameObject.SetActive(true);

            float _value = (float)m_playerData.WeaponData.Weapon_reload_speed;
            // Invoke looks the callback up by name, so renaming the method stops the call without
            // a compile error.
            Invoke("addBulletSurcess", _value);
        }
        else if (_type == 1)
        {
            m_crouchPress.playerCrouch();
            m_isAddBullet = true;
            m_standCrossHair.gameObject.SetActive(false);
            m_addBulletEffect.gameObject.SetActive(true);

            float _value = (float)m_playerData.WeaponData.Weapon_reload_speed;
            Invoke("ReloadBulletSucess", _value);
        }
    }

    private void ReloadBulletSucess()
    {
        m_isAddBullet = false;
        m_updateTime = 0;
        // The crosshair comes back only if the player is still crouching; the reload effect is
        // hidden and the bar cleared.
        if (m_crouchPress.getCrouchStatus())
        {
            m_standCrossHair.gameObject.SetActive(true);
        }
        else
        {
            m_standCrossHair.gameObject.SetActive(false);
        }
        m_addBulletEffect.gameObject.SetActive(false);
        m_addBulletProgress.fillAmount = 0;
        m_BattleUIManager.ChangeWeapon();
    }

    public void cancelAddBullet()
    {
    }

    private void addBulletProgressAction()
    {
        // Example: a reload speed of 2 seconds, 0.5 seconds in, gives fill 0.25 and text "1.5".
        // Lerp clamps the fill at 1, but the text keeps counting below zero.
        float _value = m_playerData.WeaponData.Weapon_reload_speed;

        m_updateTime += Time.deltaTime;

        float _Re_speed = Mathf.Lerp(0, 1, m_updateTime / _value);//设置进度条

        m_addBulletProgress.fillAmount = _Re_speed;
        m_addBulletText.text = (_value - m_updateTime).ToString("f1");
    }

    public void setCurrentBullet(ObscuredInt bulletNum)
    {
        m_currentBullet = bulletNum;

        updateBulletNum();
    }

    private void updateBulletNum(){
        m_BattleUIManager.ChangeWeapon();

        // Equal counts (a full magazine) disable the button, and any other count enables it.
        if (m_currentBullet == m_maxBullet)
        {			
            setBulletStatus(false);		
        }
        else
        {
            setBulletStatus(true);
        }
    }

    /// <summary>
    /// True enables the Button component at full opacity; false disables it at 0.3 alpha. The color
    /// is kept in m_showColor for SetButtonStatus, and a hidden button stays transparent either
    /// way.
    /// </summary>
    public void setBulletStatus(bool isFull)
    {
        m_canAddBullet = isFull;
        GetComponent<Button>().enabled = m_canAddBullet;

        if (m_canAddBullet)
        {
            m_showColor = new Color(1, 1, 1, 1);
        }
        else
        {
            m_showColor = new Color(1, 1, 1, 0.3f);
        }

        if (m_isShowButton)
        {
            GetComponent<Image>().color = m_showColor;
        }
        else
        {
            GetComponent<Image>().color = new Color(1, 1, 1, 0);
        }

    }

    /// <summary>
    /// setCurrentBullet refills to the maximum and, since the count is now full, disables the
    /// button.
    /// </summary>
    public void addBulletSurcess()
    {
        vp_GlobalEvent<int>.Send("GUIDE_START", 3);//装弹
        setCurrentBullet(m_maxBullet);
        m_isAddBullet = false;
        m_updateTime = 0;
        if (m_crouchPress.getCrouchStatus())
        {
            m_standCrossHair.gameObject.SetActive(true);
        }
        else
        {
            m_standCrossHair.gameObject.SetActive(false);
        }
        m_addBulletEffect.gameObject.SetActive(false);
        m_addBulletProgress.fillAmount = 0;
    }

    /// <summary>
    /// Saves the outgoing weapon's counts into its slot, then loads the target slot. Example:
    /// leaving slot 0 at 12/30 for an untaken slot 1 stores 12/30, and slot 1 gets the current
    /// magazine size, full. weaponType must be 0–2.
    /// </summary>
    public void changeWeaponBullet(int weaponType)
    {
        m_curBulletArr[(int)m_curBulletType] = m_currentBullet;
        m_maxBulletArr[(int)m_curBulletType] = m_maxBullet;
        bool firstTake = m_maxBulletArr[weaponType] <= 0;
        if (firstTake)
        {
            m_maxBulletArr[weaponType] = (int)m_playerData.WeaponData.Weapon_magazine_size;
        }
        m_maxBullet = m_maxBulletArr[weaponType];
        if (firstTake)
        {
            m_curBulletArr[weaponType] = m_maxBulletArr[weaponType];
        }
        m_currentBullet = m_curBulletArr[weaponType];
        m_curBulletType = (ChangeWeapon.EN_WeaponTakeType)weaponType;
        updateBulletNum();
    }

    /// <summary>
    /// Resets to the magazine size of the weapon data now loaded, full.
    /// </summary>
    private void refreshBulletNum()
    {
        m_maxBullet = (int)m_playerData.WeaponData.Weapon_magazine_size;
        m_currentBullet = m_maxBullet;
        updateBulletNum();
    }

    public ObscuredInt getCurrentBullet()
    {
        return m_currentBullet;
    }
    public bool getAddBulletStatus()
    {
        return m_isAddBullet;
    }
    /// <summary>
    /// 设置按钮状态
    /// </summary>
    /// <param name="buttonStatus"></param>
    public void SetButtonStatus(bool buttonStatus)
    {
        // The select image is activated and then deactivated at once, so it always ends inactive.
        m_iSelectImage.gameObject.SetActive(buttonStatus);
        m_iSelectImage.gameObject.SetActive(false);
        m_isShowButton = buttonStatus;
        Color _showColor;
        if (m_isShowButton)
        {
            // Reuses the color from the last setBulletStatus call, so that call must come first,
            // as it does in Start.
            _showColor = m_showColor;
            m_iSelectImage.color = _showColor;
        }
        else
        {
            _showColor = new Color(1, 1, 1, 0);
        }
        // This sets interactable, a separate flag from the Button.enabled that setBulletStatus
        // changes.
        GetComponent<Button>().interactable = buttonStatus;
        GetComponent<Image>().color = _showColor;
    }
}
