/*
 * Controls the right-direction move button. A pointer press sends RIGHTMOVE only when the button
 * is both shown and allowed. The UIRIGHTMOVE event reports guide progress, dims both direction
 * buttons and switches the crouch button on. Two flags decide its look. m_isShow, set by
 * setButtonStatus from the RUNSIDE and RIGHTBUTTON events, enables the Button and picks full or
 * 0.3 alpha. m_isShowButton, set by SetButtonStatus, makes the image fully transparent and blocks
 * interaction.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class RightDirectionButtonPress : MonoBehaviour, IPointerDownHandler
{
    public bool m_isShow;
    /// <summary>
    /// The colour used whenever the button is not hidden; SetButtonStatus restores it, so the last
    /// full or dimmed look survives a hide.
    /// </summary>
    Color m_showColor;
    private LeftDirectionButtonPress m_leftDirection;
    /// <summary>
    /// A second, independent flag: when it is false, the image stays fully transparent whatever
    /// m_isShow says.
    /// </summary>
    private bool m_isShowButton = true;

    CrouchButtonPress crouch;
    void Awake()
    {
        vp_GlobalEvent<int>.Register(EventName.RUNSIDE, UpdateButtonStatus);
        vp_GlobalEvent.Register(EventName.UIRIGHTMOVE, UIRightMove);
        vp_GlobalEvent<bool>.Register(EventName.RIGHTBUTTON, setButtonStatus);
    }

    // Use this for initialization
    void Start()
    {
        // Applies the inspector value of m_isShow, so the Button and the image match it from the
        // start.
        setButtonStatus(m_isShow);
        crouch = transform.parent.Find("crouchButton").GetComponent<CrouchButtonPress>();
        m_leftDirection = GameObject.Find("leftDirection").GetComponent<LeftDirectionButtonPress>();

    }

    void DelayStart() {
        if (CoversManager.Instance.GetPosListCount() <= 1)
        {
        }
        
    }

    void OnDestroy() {
        vp_GlobalEvent<int>.Unregister(EventName.RUNSIDE, UpdateButtonStatus);
        vp_GlobalEvent.Unregister(EventName.UIRIGHTMOVE, UIRightMove);
        vp_GlobalEvent<bool>.Unregister(EventName.RIGHTBUTTON, setButtonStatus);
    }



    public bool isEnabled()
    {
        return GetComponent<Button>().enabled;
    }

    public void setButtonStatus(bool isShow)
    {
        m_isShow = isShow;
        GetComponent<Button>().enabled = m_isShow;
        if (m_isShow)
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
        else {
            GetComponent<Image>().color = new Color(1, 1, 1, 0);
        }
    }


    void UpdateButtonStatus(int type)
    {
        // A RUNSIDE value of 2 disables the button; any other value enables it and turns off the
        // current guide.
        if (type == 2)
        {
            setButtonStatus(false);
        }
        else
        {
            setButtonStatus(true);
            GuideSystem.Instance().DisableGuide();
        }
    }

    void Update()
    {
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        // Presses on an object that is inactive in the hierarchy are ignored.
        if (!gameObject.activeInHierarchy)
        {
            return;
        }
        if (m_isShow && m_isShowButton)
        {
            vp_GlobalEvent.Send(EventName.RIGHTMOVE);
        }
    }

    void UIRightMove()
    {
        vp_GlobalEvent<int>.Send("GUIDE_FINISH", 24);
        vp_GlobalEvent<string, string>.Send("GuideSystemEventName", "ClickButton", "rightDirection");

        // Once the move starts, both direction buttons are disabled and dimmed, and the crouch
        // button is switched on and its crosshair circle changed.
        m_leftDirection.setButtonStatus(false);

        setButtonStatus(false);

        crouch.setCrouchStatus(true);
        crouch.changeCrossCircle();
    }

    public void pressRightButton()
    {
    }

   

    /// <summary>
    /// Unlike setButtonStatus, this sets interactable rather than enabled and leaves m_isShow
    /// alone. Passing true restores m_showColor, so a setButtonStatus call made while hidden still
    /// shows once visible.
    /// </summary>
    public void SetButtonStatus(bool buttonStatus)
    {
        m_isShowButton = buttonStatus;
        Color color;
        if (m_isShowButton)
        {
            color = m_showColor;
        }
        else {
            color = new Color(1, 1, 1, 0);
        }
        GetComponent<Button>().interactable = buttonStatus;
        GetComponent<Image>().color = color;
    }
}
