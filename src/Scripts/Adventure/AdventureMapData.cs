/*
 * Drives one page of the adventure map, which shows five level nodes, a title, a background, a
 * lock overlay and one of eight path-line groups. InitiateMap caches the child objects and
 * registers the effect events, and it must run before any other method. RefreshMapData then fills
 * the page from MapDataManager and hands each level node its data. Move and ChangePos slide the
 * page sideways with a DOTween tween and track its slot in m_pos. The level nodes' box effects are
 * hidden during a slide and restored when the page settles on slot 0.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using CodeStage.AntiCheat.ObscuredTypes;

public class AdventureMapData : MonoBehaviour {

    /// <summary>
    /// Slot of this page in the sliding set; Move keeps it within -1, 0 and 1.
    /// </summary>
    public ObscuredInt m_pos = 0;
    Transform[] m_level;
    GameObject m_lockImage;
    GameObject m_ef;
    Text m_mapTitleText;
    Image m_mapTitle;
    Image m_map;
    GameObject[] m_lineGroups;

    AdventureMapLevel[] m_data;

    /// <summary>
    /// Removes the two handlers that RegisterEvents adds, so events stop reaching a destroyed
    /// object.
    /// </summary>
    void OnDestroy()
    {
        vp_TargetEvent<ObscuredInt>.Unregister(transform, EventName.SHOW_MAP_EFFECT, ShowEffect);
        vp_GlobalEvent.Unregister(EventName.HIDE_MAP_EFFECT, HideEffect);
    }

    void RegisterEvents()
    {
        vp_TargetEvent<ObscuredInt>.Register(transform, EventName.SHOW_MAP_EFFECT, ShowEffect);
        vp_GlobalEvent.Register(EventName.HIDE_MAP_EFFECT, HideEffect);
    }

    public void InitiateMap()
    {
        RegisterEvents();

        string str = string.Empty;
        m_level = new Transform[5];
        m_data = new AdventureMapLevel[5];
        // The five level nodes are found at "level/level_1" to "level/level_5". Their
        // AdventureMapLevel components are stored at the same index, which ShowEffect and Move
        // rely on.
        for (int i = 0; i < m_level.Length; i++)
        {
            str = string.Format("level/level_{0}", i + 1);
            m_level[i] = transform.Find(str).transform;
            m_data[i] = m_level[i].GetComponent(typeof(AdventureMapLevel)) as AdventureMapLevel;
        }
        //map board
        m_mapTitleText = transform.Find("mapBoard/mapTitleText").GetComponent(typeof(Text)) as Text;
        m_mapTitle = transform.Find("mapBoard/mapTitle").GetComponent(typeof(Image)) as Image;
        m_map = transform.Find("map").GetComponent(typeof(Image)) as Image;
        m_lockImage = transform.Find("lockImage").gameObject;
        m_lockImage.SetActive(false);
        m_ef = transform.Find("level/ef_amin_node").gameObject;
        m_ef.SetActive(false);

        //line group
        m_lineGroups = new GameObject[8];
        for (int i = 0; i < m_lineGroups.Length;i++ )
        {
            str = string.Format("LineGroup/line{0}", i + 1);
            m_lineGroups[i] = transform.Find(str).gameObject;
            m_lineGroups[i].SetActive(false);
        }
    }

    public void RefreshMapData(ObscuredInt _curPageNum, List<AdventureUIManager.MapLevelData> _data)
    {
        // Pages outside 0..MaxPageNum clear and hide this page instead. The page number also
        // indexes m_lineGroups, which holds eight entries.
        if (_curPageNum >= 0 && _curPageNum <= AdventureUIManager.MaxPageNum)
        {
            // Hides every line group so that only the current page's group is visible after the
            // refresh.
            for (int i = 0; i < m_lineGroups.Length; i++)
            {
                m_lineGroups[i].SetActive(false);
            }
            gameObject.SetActive(true);

            string path = string.Empty;

            path = string.Format("AdventureUI/{0}", MapDataManager.Instance.allMap[_curPageNum].map_title_image);
            m_mapTitle.sprite = IconManager.Instance.GetSpriteByImgName(path);
            path = string.Format("AdventureUI/{0}", MapDataManager.Instance.allMap[_curPageNum].map_image);
            m_map.sprite = IconManager.Instance.GetSpriteByImgName(path);
            m_mapTitleText.text = MapDataManager.Instance.allMap[_curPageNum].chapter_title;
            for (int i = 0; i < m_level.Length; i++)
            {
                m_level[i].localPosition = MapDataManager.Instance.allMap[_curPageNum].level_Pos[i];
            }
            m_lockImage.SetActive(false);
            m_lineGroups[_curPageNum].SetActive(true);
            // The lock overlay shows when the page's first level has status 0, the locked status
            // in AdventureMapLevel.
            if (_data[0].status == 0)
            {
                m_lockImage.SetActive(true);
            }

            // Expects _data to hold at least five entries, in the same order as the level nodes.
            for (int i = 0; i < 5; i++)
            {
                m_data[i].RefreshData(_data[i]);
            }
        }
        else
        {
            ClearMap();
            gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Puts every level node back at the local origin and hides the lock overlay and all line
    /// groups. The map sprites and texts are left unchanged.
    /// </summary>
    public void ClearMap()
    {
        for (int i = 0; i < m_level.Length; i++)
        {
            m_level[i].localPosition = new Vector3(0, 0, 0);
        }
        m_lockImage.SetActive(false);
        for (int i = 0; i < m_lineGroups.Length; i++)
        {
            m_lineGroups[i].SetActive(false);
        }
    }

    /// <summary>
    /// Passing true for _left moves the page right by MapWidth and adds one to m_pos. Passing false
    /// moves it left and subtracts one.
    /// </summary>
    public void Move(ObscuredBool _left)
    {
        if (m_ef.activeInHierarchy)
        {
            m_ef.SetActive(false);
        }
        // SwitchEffect(true) hides the box effects of levels with a claimable box while the page
        // slides.
        for (int i = 0; i < 5; i++)
        {
            m_data[i].SwitchEffect(true);
        }

        // The slot wraps around. From 1, moving left gives 2, which becomes -1. From -1, moving
        // right gives -2, which becomes 1.
        m_pos = !_left ? m_pos - 1 : m_pos + 1;
        if (m_pos == -2)
        { m_pos = 1; }
        if (m_pos == 2)
        { m_pos = -1; }
        // A page that moves into slot 0 asks the adventure menu to refresh its level UI before the
        // tween starts.
        if (m_pos == 0)
		{
            vp_TargetEvent.Send(MainFunc.m_adventureMenu.transform, EventName.REFRESH_LEVELUI, vp_TargetEventOptions.DontRequireReceiver);
        }

        if (_left)
        {
            (transform as RectTransform).DOLocalMoveX(transform.localPosition.x + AdventureUIManager.MapWidth, AdventureUIManager.MapSpeed).OnComplete(ChangePos);
        }
        else
        {
            (transform as RectTransform).DOLocalMoveX(transform.localPosition.x - AdventureUIManager.MapWidth, AdventureUIManager.MapSpeed).OnComplete(ChangePos);
        }

    }

    /// <summary>
    /// Tween callback. Pages that end in slot 1 or -1 snap to plus or minus MapVec. A page in slot
    /// 0 keeps the position the tween gave it.
    /// </summary>
    public void ChangePos()
    {
        if (m_pos == 1)
        {
            (transform as RectTransform).anchoredPosition3D = Vector3.zero + AdventureUIManager.MapVec;
        }
        if (m_pos == -1)
        {
            (transform as RectTransform).anchoredPosition3D = Vector3.zero - AdventureUIManager.MapVec;
        }
        // Re-enables the menu's buttons, which are unlocked again here at the end of each slide.
        vp_TargetEvent<ObscuredBool>.Send(MainFunc.m_adventureMenu.transform, EventName.UNLOCK_BUTTON, true, vp_TargetEventOptions.DontRequireReceiver);
        // Only the page that settles in slot 0 shows its claimable box effects again.
        if (m_pos == 0)
        {
            for (int i = 0; i < 5; i++)
            {
                m_data[i].SwitchEffect(false);
            }
        }
    }

    /// <summary>
    /// _num is the node's index within the page, from 0 to 4, as computed by
    /// AdventureMapLevel.ChooseLevel. The selection effect moves onto that node.
    /// </summary>
    void ShowEffect(ObscuredInt _num)
    {
        m_ef.SetActive(true);
        Vector3 v = m_level[_num].localPosition;
        m_ef.transform.localPosition = v;
    }

    void HideEffect()
    {
        m_ef.SetActive(false);
    }
}
