using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Starting an adventure level: the level's story is told first (closing it goes on to the loading scene in
// adventure mode); a story already seen is not told again.
public class StartBattleTests
{
    internal static GameObject StoryPrefab()
    {
        GameObject prefab = Resources.Load("common/UIStory") as GameObject;
        if (prefab.transform.Find("Canvas/CloseButton") == null)
        {
            Scenes.Child(prefab, "Canvas/HeadImage").AddComponent<Image>();
            Scenes.Child(prefab, "Canvas/ContentText").AddComponent<Text>();
            Scenes.Child(prefab, "Canvas/CloseButton").AddComponent<Button>();
        }
        return prefab;
    }

    [Fact]
    public void TheLevelStoryIsToldOnceBeforeLoading()
    {
        EngineLoop.Reset();
        StoryPrefab();
        GameObject root = new GameObject("BattleStart");
        Scenes.Child(root, "Energy/Text").AddComponent<Text>();
        StartBattle start = root.AddComponent<StartBattle>();
        GlobalLevelData.Instance.levelNum = 1;

        start.StartLoading();
        EngineLoop.Step();
        Text content = GameObject.Find("Canvas").transform.Find("ContentText").GetComponent<Text>();
        Assert.Equal("指挥官：恐怖分子占领了城区，去把他们赶出去！", content.text);
        Assert.NotEqual("loading", EngineLoop.LoadedScene);
        GameObject.Find("Canvas").transform.Find("CloseButton").GetComponent<Button>().onClick.Invoke();
        EngineLoop.Step();
        Assert.Equal("loading", EngineLoop.LoadedScene);
        Assert.Equal(EN_MODETYPE.E_Adventure, GlobalLevelData.Instance.CurModeType);
        Assert.Equal(1, PlayerPrefs.GetInt("story_level1", 0));

        EngineLoop.Reset();
        StoryPrefab();
        PlayerPrefs.SetInt("story_level1", 1);
        root = new GameObject("BattleStart");
        Scenes.Child(root, "Energy/Text").AddComponent<Text>();
        root.AddComponent<StartBattle>().StartLoading();
        EngineLoop.Step();
        Assert.Equal("loading", EngineLoop.LoadedScene);
        Assert.Null(GameObject.Find("Canvas"));
    }
}
