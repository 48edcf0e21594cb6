/*
 * Drives the monthly sign-in panel. TryShow asks for the server time, and the time callback stores
 * the year, month and day. It then resets the month's count when the month differs from the saved
 * last month, shows the day count, greys out the sign-in buttons if today is already signed, and
 * builds one reward cell per day of the month. Clicking either button runs
 * ShowMonthAttendanceEffect. It grants the reward for the next day, plays a rising "check" text,
 * increments the stored count and saves today as the last sign-in date. The other GetNetTime
 * overloads apply the same steps to time from other sources.
 */
using UnityEngine;
using System;
using BestHTTP;
using Ionic.Zlib;
using SimpleJSON;
using UnityEngine.UI;
using DG.Tweening;

public class AttendanceMonth : MonoBehaviour
{
    
    public GameObject m_itemPrefab;    //icon预制
    Text m_monthDays;    //显示总天数
    Text m_monthNum;  //显示本月
    AttendanceAdd m_attAddScript;
    Button m_attButton;
    Button m_attButtonText;
    Transform m_checkText;
    /// <summary>
    /// These stay 0 until a time callback succeeds, so the day-comparison and month-length helpers
    /// depend on a time reply arriving first.
    /// </summary>
    int m_year;
    int m_month;
    int m_day;

    Transform m_scroll;
    HTTPRequest request; 

    void OnEnable()
    {
    }

    void OnDisable()
    {
    }

    void Awake()
    {
        // Looks up fixed relative paths, so the panel hierarchy must match these paths or the Find
        // calls return null and later use fails.
        m_checkText = transform.parent.parent.parent.Find("checkText");
        m_monthDays = transform.parent.Find("monthTitle/monthText").GetComponent<Text>();
        m_monthNum = transform.parent.Find("monthTitle/monnthNumText").GetComponent<Text>();
        m_attAddScript = transform.parent.parent.Find("rightBoard/scollAdd/allAddAward").GetComponent<AttendanceAdd>();
        m_attButton = transform.parent.Find("monthBtm/Button").GetComponent<Button>();
        m_attButton.onClick.AddListener(AttHand);
        // The button's Text child also has a Button, and both share AttHand so a click on either
        // signs in.
        m_attButtonText = transform.parent.Find("monthBtm/Button/Text").GetComponent<Button>();
        m_attButtonText.onClick.AddListener(AttHand);
    }

    void OnDestroy()
    {
        m_attButton.onClick.RemoveAllListeners();
        m_attButtonText.onClick.RemoveAllListeners();
    }

    void Start()
    { 
    }

    public void TryShow()
    {
        // The reply arrives asynchronously in OnRquestTime; a null result shows the network-error
        // popup, which closes the panel.
        HttpUtility.Instance.HttpRequestTime(3, false, true,OnRquestTime);
    }


    void OnRquestTime(object obj)
    {
        if (obj != null)
        {
            // The server time is used instead of the device clock, so changing the device date
            // does not allow an extra sign-in.
            DateTime currTime = HttpUtility.StrToDateTime((string)obj);
            m_year = currTime.Year;
            m_month = currTime.Month;
            m_day = currTime.Day;

            m_monthNum.text = m_month.ToString();

            RefreshMonthStatus();   //刷新当月签到状态
            ShowMonthAttendanceItem();
        }
        else
        {
            PopUiManager.GetInstance().ShowPopUI(PopUiManager.EN_PopType.e_NetError,()=> { CloseAttendance(); });
        }
    }

    private void GetNetTime(BestHTTP.HTTPRequest originalRequest, BestHTTP.HTTPResponse response)
    {
        if (response != null)  //获取成功
        {

            DateTime currTime = HttpUtility.StrToDateTime(response.DataAsText);
            m_year = currTime.Year;
            m_month = currTime.Month;
            m_day = currTime.Day;

            m_monthNum.text = m_month.ToString();

            RefreshMonthStatus();   //刷新当月签到状态
            ShowMonthAttendanceItem();
        }
        else
        {
            PopUiManager.GetInstance().ShowPopUI(PopUiManager.EN_PopType.e_NetError,()=> { CloseAttendance(); });
        }
    }

    void AttHand()
    {
        ShowMonthAttendanceEffect();
    }


    void GetNetTime(bool isSucess)      //获取时间处理
    {

        if (isSucess)
        {
            m_year = NetTimeManager.Instance.m_netTime.Year;
            m_month = NetTimeManager.Instance.m_netTime.Month;
            m_day = NetTimeManager.Instance.m_netTime.Day;

            m_monthNum.text = m_month.ToString();
            
            RefreshMonthStatus();   //刷新当月签到状态
            ShowMonthAttendanceItem();
        }
        else
        {
            PopUiManager.GetInstance().ShowPopUI(PopUiManager.EN_PopType.e_NetError, true);
        }
    }

    void RefreshMonthStatus()
    {
        // Runs before RefreshMonthDays so that a new month shows the cleared count rather than
        // last month's.
        if (m_month != SaveManager.Instance.GetLastMonth())
        {
            SaveManager.Instance.AttendanceMonthDayClear();
        }
        
        RefreshMonthDays();
        RefreshAttButton();
    }

    void RefreshAttButton()
    {
        // Buttons are only ever disabled here; a newly enabled state depends on the prefab's
        // initial setting.
        if (!GetIsDifferentDay())
        {
            m_attButton.interactable = false;
            m_attButtonText.interactable = false;
        }
    }

    void RefreshMonthDays()
    {
        m_monthDays.text = SaveManager.Instance.GetAttendanceMonthDay().ToString();
    }

    void ShowMonthAttendanceItem()
    {
        float itemLines = 5;
        if (m_scroll == null)
        {
            m_scroll = transform.GetChild(0);
            RectTransform rt = (RectTransform)m_scroll;
            // One header row of 105 plus 105 per row of five cells; for a 31-day month that is 105
            // + 105 × ceil(6.2) = 105 + 735 = 840.
            rt.sizeDelta = new Vector3(0, 1*105 + 105 * Mathf.CeilToInt(GetMonthDays() / itemLines));
            
        }
        // The reward table is chosen by month length, e.g. "sign_in_30" for a 30-day month.
        CSVReader reader = ConfigManager.GetCsvData("sign_in_" + GetMonthDays().ToString());
        // Cells are created only when the scroll is empty, so later calls keep the existing cells.
        if (m_scroll.childCount <= 0)
        {                    
            for (int i = 0; i < 32; ++i)
            { 
                int iNO = i + 1;
                if (iNO > GetMonthDays())
                {
                    break;
                }
                
                GameObject itemAttGame = Instantiate(m_itemPrefab,Vector3.zero,Quaternion.identity) as GameObject;

                itemAttGame.transform.SetParent(m_scroll, false);
                // The "attItem_N" name is what AttendanceItem parses for its day number and what
                // ShowMonthAttendanceEffect uses to find the cell.
                itemAttGame.name = "attItem_" + iNO.ToString();
                itemAttGame.GetComponent<AttendanceItem>().CreateItemStatus(reader.getIntById(iNO.ToString(), "items_ID"), reader.getIntById(iNO.ToString(), "items_type"), reader.getIntById(iNO.ToString(), "items_nub"),reader.getIntById(iNO.ToString(), "VIP_level"));
            }
        } 
    }

    

    /// <summary>
    /// True when any of the server year, month or day differs from the saved last sign-in date;
    /// checking all three matters because the same day number can recur in another month.
    /// </summary>
    bool GetIsDifferentDay()
    {
        if (m_year != SaveManager.Instance.GetLastYear())
        {
            return true;
        }
        else
        {
            if (m_month != SaveManager.Instance.GetLastMonth())
            {
                return true;
            }
            else
            {
                if (m_day != SaveManager.Instance.GetLastDays())
                {
                    return true;
                }
            }
        }
        return false;
    }

    void HideCheckText()
    {
        m_checkText.gameObject.SetActive(false);
        // Moves the text back down the 120 units the tween raised it, so the next sign-in
        // animation starts from the same place.
        m_checkText.localPosition = new Vector3(m_checkText.localPosition.x, m_checkText.localPosition.y - 120, m_checkText.localPosition.z);
    }

    void ShowMonthAttendanceEffect()
    {
        // Guards every step below, so a second click on the same server day grants nothing.
        if (GetIsDifferentDay())
        {
            SaveManager.Instance.SaveAttMonthDay();
            if (m_checkText != null)
            {

                m_checkText.gameObject.SetActive(true);
                m_checkText.DOLocalMoveY(m_checkText.localPosition.y + 120f, 1.5f).OnComplete(HideCheckText);

            }
            


            // The cell for the day being signed is the current stored count plus one, e.g. a count
            // of 4 finds "attItem_5".
            Transform attendanceItemTrans = transform.Find("scroll/attItem_" + (SaveManager.Instance.GetAttendanceMonthDay() + 1).ToString());
            if (attendanceItemTrans != null)
            {
                AttendanceItem attItemScript = attendanceItemTrans.GetComponent<AttendanceItem>();
                if (attItemScript != null)
                {
                    attItemScript.finishStatus();
                }
                
            }
            CSVReader csvReader = ConfigManager.GetCsvData("sign_in_" + GetMonthDays().ToString());
            GameDefine.ObjectInfo obj;
            obj.objectId = csvReader.getIntById((SaveManager.Instance.GetAttendanceMonthDay() + 1).ToString(),"items_ID");
            obj.objectType = (GameDefine.EN_ObjectType)csvReader.getIntById((SaveManager.Instance.GetAttendanceMonthDay() + 1).ToString(), "items_type");

            // The reward count is doubled only when VIP has been bought and the row's VIP_level is
            // 1; otherwise the row's items_nub is used as is.
            if (VipManage.GetInstance().GetIsBuyVip())    // 是否已经购买vip
            {
                if (csvReader.getIntById((SaveManager.Instance.GetAttendanceMonthDay() + 1).ToString(), "VIP_level") == 1)  //vip双倍
                {
                    obj.objectNum = csvReader.getIntById((SaveManager.Instance.GetAttendanceMonthDay() + 1).ToString(), "items_nub") * 2;
                }
                else
                {
                    obj.objectNum = csvReader.getIntById((SaveManager.Instance.GetAttendanceMonthDay() + 1).ToString(), "items_nub");
                }
            }
            else
            {
                obj.objectNum = csvReader.getIntById((SaveManager.Instance.GetAttendanceMonthDay() + 1).ToString(), "items_nub");
            }
 
            AddObjectManager.Instance.AddObjectByObjectInfo(obj, 10);
               
               

            // Increments the count after the reward lookups, so those lookups use the count from
            // before this sign-in.
            SetAttendanceMonthDay();
            
            // Saving today as the last sign-in date makes GetIsDifferentDay false until the server
            // date changes.
            SaveManager.Instance.SetLastDays(m_day);
            SaveManager.Instance.SetLastMonth(m_month);
            SaveManager.Instance.SetLastYear(m_year);

            if (m_attAddScript != null)
            {
                m_attAddScript.refreshAllAwardStatus();
            }
            RefreshAttButton();
        }
    }

    /// <summary>
    /// Falls back to 1 when DateTime.DaysInMonth throws, which happens while m_month is still 0
    /// before any time reply.
    /// </summary>
    int GetMonthDays()
    {
        int monthDays = 1;
        try
        {
            monthDays = DateTime.DaysInMonth(m_year, m_month);
        }
        catch
        { 
        }
        return monthDays;
    }

    void SetAttendanceMonthDay()
    {
        int monthDays = SaveManager.Instance.GetAttendanceMonthDay();
        monthDays += 1;
        // Writes the new count to the "attendanceMonthDays" key that AttendanceItem reads to
        // decide which cells show their finish panel.
        PlayerPrefs.SetInt("attendanceMonthDays", monthDays);
        RefreshMonthDays();
        m_attAddScript.SetAttendanceAddDay();
    }
    
    public void CloseAttendance()
    {
        // Detaching the callback keeps a late reply from reaching this component after the panel
        // is closed.
        if (request != null)
        {
            request.Callback = null;
            request = null;
        }
        // Hides the whole attendance window, four levels up, instead of destroying it, so it can
        // be reopened.
        transform.parent.parent.parent.parent.gameObject.SetActive(false);
    }
}
