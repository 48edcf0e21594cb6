/*
 * Shows the timed weapon shop grid of three items, matched by index to the first three IDs in
 * TimedWpnMgr.TimedWpnList. Until story level TimedWpnStoryLv is unlocked, only the lock tip is
 * shown. After a successful SDK payment, each item whose goods ID matches the paid kind is
 * refreshed.
 */
using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;

public class TimedWpnPanel : MonoBehaviour
{
    private GameObject m_lock;
    private GameObject m_unlock;
    private GameObject m_once;
    private TimedWpnItem[] m_items = new TimedWpnItem[3];
    private ToggleGroup m_toggle;

    void Awake()
    {
        m_lock = transform.Find("lock_tips").gameObject;
        m_unlock = transform.Find("WpnPanel").gameObject;
        m_once = transform.Find("once").gameObject;
        for (int i = 0; i < m_items.Length; i++)
        {
            m_items[i] = m_unlock.transform.Find(string.Format("Grid/TimedWpn{0}", i + 1)).GetComponent<TimedWpnItem>();
        }
        m_toggle = m_unlock.transform.GetComponent<ToggleGroup>();

        vp_GlobalEvent<BuyManager.EN_KindType, EN_PAYSTATE>.Register(EventName.SDKPAYHANDLE, OnPayCallBack);
    }

    void OnEnable()
    {
        // Clears any toggle selection each time the panel is shown.
        m_toggle.SetAllTogglesOff();
        if (SaveManager.Instance.ModeGroup[(int)EN_MODE.PE_STORY].GetlevelIsUnlock(TimedWpnMgr.TimedWpnStoryLv))
        {
            m_lock.SetActive(false);
            m_unlock.SetActive(true);
            m_once.SetActive(true);
            for (int i = 0; i < m_items.Length; i++)
            {
                // Needs TimedWpnList to hold at least three IDs, each of them present in
                // TimedWpnDic.
                m_items[i].Refresh(TimedWpnMgr.TimedWpnDic[TimedWpnMgr.TimedWpnList[i]]);
            }
        }
        else
        {
            m_lock.SetActive(true);
            m_unlock.SetActive(false);
            m_once.SetActive(false);
        }
    }

    void OnDestroy()
    {
        vp_GlobalEvent<BuyManager.EN_KindType, EN_PAYSTATE>.Unregister(EventName.SDKPAYHANDLE, OnPayCallBack);
    }

    private void OnPayCallBack(BuyManager.EN_KindType kindID, EN_PAYSTATE state)
    {
        if (state == EN_PAYSTATE.Success)
        {
            for (int i = 0; i < m_items.Length; i++)
            {
                // Every item is compared, so all slots that share the paid goods ID are refreshed,
                // not just the first one.
                if (kindID == TimedWpnMgr.TimedWpnDic[TimedWpnMgr.TimedWpnList[i]].m_goodsID)
                {
                    m_items[i].Refresh(TimedWpnMgr.TimedWpnDic[TimedWpnMgr.TimedWpnList[i]]);
                }
            }
        }
    }
}
