using System.Linq;
using Xunit;

// The adventure map's paging rules (AdventureUIManager): levels 0-39 are simple, 40-79 hard, 80 and up hell; a
// level's page counts five levels a page within its mode, a page's chapter counts the pages of the modes before it,
// and a page lists its five levels with their saved status, stars and box.
public class AdventurePagesTests
{
    [Fact]
    public void LevelsMapToModesPagesAndChapters()
    {
        UnityEngine.EngineLoop.Reset();
        Assert.Equal(AdventureUIManager.MapMode.simple, AdventureUIManager.GetMode(39));
        Assert.Equal(AdventureUIManager.MapMode.hard, AdventureUIManager.GetMode(40));
        Assert.Equal(AdventureUIManager.MapMode.hell, AdventureUIManager.GetMode(80));
        Assert.Equal(7, (int)AdventureUIManager.GetPageNum(39));
        Assert.Equal(1, (int)AdventureUIManager.GetPageNum(47));
        Assert.Equal(1, (int)AdventureUIManager.GetPageNum(85));
        Assert.Equal(9, (int)AdventureUIManager.GetChapterIndex(AdventureUIManager.MapMode.hard, 1));
        Assert.Equal(17, (int)AdventureUIManager.GetChapterIndex(AdventureUIManager.MapMode.hell, 1));

        int[] status = Enumerable.Range(0, 120).Select(i => i % 3).ToArray();
        int[] stars = Enumerable.Range(0, 120).Select(i => i % 4).ToArray();
        int[] boxes = Enumerable.Range(0, 120).Select(i => i % 2).ToArray();
        var page = AdventureUIManager.GetLevelDataList(AdventureUIManager.MapMode.hard, 1, status, stars, boxes);
        Assert.Equal(new[] { 45, 46, 47, 48, 49 }, page.Select(l => (int)l.level));
        Assert.Equal(status[47], (int)page[2].status);
        Assert.Equal(stars[47], (int)page[2].star);
        Assert.Equal(boxes[47], (int)page[2].box);
    }
}
