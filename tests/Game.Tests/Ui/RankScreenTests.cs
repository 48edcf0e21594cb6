using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The endless rank screen: offline it titles itself "无尽积分榜", shows the best score and the player's name, the net
// error with its reconnect button, the treasure effects while a power stage can be claimed, and (from wave 5 on)
// offers to continue from the start of the best five-wave block (below it only a first battle from wave 0); with
// every stage taken the chest shows "no award".
public class RankScreenTests
{
    static void Row(GameObject root, string path, params string[] texts)
    {
        foreach (string t in texts)
        {
            UiKit.Build(root, path + "/" + t + ":Text");
        }
    }

    static void Award(GameObject root, string path)
    {
        UiKit.Build(root, path + "/board:Image", path + "/iconImage:Image", path + "/numText:Text");
        root.transform.Find(path).gameObject.AddComponent<AwardItem>();
    }

    internal static RankUI Open()
    {
        GameObject go = new GameObject("RankUI");
        UiKit.Build(go, "root/notice/titleImage/titleText:Text", "root/highestScore/scoreText:Text", "root/name/nameText:Text",
            "root/notice/scrollrect/grid:Grid", "root/notice/scrollrect/grid/rankItem/rankIcon:Image", "root/notice/scrollrect/grid/rankItem/PlayerBg",
            "root/notice/selfRankItem/queryButton:Button", "root/notice/selfRankItem/completeButton:Button", "root/notice/selfRankItem/rankIcon:Image",
            "root/notice/selfRankItem/gettedText", "root/notice/selfRankItem/PlayerBg",
            "root/popAward/AwardPanel:HGrid", "root/popAward/closeButton:Button", "root/popAward/Title:Text", "root/popAward/getButton:Button",
            "root/popAward/Weapon/Icon:Image", "root/popAward/Weapon/Name:Text", "root/powerStage/scrollrect/grid:Grid",
            "root/powerStageButton:Button", "root/powerStage/closeButton:Button", "root/notice/battleButton:Button",
            "root/notice/continueButton:Button", "root/notice/continueButton/Text:Text", "root/notice/firstBattleButton:Button",
            "root/notice/connectButton:Button", "root/highestScore/uploadScoreButton:Button", "root/getPowerAward/AwardPanel:HGrid",
            "root/getPowerAward/closeButton:Button", "root/getPowerAward/Weapon/icon:Image", "root/getPowerAward/Weapon/name:Text",
            "root/RuleBut", "root/notice/rankNeterror/text_neterror", "root/notice/rankNeterror/text_nohuodong",
            "root/marchInfo/ruleDesc/scrollrect/Text:Text", "root/rankUp/Text:Text", "root/cellNumber/InputField/Text:Text",
            "root/notice/WarningNet", "root/notice/DontRank", "root/name/refreshbutton", "root/verifyPop/SureBut:Button",
            "root/powerStageButton/ef_baoxiang1_texiao/ef_shanrao_xingxing", "root/powerStageButton/ef_baoxiang1_texiao/ef_shanrao_xingxing2",
            "root/powerStageButton/noaward", "root/name/NameButton:Button", "root/InputField");
        Scenes.Child(go, "root/powerStage/Scrollbar").AddComponent<Scrollbar>();
        Row(go, "root/notice/scrollrect/grid/rankItem", "rankText", "nameText", "scoreText");
        go.transform.Find("root/notice/scrollrect/grid/rankItem").gameObject.AddComponent<RankItem>();
        Row(go, "root/notice/selfRankItem", "rankText", "nameText", "scoreText");
        go.transform.Find("root/notice/selfRankItem").gameObject.AddComponent<MyRankItem>();
        Award(go, "root/popAward/awardItem");
        Award(go, "root/getPowerAward/awardItem");
        const string stage = "root/powerStage/scrollrect/grid/powerStageItem";
        UiKit.Build(go, stage + "/Describe:Text", stage + "/grid:HGrid", stage + "/getAwardButton:Button", stage + "/uncompleteText",
            stage + "/completeText", stage + "/weapon/icon:Image", stage + "/weaponName:Text");
        Award(go, stage + "/grid/awardItem");
        go.transform.Find(stage).gameObject.AddComponent<PowerStageItem>();
        go.transform.Find("root/notice/continueButton/Text").GetComponent<Text>().text = "继续第{0}波";
        return go.AddComponent<RankUI>();
    }

    [Fact]
    public void OfflineScreenShowsScoreAndStagesAndContinuesFromTheBestBlock()
    {
        EngineLoop.Reset();
        MarchManager.Instance.m_isMarchunlock = false;
        MarchManager.Instance.m_isMarchProcess = false;
        MarchManager.Instance.m_marchIsNet = false;
        SaveManager.Instance.SaveMaxScrollLevel("maxInfinite", 12);
        SaveManager.Instance.SetMaxScrollLevelScore("maxInfinite", 4321);
        SaveManager.Instance.SavePlayerNetName("老兵");
        RankManager.Instance.Load();

        RankUI ui = Open();
        EngineLoop.Step();
        Assert.Equal("无尽积分榜", UiKit.Text(ui, "root/notice/titleImage/titleText"));
        Assert.Equal("4321", UiKit.Text(ui, "root/highestScore/scoreText"));
        Assert.Equal("老兵", UiKit.Text(ui, "root/name/nameText"));
        Assert.False(UiKit.Shown(ui, "root/highestScore/uploadScoreButton"));
        Assert.True(UiKit.Shown(ui, "root/notice/rankNeterror/text_neterror"));
        Assert.True(UiKit.Shown(ui, "root/notice/connectButton"));
        Assert.True(UiKit.Shown(ui, "root/powerStageButton/ef_baoxiang1_texiao/ef_shanrao_xingxing2"));
        Assert.False(UiKit.Shown(ui, "root/powerStageButton/noaward"));
        Assert.False(UiKit.Shown(ui, "root/notice/firstBattleButton"));
        Assert.Equal("继续第11波", UiKit.Text(ui, "root/notice/continueButton/Text"));

        UiKit.Press(ui, "root/powerStageButton");
        Assert.True(UiKit.Shown(ui, "root/powerStage"));
        Assert.Equal(4, ui.transform.Find("root/powerStage/scrollrect/grid").childCount);   // endless_level_reward's three stages
        UiKit.Press(ui, "root/powerStage/closeButton");
        Assert.False(UiKit.Shown(ui, "root/powerStage"));

        UiKit.Press(ui, "root/notice/continueButton");
        Assert.Equal(10, (int)GlobalLevelData.Instance.GetScrollLevelCount());
        Assert.Equal(EN_MODETYPE.E_Infinite, GlobalLevelData.Instance.CurModeType);
        EngineLoop.Step();
        Assert.Equal("loading", EngineLoop.LoadedScene);
    }

    [Fact]
    public void NewPlayerStartsFromTheFirstWaveAndTakenStagesHideTheChest()
    {
        EngineLoop.Reset();
        MarchManager.Instance.m_isMarchunlock = false;
        MarchManager.Instance.m_marchIsNet = false;
        SaveManager.Instance.SaveMaxScrollLevel("maxInfinite", 3);
        RankManager.Instance.Load();
        for (int wave = 1; wave <= 3; wave++)
        {
            RankManager.Instance.GetPowerStage(wave);
        }
        GlobalLevelData.Instance.SetScrollLevelCount(9);

        RankUI ui = Open();
        Assert.True(UiKit.Shown(ui, "root/notice/firstBattleButton"));
        Assert.False(UiKit.Shown(ui, "root/notice/continueButton"));
        Assert.False(UiKit.Shown(ui, "root/notice/battleButton"));
        Assert.True(UiKit.Shown(ui, "root/powerStageButton/noaward"));
        Assert.False(ui.transform.Find("root/powerStageButton").GetComponent<Image>().enabled);

        UiKit.Press(ui, "root/notice/firstBattleButton");
        Assert.Equal(0, (int)GlobalLevelData.Instance.GetScrollLevelCount());
        EngineLoop.Step();
        Assert.Equal("loading", EngineLoop.LoadedScene);
    }
}
