using UnityEngine;
using Xunit;

// The main scene's first start: the main canvas becomes the current menu, the gun camera is hidden, touches are
// shielded and the guide is told the main UI is entered, then asked to check the sniper step.
public class MainFuncTests
{
    [Fact]
    public void FirstStartShowsTheMainMenuAndStartsTheGuide()
    {
        EngineLoop.Reset();
        GlobalData.m_isExitFormBattle = false;
        GlobalData.m_exitToEquip = false;
        GlobalData.m_exitToWeapon = false;
        GlobalData.m_exitToShop = false;
        MainUi.m_isFirst = true;
        GameObject mainCanvas = new GameObject("MainCanvas");
        GameObject gunCamera = new GameObject("GunCamera");
        GameObject shade = Scenes.Child(new GameObject("shieldCanvas"), "greyShade");
        shade.SetActive(false);
        System.Collections.Generic.List<string> guide = new System.Collections.Generic.List<string>();
        vp_GlobalEvent<string, string>.Register("GuideSystemEventName", (a, b) => guide.Add(a + ":" + b));

        Scenes.Child(mainCanvas, "Bottom").AddComponent<MainFunc>();
        EngineLoop.Step();
        Assert.Same(mainCanvas, MainFunc.m_currentMenu);
        Assert.False(gunCamera.activeSelf);
        Assert.True(shade.activeSelf);
        Assert.False(MainUi.m_isFirst);
        Assert.Equal(new[] { "EnterUI:mainUI" }, guide.ToArray());
        EngineLoop.RunFrames(12);
        Assert.Equal(new[] { "EnterUI:mainUI", "SniperCheck:" }, guide.ToArray());
        MainUi.m_isFirst = true;
    }
}
