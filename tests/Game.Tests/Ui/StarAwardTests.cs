using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The chapter star box of the adventure map: a chapter passed with all 15 stars marks its award claimable; the box
// page shows the chapter's level_title.txt diamonds, and the claim adds them, saves the chapter as claimed and
// shows the opened box; a chapter short of 15 stars shows its count and no award.
public class StarAwardTests
{
    static Sprite NewSprite() => Sprite.Create(new Texture2D(), new Rect(0, 0, 4, 4), Vector2.zero);

    [Fact]
    public void FullStarChapterAwardIsClaimedOnce()
    {
        EngineLoop.Reset();
        GlobalLevelData.Instance.SetModeType(EN_MODETYPE.E_Adventure);
        ModeData mode = SaveManager.Instance.ModeGroup[(int)EN_MODETYPE.E_Adventure];
        int[] states = (int[])mode.LevelStates.Clone();
        int[] stars = (int[])mode.LevelStars.Clone();
        try
        {
            for (int i = 5; i < 15; i++)
            {
                mode.LevelStates[i] = 2;
                mode.LevelStars[i] = i < 10 ? 3 : 2;
            }
            SaveManager.Instance.SetChapterDimandFlag(2, 0);
            SaveManager.Instance.SetChapterDimandFlag(3, 0);
            int diamonds = (int)PlayerDataManager.GetInstance().Diamonds;

            GameObject map = new GameObject("AdventureMap");
            GameObject top = new GameObject("TopCanvas");
            GameObject box = Scenes.Child(map, "StarAward");
            Scenes.Child(box, "AwardImage").AddComponent<Image>();
            Scenes.Child(box, "Box").AddComponent<Image>();
            Scenes.Child(box, "StarCount").AddComponent<Text>();
            GameObject shine = Scenes.Child(box, "Box/ef_baoxiang_texiao/ef_shanrao_xingxing2");
            GameObject boxStar = Scenes.Child(box, "Box/ef_baoxiang_texiao/ef_shanrao_xingxing");
            shine.SetActive(false);
            var manager = box.AddComponent<StarAwardManager>();
            manager.m_sprites = new[] { NewSprite(), NewSprite() };
            manager.m_BoxSprites = new[] { NewSprite(), NewSprite() };
            GameObject page = Scenes.Child(map, "StarAwardPg/StarAwardPg");
            Scenes.Child(page, "titleinfor").AddComponent<Text>();
            Scenes.Child(page, "BtnStatus/NotAchieveBtn");
            Scenes.Child(page, "BtnStatus/BeReceive");
            Scenes.Child(page, "Diamond/count").AddComponent<Text>();
            var pg = page.AddComponent<StarAwardPg>();
            page.transform.parent.gameObject.SetActive(false);

            vp_GlobalEvent<int>.Send(EventName.CURCHAPTER, 3);
            Assert.Equal("10/15", box.transform.Find("StarCount").GetComponent<Text>().text);
            Assert.False(box.transform.Find("AwardImage").gameObject.activeSelf);
            Assert.Equal(0, SaveManager.Instance.GetChapterDimandFlag(3));

            vp_GlobalEvent<int>.Send(EventName.CURCHAPTER, 2);
            Image award = box.transform.Find("AwardImage").GetComponent<Image>();
            Assert.Equal("15/15", box.transform.Find("StarCount").GetComponent<Text>().text);
            Assert.Equal(1, SaveManager.Instance.GetChapterDimandFlag(2));
            Assert.Same(manager.m_sprites[0], award.sprite);
            Assert.True(shine.activeSelf);

            manager.BoxBtnClick();
            Assert.True(page.activeInHierarchy);
            Assert.False(top.activeSelf);
            Assert.Equal("本章满星通关获得奖励", page.transform.Find("titleinfor").GetComponent<Text>().text);
            Assert.Equal("X" + level_title.Instance().getIntById("2", "reward_number1"), page.transform.Find("Diamond/count").GetComponent<Text>().text);
            Assert.True(page.transform.Find("BtnStatus/BeReceive").gameObject.activeSelf);

            pg.GetDiamond();
            Assert.Equal(diamonds + level_title.Instance().getIntById("2", "reward_number1"), (int)PlayerDataManager.GetInstance().Diamonds);
            Assert.Equal(2, SaveManager.Instance.GetChapterDimandFlag(2));
            Assert.Equal("已领取通关奖励", page.transform.Find("titleinfor").GetComponent<Text>().text);
            Assert.Same(manager.m_sprites[1], award.sprite);
            Assert.Same(manager.m_BoxSprites[1], box.transform.Find("Box").GetComponent<Image>().sprite);
            pg.GetDiamond();
            Assert.Equal(diamonds + level_title.Instance().getIntById("2", "reward_number1"), (int)PlayerDataManager.GetInstance().Diamonds);

            pg.ClosePage();
            Assert.False(page.activeInHierarchy);
            Assert.True(top.activeSelf);
            Assert.False(boxStar.activeSelf);
        }
        finally
        {
            mode.LevelStates = states;
            mode.LevelStars = stars;
        }
    }
}
