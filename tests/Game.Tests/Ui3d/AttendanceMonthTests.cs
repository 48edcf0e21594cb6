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
    static AttendanceMonth Open()
    {
        GameObject sys = new GameObject("attendanceSystem");
        Scenes.Child(sys, "checkText").SetActive(false);
        GameObject left = Scenes.Child(sys, "board/leftBoard");
        Scenes.Child(left, "monthTitle/monthText").AddComponent<Text>();
        Scenes.Child(left, "monthTitle/monnthNumText").AddComponent<Text>();
        Scenes.Child(left, "monthBtm/Button").AddComponent<Image>();
        Scenes.Child(left, "monthBtm/Button").AddComponent<Button>();
        Scenes.Child(left, "monthBtm/Button/Text").AddComponent<Button>();
        GameObject addItem = Resources.Load("items/attendace/add_item") as GameObject;
        if (addItem.transform.childCount == 0)
        {
            GameObject cell = Scenes.Child(addItem, "cell");
            cell.AddComponent<Image>();
            Scenes.Child(cell, "itemImage").AddComponent<Image>();
            Scenes.Child(cell, "underboard/itemName").AddComponent<Text>();
            Scenes.Child(cell, "countUnderBoard/Text").AddComponent<Text>();
        }
        GameObject awardPrefab = Resources.Load("items/attendace/addAward") as GameObject;
        if (awardPrefab.GetComponent<AttendanceAddAward>() == null)
        {
            awardPrefab.AddComponent<Image>();
            Scenes.Child(awardPrefab, "awardDayText").AddComponent<Text>();
            awardPrefab.AddComponent<AttendanceAddAward>();
        }
        GameObject right = Scenes.Child(sys, "board/rightBoard");
        Scenes.Child(right, "addTitle/addText").AddComponent<Text>();
        Scenes.Child(right, "addInfoPanel");
        foreach (string a in new[] { "addGetAwardButton", "addGetAwardFinish", "addGetAwardUnFinish" }) Scenes.Child(right, "addGetAward/" + a);
        Scenes.Child(right, "scollAdd/allAddAward").AddComponent<AttendanceAdd>().m_awardPrefab = awardPrefab;
        GameObject month = Scenes.Child(left, "allMonth");
        Scenes.Child(month, "scroll").AddComponent<RectTransform>();

        GameObject item = new GameObject("attItem");
        item.AddComponent<Image>();
        Scenes.Child(item, "itemImage").AddComponent<Image>();
        Scenes.Child(item, "underBoard/Text").AddComponent<Text>();
        Scenes.Child(item, "vipDouble");
        Scenes.Child(item, "finishPanel");
        item.AddComponent<AttendanceItem>();
        var att = month.AddComponent<AttendanceMonth>();
        att.m_itemPrefab = item;

        EngineLoop.Step();
        att.TryShow();
        Text num = left.transform.Find("monthTitle/monnthNumText").GetComponent<Text>();
        for (int i = 0; i < 300 && string.IsNullOrEmpty(num.text); i++)
        {
            Thread.Sleep(10);
            EngineLoop.Step();
        }
        return att;
    }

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

            AttendanceMonth att = Open();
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
            att = Open();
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

            AttendanceMonth att = Open();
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
