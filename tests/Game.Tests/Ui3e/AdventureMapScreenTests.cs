using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static UiKit;

// The adventure map screen (AdventureUI): it opens on the page of the player's mode (simple) with the page-0 map
// in front showing the saved level states (a passed level with its stars and unclaimed box, the open level playable,
// the next one locked), the left arrow off on the first page; the hard tab lights up, shows the hard chapter's first
// page (locked) and the info board's lock for chapter 9; the right arrow slides the maps one page.
public class AdventureMapScreenTests
{
    const string B = "background/";

    static void MapPanel(GameObject root, int n)
    {
        GameObject map = Build(Scenes.Child(root, B + "scollNode/MapPanel" + n), "mapBoard/mapTitleText:Text", "mapBoard/mapTitle:Image",
            "map:Image", "lockImage", "level/ef_amin_node");
        for (int i = 1; i <= 8; i++)
        {
            Scenes.Child(map, "LineGroup/line" + i);
        }
        for (int i = 1; i <= 5; i++)
        {
            GameObject node = Build(Scenes.Child(map, "level/level_" + i), ":Button", "NumImage", "BossImage", "box:Button", "box/ef_baoxiang_texiao");
            for (int s = 1; s <= 3; s++)
            {
                Scenes.Child(node, string.Format("StarBG/starUnderboard_{0}/star_{0}", s));
            }
            node.AddComponent<AdventureMapLevel>();
        }
        map.AddComponent<AdventureMapData>();
    }

    [Fact]
    public void MapShowsSavedLevelsAndTheHardTabShowsItsLockedChapter()
    {
        EngineLoop.Reset();
        Time.timeScale = 1f;
        int[] status = SaveManager.Instance.loadLevelStatus();
        int star = SaveManager.Instance.loadLevelStar()[0];
        SaveManager.Instance.saveLevelStatus(1, 2);
        SaveManager.Instance.saveLevelStar(1, 2);
        SaveManager.Instance.saveLevelStatus(2, 1);
        int chapter = 0;
        vp_GlobalCallback<int> onChapter = c => chapter = c;
        vp_GlobalEvent<int>.Register(EventName.CURCHAPTER, onChapter);
        GameObject root = new GameObject("AdventureMenu");
        MainFunc.m_adventureMenu = root;
        try
        {
            const string I = B + "infoBoard/";
            Build(root, B + "difficultyManager/simple:Button", B + "difficultyManager/hard:Button", B + "difficultyManager/hell:Button",
                B + "directionButton/leftButton:Button", B + "directionButton/rightButton:Button", B + "NewMask",
                I + "Title/info_text:Text", I + "unlockInfo/target/missionOne/missionTextOne:Text", I + "unlockInfo/target/missionTwo/missionTextTwo:Text",
                I + "unlockInfo/target/missionThree/missionTextThree:Text", I + "lockInfo/lock_tips:Text", I + "ImageLock", I + "battleStart/battleHand",
                I + "info/info_image:Image", I + "unlockInfo/award/itemRect", I + "itemBattleButton:Button", I + "itemBattleButton/itemBattleHand");
            Scenes.Child(root, I + "itemChoose").SetActive(false);
            Scenes.Child(root, B + "Mask").AddComponent<CanvasGroup>();
            Scenes.Child(root, B + "infoBoard").AddComponent<AdventureInfoUI>();
            for (int i = 1; i <= 8; i++)
            {
                Build(root, B + "chapterPoint/point_" + i + ":Image");
            }
            Scenes.Child(root, B + "chapterPoint").AddComponent<LevelPointManager>();
            for (int n = 1; n <= 3; n++)
            {
                MapPanel(root, n);
            }
            AdventureUI ui = root.AddComponent<AdventureUI>();
            Transform front = root.transform.Find(B + "scollNode/MapPanel1/level");

            Assert.Same(AdventureUIManager.SimpleLight, root.transform.Find(B + "difficultyManager/simple").GetComponent<Image>().sprite);
            Assert.Equal(MapDataManager.Instance.allMap[0].chapter_title, Text(ui, B + "scollNode/MapPanel1/mapBoard/mapTitleText"));
            Assert.True(front.Find("level_1/StarBG/starUnderboard_2/star_2").gameObject.activeSelf);
            Assert.False(front.Find("level_1/StarBG/starUnderboard_3/star_3").gameObject.activeSelf);
            Assert.True(front.Find("level_1/box/ef_baoxiang_texiao").gameObject.activeSelf);
            Assert.True(front.Find("level_2").GetComponent<Button>().interactable);
            Assert.False(front.Find("level_2/StarBG").gameObject.activeSelf);
            Assert.False(front.Find("level_3").GetComponent<Button>().interactable);
            Assert.False(front.Find("level_3/box").gameObject.activeSelf);
            Assert.False(root.transform.Find(B + "directionButton/leftButton").GetComponent<Button>().interactable);
            Assert.True(root.transform.Find(B + "directionButton/rightButton").GetComponent<Button>().interactable);

            Press(ui, B + "difficultyManager/hard");
            Assert.Same(AdventureUIManager.HardLight, root.transform.Find(B + "difficultyManager/hard").GetComponent<Image>().sprite);
            Assert.Same(AdventureUIManager.SimpleDark, root.transform.Find(B + "difficultyManager/simple").GetComponent<Image>().sprite);
            Assert.True(Shown(ui, B + "scollNode/MapPanel1/lockImage"));
            Assert.Equal(9, chapter);
            Assert.True(Shown(ui, I + "lockInfo"));
            Assert.False(Shown(ui, I + "battleStart"));

            Press(ui, B + "directionButton/rightButton");
            Assert.False(root.transform.Find(B + "directionButton/rightButton").GetComponent<Button>().interactable);
            EngineLoop.RunFrames(20);
            Assert.Equal(-875f, root.transform.Find(B + "scollNode/MapPanel1").localPosition.x, 2);
            Assert.Equal(0f, root.transform.Find(B + "scollNode/MapPanel2").localPosition.x, 2);
            Assert.True(root.transform.Find(B + "directionButton/leftButton").GetComponent<Button>().interactable);
        }
        finally
        {
            vp_GlobalEvent<int>.Unregister(EventName.CURCHAPTER, onChapter);
            MainFunc.m_adventureMenu = null;
            SaveManager.Instance.saveLevelStar(1, star);
            SaveManager.Instance.saveLevelStatus(1, status[0]);
            SaveManager.Instance.saveLevelStatus(2, status[1]);
        }
    }
}
