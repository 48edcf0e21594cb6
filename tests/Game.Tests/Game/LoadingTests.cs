using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The loading scene: on the first loading it reads the start tables and preloads the effects, shows the
// entering tips on the way, then activates the next scene; the background is the default one.
public class LoadingTests
{
    static GameObject LoadingScene()
    {
        GameObject root = new GameObject("Loading");
        Scenes.Child(root, "Panel/TextTip").AddComponent<Text>();
        Scenes.Child(root, "Panel/ImageBg").AddComponent<Image>();
        Scenes.Child(root, "Panel/PUBGImageBg").AddComponent<Image>();
        root.AddComponent<LoadingImage>();
        root.AddComponent<Loading>();
        return root;
    }

    [Fact]
    public void FirstLoadingReadsTablesShowsEnterTipsAndOpensTheNextScene()
    {
        EngineLoop.Reset();
        GlobalData.m_firtloading = true;
        GlobalLevelData.Instance.m_nextScene = "MenuScene";
        PathologicalGames.PoolManager.Pools.Create("MyGame");
        new GameObject("ResoucesLoading").AddComponent<ResoucesLoading>();
        GameObject root = LoadingScene();
        EngineLoop.RunFrames(2);
        Assert.Equal("正在进入游戏，请稍候", root.transform.Find("Panel/TextTip").GetComponent<Text>().text);
        Assert.True(root.transform.Find("Panel/ImageBg").gameObject.activeSelf);
        Assert.False(root.transform.Find("Panel/PUBGImageBg").gameObject.activeSelf);

        for (int i = 0; i < 600 && EngineLoop.LoadedScene != "MenuScene"; i++)
        {
            EngineLoop.Step();
        }
        Assert.Equal("MenuScene", EngineLoop.LoadedScene);
        Assert.False((bool)GlobalData.m_firtloading);
    }
}
