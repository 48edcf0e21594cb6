/*
 * Keeps the shared state and the countdown for the anniversary box sequence, stored through
 * SaveManager. A saved reward step from 0 to 4 chooses the delay before the next box. SetCountDown
 * first lets ResetCountDown clear the step once a day has passed. Then, if the saved reset time is
 * 0 and the read flag is set, it stores the current time plus that step's delay and clears the
 * flag. The award board reads and writes the static Internals instance and the static flags.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using System;
using UnityEngine.UI;
using SimpleJSON;

public class SecondAnniversaryMag : PopGiftManager {
    public GameObject m_StartBoard;
    public GameObject m_Root;
    /// <summary>
    /// Invoked by the award board after a box is claimed.
    /// </summary>
    public Action m_ResetReceiveImgWay;

    private static SecondAnniversaryMag internals = null;
    public static bool m_canTimeOutBool = false;
    /// <summary>
    /// Read from the save when the class is first used; each later change is written back, with 1
    /// saved alongside false and 0 alongside true.
    /// </summary>
    public static bool m_IsReadTime = SaveManager.Instance.GetSecondAnniversaryReadTimeBool();
    /// <summary>
    /// Returns the stored instance and creates one with new if none has been assigned; the setter
    /// lets another instance take its place.
    /// </summary>
    public static SecondAnniversaryMag Internals {
        get {
            if (internals == null) {
                internals = new SecondAnniversaryMag();
            }
            return internals;
        }
        set {
            internals = value;
        }
    }
    /// <summary>
    /// 倒计时
    /// </summary>
    public void SetCountDown() {
        System.DateTime tCurrentTime = System.DateTime.Now;
        // Runs first so that a day rollover resets the step before the branches below read it.
        ResetCountDown(tCurrentTime); 
        if (SaveManager.Instance.GetSecondResetTime() == 0) {
            if (SaveManager.Instance.GetSecondAReward() == 0) {
                if (m_IsReadTime) {
                    // Step 0 stores the current time with no delay; steps 1 to 4 add 5, 10, 30 and
                    // 60 minutes, e.g. step 2 at 10:00 stores 10:10. Any other step stores
                    // nothing.
                    SaveManager.Instance.SaveSecondCountDownTime(tCurrentTime.ToString());
                    m_IsReadTime = false;
                    SaveManager.Instance.SaveSecondAnniversaryReadTimeBool(1);
                }
            }
            else if (SaveManager.Instance.GetSecondAReward() == 1) {
                if (m_IsReadTime) {
                    DateTime mDate = tCurrentTime.AddMinutes(5d);
                    SaveManager.Instance.SaveSecondCountDownTime(mDate.ToString());
                    m_IsReadTime = false;
                    SaveManager.Instance.SaveSecondAnniversaryReadTimeBool(1);
                }
            }
            else if (SaveManager.Instance.GetSecondAReward() == 2) {
                if (m_IsReadTime) {
                    DateTime mDate = tCurrentTime.AddMinutes(10d);
                    SaveManager.Instance.SaveSecondCountDownTime(mDate.ToString());
                    m_IsReadTime = false;
                    SaveManager.Instance.SaveSecondAnniversaryReadTimeBool(1);
                }
            }
            else if (SaveManager.Instance.GetSecondAReward() == 3) {
                if (m_IsReadTime) {
                    DateTime mDate = tCurrentTime.AddMinutes(30d);
                    SaveManager.Instance.SaveSecondCountDownTime(mDate.ToString());
                    m_IsReadTime = false;
                    SaveManager.Instance.SaveSecondAnniversaryReadTimeBool(1);
                }
            }
            else if (SaveManager.Instance.GetSecondAReward() == 4) {
                if (m_IsReadTime) {
                    DateTime mDate = tCurrentTime.AddMinutes(60d);
                    SaveManager.Instance.SaveSecondCountDownTime(mDate.ToString());
                    m_IsReadTime = false;
                    SaveManager.Instance.SaveSecondAnniversaryReadTimeBool(1);
                }
            }
        }
        
    }
    /// <summary>
    /// 重置倒计时时间
    /// </summary>
    public void ResetCountDown(DateTime TcurTime) {
        DateTime tOldCountTime = SaveManager.Instance.GetSecondCountDownTime();
        // DateDiffDay comes from PopGiftManager; a result of 1 or more resets the step.
        int date = DateDiffDay(TcurTime, tOldCountTime);
        if (date >= 1) {
            int i = SaveManager.Instance.GetSecondAReward();
            // Passes the negative of the step just read, then raises the read flag so that
            // SetCountDown stores a new time.
            SaveManager.Instance.SaveSecondAReward(-i);
            m_IsReadTime = true;
            SaveManager.Instance.SaveSecondAnniversaryReadTimeBool(0);
        }
    }

    
}
