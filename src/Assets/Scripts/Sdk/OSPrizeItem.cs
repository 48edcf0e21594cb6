/*
 * Shows one prize entry of a month card as an icon and a text label. The owner must call zAwake
 * before mReset, because zAwake caches the child Image and Text that mReset writes to. mReset then
 * chooses a sprite by the entry's object type and shows the entry's name.
 */
using static MonthCardMag;
using UnityEngine;
using UnityEngine.UI;
using BestHTTP;
using CodeStage.AntiCheat.ObscuredTypes;
using static GameDefine;

public class OSPrizeItem : MonoBehaviour
{
    //---------------------------------Private Field------------------------------------  
    private Transform _transform;

    private Image m_imageI;
    private Text m_numTextT;

    private MonthCard m_MonthCardEveryDayStruct;

    //---------------------------------Mono Behaviour------------------------------------    
    public void zAwake()
    {
        // _transform starts as null, so this runs only on the first call, and later calls skip the
        // child lookups.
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
        //DiposeAll....  
        UnregisterAllMessages();
    }
    //---------------------------------Public API------------------------------------      


    //---------------------------------Private API------------------------------------      
    private void init()
    {
        _transform = transform;

        // This expects direct children named "Image" and "NumText" under this object.
        m_imageI = _transform.Find("Image").GetComponent(typeof(Image)) as Image;
        m_numTextT = _transform.Find("NumText").GetComponent(typeof(Text)) as Text;
    }
    private void RegisterAllMessages()
    {
    }
    private void UnregisterAllMessages()
    {
    }

    private void executeInit()
    {
    }
    //礼品初始化
    public void mReset(MonthCard _MonthCardEveryDayStruct)
    {

        m_MonthCardEveryDayStruct = _MonthCardEveryDayStruct;

                // Diamond and gold use fixed sprites, and any other type looks up its item icon by
                // objectId. SetNativeSize resizes the Image to each sprite's own pixel size.
                if (m_MonthCardEveryDayStruct.monthObjectInfo.objectType == EN_ObjectType.ObjectDiamond)
                {
                    m_imageI.sprite = IconManager.Instance.GetSpriteByImgName("z_diamond1");
                    m_imageI.SetNativeSize();
                }
                else if (m_MonthCardEveryDayStruct.monthObjectInfo.objectType == EN_ObjectType.ObjectGold)
                {
                    m_imageI.sprite = IconManager.Instance.GetSpriteByImgName("z_gold3");
                    m_imageI.SetNativeSize();
                }
                else
                {
                    m_imageI.sprite = IconManager.Instance.GetSpriteOfItemByItemId(m_MonthCardEveryDayStruct.monthObjectInfo.objectId);
                    m_imageI.SetNativeSize();

                }

        // The label gets the name string from the card, not a number.
        m_numTextT.text = m_MonthCardEveryDayStruct.monthObjectName;
    }
}
