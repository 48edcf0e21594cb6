using System.Collections.Generic;
using System.Reflection;
using System.Threading;
using UnityEngine;
using Xunit;

// The server stand-in answers each command with its reply message as a server with nothing running fills it, and
// hands out a new player id per id request; the game reads the replies through HttpUtility and PackCodec.
public class ServerReplyTests
{
    static void StepUntil(System.Func<bool> done, int frames = 500)
    {
        for (int i = 0; i < frames && !done(); i++)
        {
            Thread.Sleep(10);
            EngineLoop.Step();
        }
    }

    [Fact]
    public void TheTitlesSetUpRunsFromTheActivityStateToTheTurntablesConfig()
    {
        GameServerSetting.Url = GameServer.Start();
        var exceptions = new List<string>();
        Application.LogCallback log = (text, stack, type) =>
        {
            if (type == LogType.Exception)
            {
                exceptions.Add(text + stack);
            }
        };
        Application.logMessageReceived += log;
        try
        {
            // A new run: the title sets the game up once, with fresh level data.
            TitleMain.m_isInit = true;
            typeof(GlobalLevelData).GetField("m_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            GlobalData.ActTimeDic.Clear();
            TimedWpnMgr.TimedWpnList.Clear();
            TimedWpnMgr.TimedWpnDic.Clear();
            CollectionManager.Instance.CollectActivityInfo = null;
            TurnActManager.Instance.TurnActivityInfo = null;
            // Fresh activity managers: an earlier test that ended with an ask open leaves its one-at-a-time flag set.
            PopGiftManager.Internals = null;
            SeventheveningMag.Internals = null;
            MidAutumnMag.Internals = null;

            Scenes.Start();
            StepUntil(() => TurnActManager.Instance.TurnActivityInfo != null);

            Assert.NotNull(CollectionManager.Instance.CollectActivityInfo);
            Assert.NotNull(TurnActManager.Instance.TurnActivityInfo);
            Assert.Empty(exceptions);
        }
        finally
        {
            Application.logMessageReceived -= log;
            GameServer.Stop();
        }
    }

    [Fact]
    public void TheIdRequestSavesANewIdThatTheNextEntryUsesWithoutAskingAgain()
    {
        EngineLoop.Reset();
        GameServerSetting.Url = GameServer.Start();
        try
        {
            PlayerDataManager.GetInstance().initPlayerData();
            GameObject root = UiKit.Build(new GameObject("SelectMode"), "Mode/SceneButton:Button", "Mode/PvpButton:Button",
                "Mode/PveButton:Button", "Mode/BossChanllengeButton:Button", "Mode/BossChanllengeButton/mask/Text:Text");
            SelectModeUI ui = root.AddComponent<SelectModeUI>();
            EngineLoop.Step();

            UiKit.Press(ui, "Mode/PveButton");
            StepUntil(() => SaveManager.Instance.GetUID() != 0);
            int uid = SaveManager.Instance.GetUID();
            Assert.NotEqual(0, uid);
            StepUntil(() => GameServer.LastCommand != 100000u);
            StepUntil(() => false, 30);
            int requests = GameServer.RequestCount;

            UiKit.Press(ui, "Mode/PveButton");
            StepUntil(() => false, 30);

            Assert.Equal(requests, GameServer.RequestCount);
            Assert.Equal(uid, SaveManager.Instance.GetUID());
        }
        finally
        {
            GameServer.Stop();
        }
    }
}
