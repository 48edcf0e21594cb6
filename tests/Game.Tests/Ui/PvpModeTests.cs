using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The PVP mode selection: opens on the selection with both modes unlocked past level 25; a player without a
// server id who picks a mode is told to register (notice saved), gets no id while the server is away, and stays on the selection.
public class PvpModeTests
{
    [Fact]
    public void ModeSelectionOpensUnlockedAndAPlayerWithoutIdStaysOnIt()
    {
        EngineLoop.Reset();
        SaveManager.Instance.SaveDebrisLocalize();
        SaveManager.Instance.SaveHonorLocalize();
        int[] states = SaveManager.Instance.ModeGroup[1].LevelStates;
        int old = states[24];
        states[24] = 2;
        GameObject root = UiKit.Build(new GameObject("PVPCanvas"), "ModeSelectionPanel/BaseButton:Button",
            "ModeSelectionPanel/BaseButton/Mask", "ModeSelectionPanel/PvpButton:Button", "ModeSelectionPanel/PvpButton/Mask", "BasePanel", "PvpPanel");
        GameObject basePanel = root.transform.Find("BasePanel").gameObject, pvpPanel = root.transform.Find("PvpPanel").gameObject;
        basePanel.SetActive(false);
        pvpPanel.SetActive(false);
        basePanel.AddComponent<PVP_BaseUI>();
        pvpPanel.AddComponent<PVP_PvpUI>();
        var ui = root.AddComponent<PVP_UI>();
        states[24] = old;
        Assert.Same(root, MainFunc.HonorShop);
        Assert.True(UiKit.Shown(ui, "ModeSelectionPanel"));
        Assert.False(UiKit.Shown(ui, "ModeSelectionPanel/BaseButton/Mask"));
        Assert.False(UiKit.Shown(ui, "ModeSelectionPanel/PvpButton/Mask"));
        Assert.True(root.transform.Find("ModeSelectionPanel/PvpButton").GetComponent<Button>().enabled);
        Assert.Equal(0, SaveManager.Instance.GetUID());
        UiKit.Press(ui, "ModeSelectionPanel/PvpButton");
        Assert.Equal(1, SaveManager.Instance.GetNotice());
        for (int i = 0; i < 50; i++)
        {
            EngineLoop.Step();
            System.Threading.Thread.Sleep(20);
        }
        Assert.Equal(0, SaveManager.Instance.GetUID());
        Assert.True(UiKit.Shown(ui, "ModeSelectionPanel"));
        Assert.False(pvpPanel.activeSelf);
    }
}
