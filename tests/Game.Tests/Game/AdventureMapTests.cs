using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using MapLevel = AdventureUIManager.MapLevelData;

// An adventure map page (AdventureMapData) places its five level nodes where levelUI puts them (MapDataManager),
// shows the chapter title, the page's path line and a lock when its first level is locked; a page out of range is
// cleared and hidden. Each node (AdventureMapLevel) shows its level: locked (no press, no box) or done with its stars
// and, while its box is not taken, the glowing box. Pressing a node chooses its level ("refresh level") and puts the
// page's node mark on it. The chapter dots (LevelPointManager) light the dot of the page shown.
public class AdventureMapTests
{
    static MapLevel Level(int level, int status, int star = 0, int box = 0)
    {
        return new MapLevel { level = level, status = status, star = star, box = box };
    }

    [Fact]
    public void MapPageShowsItsLevelsAndMarksTheChosenOne()
    {
        EngineLoop.Reset();
        GameObject page = new GameObject("map");
        Text title = Scenes.Child(page, "mapBoard/mapTitleText").AddComponent<Text>();
        Scenes.Child(page, "mapBoard/mapTitle").AddComponent<Image>();
        Scenes.Child(page, "map").AddComponent<Image>();
        GameObject lockImage = Scenes.Child(page, "lockImage");
        GameObject mark = Scenes.Child(page, "level/ef_amin_node");
        for (int i = 1; i <= 8; i++)
        {
            Scenes.Child(page, "LineGroup/line" + i);
        }
        Transform[] nodes = new Transform[5];
        for (int i = 0; i < 5; i++)
        {
            GameObject node = Scenes.Child(page, "level/level_" + (i + 1));
            node.AddComponent<Image>();
            node.AddComponent<Button>();
            Scenes.Child(node, "NumImage");
            Scenes.Child(node, "BossImage");
            for (int s = 1; s <= 3; s++)
            {
                Scenes.Child(node, "StarBG/starUnderboard_" + s + "/star_" + s);
            }
            Scenes.Child(node, "box").AddComponent<Button>();
            Scenes.Child(node, "box/ef_baoxiang_texiao");
            node.AddComponent<AdventureMapLevel>();
            nodes[i] = node.transform;
        }
        AdventureMapData map = page.AddComponent<AdventureMapData>();
        map.InitiateMap();
        int refreshed = 0;
        vp_GlobalEvent<ObscuredInt>.Register(EventName.REFRESH_LEVEL, level => refreshed = level);

        map.RefreshMapData(1, new List<MapLevel> { Level(5, 2, 3, 1), Level(6, 2, 2), Level(7, 1), Level(8, 0), Level(9, 0) });
        Assert.Equal("港口", title.text);
        Assert.True(page.transform.Find("LineGroup/line2").gameObject.activeSelf);
        Assert.False(page.transform.Find("LineGroup/line1").gameObject.activeSelf);
        Assert.False(lockImage.activeSelf);
        Assert.Equal(new Vector3(-160f, -80f, 0f), nodes[1].localPosition);
        Assert.False(nodes[0].Find("box").gameObject.activeSelf);
        Assert.True(nodes[1].Find("StarBG/starUnderboard_2/star_2").gameObject.activeSelf);
        Assert.False(nodes[1].Find("StarBG/starUnderboard_3/star_3").gameObject.activeSelf);
        Assert.True(nodes[1].Find("box/ef_baoxiang_texiao").gameObject.activeSelf);
        Assert.False(nodes[2].Find("StarBG").gameObject.activeSelf);
        Assert.True(nodes[2].Find("box").gameObject.activeSelf);
        Assert.False(nodes[3].GetComponent<Button>().interactable);
        Assert.False(nodes[3].Find("box").gameObject.activeSelf);

        nodes[1].GetComponent<Button>().onClick.Invoke();
        Assert.Equal(7, (int)GlobalLevelData.Instance.levelNum);
        Assert.Equal(7, refreshed);
        Assert.True(mark.activeSelf);
        Assert.Equal(nodes[1].localPosition, mark.transform.localPosition);

        map.RefreshMapData(2, new List<MapLevel> { Level(10, 0), Level(11, 0), Level(12, 0), Level(13, 0), Level(14, 0) });
        Assert.True(lockImage.activeSelf);
        Assert.False(page.transform.Find("LineGroup/line2").gameObject.activeSelf);
        map.RefreshMapData(99, null);
        Assert.False(page.activeSelf);
        Assert.Equal(Vector3.zero, nodes[1].localPosition);
    }

    [Fact]
    public void ChapterDotsLightThePageShown()
    {
        EngineLoop.Reset();
        GameObject dots = new GameObject("chapterPoint");
        for (int i = 1; i <= 8; i++)
        {
            Scenes.Child(dots, "point_" + i).AddComponent<Image>();
        }
        LevelPointManager points = dots.AddComponent<LevelPointManager>();

        points.PointChange(2);
        Assert.Equal("adventure_point_choose", dots.transform.Find("point_3").GetComponent<Image>().overrideSprite.name);
        Assert.Equal("adventure_point", dots.transform.Find("point_1").GetComponent<Image>().overrideSprite.name);
        points.PointChange(0);
        Assert.Equal("adventure_point_choose", dots.transform.Find("point_1").GetComponent<Image>().overrideSprite.name);
        Assert.Equal("adventure_point", dots.transform.Find("point_3").GetComponent<Image>().overrideSprite.name);
    }
}
