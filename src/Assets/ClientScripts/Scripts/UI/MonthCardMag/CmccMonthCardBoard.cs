/*
 * Shows the month-card board, which has a "first" and an "own" panel for each of two card kinds
 * and picks between them from two purchase flags in MonthCardMag. Awake caches the four child
 * panels, subscribes to the award-success event and hides every panel. Each OnEnable re-reads both
 * flags, so the panels match the purchase state each time the board is shown. The award-success
 * event destroys the whole UI hierarchy that holds the board, and OnDestroy removes the
 * subscription.
 */
using UnityEngine;

using System.Security.Cryptography;
using BestHTTP;

public class CmccMonthCardBoard : MonoBehaviour
{
    private Transform _transform;
    private GameObject m_ownCommonCardI;
    private GameObject m_firstsupremacyCardI;
    private GameObject m_ownsupremacyCardI;
    private GameObject m_firstCommonCardI;

    void Awake()
    {
        // init must run first, because executeInit here and mReset in OnEnable both use the panel
        // fields it fills; Unity calls Awake before the first OnEnable.
        init();
        RegisterAllMessages();
        executeInit();
    }

    void OnEnable()
    {
        mReset();
        getTime();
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
        // Transform.Find returns null when no direct child has this exact case-sensitive name, and
        // reading .gameObject then throws, so these names must match the child objects.
        m_ownCommonCardI = _transform.Find("OwnCommonCard").gameObject;
        m_firstsupremacyCardI = _transform.Find("FirstsupremacyCard").gameObject;
        m_ownsupremacyCardI = _transform.Find("OwnsupremacyCard").gameObject;
        m_firstCommonCardI = _transform.Find("FirstcommonCard").gameObject;
    }

    void RegisterAllMessages()
    {
        vp_GlobalEvent.Register(EventName.AWARD_SUCCESS, ResponseAwardSucess);
    }

    void UnregisterAllMessages()
    {
        vp_GlobalEvent.Unregister(EventName.AWARD_SUCCESS, ResponseAwardSucess);
    }

    void executeInit()
    {
        m_firstCommonCardI.gameObject.SetActive(false);
        m_ownCommonCardI.gameObject.SetActive(false);
        m_firstsupremacyCardI.gameObject.SetActive(false);
        m_ownsupremacyCardI.gameObject.SetActive(false);
    }

    /// <summary>
    /// Each purchased kind shows its Own panel and each unpurchased kind shows its First panel. For
    /// example, common 1 and supremacy 0 shows OwnCommonCard and FirstsupremacyCard. A flag other
    /// than 0 or 1 matches no branch and leaves the panels as they were, which after Awake means
    /// all hidden.
    /// </summary>
    void mReset()
    {
        //MonthCardMag.Internals.GetCommonCmcc() 0=没购买       1=已购买
        //MonthCardMag.Internals.GetSupremacyCmcc() 0=没购买       1=已购买

        if (MonthCardMag.Internals.GetCommonCmcc() == 0 && MonthCardMag.Internals.GetSupremacyCmcc() == 0)
        {
            m_firstCommonCardI.gameObject.SetActive(true);
            m_firstsupremacyCardI.gameObject.SetActive(true);

            m_ownCommonCardI.gameObject.SetActive(false);
            m_ownsupremacyCardI.gameObject.SetActive(false);
        }
        else if (MonthCardMag.Internals.GetCommonCmcc() == 1 && MonthCardMag.Internals.GetSupremacyCmcc() == 0)
        {
            m_ownCommonCardI.gameObject.SetActive(true);
            m_firstsupremacyCardI.gameObject.SetActive(true);

            m_firstCommonCardI.gameObject.SetActive(false);
            m_ownsupremacyCardI.gameObject.SetActive(false);
        }
        else if (MonthCardMag.Internals.GetCommonCmcc() == 0 && MonthCardMag.Internals.GetSupremacyCmcc() == 1)
        {
            m_firstCommonCardI.gameObject.SetActive(true);
            m_firstsupremacyCardI.gameObject.SetActive(false);
            m_ownsupremacyCardI.gameObject.SetActive(true);

            m_ownCommonCardI.gameObject.SetActive(false);
        }
        else if (MonthCardMag.Internals.GetCommonCmcc() == 1 && MonthCardMag.Internals.GetSupremacyCmcc() == 1)
        {
            m_ownCommonCardI.gameObject.SetActive(true);
            m_ownsupremacyCardI.gameObject.SetActive(true);

            m_firstsupremacyCardI.gameObject.SetActive(false);
            m_firstCommonCardI.gameObject.SetActive(false);
        }
    }

    //获取HTTP时间
    private void getTime()
    {
        PopGiftManager.Internals.GetTime(OnGetTime);
    }

    private void OnGetTime(PopGiftManager.ActiveNetStatus NetStatus)
    {
        if (NetStatus == PopGiftManager.ActiveNetStatus.Successful)
        {
        }
    }



    //领取成功后响应的函数

    void ResponseAwardSucess()
    {
        // transform.root is the topmost ancestor, so this removes the entire hierarchy the board
        // sits in, not just the board.
        Destroy(transform.root.gameObject);
    }
}
