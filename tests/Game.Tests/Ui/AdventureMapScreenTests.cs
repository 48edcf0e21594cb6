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
        try
        {
            const string I = B + "infoBoard/";
            GameObject root = AdventureMenu();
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
