/*
 * Turns drags on a UI area into camera rotation. Each frame, while the control is shown and touch
 * input is enabled, it measures how far the active touch moved since the last frame and scales
 * that by a fixed 1280×720 reference size. It hands the result to the camera root and sets the
 * crosshair's aim assist by horizontal direction. It also listens to global events: it attaches or
 * removes the sniper crosshair handler on messages, and when the player arrives at a cover it
 * picks, after a short delay, which side-run event to send. Start must run before Update, because
 * it allocates the touch anchor array and fetches the camera.
 */
using System;
using UnityEngine;

public class Joystick : MonoBehaviour
{
	/// <summary>
	/// Movement of the drag, normalized to the reference size and returned by getDirectionInfo.
	/// Each processed frame starts it at zero, then it is overwritten by moved touches.
	/// </summary>
	private Vector2 m_direction;

	private bool m_UseMobileInput;

	private CameraRootController m_camera;

	/// <summary>
	/// True between the Fire1 press and its release; anchor 0 is captured on the press.
	/// </summary>
	private bool m_IsTouch;

	/// <summary>
	/// Set when the number of touches changes, so the next pass re-anchors every touch instead of
	/// measuring movement.
	/// </summary>
	private bool m_firstPoint;

	/// <summary>
	/// Touch count seen at the last re-anchor. It is compared with Input.touchCount to spot fingers
	/// that were added or lifted.
	/// </summary>
	private int m_touchCount;

	/// <summary>
	/// Last known screen position of up to five touches, indexed like Input.GetTouch. Deltas are
	/// measured against these, and each slot is advanced after its touch moves.
	/// </summary>
	private Vector2[] m_basePoint;

	/// <summary>
	/// Gates input processing in Update as well as the joystick image's visibility;
	/// setJoystickCanMove changes only the gate.
	/// </summary>
	private bool m_isShowButton;

	private CrossHairSight m_CrossHairSight;

	/// <summary>
	/// Fixed reference size used to normalize pixel deltas whatever the actual screen is: a
	/// 64-pixel horizontal move gives 64 / 1280 = 0.05.
	/// </summary>
	private float sceenWidth;

	private float sceenHeight;

	private bool m_bDraging;

	/// <summary>
	/// Defaults to false, so no drag is processed until SetTouchEnable(true) is called.
	/// </summary>
	private bool m_bTouch;

	public Joystick()
	{
		this.m_direction = Vector2.zero;
		this.m_isShowButton = true;
		this.sceenWidth = 1280f;
		this.sceenHeight = 720f;
	}

	/// <summary>
	/// Sets the scene tag, subscribes to the message, camera-move and arrival events, and turns on
	/// all three crosshair objects. OnDestroy removes the same subscriptions.
	/// </summary>
	private void Awake()
	{
		GlobalLevelData.Instance.m_curScene = "PlayScene_";
		this.RegisterAllMessage();
		vp_GlobalEvent.Register(EventName.CAMERAMOVE, new vp_GlobalCallback(this.EventCameraMove));
		vp_GlobalEvent.Register(EventName.PLAYARRIVE, new vp_GlobalCallback(this.PlayerArrive));
		this.EnableCrosshair();
	}

	private void RegisterAllMessage()
	{
		vp_GlobalEvent<GameDefine.MessageType, object>.Register("GlobalMessageType", new vp_GlobalCallback<GameDefine.MessageType, object>(this.EventMessageHandle));
	}

	private void UnRegisterAllMessage()
	{
		vp_GlobalEvent<GameDefine.MessageType, object>.Unregister("GlobalMessageType", new vp_GlobalCallback<GameDefine.MessageType, object>(this.EventMessageHandle));
	}

	/// <summary>
	/// Each path must exist under this object; otherwise Find returns null and the call throws.
	/// </summary>
	private void EnableCrosshair()
	{
		base.transform.Find("Crosshair/FireCrosshair").gameObject.SetActive(true);
		base.transform.Find("Crosshair/CrouchCrosshair").gameObject.SetActive(true);
		base.transform.Find("Crosshair/snipeCrossHair").gameObject.SetActive(true);
	}

	private void OnDestroy()
	{
		this.UnRegisterAllMessage();
		vp_GlobalEvent.Unregister(EventName.CAMERAMOVE, new vp_GlobalCallback(this.EventCameraMove));
		vp_GlobalEvent.Unregister(EventName.PLAYARRIVE, new vp_GlobalCallback(this.PlayerArrive));
	}

	/// <summary>
	/// Only these two message types act: one adds the sniper handler and the other destroys it. All
	/// other types are ignored.
	/// </summary>
	private void EventMessageHandle(GameDefine.MessageType _msgType, object _arg)
	{
		GameDefine.MessageType messageType = _msgType;
		switch (messageType)
		{
			case GameDefine.MessageType.MSG_CHECKENEMYISINSNAPER:
			{
				base.transform.Find("Crosshair/snipeCrossHair").gameObject.AddComponent<SnipeCrossHandle>();
				return;
			}
			case GameDefine.MessageType.MSG_CHECKDONE:
			{
				UnityEngine.Object.Destroy(base.transform.Find("Crosshair/snipeCrossHair").gameObject.GetComponent<SnipeCrossHandle>());
				return;
			}
			default:
			{
				return;
			}
		}
	}

	private void EventCameraMove()
	{
	}

	/// <summary>
	/// With one or no cover point, both side buttons are turned off. Otherwise a side-run event is
	/// sent 0.2 seconds later: 1 at the first index, 2 at the last, and for a middle index 1 if the
	/// entry before it is not empty, else 2 if the entry after it is not empty, else 3.
	/// </summary>
	private void PlayerArrive()
	{
		BattleUIManager.Instance.HideEventMask(true, BattleUIManager.HideMaskType.E_commom);
		if (CoversManager.Instance.GetPosListCount() <= 1)
		{
			vp_GlobalEvent<bool>.Send(EventName.LEFTBUTTON, false);
			vp_GlobalEvent<bool>.Send(EventName.RIGHTBUTTON, false);
		}
		else
		{
			int index = CoversManager.Instance.curIndex;
			if (index == 0)
			{
				TimerUtil.In(0.2f, () => vp_GlobalEvent<int>.Send(EventName.RUNSIDE, 1));
			}
			else if (index == CoversManager.Instance.GetPosListCount() - 1)
			{
				TimerUtil.In(0.2f, () => vp_GlobalEvent<int>.Send(EventName.RUNSIDE, 2));
			}
			else
			{
				// With five covers and curIndex 2, entry 1 is checked first, and entry 3 only if
				// entry 1 is empty.
				CoversManager.CoverPointEntry rightPoint = CoversManager.Instance.getItemByIndex(index - 1);
				if (!rightPoint.IsEmpty())
				{
					TimerUtil.In(0.2f, () => vp_GlobalEvent<int>.Send(EventName.RUNSIDE, 1));
				}
				else
				{
					CoversManager.CoverPointEntry leftPoint = CoversManager.Instance.getItemByIndex(index + 1);
					if (!leftPoint.IsEmpty())
					{
						TimerUtil.In(0.2f, () => vp_GlobalEvent<int>.Send(EventName.RUNSIDE, 2));
					}
					else
					{
						TimerUtil.In(0.2f, () => vp_GlobalEvent<int>.Send(EventName.RUNSIDE, 3));
					}
				}
			}
		}
	}

	private void Start()
	{
		this.m_UseMobileInput = false;
		this.m_basePoint = new Vector2[5];
		this.m_touchCount = 0;
		// The camera is fetched once here and used without a null check whenever a drag passes the
		// threshold, so the GETCAMARE responder must exist by Start.
		this.m_camera = vp_GlobalEventReturn<CameraRootController>.Send(EventName.GETCAMARE);
		if (ButtonUnblock.Instance().GetIsShow("joystickImage"))
		{
			this.SetButtonStatus(true);
		}
		else
		{
			this.SetButtonStatus(false);
		}
		// The crosshair sight is optional; every use below checks it first.
		Transform UiSlipTrans = vp_GlobalEventReturn<Transform>.Send(EventName.GETUISLIP);
		if (UiSlipTrans)
		{
			this.m_CrossHairSight = UiSlipTrans.GetComponent<CrossHairSight>();
		}
	}

	public void SetTouchEnable(bool _value)
	{
		this.m_bTouch = _value;
	}

	private void Update()
	{
		// Release is checked before press, so a press and a release in the same frame leave
		// m_IsTouch true.
		if (Input.GetButtonUp("Fire1"))
		{
			this.m_IsTouch = false;
		}
		if (Input.GetButtonDown("Fire1"))
		{
			this.m_basePoint[0] = Input.mousePosition;
			this.m_IsTouch = true;
		}
		if (this.m_isShowButton && this.m_bTouch)
		{
			this.UpdateJoyStickChange();
		}
	}

	private void UpdateJoyStickChange()
	{
		this.m_UseMobileInput = true;
		if (!Input.GetMouseButton(0) || this.m_UseMobileInput)
		{
			this.m_direction = Vector2.zero;
		}
		else
		{
			this.m_direction.x = Input.GetAxis("Mouse X") * 4f / this.sceenWidth;
			this.m_direction.y = Input.GetAxis("Mouse Y") * 4f / this.sceenHeight;
			if (this.m_IsTouch)
			{
				Vector3 mousePostion = Input.mousePosition;
				Vector2 directionInfo = new Vector2((mousePostion.x - this.m_basePoint[0].x) / this.sceenWidth, (mousePostion.y - this.m_basePoint[0].y) / this.sceenHeight);
				if (Mathf.Abs(directionInfo.x) > 0.001f || Mathf.Abs(directionInfo.y) > 0.001f)
				{
					this.m_camera.UpDateCameraRoot(directionInfo);
					this.m_basePoint[0] = mousePostion;
					if (this.m_CrossHairSight)
					{
						if (this.m_direction.x > 0f)
						{
							this.m_CrossHairSight.aimAssist(false);
						}
						else if (this.m_direction.x < 0f)
						{
							this.m_CrossHairSight.aimAssist(true);
						}
					}
				}
			}
		}
		// With no touches, clear the anchor state so the next touch starts fresh.
		if (Input.touchCount <= 0)
		{
			this.m_firstPoint = false;
			this.m_touchCount = 0;
			return;
		}
		// Adding or lifting a finger shifts touch indices, so the stored anchors no longer match;
		// re-anchoring avoids a sudden jump.
		if (this.m_touchCount != Input.touchCount)
		{
			this.m_firstPoint = true;
		}
		if (this.m_firstPoint)
		{
			// Slots beyond the current touch count are zeroed, and at most five touches are
			// stored.
			for (int j = 0; j < 5; j++)
			{
				this.m_basePoint[j] = Vector2.zero;
			}
			for (int j = 0; j < Input.touchCount; j++)
			{
				if (j < 5)
				{
					this.m_basePoint[j] = Input.GetTouch(j).position;
				}
			}
			this.m_touchCount = Input.touchCount;
			this.m_firstPoint = false;
		}
		else
		{
			// Each moved touch overwrites m_direction, so when several fingers move, the highest
			// index wins. An ended touch zeroes it, but a later moved touch overwrites that too.
			int j = 0;
			while (j < Input.touchCount)
			{
				if (j >= 5)
				{
					break;
				}
				Touch touch = Input.GetTouch(j);
				if (touch.phase == TouchPhase.Moved)
				{
					this.m_direction = new Vector2((Input.GetTouch(j).position.x - this.m_basePoint[j].x) / this.sceenWidth, (Input.GetTouch(j).position.y - this.m_basePoint[j].y) / this.sceenHeight);
					this.m_basePoint[j] = Input.GetTouch(j).position;
				}
				else if (Input.GetTouch(j).phase == TouchPhase.Ended)
				{
					this.m_direction = Vector2.zero;
				}
				j++;
			}
			// The x threshold (0.0005, about 0.64 pixels at 1280 wide) is half the y one (0.001,
			// about 0.72 pixels at 720 high). Aim assist gets false for rightward and true for
			// leftward motion; an x of exactly zero leaves it unchanged.
			if (Mathf.Abs(this.m_direction.x) > 0.0005f || Mathf.Abs(this.m_direction.y) > 0.001f)
			{
				this.m_camera.UpDateCameraRoot(this.m_direction);
				if (this.m_CrossHairSight && this.m_direction.x > 0f)
				{
					this.m_CrossHairSight.aimAssist(false);
				}
				else if (this.m_CrossHairSight && this.m_direction.x < 0f)
				{
					this.m_CrossHairSight.aimAssist(true);
				}
			}
		}
	}

	public Vector2 getDirectionInfo()
	{
		return this.m_direction;
	}

	/// <summary>
	/// Alpha 0 hides the joystick image but keeps it white. The same flag also stops input
	/// processing in Update.
	/// </summary>
	public void SetButtonStatus(bool buttonStatus)
	{
		this.m_isShowButton = buttonStatus;
		Color color;
		if (!this.m_isShowButton)
		{
			color = new Color(1f, 1f, 1f, 0f);
		}
		else
		{
			color = new Color(1f, 1f, 1f, 1f);
		}
		base.transform.Find("joystickImage").GetComponent<UnityEngine.UI.Image>().color = color;
	}

	public void setJoystickCanMove(bool buttonStatus)
	{
		this.m_isShowButton = buttonStatus;
	}
}
