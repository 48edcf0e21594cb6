/*
 * Drives the adventure level-select screen with three difficulty tabs, a pager of three recycled
 * map panels and an info board for the chosen level. Awake caches child controls, applies the
 * tutorial's preset level progress, spawns the star-award widgets and places the panels. On each
 * enable, save data is reloaded into the level arrays, and the mode and page are derived from the
 * furthest level. The map, arrow buttons and info board are then redrawn. Tab and arrow clicks,
 * outside level picks and target events all end in RefreshMap and RefreshButton, which read the
 * shared m_mode, m_pageNum and m_showLevel.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using UnityEngine.UI;
using static AdventureUIManager;

public class AdventureUI : MonoBehaviour
{
	private Button m_simpleButton;
	private Button m_hardButton;
	private Button m_hellButton;
	private Button m_leftButton;
	private Button m_rightButton;

	private Image m_simpleImage;
	private Image m_hardImage;
	private Image m_hellImage;

	/// <summary>
	/// Three reused map panels, looked up as MapPanel1..3; AddMapPanel gives them slots 0, 1 and
	/// -1.
	/// </summary>
	private AdventureMapData[] m_MapObj;
	private GameObject m_mapNode;

	private AdventureInfoUI m_infoBoard;
	private LevelPointManager m_levelPointManager;
	private CanvasGroup m_mask;

	private GameObject m_NewMask;

	/// <summary>
	/// While true, Update fades m_mask out; ShowMask sets it back to opaque.
	/// </summary>
	private ObscuredBool m_maskFade = true;

	private MapMode m_mode;

	/// <summary>
	/// Furthest level from SaveManager, 0-based as used by the range checks against HardStartIndex
	/// and HellStartIndex.
	/// </summary>
	private ObscuredInt m_currentLevel = 0;
	/// <summary>
	/// Current map page, kept between 0 and MaxPageNum by the arrow buttons, which are disabled at
	/// those ends.
	/// </summary>
	private ObscuredInt m_pageNum = 0;
	/// <summary>
	/// Zero-based level to show once, in place of m_currentLevel; -1 means no override, and
	/// ShowCurrentLevel resets it to -1.
	/// </summary>
	private ObscuredInt m_showLevel = -1;

	/// <summary>
	/// Per-level status as loaded from SaveManager; in this class 0 means not reached, 1 is set for
	/// the next playable level and 2 for a preset cleared level.
	/// </summary>
	private int[] m_levelstatus;
	private int[] m_levelStar;
	private int[] m_levelBox;

	private GameObject[] m_handObj;

	private ObscuredBool m_isShowHand = false;

	private Transform m_Pannel1;
	private Transform m_Pannel2;
	private Transform m_Pannel3;
	private char[] m_pannelArray;

	private void Awake()
	{
		m_simpleButton = transform.Find("background/difficultyManager/simple").GetComponent(typeof(Button)) as Button;
		m_hardButton = transform.Find("background/difficultyManager/hard").GetComponent(typeof(Button)) as Button;
		m_hellButton = transform.Find("background/difficultyManager/hell").GetComponent(typeof(Button)) as Button;
		m_leftButton = transform.Find("background/directionButton/leftButton").GetComponent(typeof(Button)) as Button;
		m_rightButton = transform.Find("background/directionButton/rightButton").GetComponent(typeof(Button)) as Button;

		m_simpleImage = transform.Find("background/difficultyManager/simple").GetComponent(typeof(Image)) as Image;
		m_hardImage = transform.Find("background/difficultyManager/hard").GetComponent(typeof(Image)) as Image;
		m_hellImage = transform.Find("background/difficultyManager/hell").GetComponent(typeof(Image)) as Image;

		m_mapNode = transform.Find("background/scollNode").gameObject;

		m_infoBoard = transform.Find("background/infoBoard").GetComponent(typeof(AdventureInfoUI)) as AdventureInfoUI;

		m_levelPointManager = transform.Find("background/chapterPoint").GetComponent(typeof(LevelPointManager)) as LevelPointManager;

		m_mask = transform.Find("background/Mask").GetComponent(typeof(CanvasGroup)) as CanvasGroup;

		m_NewMask = transform.Find("background/NewMask").gameObject;

		m_Pannel1 = transform.Find("background/scollNode/MapPanel1");
		m_Pannel2 = transform.Find("background/scollNode/MapPanel2");
		m_Pannel3 = transform.Find("background/scollNode/MapPanel3");

		m_handObj = new GameObject[2];
		m_handObj[0] = transform.Find("background/infoBoard/battleStart/battleHand").gameObject;
		m_handObj[1] = transform.Find("background/infoBoard/itemBattleButton/itemBattleHand").gameObject;

		m_MapObj = new AdventureMapData[3];
		string path = string.Empty;

		for (int i = 0; i < m_MapObj.Length; i++)
		{
			path = string.Format("background/scollNode/MapPanel{0}", i + 1);
			m_MapObj[i] = transform.Find(path).GetComponent(typeof(AdventureMapData)) as AdventureMapData;

		}

		// GetInitialInfo runs before any UI refresh so the preset progress is saved before the
		// screen reads it.
		GetInitialInfo();
		AddStarAward();
		AddMapPanel();
	}

	private void OnEnable()
	{
		m_NewMask.SetActive(true);
		// Each enable starts with an opaque mask that Update then fades out.
		ShowMask();
		TimerUtil.In(0.1f, () =>
		{
			DelayEnterLevelChoose();
		});
		TimerUtil.In(0.25f, () =>
		{
			showHand002();
		});
		// GetData must run before ShowMode, because it sets m_mode from the saved progress.
		GetData();

		ShowMode(m_mode);

		RefreshMap();
		RefreshButton();

		// Listeners are added on every enable and all removed in OnDisable, so toggling the screen
		// does not stack click handlers.
		RegisterAllMessages();
	}

	private void OnDisable()
	{
		UnregisterAllMessages();
	}

	private void RegisterAllMessages()
	{
		//注册监听从关卡返回的消息
		vp_TargetEvent.Register(transform, EventName.MAINMENUBACK, OnBackMain);
		vp_TargetEvent.Register(transform, EventName.REFRESH_LEVELUI, RefreshMap);
		vp_TargetEvent<ObscuredBool>.Register(transform, EventName.UNLOCK_BUTTON, UnlockButton);
		vp_GlobalEvent<bool>.Register(EventName.SET_HAND, setShowHand);

		m_simpleButton.onClick.AddListener(() =>
		{
			SwitchMode(MapMode.simple);
		});

		m_hardButton.onClick.AddListener(() =>
		{
			SwitchMode(MapMode.hard);
		});

		m_hellButton.onClick.AddListener(() =>
		{
			SwitchMode(MapMode.hell);
		});

		m_leftButton.onClick.AddListener(() =>
		{
			Move(true);
		});

		m_rightButton.onClick.AddListener(() =>
		{
			Move(false);
		});
	}

	private void UnregisterAllMessages()
	{
		vp_TargetEvent.Unregister(transform, EventName.MAINMENUBACK, OnBackMain);
		vp_TargetEvent.Unregister(transform, EventName.REFRESH_LEVELUI, RefreshMap);
		vp_TargetEvent<ObscuredBool>.Unregister(transform, EventName.UNLOCK_BUTTON, UnlockButton);
		vp_GlobalEvent<bool>.Unregister(EventName.SET_HAND, setShowHand);

		m_simpleButton.onClick.RemoveAllListeners();
		m_hardButton.onClick.RemoveAllListeners();
		m_hellButton.onClick.RemoveAllListeners();
		m_leftButton.onClick.RemoveAllListeners();
		m_rightButton.onClick.RemoveAllListeners();
	}

	private void DelayEnterLevelChoose()
	{
		m_NewMask.SetActive(false);
		GuideSystem.NoShieldTouch();
		vp_GlobalEvent<string, string>.Send("GuideSystemEventName", "EnterUI", "LevelChoose");
	}

	/// <summary>
	/// 根据关卡模式高亮导航图标
	/// </summary>
	/// <param name="_mode"></param>
	private void ShowMode(MapMode _mode)
	{
		switch (_mode)
		{
			case MapMode.simple:
				// SimpleLight and the other sprites are not members of this class; they come
				// through the static import.
				m_simpleImage.sprite = SimpleLight;
				m_hardImage.sprite = HardDark;
				m_hellImage.sprite = HellDark;
				break;
			case MapMode.hard:
				m_simpleImage.sprite = SimpleDark;
				m_hardImage.sprite = HardLight;
				m_hellImage.sprite = HellDark;
				break;
			case MapMode.hell:
				m_simpleImage.sprite = SimpleDark;
				m_hardImage.sprite = HardDark;
				m_hellImage.sprite = HellLight;
				break;
		}
	}

	private void SwitchMode(MapMode _mode)
	{

		// A tab switch hides map effects and closes item choice before the page changes.
		ShowMask();

		vp_GlobalEvent.Send(EventName.HIDE_MAP_EFFECT);
		m_infoBoard.ItemChooseReturn();

		m_mode = _mode;
		switch (m_mode)
		{
			case MapMode.simple:
				{
					//判断玩家是否在简单关卡区域
					if (m_currentLevel >= HardStartIndex)
					{
						m_showLevel = HardStartIndex - 1;
					}
					else
					{
						m_showLevel = SaveManager.Instance.getLineLevelMaxLevel();
					}
				}

				break;
			case MapMode.hard:
				{

					//判断玩家是否在困难关卡区域
					if (m_currentLevel >= HardStartIndex && m_currentLevel < HellStartIndex)
					{
						m_showLevel = SaveManager.Instance.getLineLevelMaxLevel();
					}
					//判断玩家是否在简单地狱
					else if (m_currentLevel >= HellStartIndex)
					{
						m_showLevel = HellStartIndex - 1;
					}
					else
					{
						m_showLevel = HardStartIndex;
					}
				}

				break;
			case MapMode.hell:
				{
					//判断玩家是否在简单地狱
					if (m_currentLevel < HellStartIndex)
					{
						m_showLevel = HellStartIndex;
					}
					else
					{
						m_showLevel = SaveManager.Instance.getLineLevelMaxLevel();
					}
				}

				break;
		}

		// The page is derived from the level picked above, so the map opens where that level lies.
		m_pageNum = GetPageNum(m_showLevel);

		ShowMode(m_mode);
		RefreshMap();
		RefreshButton();
	}

	/// <summary>
	/// 获取地图初始数据
	/// </summary>
	private void GetData()
	{
		m_levelstatus = SaveManager.Instance.loadLevelStatus();
		m_levelStar = SaveManager.Instance.loadLevelStar();
		m_levelBox = SaveManager.Instance.loadLevelBox();

		m_currentLevel = SaveManager.Instance.getLineLevelMaxLevel();

		// Mode and page both follow the furthest level, so the screen opens on the player's
		// progress.
		m_pageNum = GetPageNum(m_currentLevel);
		m_mode = GetMode(m_currentLevel);
	}

	/// <summary>
	/// 返回主界面响应消息
	/// </summary>
	private void OnBackMain()
	{
		m_infoBoard.backFormLevel();
	}


	/// <summary>
	/// 初始化3个Panel的位置
	/// </summary>
	void AddMapPanel()
	{
		for (int i = 0; i < m_MapObj.Length; i++)
		{
			m_MapObj[i].InitiateMap();
			m_MapObj[i].transform.localScale = Vector3.one;
		}

		// Middle panel at the origin, one panel MapVec ahead and one MapVec behind.
		m_MapObj[0].GetComponent<RectTransform>().anchoredPosition3D = Vector3.zero;
		m_MapObj[0].m_pos = 0;

		m_MapObj[1].GetComponent<RectTransform>().anchoredPosition3D = MapVec + Vector3.zero;
		m_MapObj[1].m_pos = 1;

		m_MapObj[2].GetComponent<RectTransform>().anchoredPosition3D = Vector3.zero - MapVec;
		m_MapObj[2].m_pos = -1;
	}

	/// <summary>
	/// 按钮换页面
	/// </summary>
	/// <param name="_left">向左还是向右</param>
	public void Move(ObscuredBool _left)
	{

		ShowMask();

		// Arrows are disabled during the slide; they are enabled again only through the
		// UNLOCK_BUTTON event.
		UnlockButton(false);
		m_infoBoard.ItemChooseReturn();

		// The page changes here, before the panels move; the end-of-range limits are enforced by
		// RefreshButton disabling the arrows.
		m_pageNum = _left ? m_pageNum - 1 : m_pageNum + 1;

		for (int i = 0; i < m_MapObj.Length; i++)
		{
			m_MapObj[i].Move(_left ? true : false);
		}
	}

	/// <summary>
	/// 刷新地图显示
	/// </summary>
	private void RefreshMap()
	{

		// presentMap picks which of the three panels is showing now.
		AdventureMapData map = presentMap(m_MapObj[0], m_MapObj[1], m_MapObj[2]);

		// The ninth character of the panel's string form selects the panel to bring to the front.
		// When that string starts with the panel name, as in MapPanel2, index 8 is its digit. Any
		// other character falls back to panel 3.
		m_pannelArray = map.ToString().ToCharArray();

		if (m_pannelArray[8] == '1')
		{
			m_Pannel1.SetAsLastSibling();
		}
		else if (m_pannelArray[8] == '2')
		{
			m_Pannel2.SetAsLastSibling();
		}
		else
		{
			m_Pannel3.SetAsLastSibling();
		}

		map.RefreshMapData(m_pageNum, GetLevelDataList(m_mode, m_pageNum, m_levelstatus, m_levelStar, m_levelBox));
		ShowCurrentLevel(map.gameObject);
	}

	/// <summary>
	/// 解除按钮锁
	/// </summary>
	private void UnlockButton(ObscuredBool _unlock)
	{
		// Arrows at an end of the range are left untouched, so the one disabled by RefreshButton
		// stays disabled when unlocking.
		if (m_pageNum != 0)
		{
			m_leftButton.interactable = _unlock;
		}

		if (m_pageNum != MaxPageNum)
		{
			m_rightButton.interactable = _unlock;
		}

		m_levelPointManager.PointChange(m_pageNum);
	}

	/// <summary>
	/// 刷新按钮响应
	/// </summary>
	private void RefreshButton()
	{
		m_leftButton.interactable = (m_pageNum == 0) ? false : true;
		m_rightButton.interactable = (m_pageNum == MaxPageNum) ? false : true;
		m_levelPointManager.PointChange(m_pageNum);
	}

	/// <summary>
	/// 刷新InfoBoard上关卡信息
	/// </summary>
	private void ShowCurrentLevel(GameObject _mapObj)
	{

		int level = 0;

		//用于判断所显示的关卡没有进入第一章节
		bool isFirst = false;

		// A chapter holds five levels: chapter c covers zero-based levels c*5 to c*5+4.
		ObscuredInt chapterIndex = GetChapterIndex(m_mode, m_pageNum);
		//判断是不是切换模式
		if (m_showLevel < 0)
		{
			level = m_currentLevel;
		}
		else
		{
			level = m_showLevel;
		}

		///进入地图点中状态，显示玩家当前出场关卡
		if (level >= chapterIndex*5 && m_levelstatus[level] != 0)
		{
			int showIndex = 0;

			if (level >= (chapterIndex + 1) * 5)
			{
				showIndex = 4;
				level = (showIndex + 1) * (chapterIndex + 1);
			}
			else
			{
				showIndex = level % 5;
				level++;
			}

			vp_TargetEvent<ObscuredInt>.Send(_mapObj.transform, EventName.SHOW_MAP_EFFECT, showIndex, vp_TargetEventOptions.DontRequireReceiver);
			GlobalLevelData.Instance.levelNum = level;
		}
		///进入剧情阶段，只有1章内容没通关
		else
		{
			// If the level is before this chapter or not yet reached, the board shows the
			// chapter's first level, one-based c*5+1, and flags it with isFirst.
			level = chapterIndex* 5 + 1;
			isFirst = true;
		}


		// The level passed here is one-based, and the chapter number is chapterIndex + 1.
		m_infoBoard.RefreshInfo(level, isFirst, chapterIndex+1);

		vp_GlobalEvent<int>.Send(EventName.CURCHAPTER, chapterIndex + 1);
		///将保存的显示数值置反
		m_showLevel = -1;
	}

	/// <summary>
	/// 外部选择关卡显示响应
	/// </summary>
	/// <param name="_levelNum">关卡编号</param>
	public void ChooseLevelFromOutside(ObscuredInt _levelNum)
	{

		vp_GlobalEvent.Send(EventName.HIDE_MAP_EFFECT);

		// _levelNum is one-based, while mode, page and m_showLevel use zero-based levels.
		m_mode = GetMode(_levelNum -1);
		m_showLevel = _levelNum -1;
		m_pageNum = GetPageNum(m_showLevel);

		ShowMode(m_mode);
		RefreshMap();
		RefreshButton();
	}

	/// <summary>
	/// 加载星级奖励界面
	/// </summary>
	private void AddStarAward()
	{
		// Both award prefabs are loaded from Resources and placed under the background at fixed
		// anchored offsets.
		var contentTr = transform.FindChild("background");

		GameObject awardObj = Instantiate(Resources.Load<GameObject>("mainUI/StarAward"), Vector3.zero, Quaternion.identity) as GameObject;
		awardObj.name = "StarAward";
		awardObj.transform.SetParent(contentTr, false);
		awardObj.transform.localScale = Vector3.one;
		RectTransform awardRect = awardObj.transform as RectTransform;
		awardRect.anchoredPosition3D = new Vector3(167, 72, 0);

		GameObject awardPgObj = Instantiate(Resources.Load<GameObject>("mainUI/StarAwardPg"), Vector3.zero, Quaternion.identity) as GameObject;
		awardPgObj.name = "StarAwardPg";
		awardPgObj.transform.SetParent(contentTr, false);
		awardPgObj.transform.localScale = Vector3.one;
		RectTransform awardPgRect = awardPgObj.transform as RectTransform;
		awardPgRect.anchoredPosition3D = new Vector3(3, -1, 0);
	}

	/// <summary>
	/// 根据新手引导改变部分内容
	/// </summary>
	private void GetInitialInfo()
	{
		// Runs only when the configured level_no exceeds 1. With level_no 4, levels 0 to 3 are
		// marked 2 and saved with 3 stars each as levels 1 to 4. Level index 4, if still 0, is set
		// to 1 and saved as level 5.
		if (initial_info.Instance().getIntById("1", "level_no") > 1)
		{
			m_levelstatus = SaveManager.Instance.loadLevelStatus();

			int length = initial_info.Instance().getIntById("1", "level_no");
			for (int i = 0; i < length; i++)
			{
				// Levels already at status 2 are skipped, so their saved stars are not
				// overwritten.
				if (m_levelstatus[i] != 2)
				{
					m_levelstatus[i] = 2;
					SaveManager.Instance.saveLevelStar(i + 1, 3);
				}
			}
			
			// The next level is unlocked only if it exists in the array.
			if(length < m_levelstatus.Length)
			{
				if (m_levelstatus[length] == 0)
				{
					m_levelstatus[length] = 1;
					SaveManager.Instance.saveLevelStatus(length + 1, 1);
				}
			}
		}
	}



	public void showHand002()
	{
		m_isShowHand = MainUiControl.isShowHand();
		// Both hint hands always follow the same flag.
		if (null != m_handObj)
		{
			m_handObj[0].SetActive(m_isShowHand);
			m_handObj[1].SetActive(m_isShowHand);
		}
	}

	public void setShowHand(bool isShow)
	{
		// A request to show the hands is ignored while MainUiControl.isShowHand() is false; a
		// request to hide always applies.
		if (!MainUiControl.isShowHand())
		{
			if (isShow) return;
		}
		m_isShowHand = isShow;
		if (null != m_handObj)
		{
			m_handObj[0].SetActive(isShow);
			m_handObj[1].SetActive(isShow);
		}
	}

	private void ShowMask()
	{
		m_mask.alpha = 1;
		m_maskFade = true;
	}

	private void Update()
	{
		if (m_maskFade)
		{
			// At 0.75 alpha per second, a full mask takes about 1.33 seconds to clear; fading
			// stops once alpha reaches 0.
			m_mask.alpha -= Time.deltaTime * 0.75f;
			if (m_mask.alpha <= 0)
			{
				m_maskFade = false;
			}
		}
	}
}
