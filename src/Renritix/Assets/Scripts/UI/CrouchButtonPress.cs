/*
 * Crouch button for the battle HUD. The static m_isCrouch flag enables the Button component and
 * sets its alpha to 0.3 when true or 1 when false; clicks send CROUCH only while it is false. A
 * UICROUCH event sets the flag back to true and swaps the active weapon crosshair for the crouch
 * one, and revival also sets it to true. Whether the button is visible at all comes from
 * ButtonUnblock.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class CrouchButtonPress :MonoBehaviour,IPointerClickHandler 
{
    /// <summary>
    /// Static, so it is shared by all instances and readable without one; Start resets it to true.
    /// </summary>
    public static bool m_isCrouch;
    private Transform m_crouchCrossHair;
    private Transform m_fireCrossHair;
    private Transform m_snipeCrossHair;
    private Transform m_addBulletEffect;
    private ChangeWeapon m_weaponManager;
    private Color m_showColor;
    private bool m_isShowButton = true;
    
	// Use this for initialization
  
    void Awake()
    {
        vp_GlobalEvent.Register(EventName.RESURGENCE, EventResurgence);    
        vp_GlobalEvent.Register(EventName.UICROUCH, UICrouch);  
    }

    void OnDestroy()
    {
        vp_GlobalEvent.Unregister(EventName.RESURGENCE, EventResurgence); 
        vp_GlobalEvent.Unregister(EventName.UICROUCH, UICrouch);
    }

	void Start () 
    {
        // Must run before SetButtonStatus, because it computes m_showColor, which SetButtonStatus
        // then applies. Without it, the shown colour would be the default transparent black.
        m_isCrouch = true;
        setCrouchStatus(m_isCrouch);

        Transform joystick = GameObject.Find("joyStickControl").transform;
        m_addBulletEffect = joystick.Find("addBulletEffect/addBulletEffectImage");
        m_crouchCrossHair = joystick.Find("Crosshair/CrouchCrosshair/crossHairImage");
        m_fireCrossHair = joystick.Find("Crosshair/FireCrosshair/CrosshairImage");
        m_snipeCrossHair = joystick.Find("Crosshair/snipeCrossHair/snipeCrossHairImage");
        m_weaponManager = joystick.Find("wp_change").GetComponent<ChangeWeapon>();

        if (ButtonUnblock.Instance().GetIsShow("crouchButton"))
        {
            SetButtonStatus(true);
        }
        else
        {
            SetButtonStatus(false);
        }
	}

    public void OnPointerClick(PointerEventData eventData)
    {
        // Button.interactable does not gate this handler, so m_isShowButton is checked here
        // instead.
        if (!this.gameObject.activeInHierarchy)
        {
            return;
        }
        if (m_isShowButton)
        {
            playerCrouch();
        }
    }

    public void setCrouchStatus(bool isCrouch)
    {
        m_isCrouch = isCrouch;

        GetComponent<Button>().enabled = m_isCrouch;

        if (m_isCrouch)
        {
            m_showColor = new Color(1, 1, 1, 0.3f);
        }
        else
        {
            m_showColor = new Color(1, 1, 1, 1);
        }

        // A hidden button stays transparent, but m_showColor is still updated, so showing it later
        // restores the right alpha.
        if (m_isShowButton)
        {
            GetComponent<Image>().color = m_showColor;
        }
        else
        {
            GetComponent<Image>().color = new Color(1, 1, 1, 0);
        }
    }

    
    void EventResurgence()
    {
        setCrouchStatus(true);
    }

    public bool getCrouchStatus()
    {
        return m_isCrouch;
    }

    public void playerCrouch()
    {
        // The guide event goes out on every press, even when no crouch follows.
        vp_GlobalEvent<int>.Send("GUIDE_START", (int)guide.GuideStartType.Crouch);
        if (!m_isCrouch)
        {
            vp_GlobalEvent<bool>.Send(EventName.CROUCH,true);
        }
    }

    private void UICrouch()
    {
        vp_GlobalEvent<string,string>.Send("GuideSystemEventName",
            "ClickButton", "crouchButton");

        setCrouchStatus(true);
        changeCrossCircle();
    }

    public void changeCrossCircle()
    {
        // The crouch crosshair is not shown while the add-bullet effect is active.
        if (!m_addBulletEffect.gameObject.activeSelf)
        {
            m_crouchCrossHair.gameObject.SetActive(true);
        }

        switch (m_weaponManager.GetCurWeaponType())
        {
            case ChangeWeapon.EN_WeaponTakeType.e_Carbine:
                m_fireCrossHair.gameObject.SetActive(false);
                break;
            case ChangeWeapon.EN_WeaponTakeType.e_Snipe:
                m_snipeCrossHair.gameObject.SetActive(false);
                // For the sniper rifle, the scope is also closed.
                vp_GlobalEvent<bool>.Send(EventName.OPENSNIPEGLASS, false);
                break;
            case ChangeWeapon.EN_WeaponTakeType.e_Autocannons:
                m_fireCrossHair.gameObject.SetActive(false);
                break;
            default:
                break;
        }
    }

    public void SetButtonStatus(bool buttonStatus)
    {
        m_isShowButton = buttonStatus;
        Color _showColor;
        if (m_isShowButton)
        {
            _showColor = m_showColor;
        }
        else
        {
            _showColor = new Color(1, 1, 1, 0);
        }

        // Uses interactable here, leaving Button.enabled to setCrouchStatus.
        GetComponent<Button>().interactable = buttonStatus;
        GetComponent<Image>().color = _showColor;
    }
}
