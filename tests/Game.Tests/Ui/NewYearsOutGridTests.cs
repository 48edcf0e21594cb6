using UnityEngine;
using Xunit;

// The New Year dice board's outer ring: its cells are laid clockwise around the border of the rows x columns grid
// (down the first column, along the last row, back up, then back along the first row), each at its cell's place.
public class NewYearsOutGridTests
{
    [Fact]
    public void CellsGoRoundTheBorderOfTheGrid()
    {
        EngineLoop.Reset();
        GameObject go = new GameObject("OutGrid");
        go.SetActive(false);
        var grid = go.AddComponent<NewYearsOutGrid>();
        grid.m_row = 3;
        grid.m_col = 3;
        grid.cellX = 100f;
        grid.cellY = 80f;
        grid.spacingX = 10f;
        go.SetActive(true);
        Assert.Equal(8, grid.GetOutCount());

        var cells = new Transform[8];
        for (int i = 0; i < 8; i++)
        {
            cells[i] = new GameObject("cell").transform;
            grid.AddOutItem(cells[i]);
        }
        string[] names = { "OutGrid0:0", "OutGrid1:0", "OutGrid2:0", "OutGrid2:1", "OutGrid2:2", "OutGrid1:2", "OutGrid0:2", "OutGrid0:1" };
        for (int i = 0; i < 8; i++)
        {
            Assert.Equal(names[i], cells[i].name);
            Assert.Same(go.transform, cells[i].parent);
        }
        RectTransform corner = (RectTransform)cells[4];
        Assert.Equal(new Vector2(220f, -160f), corner.anchoredPosition);
        Assert.Equal(new Vector2(100f, 80f), corner.sizeDelta);
        Assert.Equal(new Vector2(110f, 0f), ((RectTransform)cells[1]).anchoredPosition);
    }
}
