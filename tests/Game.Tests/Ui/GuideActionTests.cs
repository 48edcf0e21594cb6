using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The guide's actions (guide_manager.txt rows, by ShowType): a button guide lifts the named button into the guide
// layer, points the hand at it with the row's offsets, shows the row's words on the chosen board, pauses the battle
// and gives its start gift; closing puts the button back, resumes and removes the layer. An NPC talk shows its
// words, gives its item, and any touch reports the click to the guide system.
public class GuideActionTests
{
    internal static void GuidePrefab()
    {
        GameObject prefab = Resources.Load("items/guideSystemNew") as GameObject;
        GameObject layer = Scenes.Child(prefab, "guideCanvas/guideSystem");
        Scenes.Child(layer, "hand/handImage").AddComponent<Animator>();
        Scenes.Child(layer, "hand/uief_dianji_2D");
        Scenes.Child(layer, "greyShade").SetActive(false);
        Scenes.Child(layer, "touchShade").AddComponent<Button>();
        Scenes.Child(layer, "normalSmallBoard_1/boardText").AddComponent<Text>();
        Scenes.Child(layer, "guideTips/systemBoard/boardText").AddComponent<Text>();
        Scenes.Child(prefab, "closeUp");
    }

    [Fact]
    public void ButtonGuideLiftsTheButtonAndNpcTalkReportsTouches()
    {
        EngineLoop.Reset();
        GuidePrefab();
        GuideSystem guide = GuideSystem.Instance();
        int step = guide.getStep();
        string scene = GlobalLevelData.Instance.m_curScene;
        GlobalLevelData.Instance.m_curScene = "MenuScene";
        for (int i = 0; i < 10; i++)
        {
            PauseGameManager.Instance().ResumeGame();
        }
        PlayerDataManager player = PlayerDataManager.GetInstance();
        player.DiamondsChange(100 - (int)player.Diamonds);
        GameObject menu = new GameObject("MainUI");
        Scenes.Child(menu, "other");
        Transform button = Scenes.Child(menu, "Imagefuc2").transform;
        button.localPosition = new Vector3(100, 200, 0);
        try
        {
            guide.setStep(5);
            guide.ShowGuide();
            ActionBase action = guide.guideAction.actionUI;
            Transform layer = action.m_guideSystem.transform.Find("guideCanvas/guideSystem");
            Assert.Same(layer, button.parent);
            Assert.Equal(new Vector3(130, 160, 0), layer.Find("hand").localPosition);
            Assert.Equal("点这里升级武器", layer.Find("normalSmallBoard_1/boardText").GetComponent<Text>().text);
            Assert.Equal(new Vector3(10, 20, 0), layer.Find("normalSmallBoard_1").localPosition);
            Assert.True(layer.Find("greyShade").gameObject.activeSelf);
            Assert.Equal(0f, Time.timeScale);
            Assert.Equal(150, (int)player.Diamonds);

            guide.m_guideIsShow = true;
            guide.closeGuide();
            EngineLoop.Step();
            Assert.Same(menu.transform, button.parent);
            Assert.Equal(1, button.GetSiblingIndex());
            Assert.Equal(new Vector3(100, 200, 0), button.localPosition);
            Assert.Equal(1f, Time.timeScale);
            Assert.True(action.m_guideSystem == null);

            ItemManager.instance.initItems();
            guide.setStep(3);
            guide.ShowGuide();
            layer = guide.guideAction.actionUI.m_guideSystem.transform.Find("guideCanvas/guideSystem");
            Assert.Equal("干得漂亮！消灭剩下的敌人", layer.Find("guideTips/systemBoard/boardText").GetComponent<Text>().text);
            Assert.Equal(1, ItemManager.instance.getItemNumById(3));
            string clicked = null;
            vp_GlobalCallback<string, string> onGuide = (name, arg) => clicked = name;
            vp_GlobalEvent<string, string>.Register("GuideSystemEventName", onGuide);
            GuideCheck.m_isTouch = true;
            layer.Find("touchShade").GetComponent<Button>().onClick.Invoke();
            vp_GlobalEvent<string, string>.Unregister("GuideSystemEventName", onGuide);
            Assert.Equal("ClickGuide", clicked);
            guide.closeGuide();
        }
        finally
        {
            guide.m_guideIsShow = false;
            guide.setStep(step);
            GlobalLevelData.Instance.m_curScene = scene;
        }
    }
}
