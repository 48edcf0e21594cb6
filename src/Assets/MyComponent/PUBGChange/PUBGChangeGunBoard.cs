/*
 * A confirmation panel that compares the player's current weapon with a picked-up weapon and, on
 * confirm, switches the player to the new gun. zAwake must be called with the pickup's object info
 * before anything else. It caches the child widgets, wires the buttons, then fills both weapon
 * columns from wpnConfig. Confirming snapshots the player's weapon array into PUBGDataMag, clears
 * the live entries, passes a derived id to the RoleController and destroys the panel's root.
 */
using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;

public class PUBGChangeGunBoard : MonoBehaviour
{
    private Transform _transform;

    #region ComponentReference

    // PUBG切换枪的面板
    private Button m_closeBtnB;
    private Button m_buttonB;
    private Button m_CloseGunB;

    private Image m_nextGunImgI;
    private Image m_curGunImgI;

    private Text m_nextGunNumT;
    private Text m_curGunNumT;

    private Text m_curGunType;
    private Text m_curGunName;

    private Text m_nextGunType;
    private Text m_nextGunName;
    #endregion ComponentReference

    private int m_nextGunNum;
    private int m_curGunNum;

    /// <summary>
    /// Info of the picked-up weapon passed to zAwake; its objectId drives the next-gun column and
    /// the id built on confirm.
    /// </summary>
    private GameDefine.ObjectInfo m_OjectInfo;

    /// <summary>
    /// Entry point called by whoever spawns the panel, since Awake is not used. Widgets must be
    /// found before listeners are added, and listeners must be added before the UI is filled.
    /// </summary>
    public void zAwake(GameDefine.ObjectInfo _objInfo)
    {
        m_OjectInfo = _objInfo;
        init();
        RegisterAllMessages();
        executeInit();
    }

    private void OnDisable()
    {
    }

    private void OnDestroy()
    {
        UnregisterAllMessages();
    }

    #region 初始化

    private void init()
    {
        _transform = transform;

        // Each path is relative to this object. If a child is missing, Find returns null and the
        // GetComponent call throws, which stops zAwake before any listeners are added.
        m_closeBtnB = this._transform.Find("mask/CloseBtn").GetComponent(typeof(Button)) as Button;
        m_buttonB = this._transform.Find("mask/Button").GetComponent(typeof(Button)) as Button;
        m_CloseGunB = this._transform.Find("mask/CloseGunB").GetComponent(typeof(Button)) as Button;

        m_nextGunImgI = this._transform.Find("mask/NextGunImg").GetComponent(typeof(Image)) as Image;
        m_curGunImgI = this._transform.Find("mask/CurGunImg").GetComponent(typeof(Image)) as Image;

        m_nextGunNumT = this._transform.Find("mask/NextGunNum").GetComponent(typeof(Text)) as Text;
        m_curGunNumT = this._transform.Find("mask/CurGunNum").GetComponent(typeof(Text)) as Text;

        m_curGunType = this._transform.Find("mask/CurrentGunType").GetComponent(typeof(Text)) as Text;
        m_curGunName = this._transform.Find("mask/CurrentGunName").GetComponent(typeof(Text)) as Text;

        m_nextGunType = this._transform.Find("mask/NextGunType").GetComponent(typeof(Text)) as Text;
        m_nextGunName = this._transform.Find("mask/NextGunName").GetComponent(typeof(Text)) as Text;
    }

    #endregion 初始化

    #region 注册、注销事件监听

    private void RegisterAllMessages()
    {
        m_closeBtnB.onClick.AddListener(ResponseCloseBtn);
        m_buttonB.onClick.AddListener(ResponseButton);
        // Both close buttons share one handler, so either one tears down the whole panel.
        m_CloseGunB.onClick.AddListener(ResponseCloseBtn);
    }

    private void UnregisterAllMessages()
    {
        // RemoveAllListeners drops only listeners added at runtime, like those above; any set in
        // the Inspector stay.
        m_closeBtnB.onClick.RemoveAllListeners();
        m_buttonB.onClick.RemoveAllListeners();
        m_CloseGunB.onClick.RemoveAllListeners();
    }

    #endregion 注册、注销事件监听

    // 成功从此处执行
    private void executeInit()
    {
        mReset();
    }

    // 数值传递
    private void mReset()
    {
        PlayerData _data = vp_GlobalEventReturn<PlayerData>.Send(EventName.GETPLAYERDATA);
        // The current weapon id is saved into the shared PUBGDataMag, then used as the config key
        // for the lookups below.
        PUBGDataMag.Instance.m_PUBGRoleWeaponId = _data.WeaponData.wpn_ID.ToString();
        m_curGunImgI.sprite = IconManager.Instance.GetSpriteByImgName(wpnConfig.Instance().getById(PUBGDataMag.Instance.m_PUBGRoleWeaponId, "wpn_config"));
        // int.Parse throws a FormatException if the wpn_combat entry is not a plain integer, which
        // leaves the rest of the panel unfilled.
        m_curGunNum = int.Parse(wpnConfig.Instance().getById(PUBGDataMag.Instance.m_PUBGRoleWeaponId, "wpn_combat"));
        m_curGunNumT.text = m_curGunNum.ToString();
        m_curGunType.text = wpnConfig.Instance().getById(PUBGDataMag.Instance.m_PUBGRoleWeaponId, "type_name");
        m_curGunName.text = wpnConfig.Instance().getById(PUBGDataMag.Instance.m_PUBGRoleWeaponId, "wpn_name");

        m_nextGunImgI.sprite = IconManager.Instance.GetSpriteByImgName(wpnConfig.Instance().getById(m_OjectInfo.objectId.ToString(), "wpn_config"));
        m_nextGunNum = int.Parse(wpnConfig.Instance().getById(m_OjectInfo.objectId.ToString(), "wpn_combat"));
        m_nextGunNumT.text = m_nextGunNum.ToString();
        m_nextGunType.text = wpnConfig.Instance().getById(m_OjectInfo.objectId.ToString(), "type_name");
        m_nextGunName.text = wpnConfig.Instance().getById(m_OjectInfo.objectId.ToString(), "wpn_name");

        // The next value is shown in red only when it is below the current one: current 500 and
        // next 450 gives red, while equal values give green.
        if (m_curGunNum > m_nextGunNum)
        {
            m_nextGunNumT.color = new Color(1, 0, 0);
        }
        else
        {
            m_nextGunNumT.color = new Color(0, 1, 0.4627451f);
        }
    }

    #region ResponseStartBtnName

    //右上角关闭按钮
    private void ResponseCloseBtn()
    {
        // Destroys the top of the hierarchy this panel sits in, not just this object.
        GameObject.Destroy(transform.root.gameObject);
    }

    //确认切换
    private void ResponseButton()
    {
        // Only the star value depends on the weapon type; every branch sets the id to 9.
        int _gunType = wpnConfig.Instance().getIntById(m_OjectInfo.objectId.ToString(), "wpn_type");

        int _gunId = 1;

        int _gunStar = 1;
        switch (_gunType)
        {
            case 1://手枪
                _gunId = 9;//手枪id固定
                _gunStar = 30;
                break;

            case 2://步枪
                _gunId = 9;
                _gunStar = 40;
                break;

            case 3://机枪
                _gunId = 9;
                _gunStar = 40;
                break;

            default://默认
                _gunId = 9;
                _gunStar = 40;
                break;
        }

        // Packs id and star into one number: objectId 105 with type 2 gives 105 * 1000 + 40 =
        // 105040.
        int _objID = m_OjectInfo.objectId * 1000 + _gunStar;

        PlayerData _localData = vp_GlobalEventReturn<PlayerData>.Send(EventName.GETPLAYERDATA);
        PUBGDataMag.Instance.p_weapondata = new GameDefine.P_WeaponData[_localData.P_weapondata.Length];

        // The snapshot in PUBGDataMag is written slot by slot before the next loop zeroes the live
        // entries.
        for (int oldweapon = 0; oldweapon < _localData.P_weapondata.Length; oldweapon++)
        {
            ref GameDefine.P_WeaponData oldWeaponData = ref PUBGDataMag.Instance.p_weapondata[oldweapon];
            oldWeaponData = _localData.P_weapondata[oldweapon];
        }

        for (int i = 0; i < _localData.P_weapondata.Length; i++)
        {
            _localData.P_weapondata[i].m_weaponID = (ObscuredInt)0;
            _localData.P_weapondata[i].m_UniqueID = (ObscuredInt)0;
            _localData.P_weapondata[i].m_owner = (ObscuredInt)0;
            _localData.P_weapondata[i].m_weaponStar = (ObscuredInt)0;
        }

        // Find looks up an active object by name at call time. If none named Police exists,
        // GetComponent throws and the panel stays open.
        RoleController m_RoleController = GameObject.Find("Police").GetComponent<RoleController>();
        m_RoleController.SetBattleGun(_objID, _gunId);

        BattleDropComp.m_PUBGChangeGunBool = true;

        GameObject.Destroy(transform.root.gameObject);
    }
    #endregion
}
