using System;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The monthly sign-in calendar: on the server's date it shows the month, the days signed this month (cleared when
// the last sign-in was in another month) and one day cell per day of the month with its sign_in_<days>.txt award
// (signed days finished, VIP-double days marked); the sign-in button is off once today is signed. Signing in on a
// new day marks the next day's cell, adds its award, counts the day (monthly and cumulative) and saves the date,
// which turns the button off. The attendance
// manager opens the attendance board once and shows the same board again when reopened.
public class AttendanceMonthTests
{
    static Transform Find(Component c, string path) => c.transform.parent.Find(path);

    [Fact]
    public void CalendarShowsTheServerMonthAndItsSignedDays()
    {
        EngineLoop.Reset();
        GameServerSetting.Url = GameServer.Start();
        try
        {
            DateTime today = HttpUtility.StrToDateTime(DateTimeOffset.UtcNow.ToUnixTimeSeconds().ToString());
            int days = DateTime.DaysInMonth(today.Year, today.Month);
            SaveManager.Instance.SetLastYear(today.Year);
            SaveManager.Instance.SetLastMonth(today.Month);
            SaveManager.Instance.SetLastDays(today.Day);
            PlayerPrefs.SetInt("attendanceMonthDays", 4);

            AttendanceMonth att = UiKit.AttendanceMonth();
            Transform scroll = att.transform.Find("scroll");
            Assert.Equal(today.Month.ToString(), Find(att, "monthTitle/monnthNumText").GetComponent<Text>().text);
            Assert.Equal("4", Find(att, "monthTitle/monthText").GetComponent<Text>().text);
            Assert.Equal(days, scroll.childCount);
            Assert.Equal(105f + 105f * Mathf.CeilToInt(days / 5f), ((RectTransform)scroll).sizeDelta.y);
            Assert.True(scroll.Find("attItem_4/finishPanel").gameObject.activeSelf);
            Assert.False(scroll.Find("attItem_5/finishPanel").gameObject.activeSelf);
            Assert.Equal("500", scroll.Find("attItem_5/underBoard/Text").GetComponent<Text>().text);
            Assert.True(scroll.Find("attItem_5/vipDouble").gameObject.activeSelf);
            Assert.False(scroll.Find("attItem_4/vipDouble").gameObject.activeSelf);
            Assert.False(Find(att, "monthBtm/Button").GetComponent<Button>().interactable);

            // last signed in another month: this month's count starts again and today can be signed
            SaveManager.Instance.SetLastMonth(today.Month % 12 + 1);
            att = UiKit.AttendanceMonth();
            Assert.Equal("0", Find(att, "monthTitle/monthText").GetComponent<Text>().text);
            Assert.Equal(0, SaveManager.Instance.GetAttendanceMonthDay());
            Assert.False(att.transform.Find("scroll/attItem_1/finishPanel").gameObject.activeSelf);
            Assert.True(Find(att, "monthBtm/Button").GetComponent<Button>().interactable);
        }
        finally
        {
            GameServer.Stop();
        }
    }

    [Fact]
    public void SigningInOnANewDayAwardsTheNextDay()
    {
        EngineLoop.Reset();
        GameServerSetting.Url = GameServer.Start();
        try
        {
            DateTime today = HttpUtility.StrToDateTime(DateTimeOffset.UtcNow.ToUnixTimeSeconds().ToString());
            SaveManager.Instance.SetLastYear(today.Year);
            SaveManager.Instance.SetLastMonth(today.Month);
            SaveManager.Instance.SetLastDays(today.Day > 1 ? today.Day - 1 : today.Day + 1);
            PlayerPrefs.SetInt("attendanceMonthDays", 3);
            PlayerPrefs.SetInt("attendanceDays", 7);
            int gold = (int)PlayerDataManager.GetInstance().GoldMoney;

            AttendanceMonth att = UiKit.AttendanceMonth();
            Transform scroll = att.transform.Find("scroll");
            Button sign = Find(att, "monthBtm/Button").GetComponent<Button>();
            Assert.True(sign.interactable);
            Assert.False(scroll.Find("attItem_4/finishPanel").gameObject.activeSelf);

            sign.onClick.Invoke();
            Assert.Equal(4, SaveManager.Instance.GetAttendanceMonthDay());
            Assert.Equal("4", Find(att, "monthTitle/monthText").GetComponent<Text>().text);
            Assert.True(scroll.Find("attItem_4/finishPanel").gameObject.activeSelf);
            Assert.False(scroll.Find("attItem_5/finishPanel").gameObject.activeSelf);
            Assert.Equal(gold + 400, (int)PlayerDataManager.GetInstance().GoldMoney);
            Assert.Equal(8, PlayerPrefs.GetInt("attendanceDays"));
            Assert.Equal(today.Day, SaveManager.Instance.GetLastDays());
            Assert.False(sign.interactable);
            Assert.True(GameObject.Find("attendanceSystem").transform.Find("checkText").gameObject.activeSelf);

            sign.onClick.Invoke();
            Assert.Equal(4, SaveManager.Instance.GetAttendanceMonthDay());
            Assert.Equal(gold + 400, (int)PlayerDataManager.GetInstance().GoldMoney);
        }
        finally
        {
            GameServer.Stop();
        }
    }

    [Fact]
    public void ManagerOpensTheBoardOnceAndReopensIt()
    {
        EngineLoop.Reset();
        GlobalData.m_isAttenderShow = false;
        var manager = new GameObject("AttendanceManager").AddComponent<AttendanceManager>();
        EngineLoop.Step();
        manager.OpenAttendance();
        GameObject board = GameObject.Find("attendanceSystem");
        Assert.NotNull(board);
        Assert.True(GlobalData.m_isAttenderShow);
        board.SetActive(false);
        manager.OpenAttendance();
        Assert.True(board.activeSelf);
        Assert.Single(UnityEngine.Object.FindObjectsOfType<Transform>(), t => t.name == "attendanceSystem");
        GlobalData.m_isAttenderShow = false;
    }
}
