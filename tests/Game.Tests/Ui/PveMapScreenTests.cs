using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static UiKit;

// The PVE map (PVECanvas with its Progressitem boxes): a chapter whose easy difficulty is cleared (6) opens on the
// normal one (mode 102) with its lock gone; it shows the day's challenges left and the mode's weapon debris count;
// a boss box of a reached stage pays the mode's first-kill debris once (saved) and shows it on the award board;
// "enter" starts the matching clock, "cancel" stops it.
public class PveMapScreenTests
{
    const string Diff = "Panel/Difficulty/container/";

    [Fact]
    public void NormalChapterShowsDebrisAndPaysABossBoxOnce()
    {
        EngineLoop.Reset();
        Time.timeScale = 1f;
        ItemManager.instance.initItems();
        GunDataManager.Instance.InitData();
        PveManager pve = PveManager.Instance;
        pve.CurProgress = null;
        pve.CurProgressReward = null;
        pve.NumberChallenges = null;
        pve.m_CurCheckpoint = PveManager.Checkpoint.city;
        pve.m_CurDifficulty = PveManager.Difficulty.simple;
        pve.SetProgress(6);
        pve.m_CurDifficulty = PveManager.Difficulty.ordinary;
        pve.SetProgress(3);
        SaveManager.Instance.SetPVEIssueNumTime(System.DateTime.Now);
        SaveManager.Instance.SavePVENum(PveManager.Checkpoint.city, 2);
        WeapoCompositionData.Instance.save(101, 12 - (int)WeapoCompositionData.Instance.GetDebris(101));
        int debris = ItemManager.instance.getItemNumById(101);

        GameObject root = new GameObject("PVECanvas");
        root.SetActive(false);
        Build(root, "RuleInfoPanel", "Matching/CancelMatch:Button", "Matching/difficultyTex:Image", "Matching/tagTex:Image",
            "Matching/ExpectTime:Text", "Matching/WaitingTime:Text", "Panel/Enter:Button", "Panel/Enter/lock:Button",
            "Panel/Enter/Num:Text", "Panel/Map/InstruButton:Button", "Panel/Map/weapons/synthetic:Button",
            "Panel/Map/weapons/ico:Image", "Panel/Map/weapons/have:Image", "Panel/Map/weapons/DebrisNum:Text",
            "Panel/Map/weapons/name:Text", "Panel/Model/ModelScroll/Grid:Grid", "Panel/Model/ModelScroll/Grid/City:Button",
            "Panel/Model/ModelScroll/Grid/City/Select:Image", "Panel/Difficulty/container:Grid",
            "AwardBorder:Image", "AwardBorder/title:Image", "AwardBorder/Diamond/ico:Image", "AwardBorder/Diamond/num:Text",
            "AwardBorder/BtnStatus/NotAchieveBtn:Image");
        foreach (string d in new[] { "easyButton", "ordinaryButton", "difficultButton" })
        {
            Build(root, Diff + d + ":Button", Diff + d + "/selectedBg:Image", d == "easyButton" ? Diff + d : Diff + d + "/lock:Button");
        }
        foreach (int cut in new[] { 2, 4 })
        {
            GameObject box = Build(Scenes.Child(root, "Panel/Map/Progress/p" + cut), "box:Image", "ico:Image", "name:Text", "box/ef_baoxiang_texiao");
            box.AddComponent<Image>();
            box.AddComponent<Button>();
            box.AddComponent<Progressitem>()._cutProgress = cut;
        }
        PVECanvas canvas = root.AddComponent<PVECanvas>();
        root.SetActive(true);

        Assert.True(Shown(canvas, Diff + "ordinaryButton/selectedBg"));
        Assert.False(Shown(canvas, Diff + "easyButton/selectedBg"));
        Assert.False(Shown(canvas, Diff + "ordinaryButton/lock"));
        Assert.True(Shown(canvas, Diff + "difficultButton/lock"));
        Assert.Equal("2", Text(canvas, "Panel/Enter/Num"));
        Assert.Equal("12/30", Text(canvas, "Panel/Map/weapons/DebrisNum"));
        Assert.Equal("M4A1 Assault rifle", Text(canvas, "Panel/Map/weapons/name"));
        Assert.False(Shown(canvas, "Panel/Map/weapons/synthetic"));
        Assert.True(Shown(canvas, "Panel/Map/Progress/p2/box/ef_baoxiang_texiao"));
        Assert.False(Shown(canvas, "Panel/Map/Progress/p2/ico"));
        Assert.True(Shown(canvas, "Panel/Map/Progress/p4/ico"));

        Press(canvas, "Panel/Map/Progress/p2");
        Assert.True(pve.IsProgressReward(2));
        Assert.True(SaveManager.Instance.IsPveProgressReward(0, 1, 2));
        Assert.Equal(debris + 5, ItemManager.instance.getItemNumById(101));
        Assert.True(Shown(canvas, "AwardBorder"));
        Assert.False(Shown(canvas, "AwardBorder/BtnStatus/NotAchieveBtn"));
        Assert.Equal("Gun part x5", Text(canvas, "AwardBorder/Diamond/num"));
        Assert.False(Shown(canvas, "Panel/Map/Progress/p2/box/ef_baoxiang_texiao"));
        Assert.False(canvas.transform.Find("Panel/Map/Progress/p2").GetComponent<Button>().enabled);
        Press(canvas, "Panel/Map/Progress/p4");
        Assert.True(Shown(canvas, "AwardBorder/BtnStatus/NotAchieveBtn"));
        Assert.False(pve.IsProgressReward(4));

        Press(canvas, "Panel/Enter");
        Assert.True(Shown(canvas, "Matching"));
        EngineLoop.RunFrames(40);
        Assert.Equal("0:1", Text(canvas, "Matching/ExpectTime"));
        Press(canvas, "Matching/CancelMatch");
        Assert.False(Shown(canvas, "Matching"));
        EngineLoop.RunFrames(500);
        Assert.Null(EngineLoop.LoadedScene);
        pve.m_CurDifficulty = PveManager.Difficulty.simple;
        pve.CurProgress = null;
        pve.CurProgressReward = null;
        pve.NumberChallenges = null;
    }
}
