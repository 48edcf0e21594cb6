using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BattleUIManager : MonoBehaviour
{
    public enum HideMaskType
    {
        E_commom,
        E_CameraRoot
    }

    public enum hudType
    {
        commonBulletUI,
        specialBulletUI
    }

    public static BattleUIManager Instance;

    private HashSet<HideMaskType> m_shownMasks = new HashSet<HideMaskType>();
    private BossUIMgr m_bossUIMgr;
    private bool m_touchEnable = true;
    private hudType m_hudType = hudType.commonBulletUI;
    private int m_weaponType;
    private int m_fireCount;
    private int m_gold;

    public BossUIMgr BossUIMgr
    {
        get
        {
            if (m_bossUIMgr == null)
            {
                m_bossUIMgr = transform.root.GetComponentInChildren<BossUIMgr>(true);
            }
            return m_bossUIMgr;
        }
    }

    public MonoBehaviour SceneCanvas
    {
        get { return this; }
    }

    public Transform JoyRoot
    {
        get { return transform; }
    }

    public bool IsTouchEnable
    {
        get { return m_touchEnable; }
    }

    public bool IsMaskShow
    {
        get { return m_shownMasks.Count > 0; }
    }

    void Awake()
    {
        Instance = this;
    }

    void OnDestroy()
    {
        if (Instance == this)
        {
            Instance = null;
        }
    }

    // _hide false: the mask covers the battle controls (type joins), true: that type's mask is taken away.
    public void HideEventMask(bool _hide, HideMaskType _type)
    {
        if (_hide)
        {
            m_shownMasks.Remove(_type);
        }
        else
        {
            m_shownMasks.Add(_type);
        }
        Transform mask = transform.Find("EventMask");
        if (mask != null)
        {
            mask.gameObject.SetActive(IsMaskShow);
        }
    }

    public void SetTouchEnable(bool _enable)
    {
        m_touchEnable = _enable;
        Joystick joystick = GetJoystick();
        if (joystick != null)
        {
            joystick.SetTouchEnable(_enable);
        }
    }

    public void SetJoyActive(bool _active)
    {
        for (int i = 0; i < JoyRoot.childCount; i++)
        {
            JoyRoot.GetChild(i).gameObject.SetActive(_active);
        }
    }

    public Joystick GetJoystick()
    {
        return GetComponent<Joystick>();
    }

    public Camera GetJoystickCamera()
    {
        Camera camera = transform.root.GetComponentInChildren<Camera>();
        return camera != null ? camera : Camera.main;
    }

    public Vector3 GetGoldPosition()
    {
        return ChildPosition("goldPanel");
    }

    public Vector3 GetCollectPanelPosition()
    {
        return ChildPosition("collectPanel");
    }

    private Vector3 ChildPosition(string _path)
    {
        Transform child = transform.Find(_path);
        return child != null ? child.position : transform.position;
    }

    public RectTransform InitUI(Transform _parent, string _path)
    {
        GameObject prefab = Resources.Load(_path) as GameObject;
        if (prefab == null)
        {
            return null;
        }
        GameObject ui = Instantiate(prefab, _parent, false);
        ui.transform.localScale = Vector3.one;
        return ui.GetComponent<RectTransform>();
    }

    public void GoldChange(int _gold)
    {
        m_gold += _gold;
        Transform num = transform.Find("goldPanel/goldNum");
        if (num != null && num.GetComponent<Text>() != null)
        {
            num.GetComponent<Text>().text = m_gold.ToString();
        }
    }

    public void ShowTips(string _icon, string _text)
    {
        Transform tips = transform.Find("tips");
        if (tips == null)
        {
            return;
        }
        tips.gameObject.SetActive(true);
        Text text = tips.GetComponentInChildren<Text>();
        if (text != null)
        {
            text.text = _text;
        }
        Image icon = tips.GetComponentInChildren<Image>();
        if (icon != null)
        {
            icon.sprite = Resources.Load<Sprite>("Icon/" + _icon);
        }
    }

    public void CreateWarnningGround()
    {
        GameObject prefab = Resources.Load("Effect/WarnningGround") as GameObject;
        if (prefab != null)
        {
            Destroy(Instantiate(prefab), 3.0f);
        }
    }

    public void GameOver()
    {
        SetTouchEnable(false);
        SetJoyActive(false);
    }

    public void Fire()
    {
        m_fireCount++;
    }

    public void CommonBulletClick()
    {
        m_hudType = hudType.commonBulletUI;
    }

    public void SpecialBulletClick()
    {
        m_hudType = hudType.specialBulletUI;
    }

    public void SweaponWeapon(int _weaponType)
    {
        m_weaponType = _weaponType;
    }

    public void ChangeWeapon()
    {
        m_hudType = hudType.commonBulletUI;
    }
}
