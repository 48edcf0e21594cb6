using System.Reflection;
using System.Threading;
using UnityEngine;

// The program started again on the same save, with its server: new SaveManager, level data and activity times, no
// gun levels or timed weapons read yet (NewRun), and the title scene's start loading the save (TitleMain's game data,
// read once a run) through to the server's turntable config that ends its set-up.
public static class SaveKit
{
    public static void Restart()
    {
        GameServerSetting.Url = GameServer.Start();
        try
        {
            NewRun();
            TitleMain.m_isInit = true;
            Scenes.Title();
            for (int i = 0; i < 500 && TurnActManager.Instance.TurnActivityInfo == null; i++)
            {
                Thread.Sleep(10);
                EngineLoop.Step();
            }
        }
        finally
        {
            GameServer.Stop();
        }
    }

    // What the title's game data reads once a run, not read yet.
    public static void NewRun()
    {
        typeof(SaveManager).GetField("m_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        typeof(GlobalLevelData).GetField("m_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        WeaponDataManager.instance.m_parts = null;
        TimedWpnMgr.TimedWpnList.Clear();
        TimedWpnMgr.TimedWpnDic.Clear();
        GlobalData.ActTimeDic.Clear();
        TurnActManager.Instance.TurnActivityInfo = null;
        // Fresh activity managers: none of them still waits on a request of an earlier run (see ServerReplyTests).
        PopGiftManager.Internals = null;
        typeof(SeventheveningMag).GetField("internals", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        typeof(MidAutumnMag).GetField("internals", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
    }
}
