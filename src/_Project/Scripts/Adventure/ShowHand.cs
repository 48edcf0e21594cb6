/*
 * Shows or hides the child "battleHand" object according to MainUiControl.isShowHand(), checking
 * at once on enable for level 1 and 1.25 seconds later for level 4; setShowHand lets callers hide
 * it freely.
 */
using UnityEngine;

public class ShowHand : MonoBehaviour
{
    private bool m_isShowHand;
    public GameObject m_handObj;
    public static bool m_handbool = false;

    void Start()
    {
        m_handObj = transform.Find("battleHand").gameObject;
    }

    void OnEnable()
    {
        switch (GlobalLevelData.Instance.levelNum)
        {
            case 1:
                TimerUtil.In(0f, () =>
                {
                    showHand002();
                });
                break;
            case 4:
                TimerUtil.In(1.25f, () =>
                {
                    showHand002();
                });
                // Static, so every ShowHand instance sees it; nothing here sets it back to false.
                m_handbool = true;
                break;
            default:
                break;
        }
    }

    void Update()
    {

    }

    public void showHand002()
    {
        m_isShowHand = MainUiControl.isShowHand();
        if (m_handObj != null)
        {
            m_handObj.SetActive(m_isShowHand);
        }
    }

    public void setShowHand(bool isShow)
    {
        // A request to show is dropped when MainUiControl disallows the hand, while a request to
        // hide always applies.
        if (!MainUiControl.isShowHand())
        {
            if (isShow)
            {
                return;
            }
        }
        m_isShowHand = isShow;
        if (m_handObj != null)
        {
            m_handObj.SetActive(isShow);
        }

    }
}
