using UnityEngine;
using UnityEngine.UI;
using Xunit;

// A page of the adventure map: a chapter page shows its title ("第三章" for page 2), places its five level nodes
// where levelUI.txt puts them and shows only its own path line; a page past the chapters hides; the pages slide one
// page width, and a page pushed two pages off wraps round to the other side and asks the level UI to refresh.
public class MapPanelTests
{
    [Fact]
    public void ChapterPageShowsTitleNodesAndLineAndWrapsWhenSlid()
    {
        EngineLoop.Reset();
        Time.timeScale = 1f;
        GameObject go = new GameObject("MapPanel");
        Scenes.Child(go, "mapBoard/mapTitle").AddComponent<Image>();
        Scenes.Child(go, "mapBoard/mapTitleText").AddComponent<Text>();
        for (int i = 1; i <= 5; i++) Scenes.Child(go, "level/level_" + i);
        Scenes.Child(go, "level/ef_amin_node");
        Scenes.Child(go, "lockImage");
        for (int i = 1; i <= 8; i++) Scenes.Child(go, "line" + i);
        var page = go.AddComponent<MapPanelData>();
        page.InitiateMap();

        page.RefreshMapData(2);
        Assert.Equal("第三章", go.transform.Find("mapBoard/mapTitleText").GetComponent<Text>().text);
        Assert.Equal(MapDataManager.Instance.allMap[2].level_Pos[0], go.transform.Find("level/level_1").localPosition);
        Assert.Equal(new Vector3(levelUI.Instance().getInt(2, "level_5_X"), levelUI.Instance().getInt(2, "level_5_Y"), 0f), go.transform.Find("level/level_5").localPosition);
        Assert.True(go.transform.Find("line3").gameObject.activeSelf);
        Assert.False(go.transform.Find("line1").gameObject.activeSelf);

        page.RefreshMapData(9);
        Assert.False(go.activeSelf);
        Assert.Equal(Vector3.zero, go.transform.Find("level/level_1").localPosition);
        page.RefreshMapData(0);
        Assert.Equal("第一章", go.transform.Find("mapBoard/mapTitleText").GetComponent<Text>().text);

        int refreshed = 0;
        vp_GlobalCallback onRefresh = () => refreshed++;
        vp_GlobalEvent.Register(EventName.REFRESH_LEVELUI, onRefresh);
        try
        {
            page.m_pos = 0;
            page.MoveLeft();
            EngineLoop.RunFrames(20);
            Assert.Equal(875f, go.transform.localPosition.x, 2);
            Assert.Equal(1, page.m_pos);
            page.MoveLeft();
            EngineLoop.RunFrames(20);
            Assert.Equal(-1, page.m_pos);
            Assert.Equal(-875f, ((RectTransform)go.transform).anchoredPosition3D.x, 2);
            Assert.Equal(2, refreshed);
        }
        finally
        {
            vp_GlobalEvent.Unregister(EventName.REFRESH_LEVELUI, onRefresh);
        }
    }
}
