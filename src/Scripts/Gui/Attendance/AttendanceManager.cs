/*
 * Handles the attendance entry point and related activity data. OpenAttendance creates the
 * attendance prefab on first use and only reactivates it later. It also sets
 * GlobalData.m_isAttenderShow, which makes isFirstLoginToday return false for the rest of the
 * session. The date helpers compare today's system date with a last date kept in PlayerPrefs.
 * RequestHttp posts app, platform, version and channel fields, then hands the zlib-compressed JSON
 * reply to UDActMgr.
 */
using UnityEngine;
using System;
using BestHTTP;
using Ionic.Zlib;
using SimpleJSON;

public class AttendanceManager : MonoBehaviour
{
    /// <summary>
    /// Holds the one instantiated attendance window so that later opens reuse it instead of loading
    /// the prefab again.
    /// </summary>
    GameObject m_attendanceSystem;

    // Use this for initialization
    void Start()
    {
        createAttendance();
    }

    public void RequestHttp()
    {
        HTTPRequest www = HttpUtility.Instance.GetTimeHttp();
        www.MethodType = HTTPMethods.Post;
        www.ConnectTimeout = System.TimeSpan.FromSeconds(3);
        // The whole request is limited to one second after a three-second connect limit, so slow
        // replies end with a failed or null response and the callback does nothing.
        www.Timeout = System.TimeSpan.FromSeconds(1);
        www.Callback = OnRequestFinish;
        www.AddField("appid", "1");
        www.AddField("os", FunctionSwitch.PLATFORM);
        www.AddField("gameversion", FunctionSwitch.VERSION);
        www.AddField("chan_merchant", FunctionSwitch.CHANNEL);
        www.Send();
    }

    private void OnRequestFinish(HTTPRequest originalRequest, HTTPResponse response)
    {
        if (response != null && response.IsSuccess)
        {
            JSONNode http = null;
            // Any exception from decompression, parsing or the UDActMgr calls is caught and
            // ignored, so activity state keeps whatever the calls before the throw had set.
            try
            {
                http = JSON.Parse(ZlibStream.UncompressString(response.Data));
                // RequestAct gets the parsed data before OpenAct, InitTaskState and
                // RefreshTaskState run.
                UDActMgr.Instance.RequestAct(http);
                
                UDActMgr.Instance.OpenAct();
                UDActMgr.Instance.InitTaskState();
                UDActMgr.Instance.RefreshTaskState();
            }
            catch
            {

            }
        }
    }

    void createAttendance()
    {
        // Opening also needs network reachability; when the interface is locked by guidance or the
        // VIP popup is showing, it returns early.
        if (isFirstLoginToday() && Application.internetReachability != NetworkReachability.NotReachable)   //第一次登陆并且能够联网
        {
            if (LevelLockManager.Instance().GetInterfaceIsLock(LevelLockManager.btnId_index11))  //教学引导
            {
                return;
            }
            if (PopUiManager.GetInstance().IsShowVIP())   //vip弹出框已经弹出
            {
                return;
            }
        }
    }

    public void OpenAttendance()
    {
        if(!m_attendanceSystem)
        {
            // The name is set so the instance has a fixed name instead of the "(Clone)" suffix
            // Unity adds.
            m_attendanceSystem = Instantiate(Resources.Load("items/attendace/attendanceSystem"), Vector3.zero, Quaternion.identity) as GameObject;
            m_attendanceSystem.name = "attendanceSystem";
        }
        else
        {
            m_attendanceSystem.SetActive(true);
        }
        GlobalData.m_isAttenderShow = true;
    }

    /// <summary>
    /// Keeps the last online date as a "yyyy-MM-dd" string and returns true, rewriting it, when no
    /// date is stored or the stored date is not today.
    /// </summary>
    bool LocalCheckNewDay()
    {
        DateTime oldDateTime = new DateTime();
        string onlineDay = PlayerPrefs.GetString("OnlineDay");        
        if (string.IsNullOrEmpty(onlineDay))
        {
            PlayerPrefs.SetString("OnlineDay", DateTime.Now.ToString("yyyy-MM-dd"));
            return true;
        }
        oldDateTime = Convert.ToDateTime(onlineDay);         
        if (DateTime.Now.Date != oldDateTime.Date)
        {
            PlayerPrefs.SetString("OnlineDay", DateTime.Now.ToString("yyyy-MM-dd")); 
            return true;
        }
        return false;
    }


    bool isFirstLoginToday()    //当天第一次启动游戏
    {
        if (GlobalData.m_isAttenderShow.Equals(true))
        {
            return false;
        }

        // PlayerPrefs.GetInt returns 0 for missing keys, so on a fresh install the stored year is
        // 0 and this returns true.
        if (GetAttendanceYear() != GetLastAttendanceYear())
        {
            return true;
        }
        else
        {
            if (GetAttendanceMonth() != GetLastAttendanceMonth())
            {
                return true;
            }
            else
            {
                if (GetAttendanceDay() != GetLastAttendanceDay())
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }

    }

    /// <summary>
    /// 
    /// 获取系统的当前年月日
    /// </summary>
    int GetAttendanceYear()
    {
        return DateTime.Now.Year;
    }

    int GetAttendanceMonth()
    {
        return DateTime.Now.Month;
    }

    int GetAttendanceDay()
    {
        return DateTime.Now.Day;
    }

    /// <summary>
    /// 
    /// 取出上次年月日
    /// </summary>
    int GetLastAttendanceYear()
    {
        return PlayerPrefs.GetInt("lastYear");
    }

    int GetLastAttendanceMonth()
    {
        return PlayerPrefs.GetInt("lastMonth");
    }

    int GetLastAttendanceDay()
    {
        return PlayerPrefs.GetInt("lastDay");
    }
}
