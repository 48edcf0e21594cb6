/*
 * Fetches a server clock value over HTTP and hands it to the rest of the game through global
 * events. The three handlers registered in OnEnable each start a coroutine that downloads the same
 * URL and parses the body as a whole number of seconds. That count is added to a base of
 * 1970-01-01 08:00, and the result is stored in NetTimeManager before a success or failure event
 * is sent. All coroutines share the loading board and m_isShowLoading, but only the GETNETTIME
 * path checks m_isRequesting to refuse overlapping requests.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;

public class GetNetTime : MonoBehaviour {

    private bool m_isRequesting;
    private bool m_isShowLoading;
    private GameObject loading;
    private string m_url = GameServerSetting.Map("http://nettime.example:8091/");
    /// <summary>
    /// Seconds after which the loading board is destroyed even while the download is still pending.
    /// </summary>
    private float m_MaxLoadingTime = 1.0f;

    void OnEnable()
    {
        // Registering here and unregistering in OnDisable means a disabled object answers no
        // requests.
        vp_GlobalEvent<bool>.Register(EventName.GETNETTIME, GetNewTime);
        vp_GlobalEvent<bool>.Register(EventName.ENERGYNETTIME, GetEnergyTime);
        vp_GlobalEvent<bool, object>.Register(EventName.GET_ENERGY_TIME, OnRequestNetTime);
    }

    void OnDisable()
    {
        vp_GlobalEvent<bool>.Unregister(EventName.GETNETTIME, GetNewTime);
        vp_GlobalEvent<bool>.Unregister(EventName.ENERGYNETTIME, GetEnergyTime);
        vp_GlobalEvent<bool, object>.Unregister(EventName.GET_ENERGY_TIME, OnRequestNetTime);
    }

    void GetNewTime(bool isShowLoading = true)
    {
        // A second request that arrives while one is in flight is dropped, not queued.
        if (!m_isRequesting)
        {
            m_isShowLoading = isShowLoading;
            StartCoroutine(IGetData());
        }
    }
    /// <summary>
    /// Has no in-flight check and never creates a board, so setting the shared flag here only
    /// changes how the other coroutines' timer callbacks clean up.
    /// </summary>
    void GetEnergyTime(bool arg1 = false)
    {
        m_isShowLoading = arg1;
        StartCoroutine(IGetTimeData());
    }
    private System.Collections.IEnumerator IGetData()
    {
        m_isRequesting = true;
        // An eight-second fallback: closeLoading reports failure and clears m_isRequesting if no
        // answer has arrived by then.
        TimerUtil.In(8f, closeLoading);
        if (m_isShowLoading)
            loading = Instantiate(Resources.Load("common/LoadingBoard")) as GameObject;
        //请求网络时间，最长等待XXX秒后自动关闭等待界面
        TimerUtil.In(m_MaxLoadingTime, delegate ()
        {
            if (m_isShowLoading && loading != null)
                DestroyImmediate(loading);
            return;
        });

        WWW www = new WWW(m_url);
        yield return www;
        //error string.IsNullOrEmpty(www.error) ？TRUE === error Is null
        if (!string.IsNullOrEmpty(www.error))
        {
            vp_GlobalEvent<bool>.Send(EventName.GETNETTIMERESULT, false);
        }
        else
        {
            string content = www.text;
            // If closeLoading has already fired, m_isRequesting is false, so a late reply is
            // reported as a failure and no time is stored.
            if (content.CompareTo(string.Empty) != 0 && m_isRequesting)
            {
                int seconds = int.Parse(content);
                // Example: a body of "3600" gives 1970-01-01 09:00:00, since the eight-hour offset
                // is built into the base.
                DateTime dataTime = new DateTime(1970, 1, 1, 8, 0, 0);
                dataTime = dataTime.AddSeconds(seconds);
                NetTimeManager.Instance.m_netTime = dataTime;
                vp_GlobalEvent<bool>.Send(EventName.GETNETTIMERESULT, true);

            }
            else
            {
                vp_GlobalEvent<bool>.Send(EventName.GETNETTIMERESULT, false);
            }
        }
        // The pending timeout is cancelled by name before the flag is cleared.
        TimerUtil.CancelAll("closeLoading");
        m_isRequesting = false;
        if (m_isShowLoading && loading != null)
            DestroyImmediate(loading);
    }

    /// <summary>
    /// Timeout callback that reports failure and allows a new request while the old download may
    /// still be finishing.
    /// </summary>
    public void closeLoading()
    {
        vp_GlobalEvent<bool>.Send(EventName.GETNETTIMERESULT, false);
        m_isRequesting = false;
        if (m_isShowLoading)
            DestroyImmediate(loading);

    }

    /// <summary>
    /// Same parse as IGetData, but with no board, no timeout and no in-flight check, and it reports
    /// on RETURNENERGYTIME.
    /// </summary>
    private IEnumerator IGetTimeData()
    {
        WWW www = new WWW(m_url);
        yield return www;

        if (!string.IsNullOrEmpty(www.error))
        {
            vp_GlobalEvent<bool>.Send(EventName.RETURNENERGYTIME, false);
        }
        else
        {
            string content = www.text;

            if (content.CompareTo(string.Empty) != 0)
            {
                int seconds = int.Parse(content);
                DateTime dataTime = new DateTime(1970, 1, 1, 8, 0, 0);
                dataTime = dataTime.AddSeconds(seconds);
                NetTimeManager.Instance.m_netTime = dataTime;
                vp_GlobalEvent<bool>.Send(EventName.RETURNENERGYTIME, true);
            }
            else
            {
                vp_GlobalEvent<bool>.Send(EventName.RETURNENERGYTIME, false);
            }
        }
    }

    private void OnRequestNetTime(bool arg1, object obj)
    {
        StartCoroutine(IGetEnergyTimeData(arg1, obj));
    }

    /// <summary>
    /// Passes obj through unchanged to the CAN_GET_ENERGY listener. On failure it sends the local
    /// DateTime.Now instead of a server time.
    /// </summary>
    private IEnumerator IGetEnergyTimeData(bool showLoading, object obj)
    {
        if (showLoading)
            loading = Instantiate(Resources.Load("common/LoadingBoard")) as GameObject;
        //请求网络时间，最长等待XXX秒后自动关闭等待界面
        TimerUtil.In(m_MaxLoadingTime, delegate ()
        {
            // Reads the shared m_isShowLoading rather than this call's showLoading argument.
            if (m_isShowLoading && loading != null)
                DestroyImmediate(loading);
            return;
        });
        
        WWW www = new WWW(m_url);
        yield return www;
        
        if (!string.IsNullOrEmpty(www.error))
        {
            vp_GlobalEvent<bool, DateTime, object>.Send(EventName.CAN_GET_ENERGY, false, DateTime.Now, obj);
        }
        else
        {
            string content = www.text;
            if (content.CompareTo(string.Empty) != 0)
            {
                int seconds = int.Parse(content);
                DateTime dataTime = new DateTime(1970, 1, 1, 8, 0, 0);
                dataTime = dataTime.AddSeconds(seconds);
                NetTimeManager.Instance.m_netTime = dataTime;
                vp_GlobalEvent<bool, DateTime, object>.Send(EventName.CAN_GET_ENERGY, true, dataTime, obj);
            }
            else
            {
                vp_GlobalEvent<bool, DateTime, object>.Send(EventName.CAN_GET_ENERGY, false, DateTime.Now, obj);
            }
        }
        if (showLoading && loading != null)
            DestroyImmediate(loading);
    }
}
