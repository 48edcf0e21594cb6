using UnityEngine;

/// <summary>
/// 蛇形排列的格子（转盘外圈）：从左上角起顺时针绕一圈
/// </summary>
public class SnakeGrid : MonoBehaviour
{
    public int Row = 4;
    public int Column = 4;
    public Vector2 CellSize = new Vector2(120f, 120f);

    private int m_itemCount;

    public int GetCount()
    {
        if (Row <= 1 || Column <= 1)
        {
            return Mathf.Max(Row, Column);
        }
        return 2 * (Row + Column) - 4;
    }

    public void AddItem(Transform item)
    {
        item.SetParent(transform);
        item.localScale = Vector3.one;
        item.localPosition = GetCellPosition(m_itemCount);
        item.gameObject.SetActive(true);
        m_itemCount++;
    }

    public void ClearAll()
    {
        for (int i = transform.childCount - 1; i >= 0; i--)
        {
            Destroy(transform.GetChild(i).gameObject);
        }
        m_itemCount = 0;
    }

    public Vector3 GetCellPosition(int index)
    {
        int top = Column;
        int right = top + Row - 1;
        int bottom = right + Column - 1;
        int x, y;
        if (index < top)
        {
            x = index; y = 0;
        }
        else if (index < right)
        {
            x = Column - 1; y = index - top + 1;
        }
        else if (index < bottom)
        {
            x = Column - 1 - (index - right + 1); y = Row - 1;
        }
        else
        {
            x = 0; y = Row - 1 - (index - bottom + 1);
        }
        return new Vector3(x * CellSize.x, -y * CellSize.y, 0f);
    }
}
