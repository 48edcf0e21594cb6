/*
 * Static helpers for the adventure screen that convert between a flat level index and a difficulty
 * mode, a map page and a chapter. Each mode has five levels per page: simple covers levels 0–39,
 * hard covers 40–79, and hell covers 80 and up. GetMode and GetPageNum split a level index into
 * mode and page. GetLevelDataList and GetChapterIndex go the other way, from mode and page back to
 * levels or a global chapter. Shared icon and tab sprites are loaded through IconManager.Instance
 * when the class is first used.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 冒险界面挂载类
/// </summary>
public class AdventureUIManager : MonoBehaviour
{
	public static int HardStartIndex = 40;
	public static int HellStartIndex = 80;
	/// <summary>
	/// 40 / 5 - 1 = 7, the last page index within one mode (pages 0–7).
	/// </summary>
	public static int MaxPageNum = HardStartIndex / 5 - 1;
	public static int MaxMissionNum = 3;
	/// <summary>
	/// 8 pages per mode, used as the offset between modes in GetPageNum and GetChapterIndex.
	/// </summary>
	public static int PageNum = HardStartIndex / 5;
	public static float MapWidth = 875f;
	public static float MapSpeed = 0.5f;
	public static Vector3 MapVec = new Vector3(875, 0, 0);

	/// <summary>
	/// These static initializers run on the class's first use, so IconManager.Instance is read at
	/// that point.
	/// </summary>
	public static Sprite LockIcon = IconManager.Instance.GetSpriteByImgName("AdventureUI/adventure_lock");
	public static Sprite BossLockIcon = IconManager.Instance.GetSpriteByImgName("AdventureUI/adventure_bossLock");
	public static Sprite NormalIcon = IconManager.Instance.GetSpriteByImgName("AdventureUI/adventure_normal");
	public static Sprite NormalBossIcon = IconManager.Instance.GetSpriteByImgName("AdventureUI/adventure_normalBoss");
	public static Sprite HardIcon = IconManager.Instance.GetSpriteByImgName("AdventureUI/adventure_hard");
	public static Sprite HardBossIcon = IconManager.Instance.GetSpriteByImgName("AdventureUI/adventure_hardBoss");
	public static Sprite HellIcon = IconManager.Instance.GetSpriteByImgName("AdventureUI/adventure_hell");
	public static Sprite HellBossIcon = IconManager.Instance.GetSpriteByImgName("AdventureUI/adventure_hellBoss");

	public static Sprite SimpleLight = IconManager.Instance.GetSpriteByImgName("AdventureUI/adventure_normalTab_light");
	public static Sprite SimpleDark = IconManager.Instance.GetSpriteByImgName("AdventureUI/adventure_normalTab_dark");
	public static Sprite HardLight = IconManager.Instance.GetSpriteByImgName("AdventureUI/adventure_hardTab_light");
	public static Sprite HardDark = IconManager.Instance.GetSpriteByImgName("AdventureUI/adventure_hardTab_dark");
	public static Sprite HellLight = IconManager.Instance.GetSpriteByImgName("AdventureUI/adventure_hellTab_light");
	public static Sprite HellDark = IconManager.Instance.GetSpriteByImgName("AdventureUI/adventure_hellTab_dark");

	/// <summary>
	/// 地图关卡结构体
	/// </summary>
	public struct MapLevelData
	{
		public ObscuredInt level;
		public ObscuredInt status;
		public ObscuredInt star;
		public ObscuredInt box;
	}

	/// <summary>
	/// 地图枚举类
	/// </summary>
	public enum MapMode
	{
		simple,
		hard,
		hell
	}

	public static MapMode GetMode(ObscuredInt _level)
	{
		// A negative level fails both range checks and falls through to hell; for example, level
		// 45 gives hard.
		if (_level >= 0 && _level < HardStartIndex)
		{
			return MapMode.simple;
		}
		else if (_level >= HardStartIndex && _level < HellStartIndex)
		{
			return MapMode.hard;
		}
		else
		{
			return MapMode.hell;
		}
	}

	/// <summary>
	/// 根据参数输出该关卡所在地图索引
	/// </summary>
	/// <param name="_level">关卡数值</param>
	/// <returns>所属地图索引</returns>
	public static ObscuredInt GetPageNum(ObscuredInt _level)
	{
		if (_level >= HellStartIndex)
		{
			// Subtracts the 16 pages of the simple and hard modes; for example, level 87 gives 17
			// - 16 = 1, the second hell page.
			return (_level / 5) - (PageNum * 2);
		}
		else if (_level >= HardStartIndex)
		{
			return (_level / 5) - PageNum;
		}
		else
		{
			return _level / 5;
		}
	}

	/// <summary>
	/// Returns the first map whose m_pos is 0, checked in argument order; otherwise _map3 is
	/// returned without checking its m_pos.
	/// </summary>
	public static AdventureMapData presentMap(AdventureMapData _map1, AdventureMapData _map2 , AdventureMapData _map3)
	{
		if (_map1.m_pos == 0)
		{
			return _map1;
		}
		else if(_map2.m_pos == 0)
		{
			return _map2;
		}
		else
		{
			return _map3;
		}
	}

	public static int GetLevelModeById(ObscuredInt id)
	{
		int levelMode = 0;
		CSVReader levelCsv = level.Instance();
		// The row id is the level id followed by "_1", for example "12_1", and the value is read
		// from the level_mode column.
		levelMode = levelCsv.getIntById(id.ToString() + "_1", "level_mode");
		return levelMode;
	}

	/// <summary>
	/// 传入参数，输出储存关卡信息的链表
	/// </summary>
	/// <param name="_mode">模式切换(简单--困难--地狱)</param>
	/// <param name="_pageNum">地图索引</param>
	/// <param name="status">关卡状态数组(未解锁--已解锁--已完成S)</param>
	/// <param name="star">关卡完成星级数组</param>
	/// <param name="box">关卡是否已领取箱子</param>
	/// <returns>地图上关卡数据链表</returns>
	public static List<MapLevelData> GetLevelDataList(MapMode _mode, ObscuredInt _pageNum,int[] status, int[] star, int[] box)
	{
		ObscuredInt chapterStartIndex = 0;

		switch (_mode)
		{
			case MapMode.simple:
				chapterStartIndex = _pageNum * 5;
				break;
			case MapMode.hard:
				chapterStartIndex = _pageNum * 5 + HardStartIndex;
				break;
			case MapMode.hell:
				chapterStartIndex = _pageNum * 5 + HellStartIndex;
				break;
		}

		List<MapLevelData> infoList = new List<MapLevelData>();
		// Builds five consecutive global level indices; for example, hard page 2 starts at 10 + 40
		// = 50 and yields levels 50–54. status, star and box are indexed by the global level, so
		// each needs at least chapterStartIndex + 5 entries.
		for (int i = chapterStartIndex; i < chapterStartIndex + 5; i++)
		{
			MapLevelData _temp = new MapLevelData();
			_temp.level = i;
			_temp.status = status[i];
			_temp.star = star[i];
			_temp.box = box[i];

			infoList.Add(_temp);
		}
		return infoList;
	}

	/// <summary>
	/// 根据参数输出该关卡章节
	/// </summary>
	/// <param name="_mode"></param>
	/// <param name="_pageNum"></param>
	public static ObscuredInt GetChapterIndex(MapMode _mode, ObscuredInt _pageNum)
	{
		// Simple pages map directly to chapters, while hard and hell are shifted by 8 or 16; for
		// example, hell page 3 becomes chapter 19.
		ObscuredInt chapter = _pageNum;

		switch (_mode)
		{
			case MapMode.hard:
				chapter += PageNum;
				break;
			case MapMode.hell:
				chapter += (PageNum * 2);
				break;
		}

		return chapter;
	}
}
