/*
 * Spins the weapon model shown in the UI and lets a horizontal drag turn it by hand. Auto-rotation
 * runs in Update until a drag begins and resumes when the drag ends, and the drag's movement in x
 * becomes rotation about local z. While enabled, it answers the GetUIWeapon global event with its
 * own GameObject and rescales itself on WEAPONUIREFRESH.
 */
using UnityEngine;
using UnityEngine.EventSystems;


public class UIWeaponController : MonoBehaviour {
	
	private Vector2 m_lastpoint;//存储触屏第一个手指的最后一次移动的位置
	/// <summary>
	/// Only z is ever set, so x and y stay at the zero assigned in Awake.
	/// </summary>
	private Vector3 m_rotation;
    private GameObject m_gameobject;
    private bool m_isAutoRotate = true;
    void Awake()
    {
        m_rotation = Vector3.zero;
        m_gameobject = this.gameObject;
        // Pins local x to -12 while keeping the current y and z.
        transform.localPosition = new Vector3(-12, transform.localPosition.y, transform.localPosition.z);
        SetUiWeaponScale();
    }
   
    void Update()
    {
        if (m_isAutoRotate)
        {
            // RotateAroundLocal takes its angle in radians, so the model turns about local up by
            // one radian per second.
            transform.RotateAroundLocal(Vector3.up * 90, 1 * Time.deltaTime);
        }
    }
    void OnEnable()
    {
        vp_GlobalEventReturn<GameObject>.Register("GetUIWeapon", GetUIWeapon);
        vp_GlobalEvent.Register(EventName.WEAPONUIREFRESH, SetUiWeaponScale);
    }
    void OnDisable()
    {
        vp_GlobalEventReturn<GameObject>.Unregister("GetUIWeapon", GetUIWeapon);
        vp_GlobalEvent.Unregister(EventName.WEAPONUIREFRESH, SetUiWeaponScale);
    }
    /// <summary>
    /// The class declares no drag handler interfaces, so these three methods run only when
    /// something forwards pointer events to them.
    /// </summary>
    public void OnBeginDrag(PointerEventData eventData)
    {
        m_lastpoint = eventData.position;
        m_isAutoRotate = false;
    }
    public void OnDrag(PointerEventData eventData)
    {
        m_isAutoRotate = false;
        // The turn in degrees equals the pixels moved; for example, dragging 10 pixels right gives
        // -10 about z.
        m_rotation.z = m_lastpoint.x - eventData.position.x;
        transform.Rotate(m_rotation);
        m_lastpoint.x = eventData.position.x;
    }
	
	public void OnEndDrag(PointerEventData eventData)
    {
        m_isAutoRotate = true;
    }

    GameObject GetUIWeapon()
    {
        return m_gameobject;
    }
    public void SetUiWeaponScale()
    {
        // Weapon indices not listed leave the current scale unchanged; for example, index 5
        // shrinks the model to 0.6.
        switch (WeaponDataManager.instance.m_currentDataIndex)
        {
            case 0:
                transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);
                break;
            case 1:
            case 2:
                transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
                break;
            case 3:
                transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);
                break;
            case 4:
                transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
                break;
            case 5:
                transform.localScale = new Vector3(0.6f, 0.6f, 0.6f);
                break;
            case 6:
            case 7:
            case 8:
                transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);
                break;
            case 17:
                transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);
                break;
        }
    }
}
