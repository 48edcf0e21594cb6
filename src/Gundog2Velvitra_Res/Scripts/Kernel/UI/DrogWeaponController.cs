/*
 * Forwards drag events from this UI element to the UIWeaponController on the object returned by
 * the GetUIWeapon query, which is looked up once in Start.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class DrogWeaponController : MonoBehaviour, IEventSystemHandler, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    private UIWeaponController m_UIWeaponController;
  
    void Awake()
    {

    }
    void OnDestroy()
    {

    }

    void Start()
    {
        GameObject gun = vp_GlobalEventReturn<GameObject>.Send("GetUIWeapon"); //获得UIGun实例
        if (gun != null)
        {
            m_UIWeaponController = gun.GetComponent<UIWeaponController>();
        }
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        m_UIWeaponController.OnBeginDrag(eventData);
    }
    public void OnDrag(PointerEventData eventData)
    {
        m_UIWeaponController.OnDrag(eventData);
    }
    public void OnEndDrag(PointerEventData eventData)
    {
        m_UIWeaponController.OnEndDrag(eventData);
    }

    void OnEnable()
    {
        // On first activation OnEnable runs before Start, so the controller is still null then,
        // and the angle reset applies only when the object is enabled again later.
        if (m_UIWeaponController != null)
        {
            m_UIWeaponController.transform.eulerAngles = new Vector3(270, 96, 0); //设置角度
        }
        
    }
}
