using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Small boards and items of the shop/activity screens: they find their children, show the values given,
// and their buttons do what the handlers say.
public class TipBoardsTests
{
    static GameObject Build(string name, params string[] children)
    {
        GameObject root = new GameObject(name);
        foreach (string spec in children)
        {
            string[] p = spec.Split(':');
            GameObject go = Scenes.Child(root, p[0]);
            if (p.Length > 1 && p[1] == "Button") { go.AddComponent<Image>(); go.AddComponent<Button>(); }
            if (p.Length > 1 && p[1] == "Text") { go.AddComponent<Text>(); }
            if (p.Length > 1 && p[1] == "Image") { go.AddComponent<Image>(); }
        }
        return root;
    }

    static T Get<T>(Component c, string path) where T : Component
    {
        return c.transform.Find(path).GetComponent<T>();
    }

    [Fact]
    public void ItemInfoTipShowsItemAndCloses()
    {
        EngineLoop.Reset();
        var tip = Build("ItemInfoTip", "ItemInfo/closebtn:Button", "ItemInfo/Panel/ImageItemColorGet/ImageItemGet:Image",
            "ItemInfo/Panel/Panel/TextItemGetDescribe:Text", "ItemInfo/Panel/TextItemNameGet:Text").AddComponent<ItemInfoTip>();
        EngineLoop.Step();
        tip.SetInfo(null, "adds 50 hp", "Medikit");
        Assert.Equal("adds 50 hp", Get<Text>(tip, "ItemInfo/Panel/Panel/TextItemGetDescribe").text);
        Assert.Equal("Medikit", Get<Text>(tip, "ItemInfo/Panel/TextItemNameGet").text);
        Get<Button>(tip, "ItemInfo/closebtn").onClick.Invoke();
        Assert.False(tip.gameObject.activeSelf);
    }

    [Fact]
    public void ValentineAwardShowsCountAndTakenState()
    {
        EngineLoop.Reset();
        var award = Build("award", "itemImg:Image", "number:Text", "shade:Image", "finish:Image").AddComponent<UIValentineAward>();
        award.SetName("x20");
        award.FinishShow(false);
        Assert.Equal("x20", Get<Text>(award, "number").text);
        Assert.False(award.transform.Find("finish").gameObject.activeSelf);
        award.FinishShow(true);
        Assert.True(award.transform.Find("shade").gameObject.activeSelf);
        Assert.True(award.transform.Find("finish").gameObject.activeSelf);
    }

    [Fact]
    public void AttendanceItemMarksDaysSignedThisMonth()
    {
        EngineLoop.Reset();
        PlayerPrefs.SetInt("attendanceMonthDays", 2);
        GameObject day3 = Build("item_3", "itemImage:Image", "underBoard/Text:Text", "vipDouble", "finishPanel");
        day3.AddComponent<Image>();
        var item = day3.AddComponent<AttendanceItem>();
        item.CreateItemStatus(1, 2, 500, -1);
        Assert.Equal("500", Get<Text>(item, "underBoard/Text").text);
        Assert.False(day3.transform.Find("vipDouble").gameObject.activeSelf);
        Assert.False(day3.transform.Find("finishPanel").gameObject.activeSelf);
        item.finishStatus();
        Assert.True(day3.transform.Find("finishPanel").gameObject.activeSelf);
    }

    [Fact]
    public void EquipMaxBoardCloseRemovesItsPopup()
    {
        EngineLoop.Reset();
        GameObject pop = new GameObject("EquipMaxPop");
        GameObject board = Build("EquipMaxBoard", "PanelBg/panel/shopSure:Button");
        board.transform.SetParent(pop.transform, false);
        var equipMax = board.AddComponent<EquipMaxBoard>();
        Get<Button>(equipMax, "PanelBg/panel/shopSure").onClick.Invoke();
        Assert.True(pop == null);
    }

    [Fact]
    public void ButtonHighlightFollowsItsTargetEvent()
    {
        EngineLoop.Reset();
        var button = Build("TabButton", "Text:Text", "HighLight").AddComponent<ButtonHighlight>();
        vp_TargetEvent<bool>.Send(button.transform, EventName.SHOW_BUTTON_HIGHLIGHT, true);
        Assert.True(button.transform.Find("HighLight").gameObject.activeSelf);
        Assert.Equal((Color)new Color32(224, 236, 250, 255), Get<Text>(button, "Text").color);
        vp_TargetEvent<bool>.Send(button.transform, EventName.SHOW_BUTTON_HIGHLIGHT, false);
        Assert.False(button.transform.Find("HighLight").gameObject.activeSelf);
    }
}
