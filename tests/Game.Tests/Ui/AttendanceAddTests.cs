using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

// The cumulative sign-in awards of the attendance screen: one award icon per sign_in_total.txt row, the first
// unclaimed award is shown with its items; a reached award is claimed (saved, items added, marked finished);
// an award whose days are not reached shows the unfinished state.
public class AttendanceAddTests
{
    [Fact]
    public void CumulativeAwardIsClaimedWhenItsDaysAreReached()
    {
        EngineLoop.Reset();
        PlayerPrefs.SetInt("attendanceDays", 2);
        for (int i = 1; i <= sign_in_total.Instance().num(); i++) PlayerPrefs.SetInt("awardStatus_" + i, 0);
        GameObject sys = new GameObject("attendanceSystem");
        Scenes.Child(sys, "checkText").SetActive(false);
        AttendanceAdd add = UiKit.AttendanceAdd(sys);
        GameObject right = sys.transform.Find("board/rightBoard").gameObject;
        EngineLoop.Step();
        EngineLoop.Step();

        Transform info = right.transform.Find("addInfoPanel");
        Assert.Equal("2", right.transform.Find("addTitle/addText").GetComponent<Text>().text);
        Assert.Equal(sign_in_total.Instance().num(), add.transform.childCount);
        Assert.Equal(sign_in_total.Instance().getById("1", "day") + "天", add.transform.Find("addAward_1/awardDayText").GetComponent<Text>().text);
        Assert.Equal(sign_in_total.Instance().getIntById("1", "items_nub"), info.childCount);
        Assert.Equal(sign_in_total.Instance().getById("1", "items_name1"), info.GetChild(0).Find("cell/underboard/itemName").GetComponent<Text>().text);
        Assert.True(right.transform.Find("addGetAward/addGetAwardButton").gameObject.activeSelf);

        int diamonds = (int)PlayerDataManager.GetInstance().Diamonds;
        int gold = (int)PlayerDataManager.GetInstance().GoldMoney;
        add.GetAward();
        Assert.True(add.GetAwardStatus(1));
        Assert.True(right.transform.Find("addGetAward/addGetAwardFinish").gameObject.activeSelf);
        Assert.False(right.transform.Find("addGetAward/addGetAwardButton").gameObject.activeSelf);
        Assert.Equal(diamonds + 20, (int)PlayerDataManager.GetInstance().Diamonds);
        Assert.Equal(gold + 2000, (int)PlayerDataManager.GetInstance().GoldMoney);

        add.transform.Find("addAward_3").GetComponent<AttendanceAddAward>().OnPointerClick(null);
        EngineLoop.Step();
        Assert.True(right.transform.Find("addGetAward/addGetAwardUnFinish").gameObject.activeSelf);
        Assert.False(right.transform.Find("addGetAward/addGetAwardButton").gameObject.activeSelf);
        Assert.Equal(sign_in_total.Instance().getIntById("3", "items_nub"), info.childCount);
    }
}
