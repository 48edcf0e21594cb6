/*
 * Lazily created shared instance that holds the urgent-notice confirmation flag and the notice
 * data shape. It also provides a check that maps the emergency-notice activity's control state to
 * a network status.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class UrgentNoticeMaanger : PopGiftManager {
    private static UrgentNoticeMaanger internals;
    public static UrgentNoticeMaanger Internals
    {
        get
        {
            // Created on first read. The setter can replace or clear it; after it is cleared, the
            // next read creates a new one.
            if (internals == null)
            {
                internals = new UrgentNoticeMaanger();
            }
            return internals;
        }

        set
        {
            internals = value;
        }
    }
    public bool isComfrim = false;
    public struct UrgentNoticeInfoStruct
    {   
        public string title;
        public string content;
        public bool isShow;
    }
    public UrgentNoticeMaanger() { }
    #region 判断是否开启紧急公告
    /// <summary>
    /// 判断是否开启紧急公告
    /// </summary>
    public ActiveNetStatus IsUrgentNoticeOpen()
    {
        
        ActiveType curType = ActiveType.EnmActiveTypeEmergencyNotice;

        // Without loaded activity control data, the notice counts as not open. With it, On gives
        // Successful, Close gives ActiveNotOpen, and any other state gives NetLinkFailure.
        if (PopGiftManager.Internals.ActiveControls.m_IsActiveControl)
        {
            if (PopGiftManager.Internals.ActiveControls.GetActiveInfo(curType).m_state == ActiveState.eActive_On)
            {
                return ActiveNetStatus.Successful;
            }
            else if (PopGiftManager.Internals.ActiveControls.GetActiveInfo(curType).m_state == ActiveState.eActive_Close)
            {
                return ActiveNetStatus.ActiveNotOpen;
            }
            else
                return ActiveNetStatus.NetLinkFailure;
        }
        else
            return ActiveNetStatus.ActiveNotOpen;


    }
    #endregion
}
