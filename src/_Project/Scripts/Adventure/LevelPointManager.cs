/*
 * Shows a row of eight page-indicator dots and highlights the current page's dot by giving it a
 * selected sprite while every other dot gets the normal sprite.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using CodeStage.AntiCheat.Storage;

public class LevelPointManager : MonoBehaviour
{
    private Sprite m_currentPointImage;

    private Sprite m_otherPointImage;

    private List<Image> m_pointVec;

    void Awake()
    {
        m_pointVec = new List<Image>();
        // Children must be named point_1 to point_8, so list index 0 is point_1.
        for (int i = 1; i <= 8; i++)
        {
            m_pointVec.Add(this.gameObject.transform.Find("point_" + i).gameObject.GetComponent<Image>());
        }

        m_currentPointImage = IconManager.Instance.GetSpriteByImgName("AdventureUI/adventure_point_choose");
        m_otherPointImage = IconManager.Instance.GetSpriteByImgName("AdventureUI/adventure_point");
    }

    public void PointChange(int pointNum)
    {
        if (m_pointVec == null)
        {
            // Lets PointChange run before Unity has called Awake, filling the dot list and sprites
            // on demand.
            Awake();
        }

        for (int i = 0; i < m_pointVec.Count; i++)
        {
            // pointNum is zero-based: 2 highlights point_3, and a value outside 0 to 7 leaves
            // every dot normal.
            if (i != pointNum)
            {
                m_pointVec[i].overrideSprite = m_otherPointImage;
            }
            else
            {
                m_pointVec[i].overrideSprite = m_currentPointImage;
            }
        }
    }
}
