/*
 * Forwards begin-drag, drag, end-drag and drop events from this UI element to the
 * UIPlayerController on the object returned by the GetUIPlayer query. It repeats the query on
 * enable and on each SWITCH_ROLE event, so drags follow the character currently shown. Clicks are
 * received but ignored.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class DrogController : MonoBehaviour, IEventSystemHandler, IPointerClickHandler, IBeginDragHandler, IDragHandler, IEndDragHandler, IDropHandler
{
    private UIPlayerController m_UIPlayerController;
    
    void Awake()
    {
        vp_GlobalEvent.Register(EventName.SWITCH_ROLE, SwitchObj);
    }
    void OnDestroy()
    {
        vp_GlobalEvent.Unregister(EventName.SWITCH_ROLE, SwitchObj);
    }
    private void OnEnable()
    {
        SwitchObj();
    }

    private void SwitchObj()
    {
        GameObject UIHero = vp_GlobalEventReturn<GameObject>.Send("GetUIPlayer");
        // When the query returns null, the previous controller is kept.
        if (UIHero != null)
        {
            m_UIPlayerController = UIHero.GetComponent<UIPlayerController>();
        }
    }
    public void OnBeginDrag(PointerEventData eventData)
    {
        m_UIPlayerController.OnBeginDrag(eventData);
    }
    public void OnDrag(PointerEventData eventData)
    {
        m_UIPlayerController.OnDrag(eventData);
    }
    public void OnPointerClick(PointerEventData eventData)
    {
        
    }
    public void OnEndDrag(PointerEventData eventData)
    {
        m_UIPlayerController.OnEndDrag(eventData);
    }
    public void OnDrop(PointerEventData eventData)
    {
        m_UIPlayerController.OnDrop(eventData);
    }
}
