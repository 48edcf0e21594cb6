/*
 * Sends protobuf requests through HttpUtility to upload statistics, sync a pending RMB order,
 * fetch player state and fetch activity info, and hands the results to caller callbacks. The
 * single instance keeps callbacks in fields, so UploadStatistics and UploadRMBPay share CallBack
 * and a later call replaces an earlier pending one.
 */
using System;
using UnityEngine;
using ProtoBuf;


public class NetUtil
{
    private static NetUtil m_instance;

    private DataReportManager.EN_ITEMSOURCE itemSource = new DataReportManager.EN_ITEMSOURCE();

    private Action CallBack;
    private Action<uint, byte[]> CallBackTwo;

    private int tryAgainCount = 0;

    private static readonly object lockHelper = new object();
    /// <summary>
    /// Double-checked lock: the outer null test skips locking once built, and the inner one keeps
    /// two threads that both saw null from each creating an instance.
    /// </summary>
    public static NetUtil Instance
    {
        get
        {
            if (m_instance == null)
            {
                lock (lockHelper)
                {
                    if (m_instance == null)
                        m_instance = new NetUtil();
                }
            }
            return m_instance;
        }
    }

    public void UploadStatistics(Action call)
    {
        CallBack = call;
        uint nCmd = 100038u;
        pvp.CommitStatisticsReq tMsgBody = PVP_PublicMethod.CommitStatistics();

        HttpUtility.Instance.HttpRequest(3, false, true, nCmd, tMsgBody, OnUploadStatistics);
    }

    /// <summary>
    /// CallBack runs whether or not the response deserialized, so the caller continues either way.
    /// </summary>
    void OnUploadStatistics(uint cmd, byte[] content)
    {
        pvp.CommitStatisticsRes tMsgBody = Network.PackCodec.Deserialize<pvp.CommitStatisticsRes>(content);
        if (tMsgBody != null)
        {
            CallBack();
        }
        else
        {
            CallBack();
        }
    }

    public void UploadRMBPay(Action call, DataReportManager.EN_ITEMSOURCE source)
    {
        CallBack = call;
        itemSource = source;

        uint nCmd = 100008u;
        pvp.RMBSynPackgeReq tMsgBody = SaveManager.Instance.GetUnUploadOrder();

        // With no unuploaded order from SaveManager, no request is sent and the callback runs at
        // once.
        if (tMsgBody != null)
        {
            HttpUtility.Instance.HttpRequest(3, false, true, nCmd, tMsgBody, OnUploadRMBPay);
        }
        else
        {
            CallBack();
        }
    }

    void OnUploadRMBPay(uint cmd, byte[] content)
    {
        pvp.RMBSynPackgeRes tMsgBody = Network.PackCodec.Deserialize<pvp.RMBSynPackgeRes>(content);
        if (tMsgBody != null)
        {
            // Status 0 credits the item whose kind is packge_ID cast to a kind type, with the
            // source kept by UploadRMBPay; other statuses only discard the local order.
            if (tMsgBody.status == 0)
            {
                BuyManager.KindsInfo info = BuyManager.GetInstance().GetKindsById((BuyManager.EN_KindType)(int)tMsgBody.packge_info.packge_ID);
                BuyManager.GetInstance().AddItem(info, itemSource);
                SaveManager.Instance.DeleteLocalOrder();
                CallBack();
            }
            else
            {
                SaveManager.Instance.DeleteLocalOrder();
                CallBack();
            }
        }
        else
        {
            // An unreadable response keeps the local order and shows a dialog without running the
            // callback.
            PopUiManager.GetInstance().ShowPresentPopUI(PopUiManager.EN_PopType.e_CustomDialog, "上次订单异常\n\n请联网拉取信息", false, 0);
        }
    }

    public void GetPlayerState(Action<uint, byte[]> call)
    {
        // Counts every submission, including the timed resubmissions from OnGetPlayerInfo, which
        // resets it once a result is handed back.
        tryAgainCount++;
        CallBackTwo = call;

        uint nCmd = 100016u;
        pvp.GetPlayerStateReq tMsgBody = new pvp.GetPlayerStateReq();
        tMsgBody.uid = SaveManager.Instance.GetUID();

        tMsgBody.attack = PVP_PublicMethod.GetWeaponPower();
        tMsgBody.defend = PVP_PublicMethod.GetDefensePower();

        HttpUtility.Instance.HttpRequest(3, false, true, nCmd, tMsgBody, OnGetPlayerInfo);
    }

    void OnGetPlayerInfo(uint cmd, byte[] content)
    {
        pvp.GetPlayerStateRes tMsgBody = Network.PackCodec.Deserialize<pvp.GetPlayerStateRes>(content);

        // Status 6 resubmits through TimerUtil with loading shown meanwhile. Trace: the first call
        // sets the count to 1, and retries continue while it is at most 5, so a sixth status-6
        // reply goes to the caller after at most six requests.
        if (tMsgBody != null && tMsgBody.status == 6)
        {
            if (tryAgainCount <= 5)
            {
                HttpUtility.Instance.ShowLoading();
                TimerUtil.In(1, delegate () {
                    HttpUtility.Instance.RemoveLoading();
                    GetPlayerState(CallBackTwo);
                });
            }
            else
            {
                tryAgainCount = 0;
                CallBackTwo(cmd, content);
            }
        }
        else
        {
            tryAgainCount = 0;
            CallBackTwo(cmd, content);
        }
    }
    
    public void GetActivityState(Action<uint, byte[]> call, int _type, int _time, bool _showLoading)
    {
        uint nCmd = 100046u;
        pvp.GetActiveInfoReq tMsgBody = new pvp.GetActiveInfoReq();
        tMsgBody.active_type = _type;

        HttpUtility.Instance.HttpRequest(_time, false, _showLoading, nCmd, tMsgBody, call);
    }


}
