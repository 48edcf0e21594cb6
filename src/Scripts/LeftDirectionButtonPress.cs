/*
 * Drives a left-direction UI button from global events and sends a left-move event when it is
 * pressed while usable. Two flags decide how it looks. m_isShow switches the Button component on,
 * at full or 0.3 alpha. m_isShowButton can hide the image entirely at alpha 0. Events are
 * registered in Awake and removed in OnDestroy. Start finds, by object name, the right-direction
 * and crouch buttons that UILeftMove later changes.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class LeftDirectionButtonPress : MonoBehaviour, IPointerDownHandler, IEventSystemHandler
{
	public bool m_isShow;

	private CrouchButtonPress crouch;

	private Color m_showColor;

	private RightDirectionButtonPress m_rightButton;

	private bool m_isShowButton;

	public LeftDirectionButtonPress()
	{
		// Starts true, so setButtonStatus shows the image until SetButtonStatus(false) hides it.
		this.m_isShowButton = true;
	}

	private void Awake()
	{
		vp_GlobalEvent<int>.Register(EventName.RUNSIDE, new vp_GlobalCallback<int>(this.UpdateButtonStatus));
		vp_GlobalEvent.Register(EventName.UILEFTMOVE, new vp_GlobalCallback(this.UILeftMove));
		vp_GlobalEvent<bool>.Register(EventName.LEFTBUTTON, new vp_GlobalCallback<bool>(this.setButtonStatus));
	}

	private void Start()
	{
		this.m_rightButton = GameObject.Find("rightDirection").GetComponent<RightDirectionButtonPress>();
		// Applies the m_isShow value set before Start to the Button and Image.
		this.setButtonStatus(this.m_isShow);
		this.crouch = base.transform.parent.Find("crouchButton").GetComponent<CrouchButtonPress>();
	}

	private void DelayStart()
	{
		if (CoversManager.Instance.GetPosListCount() <= 1)
		{
		}
	}

	private void OnDestroy()
	{
		vp_GlobalEvent<int>.Unregister(EventName.RUNSIDE, new vp_GlobalCallback<int>(this.UpdateButtonStatus));
		vp_GlobalEvent.Unregister(EventName.UILEFTMOVE, new vp_GlobalCallback(this.UILeftMove));
		vp_GlobalEvent<bool>.Unregister(EventName.LEFTBUTTON, new vp_GlobalCallback<bool>(this.setButtonStatus));
	}

	public bool isEnabled()
	{
		return base.GetComponent<UnityEngine.UI.Button>().enabled;
	}

	public void setButtonStatus(bool isShow)
	{
		this.m_isShow = isShow;
		base.GetComponent<UnityEngine.UI.Button>().enabled = this.m_isShow;
		// The chosen color is kept in m_showColor so SetButtonStatus can restore it later.
		if (!this.m_isShow)
		{
			this.m_showColor = new Color(1f, 1f, 1f, 0.3f);
		}
		else
		{
			this.m_showColor = new Color(1f, 1f, 1f, 1f);
		}
		// A hidden button stays fully transparent whatever m_isShow is.
		if (!this.m_isShowButton)
		{
			base.GetComponent<UnityEngine.UI.Image>().color = new Color(1f, 1f, 1f, 0f);
		}
		else
		{
			base.GetComponent<UnityEngine.UI.Image>().color = this.m_showColor;
		}
	}

	private void UpdateButtonStatus(int type)
	{
		// A RUNSIDE value of 1 disables the button. Any other value enables it and turns off the
		// guide.
		if (type == 1)
		{
			this.setButtonStatus(false);
		}
		else
		{
			this.setButtonStatus(true);
			GuideSystem.Instance().DisableGuide();
		}
	}

	private void Update()
	{
	}

	public void OnPointerDown(PointerEventData eventData)
	{
		if (!base.gameObject.activeInHierarchy)
		{
			return;
		}
		// Both flags must be true. A dimmed or hidden button sends nothing.
		if (this.m_isShow && this.m_isShowButton)
		{
			vp_GlobalEvent.Send(EventName.LEFTMOVE);
		}
	}

	private void UILeftMove()
	{
		vp_GlobalEvent<int>.Send("GUIDE_FINISH", 25);
		vp_GlobalEvent<string, string>.Send("GuideSystemEventName", "ClickButton", "leftDirection");
		// After a left move, both direction buttons are disabled and crouch is turned on.
		this.m_rightButton.setButtonStatus(false);
		this.setButtonStatus(false);
		this.crouch.setCrouchStatus(true);
		this.crouch.changeCrossCircle();
	}

	public void pressLeftButton()
	{
	}

	/// <summary>
	/// Unlike setButtonStatus, this changes interactable rather than enabled, and it reuses the
	/// last m_showColor.
	/// </summary>
	public void SetButtonStatus(bool buttonStatus)
	{
		this.m_isShowButton = buttonStatus;
		Color color;
		if (this.m_isShowButton)
		{
			color = this.m_showColor;
		}
		else
		{
			color = new Color(1f, 1f, 1f, 0f);
		}
		base.GetComponent<UnityEngine.UI.Button>().interactable = buttonStatus;
		base.GetComponent<UnityEngine.UI.Image>().color = color;
	}
}
