using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static UiKit;

// The expired rented-weapon notice (TimedWpnExpireBoard): each board shows the next weapon of the expired list;
// closing it resumes the game and pops the next notice while some are left, and clears the list after the last.
public class ExpiredWeaponBoardTests
{
    static GameObject Board()
    {
        GameObject parent = new GameObject("TimedWpnExpire");
        Build(Scenes.Child(parent, "Board"), "PanelBg/WeaponTip/ComfirmButton:Button", "PanelBg/WeaponTip/CloseButton:Button",
            "PanelBg/WeaponTip/WeaponImage:Image").AddComponent<TimedWpnExpireBoard>();
        return parent;
    }

    [Fact]
    public void ClosingPopsTheNextExpiredWeaponThenClearsTheList()
    {
        EngineLoop.Reset();
        (Resources.Load("common/TimedWpnExpireBoard") as GameObject).name = "NextNotice";
        TimedWpnMgr.ExpiredWpnList.Clear();
        TimedWpnMgr.ExpiredWpnList.Add(12001);
        TimedWpnMgr.ExpiredWpnList.Add(12001);
        TimedWpnMgr.ExpiredWpnPopIndex = 0;
        typeof(PauseGameManager).GetField("m_Instance", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, null);
        PauseGameManager.Instance().PauseGame();

        GameObject first = Board();
        Assert.Equal(1, (int)TimedWpnMgr.ExpiredWpnPopIndex);
        Press(first.transform, "Board/PanelBg/WeaponTip/CloseButton");
        Assert.True(first == null);
        Assert.Equal(1f, Time.timeScale);
        Assert.NotNull(GameObject.Find("NextNotice(Clone)"));
        Assert.Equal(2, TimedWpnMgr.ExpiredWpnList.Count);

        GameObject second = Board();
        Assert.Equal(2, (int)TimedWpnMgr.ExpiredWpnPopIndex);
        Press(second.transform, "Board/PanelBg/WeaponTip/CloseButton");
        Assert.True(second == null);
        Assert.Empty(TimedWpnMgr.ExpiredWpnList);
        Assert.Equal(0, (int)TimedWpnMgr.ExpiredWpnPopIndex);
    }
}

// A rented-weapon row (TimedWpnItem): name, level and expiry of an owned weapon (or "expired, go to the shop"); its
// toggle is on for the weapon in use and saves or clears that choice; an expired row cannot be chosen.
public class RentedWeaponRowTests
{
    static TimedWpnItem Row()
    {
        GameObject go = Build(new GameObject("TimedWpnItem"), "Icon:Image", "Name:Text", "Lv:Text", "Power:Text", "Time:Text",
            "BuyButton:Button", "ShopButton:Button");
        go.AddComponent<Toggle>();
        return go.AddComponent<TimedWpnItem>();
    }

    [Fact]
    public void RowShowsExpiryAndItsToggleSavesTheWeaponInUse()
    {
        EngineLoop.Reset();
        PushManager.Instance.GetClosePointConfig("");
        SaveManager.Instance.ClearCurTimedWpn();
        WeaponDataManager.instance.weaponDataInitLocal();
        var expire = new System.DateTime(2030, 5, 6, 7, 8, 0);
        TimedWpnItem owned = Row();
        owned.Refresh(new TimedWpnData { m_itemID = 12001, m_goodsID = (BuyManager.EN_KindType)12, m_wpnID = "20011", m_owned = true, m_expireTime = expire });
        Assert.Equal("Timed gun", Text(owned, "Name"));
        Assert.Equal("Lv.1", Text(owned, "Lv"));
        Assert.Equal("有效期：2030-05-06 07:08", Text(owned, "Time"));
        Assert.False(Shown(owned, "ShopButton"));
        Toggle toggle = owned.GetComponent<Toggle>();
        Assert.False(toggle.isOn);
        toggle.isOn = true;
        Assert.Equal(12001, (int)SaveManager.Instance.CurTimedWpn());
        toggle.isOn = false;
        Assert.NotEqual(12001, (int)SaveManager.Instance.CurTimedWpn());

        TimedWpnItem expired = Row();
        expired.Refresh(new TimedWpnData { m_itemID = 12001, m_goodsID = (BuyManager.EN_KindType)12, m_wpnID = "20011", m_owned = false });
        Assert.Equal("已过期，请前往商城购买", Text(expired, "Time"));
        Assert.False(expired.GetComponent<Toggle>().interactable);
        Assert.True(Shown(expired, "ShopButton"));
    }
}
