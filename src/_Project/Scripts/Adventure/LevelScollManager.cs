/*
 * Turns a press-and-release on the map into a page change. It records the map's local position on
 * press and measures the horizontal travel on release. It then asks the direction button to move a
 * page or to snap back to the recorded position.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class LevelScollManager : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IBeginDragHandler, IEndDragHandler
{
    Transform m_allMap;

    DirectionButtonEvent m_directButton;

    Vector3 m_pressPos;
    void Awake()
    {
        m_allMap = GameObject.Find("allMap").transform;
        m_directButton = GameObject.Find("directionButton").GetComponent<DirectionButtonEvent>();
    }

    void Start()
    {

    }

    public void OnPointerDown(PointerEventData eventData)
    {
        m_pressPos = m_allMap.transform.localPosition;
        m_directButton.setButtonStatusFalse();
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        Vector3 releasePos = m_allMap.transform.localPosition;
        // A negative value means the map moved left. Example: press at x 0 and release at x -55
        // gives -55, which is below -40, so rightMove is called; travel within ±40 counts as no
        // swipe.
        float distanceNum = releasePos.x - m_pressPos.x;
        if (distanceNum < -40)
        {
            m_directButton.rightMove(m_pressPos);
        }
        else if (distanceNum > 40)
        {
            m_directButton.leftMove(m_pressPos);
        }
        else
        {
            m_directButton.resumeOriginalPos(m_pressPos);
        }
    }

    public void OnBeginDrag(PointerEventData eventData)
    {

    }

    public void OnEndDrag(PointerEventData eventData)
    {

    }
}
