using System.Reflection;
using UnityEngine;

// The program started again on the same save: new SaveManager and level data, no gun levels or timed weapons read
// yet, and the title scene's start loading the save (TitleMain's game data, read once a run).
public static class SaveKit
{
    public static void Restart()
    {
        typeof(SaveManager).GetField("m_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        typeof(GlobalLevelData).GetField("m_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        WeaponDataManager.instance.m_parts = null;
        TimedWpnMgr.TimedWpnList.Clear();
        TimedWpnMgr.TimedWpnDic.Clear();
        TitleMain.m_isInit = true;
        Scenes.Title();
        EngineLoop.RunFrames(2);
    }
}
