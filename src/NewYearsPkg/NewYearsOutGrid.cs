/*
 * Lays out UI items around the border of an m_row by m_col grid. AddOutItem parents each item here
 * and stores it in the next free edge cell of outArray, and sortDice then repositions every stored
 * item. The cursor (_row, _col) and the sortState flags persist between calls, so items fill the
 * border in the order they are added.
 */
using UnityEngine;

public class NewYearsOutGrid : MonoBehaviour
{
    /// <summary>
    /// 列宽
    /// </summary>
    public float cellX = 0f;
    public float cellY = 0f;
    public float spacingX = 0f;
    public float spacingY = 0f;

    public int m_row;
    public int m_col;



    /// <summary>
    /// Sized from m_row and m_col in Awake, so those must be set before the component wakes.
    /// </summary>
    private Transform[,] outArray;

    /// <summary>
    /// One flag per direction: rows up, columns up, rows down, columns down. Taking a direction
    /// clears the flag before it, so the walk never turns back.
    /// </summary>
    private bool[] sortState;

    private  int _row = 0;
    private  int _col = 0;

    private int total = 0;

    void Awake()
    {
        outArray = new Transform[m_row, m_col];
        sortState =new bool[]{true, true, true, true};
        _row = 0;
        _col = 0;
        total = 0;
    }
    public void AddOutItem(Transform ou)
    {
        if (ou == null) return;
        ou.SetParent(this.transform);
        ou.gameObject.SetActive(true);


        if (_row == 0 && _col == 0 && total == 0)
        {
            if (outArray == null)
            {
                outArray = new Transform[m_row, m_col];
                sortState = new bool[] { true, true, true, true };
            }

            outArray[_row, _col] = ou;
            total++;
        }
        else if (_row + 1 < m_row && outArray[_row + 1, _col] == null && sortState[0])
        {
            outArray[_row + 1, _col] = ou;
            _row++;
        }
        else if (_col + 1 < m_col && outArray[_row, _col + 1] == null && sortState[1])
        {
            sortState[0] = false;

            outArray[_row, _col + 1] = ou;
            _col++;
        }
        else if (_row - 1 >= 0 && outArray[_row - 1, _col] == null && sortState[2])
        {
            sortState[1] = false;

            outArray[_row - 1, _col] = ou;
            _row--;
        }
        else if (_col - 1 >= 0 && outArray[_row, _col - 1] == null && sortState[3])
        {
            sortState[2] = false;

            outArray[_row, _col - 1] = ou;
            _col--;
        }
        else
        {
            sortState[3] = false;
        }
        ou.name = "OutGrid" + _row + ":" + _col;
        sortDice();
    }

    public void sortDice()
    {
        for (int row = 0; row <m_row; row++)
        {
            for (int col = 0; col <m_col; col++)
            {
                if (outArray[row, col] != null)
                {
                    outArray[row, col].localScale = Vector3.one;
                    outArray[row, col].localEulerAngles = Vector3.zero;
                    RectTransform rT = outArray[row, col] as RectTransform;
                    rT.sizeDelta = new Vector2(cellX, cellY);
                    // Row sets x and column sets y downward; e.g. row 2, col 1 gives x =
                    // 2*(cellX+spacingX), y = -(cellY+spacingY).
                    rT.anchoredPosition3D = new Vector3(row * cellX, -col * cellY, 0f);
                    rT.anchoredPosition +=new Vector2(row * spacingX,-col*spacingY);
                }
            }
        }
    }

    public int GetOutCount() {
        // Total cells minus interior cells; e.g. 4x5 gives 20 - 2*3 = 14.
        return m_row * m_col - (m_row - 2) * (m_col - 2);
    }
}
