/*
 * Lays child RectTransforms out in an m_row by m_col grid along a U-shaped path. AddOutItem
 * parents each item, picks the next free cell, then sortDice repositions every placed item;
 * GetInCount gives the path length.
 */
using UnityEngine;
public class NewYearsInGrid : MonoBehaviour {
	
	//************格子大小***************
	public float cellX;
	public float cellY;
	
	//************格子间距***************
	public float spacingX;
	public float spacingY;
	
	//************行列***************
	public int m_row;
	public int m_col;
	
	Transform[,] outArray;
	/// <summary>
	/// Index 0 allows the next row, 1 the next column and 2 the previous row; each is switched off
	/// once the path turns away.
	/// </summary>
	bool[] sortState;
	int _row;
	int _col;
	int total;

	
	private void Awake() {
		outArray = new Transform[m_row, m_col];
		sortState = new bool[]{ true, true, true, true };
		_row = 0;
		_col = 0;
		total = 0;
	}
	
	
	/***
	 * 往0,0开始排序
	 */
	public void AddOutItem(Transform ou) {
		if (ou == null) {
			return;
		}
		ou.SetParent(transform);
		ou.gameObject.SetActive(true);
		// For a 3 by 3 grid cells fill as (0,0), (1,0), (2,0), (2,1), (2,2), (1,2), (0,2).
		if (_row == 0 && _col == 0 && total == 0) {
			if (outArray == null) {
				outArray = new Transform[m_row, m_col];
				sortState = new bool[]{ true, true, true, true };
			}
			outArray[_row, _col] = ou;
			total ++;
		} else if (_row + 1 < m_row 
		    && outArray[_row + 1, _col] == null && sortState[0]) {
			outArray[_row + 1, _col] = ou;
			_row ++;
		} else if (_col + 1 < m_col 
		    && outArray[_row, _col + 1] == null && sortState[1]) {
			sortState[0] = false;
			outArray[_row, _col + 1] = ou;
			_col ++;
		} else if (_row - 1 >= 0 
		    && outArray[_row - 1, _col] == null && sortState[2]) {
			sortState[1] = false;
			outArray[_row - 1, _col] = ou;
			_row--;
		} else {
			sortState[2] = false;
		}
		ou.name = "InGrid" + _row + ":" + _col;
		sortDice();
	}
	
	public void sortDice() {
		for (int i = 0; i < m_row; i++) {
			for (int j = 0; j < m_col; j++) {
				if (outArray[i, j] != null) {
					outArray[i, j].localScale = Vector3.one;
					outArray[i, j].localEulerAngles = Vector3.zero;
					RectTransform rect = outArray[i, j] as RectTransform;
					rect.sizeDelta = new Vector2(cellX, cellY);
					// Row index sets x and column sets y, so spacing adds i*spacingX and
					// -j*spacingY.
					rect.anchoredPosition3D = new Vector3(i * cellX, -j * cellY, 0);
					rect.anchoredPosition += new Vector2(i * spacingX, -j * spacingY);
				}
			}
		}
	}
	
	public int GetInCount() {
		// Equals 2*m_row + m_col - 2; for 3 by 3, 9 - 1 - 3 + 2 = 7.
		return m_row * m_col - (m_row-2) * (m_col - 2) - m_col + 2;
		
	}
}
