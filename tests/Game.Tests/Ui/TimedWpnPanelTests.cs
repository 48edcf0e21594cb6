using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The timed-weapon panel: before story level 15 is passed it shows only the lock tip; after, its three weapon cells
// show their timed weapon (name, level, validity or the expired note) with the one in use toggled on.
public class TimedWpnPanelTests
{
    static TimedWpnPanel Open()
    {
        GameObject go = new GameObject("TimedWpnPanel");
        UiKit.Build(go, "lock_tips", "once", "WpnPanel");
        go.transform.Find("WpnPanel").gameObject.AddComponent<ToggleGroup>();
        for (int i = 1; i <= 3; i++)
        {
            string cell = "WpnPanel/Grid/TimedWpn" + i;
            UiKit.Build(go, cell + ":Toggle", cell + "/Icon:Image", cell + "/Name:Text", cell + "/Lv:Text", cell + "/Power:Text",
                cell + "/Time:Text", cell + "/BuyButton:Button", cell + "/ShopButton:Button");
            go.transform.Find(cell).gameObject.AddComponent<TimedWpnItem>();
        }
        return go.AddComponent<TimedWpnPanel>();
    }

    [Fact]
    public void LockedBeforeLevel15ThenShowsTheTimedWeapons()
    {
        EngineLoop.Reset();
        ModeData story = SaveManager.Instance.ModeGroup[(int)EN_MODE.PE_STORY];
        int[] states = (int[])story.LevelStates.Clone();
        TimedWpnMgr.TimedWpnList.Clear();
        TimedWpnMgr.TimedWpnDic.Clear();
        WeaponDataManager.instance.weaponDataInitLocal();
        System.Collections.Generic.List<int> closed = PushManager.Instance.NeedClosePoint;
        PushManager.Instance.NeedClosePoint = new System.Collections.Generic.List<int>();
        try
        {
            Array.Clear(story.LevelStates, 0, story.LevelStates.Length);
            TimedWpnPanel panel = Open();
            Assert.True(UiKit.Shown(panel, "lock_tips"));
            Assert.False(UiKit.Shown(panel, "WpnPanel"));

            TimedWpnMgr.TimedWpnList.Add(12001);
            TimedWpnMgr.Instance.GetTimedWpnData();
            TimedWpnMgr.TimedWpnList.AddRange(new CodeStage.AntiCheat.ObscuredTypes.ObscuredInt[] { 12001, 12001 });
            SaveManager.Instance.SaveCurTimedWpn(12001);
            story.LevelStates[14] = 2;
            panel.gameObject.SetActive(false);
            panel.gameObject.SetActive(true);
            Assert.False(UiKit.Shown(panel, "lock_tips"));
            Assert.True(UiKit.Shown(panel, "once"));
            const string cell = "WpnPanel/Grid/TimedWpn3/";
            Assert.Equal("Lv.1", UiKit.Text(panel, cell + "Lv"));
            Assert.Equal("已过期，请前往商城购买", UiKit.Text(panel, cell + "Time"));
            Assert.True(UiKit.Shown(panel, cell + "ShopButton"));
            Assert.True(UiKit.Shown(panel, cell + "BuyButton"));
            Assert.True(panel.transform.Find(cell.TrimEnd('/')).GetComponent<Toggle>().isOn);
        }
        finally
        {
            PushManager.Instance.NeedClosePoint = closed;
            Array.Copy(states, story.LevelStates, states.Length);
            TimedWpnMgr.TimedWpnList.Clear();
            TimedWpnMgr.TimedWpnDic.Clear();
            SaveManager.Instance.ClearCurTimedWpn();
        }
    }
}
