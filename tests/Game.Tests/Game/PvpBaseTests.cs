using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;

// The base from the PVP screen: the base button of a player with a name, once registered, hands the player's state to the base
// panel, which fetches the base's data into BaseManager (base info 100004, finance 100056, rob list 100052 and robbers
// 100054); the base screen (BaseUI) and its log panel (BaseRob) then open on it without exception, showing the base level
// (from its experience), both energy stones' levels (PVP_energy_promote's energy_level of stone x 100 + level), the
// finance level and the rob list.
public class PvpBaseTests
{
    [Fact]
    public void TheBaseButtonFetchesTheBasesDataAndTheBaseScreenOpensOnIt()
    {
        // A new player's first start (the title sets the game's data up), who has a name.
        TitleMain.m_isInit = true;
        BattleKit.Title();
        typeof(BaseManager).GetField("m_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        SaveManager.Instance.SavePlayerNetName("hero");
        List<string> exceptions = new List<string>();
        Application.LogCallback log = (text, stack, type) =>
        {
            if (type == LogType.Exception)
            {
                exceptions.Add(text + stack);
            }
        };
        GameServerSetting.Url = GameServer.Start();
        try
        {
            PVP_UI pvp = UiKit.PvpScreen();
            MainFunc.m_currentMenu = pvp.gameObject;
            // the first press registers the new player (the server's id) and opens the PVP panel, the second the base
            UiKit.Press(pvp, "ModeSelectionPanel/BaseButton");
            UiKit.StepUntil(() => UiKit.Shown(pvp, "PvpPanel"));
            Assert.NotEqual(0, SaveManager.Instance.GetUID());
            UiKit.Press(pvp, "ModeSelectionPanel/BaseButton");
            UiKit.StepUntil(() => BaseManager.Instance.BaseInfo != null && BaseManager.Instance.BaseFinanceInfo.FinancialInfo != null
                && BaseManager.Instance.RobberData != null);
            Assert.True(UiKit.Shown(pvp, "BasePanel"));
            Assert.NotNull(BaseManager.Instance.RobListData);

            Application.logMessageReceived += log;
            BaseUI screen = UiKit.BaseScreen();
            screen.gameObject.SetActive(true);
            EngineLoop.RunFrames(2);

            Assert.Empty(exceptions);
            Assert.Equal("1", UiKit.Text(screen, "Panel/BasePanel/InfoPanel/NamePanel/BaseLevel"));
            Assert.Equal("等级.1", UiKit.Text(screen, "Panel/AttackEnergyButton/Level"));
            Assert.Equal("等级.1", UiKit.Text(screen, "Panel/DefenseEnergyButton/Level"));
            Assert.Equal("LV." + BaseManager.Instance.BaseFinanceInfo.Level, UiKit.Text(screen, "Panel/FinanceButton/LvText"));
            Assert.True(UiKit.Shown(screen, "Panel/LogPanel/AttackScroll"));
        }
        finally
        {
            Application.logMessageReceived -= log;
            GameServer.Stop();
        }
    }
}
