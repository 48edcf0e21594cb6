using UnityEngine;
using Xunit;
using static UiKit;

// The main menu's panel set (MainUIPanel): it opens with every panel hidden and pops the first queued notice board;
// the settings panel leads to help and back, and closing it tells the menu (GOTOSETTINGPANEL 1); the announcement
// shows this version's notes from announcement.txt (one line per '&'; the game reads the version from the app
// through GlobalData, as the title does) and, when confirmed, pops the next queued board.
public class MainMenuPanelTests
{
    [Fact]
    public void PanelsNavigateAndTheAnnouncementPopsTheNextBoard()
    {
        EngineLoop.Reset();
        (Resources.Load("common/PveVictoryBoard") as GameObject).name = "FirstPop";
        (Resources.Load("common/CardBoard") as GameObject).name = "SecondPop";
        Assert.NotNull(GlobalData.Instance);
        EnterPopMgr.PopDic.Clear();
        EnterPopMgr.PopDic[0] = PopUiManager.EN_PopType.e_PveOver;
        EnterPopMgr.PopDic[1] = PopUiManager.EN_PopType.e_CardBoard;
        EnterPopMgr.PopIndex = 2;
        EnterPopMgr.ShowIndex = 0;
        int sent = 0;
        vp_GlobalCallback<int> onSetting = i => sent = i;
        vp_GlobalEvent<int>.Register(EventName.GOTOSETTINGPANEL, onSetting);
        try
        {
            GameObject go = Build(new GameObject("MainUI"), "HelpPanel/bg/back:Button", "AboutPanel/bg/back:Button",
                "UpdateInfoPanel/bg/confirm:Button", "UpdateInfoPanel/bg/scrollrect/updateInfo:Text", "SettingPanel/bg/CdKey:Button",
                "SettingPanel/bg/Help:Button", "SettingPanel/bg/AboutGame:Button", "SettingPanel/bg/back:Button",
                "SettingPanel/TestInfo:Button", "NewPlayerGiftPanel", "PanelInfo", "CharacterBuy");
            MainUIPanel panel = go.AddComponent<MainUIPanel>();
            foreach (string p in new[] { "HelpPanel", "AboutPanel", "UpdateInfoPanel", "SettingPanel", "CharacterBuy" })
            {
                Assert.False(Shown(panel, p));
            }
            EngineLoop.Step();
            Assert.NotNull(GameObject.Find("FirstPop(Clone)"));

            panel.OpenSettingPanel();
            Press(panel, "SettingPanel/bg/Help");
            Assert.False(Shown(panel, "SettingPanel"));
            Assert.True(Shown(panel, "HelpPanel"));
            Press(panel, "HelpPanel/bg/back");
            Assert.True(Shown(panel, "SettingPanel"));
            Assert.False(Shown(panel, "HelpPanel"));
            Press(panel, "SettingPanel/bg/back");
            Assert.False(Shown(panel, "SettingPanel"));
            Assert.Equal(1, sent);

            vp_GlobalEvent.Send(EventName.OPEN_ANNOUNCEMENT);
            Assert.True(Shown(panel, "UpdateInfoPanel"));
            Assert.Equal("New guns\nNew maps", Text(panel, "UpdateInfoPanel/bg/scrollrect/updateInfo"));
            Assert.Null(GameObject.Find("SecondPop(Clone)"));
            Press(panel, "UpdateInfoPanel/bg/confirm");
            Assert.False(Shown(panel, "UpdateInfoPanel"));
            Assert.NotNull(GameObject.Find("SecondPop(Clone)"));
        }
        finally
        {
            vp_GlobalEvent<int>.Unregister(EventName.GOTOSETTINGPANEL, onSetting);
            EnterPopMgr.PopDic.Clear();
            EnterPopMgr.PopIndex = 0;
            EnterPopMgr.ShowIndex = 0;
        }
    }
}
