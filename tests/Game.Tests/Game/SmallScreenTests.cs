using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Small game-1 handlers: the async loader (ResourcesMgr) hands the loaded prefab to its callback once loading is
// done; the re-upload board's cancel (ReuploadScript) closes the board's parent; the battle entry (EnterChoose)
// marks the item choice as made in battle and ends guide step 4.
public class SmallScreenTests
{
    [Fact]
    public void AsyncLoaderHandsTheLoadedPrefabToItsCallback()
    {
        EngineLoop.Reset();
        GameObject prefab = Resources.Load("common/TenAwardBoard") as GameObject;
        TUTU.ResourcesMgr loader = new GameObject("ResourcesMgr").AddComponent<TUTU.ResourcesMgr>();
        object loaded = null;
        loader.LoadSyn("common/TenAwardBoard", args => loaded = args);
        EngineLoop.Step();
        Assert.Same(prefab, loaded);
    }

    [Fact]
    public void ReuploadCancelClosesTheBoard()
    {
        EngineLoop.Reset();
        GameObject board = new GameObject("ReuploadBoard");
        GameObject panel = UiKit.Build(Scenes.Child(board, "panel"), "Resubmit:Button", "Cancel:Button");
        panel.AddComponent<ReuploadScript>();
        EngineLoop.Step();
        UiKit.Press(panel.transform, "Cancel");
        EngineLoop.Step();
        Assert.True(board == null);
    }

    [Fact]
    public void EnteringTheItemChoiceInBattleMarksItAndEndsTheGuideStep()
    {
        EngineLoop.Reset();
        GlobalLevelData.Instance.levelNum = 2;
        EnterChoose.m_isBattle = false;
        int finished = 0;
        vp_GlobalCallback<int> onFinish = step => finished = step;
        vp_GlobalEvent<int>.Register("GUIDE_FINISH", onFinish);
        EnterChoose enter = UiKit.Build(new GameObject("enterBattle"), "battleHand").AddComponent<EnterChoose>();
        EngineLoop.Step();
        enter.EnterChooseItemInBattle();
        vp_GlobalEvent<int>.Unregister("GUIDE_FINISH", onFinish);
        Assert.True(EnterChoose.m_isBattle);
        Assert.Equal(4, finished);
        Assert.Same(enter.transform.Find("battleHand").gameObject, enter.m_handObj);
    }
}
