/*
 * Drives one page panel of the chapter map carousel. InitiateMap caches the child objects and must
 * run before the other methods. RefreshMapData fills the panel from MapDataManager for a page
 * index, or hides it. MoveLeft and MoveRight slide the panel one width with a tween, tracked by
 * the slot index m_pos. When a slide carries the panel past an outer slot, ChangePos wraps it to
 * the opposite side. Every finished slide broadcasts REFRESH_LEVELUI so the content can be
 * refilled.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class MapPanelData : MonoBehaviour
{
    [HideInInspector]
    public Image m_mapTitle;

    [HideInInspector]
    public Transform[] m_level;

    [HideInInspector]
    public GameObject m_lockImage;

    private Text m_mapTitleText;

    /// <summary>
    /// Holds one connecting-line group per chapter page, and the index matches the page number.
    /// </summary>
    private GameObject[] m_lineGroups = new GameObject[8];

    float m_moveSpeed = 0.5f;

    /// <summary>
    /// The horizontal distance between neighbouring slots; m_mapWidth is the same distance as a
    /// vector.
    /// </summary>
    float m_itemWidth = 875f;

    Vector3 m_mapWidth = new Vector3(875f, 0, 0);

    [HideInInspector]
    public GameObject m_ef;

    /// <summary>
    /// The slot index relative to the centre; ChangePos brings it back into the range -1 to 1 after
    /// each slide.
    /// </summary>
    [HideInInspector]
    public int m_pos;

    public void InitiateMap()
    {
        m_mapTitle = this.transform.Find("mapBoard/mapTitle").GetComponent<Image>();
        m_mapTitleText = this.transform.Find("mapBoard/mapTitleText").GetComponent<Text>();
        m_level = new Transform[5];
        for (int i = 0; i < m_level.Length; i++)
        {
            // Level markers are found as level/level_1 to level/level_5, matching the five
            // positions in MapData.level_Pos.
            m_level[i] = this.transform.Find("level/level_" + (i + 1)).transform;
        }

        m_lockImage = this.transform.Find("lockImage").gameObject;
        m_lockImage.SetActive(false);

        m_ef = this.transform.Find("level/ef_amin_node").gameObject;
        m_ef.SetActive(false);

        for (int i = 0; i < m_lineGroups.Length; i++)
        {
            m_lineGroups[i] = this.transform.Find("line" + (i + 1)).gameObject;
            m_lineGroups[i].SetActive(false);
        }
    }

    public void RefreshMapData(int _curPageNum)
    {
        // Only pages 0 to 7 have a title label and a line group; any other index clears and hides
        // the panel.
        if (_curPageNum >= 0 && _curPageNum <= 7)
        {
            for (int i = 0; i < m_lineGroups.Length; i++)
            {
                m_lineGroups[i].SetActive(false);
            }

            this.gameObject.SetActive(true);
            // Indexes allMap by page number, so MapDataManager must hold a row for that page.
            string mapTitleImgName = MapDataManager.Instance.allMap[_curPageNum].map_title_image;
            m_mapTitle.sprite = IconManager.Instance.GetSpriteByImgName("LevelUI/" + mapTitleImgName);
            for (int i = 0; i < m_level.Length; i++)
            {
                m_level[i].transform.localPosition = MapDataManager.Instance.allMap[_curPageNum].level_Pos[i];
            }

            m_lockImage.SetActive(false);

            // Sets the chapter labels for pages 0 to 7, from the first chapter to the eighth.
            switch (_curPageNum) {
                case 0:
                    m_mapTitleText.text = "第一章";
                    break;
                case 1:
                    m_mapTitleText.text = "第二章";
                    break;
                case 2:
                    m_mapTitleText.text = "第三章";
                    break;
                case 3:
                    m_mapTitleText.text = "第四章";
                    break;
                case 4:
                    m_mapTitleText.text = "第五章";
                    break;
                case 5:
                    m_mapTitleText.text = "第六章";
                    break;
                case 6:
                    m_mapTitleText.text = "第七章";
                    break;
                case 7:
                    m_mapTitleText.text = "第八章";
                    break;
            }

            // All groups were switched off above, so only this page's lines remain visible.
            m_lineGroups[_curPageNum].SetActive(true);
        }
        else
        {
            this.ClearMap();
            this.gameObject.SetActive(false);
        }

    }
    //清空地图显示
    public void ClearMap()
    {
        m_mapTitle.sprite = null;
        for (int i = 0; i < m_level.Length; i++)
        {
            m_level[i].transform.localPosition = new Vector3(0, 0, 0);
        }

        m_lockImage.SetActive(false);

        for (int i = 0; i < m_lineGroups.Length; i++)
        {
            m_lineGroups[i].SetActive(false);
        }
    }

    public void MoveLeft()
    {
        m_pos = m_pos + 1;
        // Tweens one width to the right over 0.5 seconds; the slot index changes before the tween
        // ends.
        this.transform.DOLocalMoveX(this.transform.localPosition.x + m_itemWidth, m_moveSpeed).OnComplete(() => this.ChangePos());
    }

    public void MoveRight()
    {
        m_pos = m_pos - 1;
        this.transform.DOLocalMoveX(this.transform.localPosition.x - m_itemWidth, m_moveSpeed).OnComplete(() => this.ChangePos());
    }

    public void ChangePos()
    {
        // Example: at slot -1, MoveRight makes it -2, so after the tween the panel jumps to +875
        // and becomes slot 1 on the far right.
        if (m_pos == -2)
        {
            this.transform.GetComponent<RectTransform>().anchoredPosition3D = Vector3.zero + m_mapWidth;
            m_pos = 1;
        }
        if (m_pos == 2)
        {
            this.transform.GetComponent<RectTransform>().anchoredPosition3D = Vector3.zero - m_mapWidth;
            m_pos = -1;
        }
        vp_GlobalEvent.Send(EventName.REFRESH_LEVELUI);
    }
}
