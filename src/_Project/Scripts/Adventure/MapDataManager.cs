/*
 * Builds, once, an in-memory table of map pages from the levelUI data source. Each row gives a
 * page number, background and title image names, a chapter title, and five level marker positions.
 * The table is reached through a lazily created singleton. allMap indexes the same MapData objects
 * by row index for lookups such as MapPanelData.RefreshMapData.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using CodeStage.AntiCheat.Storage;
using UnityEngine;
using System.Collections.Generic;

public class MapDataManager
{
    #region MAPDATA
    private static MapDataManager m_instance;
    private static readonly object lockHelper = new object();
    public static MapDataManager Instance
    {
        get
        {
            // Double-checked locking: the outer test skips the lock once the instance exists, and
            // the inner test stops a thread that waited on the lock from building a second
            // instance.
            if (m_instance == null)
            {
                lock (lockHelper)
                {
                    if (m_instance == null)
                    {
                        m_instance = new MapDataManager();
                    }
                }
            }
            return m_instance;
        }
    }

    public MapData[] mapData;
    public ObscuredInt pageNum;
    public Dictionary<ObscuredInt, MapData> allMap = new Dictionary<ObscuredInt, MapData>();
    public MapDataManager()
    {

        // The row count of levelUI sets how many pages exist, and the loop below covers rows 0 to
        // pageNum - 1.
        pageNum = levelUI.Instance().num();

        mapData = new MapData[pageNum];
        string level_pos_x = string.Empty;
        string level_pos_y = string.Empty;
        for (int i = 0; i < pageNum; i++)
        {
            mapData[i] = new MapData();
            mapData[i].map_page = levelUI.Instance().getInt(i, "map_Page");
            mapData[i].map_image = levelUI.Instance().getById(i.ToString(), "map_Pic");
            mapData[i].map_title_image = levelUI.Instance().getById(i.ToString(), "map_Title_Pic");
            mapData[i].chapter_title = levelUI.Instance().getById(i.ToString(), "chapter_Title");
            mapData[i].level_Pos = new Vector3[5];

            for (int k = 0; k < mapData[i].level_Pos.Length; k++)
            {
                // Column names are one-based: k 0 reads level_1_X and level_1_Y, and k 4 reads
                // level_5_X and level_5_Y.
                level_pos_x = string.Format("level_{0}_X", k + 1);

                level_pos_y = string.Format("level_{0}_Y", k + 1);

                mapData[i].level_Pos[k].x = levelUI.Instance().getInt(i, level_pos_x);

                mapData[i].level_Pos[k].y = levelUI.Instance().getInt(i, level_pos_y);

                // Positions are flat UI coordinates, so z is always zero.
                mapData[i].level_Pos[k].z = 0;
            }

            allMap[i] = mapData[i];
        }
    }
    #endregion

    public class MapData
    {
        public ObscuredInt map_page = 0;

        public ObscuredString map_image = string.Empty;

        public ObscuredString map_title_image = string.Empty;

        public ObscuredString chapter_title = string.Empty;

        public Vector3[] level_Pos;
    }
}
