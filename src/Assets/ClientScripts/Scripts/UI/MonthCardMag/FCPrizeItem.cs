/*
 * Displays one month-card prize: an icon chosen by the reward's object type and the reward's name
 * as text. The owner must call zAwake before mReset, because mReset uses the Image and Text that
 * zAwake looks up.
 */
using UnityEngine;
using UnityEngine.UI;

public class FCPrizeItem : MonoBehaviour
{
    private Transform _transform;
    private Image m_imageI;
    private Text m_numTextT;

    private MonthCardMag.MonthCard m_MonthCardEveryDayStruct;

    public void zAwake()
    {
        // _transform stays null until init runs, so only the first zAwake call initializes and
        // later calls do nothing.
        if (_transform != transform)
        {
            init();
            executeInit();
            RegisterAllMessages();
        }
    }

    void OnDisable()
    {

    }

    void OnDestroy()
    {
        UnregisterAllMessages();
    }

    private void init()
    {
        _transform = transform;
        m_imageI = _transform.Find("Image").GetComponent(typeof(Image)) as Image;
        m_numTextT = _transform.Find("NumText").GetComponent(typeof(Text)) as Text;
    }

    void RegisterAllMessages()
    {
    }

    void UnregisterAllMessages()
    {
    }

    void executeInit()
    {
    }

    public void mReset(MonthCardMag.MonthCard _MonthCardEveryDayStruct)
    {
        m_MonthCardEveryDayStruct = _MonthCardEveryDayStruct;
        // Diamonds and gold use fixed sprite names, and any other type looks up the item sprite by
        // objectId. SetNativeSize then resizes the image to that sprite's own size.
        if (m_MonthCardEveryDayStruct.monthObjectInfo.objectType == GameDefine.EN_ObjectType.ObjectDiamond)
        {
            m_imageI.sprite = IconManager.Instance.GetSpriteByImgName("z_diamond1");
            m_imageI.SetNativeSize();
        }
        else if (m_MonthCardEveryDayStruct.monthObjectInfo.objectType ==  GameDefine.EN_ObjectType.ObjectGold)
        {
            m_imageI.sprite = IconManager.Instance.GetSpriteByImgName("z_gold3");
            m_imageI.SetNativeSize();
        }
        else
        {
            m_imageI.sprite = IconManager.Instance.GetSpriteOfItemByItemId(m_MonthCardEveryDayStruct.monthObjectInfo.objectId);
            m_imageI.SetNativeSize();
        }

        // string.Format turns a null monthObjectName into an empty string instead of throwing.
        m_numTextT.text = string.Format("{0}", m_MonthCardEveryDayStruct.monthObjectName);
    }

}
