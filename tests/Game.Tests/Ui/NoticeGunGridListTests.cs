using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

// Lists: the notice view lists the open then the waiting notices and describes the selected one; the gun window
// lists the player's guns and its dress button equips one; the New Year inner grid lays items down, across and up.
public class NoticeGunGridListTests
{
    static UDAct Notice(string name, string pic, int endDays)
    {
        return new UDAct { m_name = name, m_title = name + " title", m_tips = name + " tips", m_description = name + " text", m_pic = pic,
            m_mark = 1, m_beginTime = DateTime.Now.AddDays(-3).ToString(), m_endTime = DateTime.Now.AddDays(endDays).ToString() };
    }

    [Fact]
    public void NoticeViewListsTheNoticesAndDescribesTheSelectedOne()
    {
        EngineLoop.Reset();
        UDAct open = Notice("open", "0", 2), wait = Notice("wait", "http://notice", -1);
        UDActMgr.Instance.m_openNoticeList.Clear();
        UDActMgr.Instance.m_waitNoticeList.Clear();
        UDActMgr.Instance.m_openNoticeList.Add(open);
        UDActMgr.Instance.m_waitNoticeList.AddRange(new[] { open, wait });
        GameObject root = UiKit.Build(new GameObject("NoticeView"), "Des/TipsText:Text", "Des/TitleText:Text", "Des/TimeText:Text",
            "Des/ScrollRect/DescribeText:Text", "DesNameText:Text", "Des/LinkButton:Button");
        GameObject template = Scenes.Child(root, "ScrollRect/Grid/NoticeItem");
        template.SetActive(false);
        UiKit.Build(template, "NameText:Text", "Select", "New", "Hot", "Limit", "Return", "Past").AddComponent<UINoticeItem>();
        var view = root.AddComponent<UINoticeView>();
        Transform grid = root.transform.Find("ScrollRect/Grid");
        Assert.Equal(3, grid.childCount);
        Transform first = grid.GetChild(1), second = grid.GetChild(2);
        Assert.Equal("open", first.Find("NameText").GetComponent<Text>().text);
        Assert.True(first.Find("Select").gameObject.activeSelf);
        Assert.True(second.Find("Past").gameObject.activeSelf);
        Assert.Equal("open", UiKit.Text(view, "DesNameText"));
        Assert.Equal("open title", UiKit.Text(view, "Des/TitleText"));
        Assert.Equal("open text", UiKit.Text(view, "Des/ScrollRect/DescribeText"));
        Assert.False(UiKit.Shown(view, "Des/LinkButton"));
        EventSystem.current.SetSelectedGameObject(second.gameObject);
        second.GetComponent<Button>().onClick.Invoke();
        Assert.False(first.Find("Select").gameObject.activeSelf);
        Assert.True(second.Find("Select").gameObject.activeSelf);
        Assert.Equal("wait tips", UiKit.Text(view, "Des/TipsText"));
        Assert.Equal(string.Format("{0:yyyy-MM-dd} - {1:yyyy-MM-dd}", Convert.ToDateTime(wait.m_beginTime), Convert.ToDateTime(wait.m_endTime)),
            UiKit.Text(view, "Des/TimeText"));
        Assert.True(UiKit.Shown(view, "Des/LinkButton"));
        UDActMgr.Instance.m_openNoticeList.Clear();
        UDActMgr.Instance.m_waitNoticeList.Clear();
    }

    [Fact]
    public void GunWindowListsTheGunsAndDressEquipsOne()
    {
        EngineLoop.Reset();
        SaveManager.Instance.loadWeaponData();
        PlayerDataManager.GetInstance().initPlayerData();
        GunDataManager guns = GunDataManager.Instance;
        guns.InitData();
        GunData worn = guns.AddGun(1, 1), spare = guns.AddGun(1, 1);
        guns.UseGun(worn);
        GameObject root = UiKit.Build(new GameObject("GunWindow"), "ScrollRect/Grid:Grid", "ScrollRect/Grid/UIGunItem:Button",
            "ScrollRect/Grid/UIGunItem/Icon:Image", "ScrollRect/Grid/UIGunItem/Dress:Button");
        GameObject template = root.transform.Find("ScrollRect/Grid/UIGunItem").gameObject;
        template.SetActive(false);
        template.AddComponent<UIGunItem>();
        root.SetActive(false);
        root.AddComponent<UIGunWindow>();
        root.SetActive(true);
        Transform grid = root.transform.Find("ScrollRect/Grid");
        Assert.Equal(1 + guns.GetTotalGun(), grid.childCount);
        UIGunItem wornItem = null, spareItem = null;
        for (int i = 1; i < grid.childCount; i++)
        {
            UIGunItem item = grid.GetChild(i).GetComponent<UIGunItem>();
            if (item.Data == worn) wornItem = item;
            if (item.Data == spare) spareItem = item;
        }
        Assert.False(wornItem.transform.Find("Dress").gameObject.activeSelf);
        Assert.True(spareItem.transform.Find("Dress").gameObject.activeSelf);
        spareItem.transform.Find("Dress").GetComponent<Button>().onClick.Invoke();
        Assert.Equal((int)spare.UniqueID, (int)PlayerDataManager.GetInstance().P_weaponData[0].m_UniqueID);
        Assert.True(wornItem.transform.Find("Dress").gameObject.activeSelf);
        Assert.False(spareItem.transform.Find("Dress").gameObject.activeSelf);
    }

    [Fact]
    public void NewYearsInnerGridLaysItemsDownAcrossAndUp()
    {
        EngineLoop.Reset();
        GameObject root = new GameObject("InGrid");
        root.SetActive(false);
        var grid = root.AddComponent<NewYearsInGrid>();
        grid.m_row = 3;
        grid.m_col = 3;
        grid.cellX = 100;
        grid.cellY = 80;
        grid.spacingX = 10;
        root.SetActive(true);
        Assert.Equal(7, grid.GetInCount());
        var items = new List<Transform>();
        for (int i = 0; i < 7; i++)
        {
            GameObject item = new GameObject("item");
            item.SetActive(false);
            grid.AddOutItem(item.transform);
            items.Add(item.transform);
        }
        string[] names = { "InGrid0:0", "InGrid1:0", "InGrid2:0", "InGrid2:1", "InGrid2:2", "InGrid1:2", "InGrid0:2" };
        for (int i = 0; i < 7; i++)
        {
            Assert.Equal(names[i], items[i].name);
            Assert.True(items[i].gameObject.activeSelf);
            Assert.Same(root.transform, items[i].parent);
        }
        Assert.Equal(new Vector2(2 * 110, -80), ((RectTransform)items[3]).anchoredPosition);
        Assert.Equal(new Vector2(110, -160), ((RectTransform)items[5]).anchoredPosition);
        Assert.Equal(new Vector2(100, 80), ((RectTransform)items[6]).sizeDelta);
    }
}
