/*
 * Runs the level-choose screen. It loads per-level status and star counts from SaveManager and
 * splits the flat level list into three difficulty bands, Simple, Difficult and Hell, using
 * integer thirds of m_maxlevelCount. Each band is shown five levels per page on three reused map
 * panels whose MapPanelData.m_pos marks them as previous (-1), current (0) or next (1). Awake
 * builds the panels and binds buttons, and OnEnable defers DelayRefresh. DelayRefresh calls
 * SetDifficulty, which applies the saved mode, recomputes the page and calls RefreshMap.
 * RefreshMap repaints lock and star visuals and then selects a default level on the page.
 * m_difficultyNum is the band's start index, and most methods add it to a page-relative number to
 * get the absolute level written into GlobalLevelData.levelNum.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// Awake needs a scene object named infoBoard with an InfoBoardManager, and needs the
/// background/... children under this transform; SetDifficulty and the choose methods also need a
/// LevelCanvasManager on the same object.
/// </summary>
public class LevelManager : MonoBehaviour 
{
    /// <summary>
    /// The code casts plain ints from SaveManager.GetLevelMode and GlobalLevelData.GetLevelMode
    /// straight to this enum, so the numeric values 0, 1 and 2 are what select each band.
    /// </summary>
    public enum LEVEL_MODE
    {
        Simple = 0,
        Difficult = 1,
        Hell = 2
    }

	private Transform m_pressAnimation;
	/// <summary>
	/// Holds the five level buttons of the centered panel; BindButton refills it on every refresh.
	/// </summary>
	private Button[] m_levelButton = new Button[5];
	private InfoBoardManager m_infoBoardManager;
    private DirectionButtonEvent m_directButton;
    private GameObject m_lockInfo;
    private GameObject m_unLockInfo;
    private GameObject m_lockButton;
    private Text m_infoText;
    private GameObject m_infoLockTips;
    private Image m_infoImage;
    /// <summary>
    /// The absolute start index of the active band. RefreshStatus, RefreshLevelStatus and the page
    /// choosers compare it with the three band starts below to pick icons and offsets.
    /// </summary>
    private int m_difficultyNum = 0;
    /// <summary>
    /// Indexed from 0 for level 1. RefreshStatus treats 0 as locked, 1 as playable without stars
    /// and 2 as playable with stars shown.
    /// </summary>
    private int[] m_levelstatus;
	private int[] m_levelStar;
	private int m_maxlevelCount = 0;
    private int m_maxSimpleNum = 0;
    private int m_maxDifficultyNum = 0;
    private int m_maxHellNum = 0;
    private LEVEL_MODE m_mode = LEVEL_MODE.Simple;
    private Image m_simpleImage;
    private Image m_difficultImage;
    private Image m_hellImage;

    public GameObject mapPanel;

    /// <summary>
    /// This is a page index within the current band, starting at 0. RefreshMap only repaints
    /// neighbours for pages 0 to 7.
    /// </summary>
    [HideInInspector]
    public int m_pageNum;
    /// <summary>
    /// Three panels are recycled as a carousel: slot 0 is centered, slot 1 is the next page and
    /// slot -1 is the previous page.
    /// </summary>
    private GameObject[] m_MapObj = new GameObject[3];
    /// <summary>
    /// The horizontal distance between neighbouring panels.
    /// </summary>
    private Vector3 m_mapWidth = new Vector3(875,0,0);
    private GameObject m_scrollNode;

    private Sprite m_simpleIcon;
    private Sprite m_difficultIcon;
    private Sprite m_hellIcon;

    private Sprite m_simpleBossIcon;
    private Sprite m_difficultBossIcon;
    private Sprite m_hellBossIcon;

    private Sprite m_lockIcon;
    private Sprite m_bossLockIcon;

    void Awake()
    {
        m_maxlevelCount = SaveManager.Instance.m_maxLevelCount;
        m_maxSimpleNum = 0;
        // Integer division sets the band starts. For example, with 120 levels Difficult starts at
        // index 40 and Hell at index 80. With 100 levels they start at 33 and 66.
        m_maxDifficultyNum = m_maxlevelCount / 3;
        m_maxHellNum = m_maxlevelCount / 3 * 2;

        // Awake works in the Simple band until SetDifficulty reads the saved mode.
        m_difficultyNum = m_maxSimpleNum;

        m_infoBoardManager = GameObject.Find("infoBoard").GetComponent<InfoBoardManager>();
        m_levelstatus = SaveManager.Instance.loadLevelStatus();
		m_levelStar = SaveManager.Instance.loadLevelStar();

            // When row "1" of initial_info has a level_no above 1, levels 1 to level_no are marked
            // status 2 in memory. Any of them not already at 2 gets 3 stars saved. For example,
            // level_no 4 marks indices 0 to 3 and then unlocks index 4 (level 5) if it was locked.
            int currentLevel = initial_info.Instance().getIntById("1", "level_no");
            if (currentLevel > 1)
            {
                for (int i = 0; i < currentLevel; i++)
                {
                    if (m_levelstatus[i] != 2)
                    {
                        m_levelstatus[i] = 2;
                        SaveManager.Instance.saveLevelStar(i+1, 3);
                    }
                }
                // The length check keeps the index in range when level_no equals the number of
                // levels.
                if (currentLevel < m_levelstatus.Length && m_levelstatus[currentLevel] == 0)
                {
                    m_levelstatus[currentLevel] = 1;
                    SaveManager.Instance.saveLevelStatus(currentLevel+1, 1);
                }
            }

        // Transform.Find returns null for a missing child, so a renamed child under infoBoard
        // makes these lines throw.
        m_unLockInfo = m_infoBoardManager.transform.Find("unlockInfo").gameObject;
        m_lockInfo = m_infoBoardManager.transform.Find("lockInfo").gameObject;
        m_lockButton = m_infoBoardManager.transform.Find("ImageLock").gameObject;
        m_infoText = m_infoBoardManager.transform.Find("Image/info_text").gameObject.GetComponent<Text>();
        m_infoLockTips= m_infoBoardManager.transform.Find("lockInfo/lock_tips").gameObject;
        m_infoImage = m_infoBoardManager.transform.Find("info/info_image").gameObject.GetComponent<Image>();

        m_directButton = transform.Find("background/directionButton").GetComponent<DirectionButtonEvent>();

        m_simpleImage = transform.Find("background/difficultyManager/simple/ImageSimple").
            GetComponent<Image>();
        m_difficultImage = transform.Find("background/difficultyManager/difficult/ImageDifficult").
            GetComponent<Image>();
        m_hellImage = transform.Find("background/difficultyManager/hell/ImageHell").
            GetComponent<Image>();

        // ShowMask and Update use m_mask. Unity runs Awake before OnEnable on the same object, so
        // it is assigned before OnEnable calls ShowMask.
        m_mask = transform.Find("background/Mask").GetComponent<CanvasGroup>();

        // Any REFRESH_LEVELUI event rebuilds the visible pages. OnDestroy removes this handler.
        vp_GlobalEvent.Register(EventName.REFRESH_LEVELUI, RefreshMap);
        m_scrollNode = transform.Find("background/scollNode").gameObject;

        m_simpleIcon = IconManager.Instance.GetSpriteByImgName("LevelUI/level_normal");
        m_difficultIcon = IconManager.Instance.GetSpriteByImgName("LevelUI/level_hard");
        m_hellIcon = IconManager.Instance.GetSpriteByImgName("LevelUI/level_hell");

        m_simpleBossIcon = IconManager.Instance.GetSpriteByImgName("LevelUI/level_normalBoss");
        m_difficultBossIcon = IconManager.Instance.GetSpriteByImgName("LevelUI/level_hardBoss");
        m_hellBossIcon = IconManager.Instance.GetSpriteByImgName("LevelUI/level_hellBoss");

        m_lockIcon = IconManager.Instance.GetSpriteByImgName("LevelUI/level_lock");
        m_bossLockIcon = IconManager.Instance.GetSpriteByImgName("LevelUI/level_bossLock");

        // The panels must exist before the m_MapObj calls below.
        AddMapPanel();
        // m_mode is still Simple here, so unless a level was just finished, the page comes from
        // scanning the Simple band only.
        m_pageNum = ReturnCurrentLevelPage();

        // AddMapPanel placed index 0 in the centre, index 1 on the next page and index 2 on the
        // previous page, so they receive pages m_pageNum, +1 and -1.
        m_MapObj[0].GetComponent<MapPanelData>().InitiateMap();
        m_MapObj[0].GetComponent<MapPanelData>().RefreshMapData(m_pageNum);

        m_MapObj[1].GetComponent<MapPanelData>().InitiateMap();
        m_MapObj[1].GetComponent<MapPanelData>().RefreshMapData(m_pageNum + 1);

        m_MapObj[2].GetComponent<MapPanelData>().InitiateMap();
        m_MapObj[2].GetComponent<MapPanelData>().RefreshMapData(m_pageNum - 1);


        // At startup the centered panel is m_MapObj[0]. presentMap finds it by m_pos rather than
        // by array index.
        GameObject present = presentMap(m_MapObj[0],m_MapObj[1],m_MapObj[2]);
        BindButton(present);
    }

    /// <summary>
    /// Instantiates three panels at the scroll node's world position and reparents them. It then
    /// resets anchored position and scale so the panels sit at x = 0, +875 and -875 in the node's
    /// own space.
    /// </summary>
    private void AddMapPanel()
    {
        m_MapObj[0] = GameObject.Instantiate(mapPanel, m_scrollNode.transform.position, Quaternion.identity)as GameObject;
        m_MapObj[0].transform.SetParent(m_scrollNode.transform);
        m_MapObj[0].GetComponent<MapPanelData>().m_pos = 0;
        m_MapObj[0].SetActive(true);
        m_MapObj[0].transform.GetComponent<RectTransform>().anchoredPosition3D = Vector3.zero;
        m_MapObj[0].transform.GetComponent<RectTransform>().localScale = Vector3.one;

        m_MapObj[1] = GameObject.Instantiate(mapPanel, m_scrollNode.transform.position, Quaternion.identity)as GameObject;
        m_MapObj[1].transform.SetParent(m_scrollNode.transform);
        m_MapObj[1].GetComponent<MapPanelData>().m_pos = 1;
        m_MapObj[1].SetActive(true);
        m_MapObj[1].transform.GetComponent<RectTransform>().anchoredPosition3D = Vector3.zero + m_mapWidth;
        m_MapObj[1].transform.GetComponent<RectTransform>().localScale = Vector3.one;

        m_MapObj[2] = GameObject.Instantiate(mapPanel, m_scrollNode.transform.position, Quaternion.identity)as GameObject;
        m_MapObj[2].transform.SetParent(m_scrollNode.transform);
        m_MapObj[2].GetComponent<MapPanelData>().m_pos = -1;
        m_MapObj[2].SetActive(true);
        m_MapObj[2].transform.GetComponent<RectTransform>().anchoredPosition3D = Vector3.zero - m_mapWidth;
        m_MapObj[2].transform.GetComponent<RectTransform>().localScale = Vector3.one;
    }

    /// <summary>
    /// Returns the panel whose m_pos is 0. If neither of the first two matches, it returns the
    /// third without checking it, so it never returns null. forwardMap and backwardMap follow the
    /// same pattern for 1 and -1. m_pos is read at call time, so the result follows whatever slot
    /// each panel holds after a move.
    /// </summary>
    private GameObject presentMap(GameObject _map1,GameObject _map2,GameObject _map3)
    {
        if (_map1.GetComponent<MapPanelData>().m_pos == 0)
            return _map1;
        else if (_map2.GetComponent<MapPanelData>().m_pos == 0)
            return _map2;
        else
            return _map3;
    }

    private GameObject forwardMap(GameObject _map1, GameObject _map2, GameObject _map3)
    {
        if (_map1.GetComponent<MapPanelData>().m_pos == 1)
            return _map1;
        else if (_map2.GetComponent<MapPanelData>().m_pos == 1)
            return _map2;
        else
            return _map3;
    }

    private GameObject backwardMap(GameObject _map1, GameObject _map2, GameObject _map3)
    {
        if (_map1.GetComponent<MapPanelData>().m_pos == -1)
            return _map1;
        else if (_map2.GetComponent<MapPanelData>().m_pos == -1)
            return _map2;
        else
            return _map3;
    }

    /// <summary>
    /// Starts the fade mask, steps one page back and tells each panel to move. The page is not
    /// clamped here.
    /// </summary>
    public void MoveLeft()
    {
        ShowMask();
        m_pageNum--;
        m_MapObj[0].GetComponent<MapPanelData>().MoveLeft();
        m_MapObj[1].GetComponent<MapPanelData>().MoveLeft();
        m_MapObj[2].GetComponent<MapPanelData>().MoveLeft();
    }

    /// <summary>
    /// The same as MoveLeft, but steps one page forward.
    /// </summary>
    public void MoveRight()
    {
        ShowMask();
        m_pageNum++;
        m_MapObj[0].GetComponent<MapPanelData>().MoveRight();
        m_MapObj[1].GetComponent<MapPanelData>().MoveRight();
        m_MapObj[2].GetComponent<MapPanelData>().MoveRight();
    }

    /// <summary>
    /// Fills each panel's data for its page, then paints statuses, then rebinds buttons on the
    /// centered panel. Each RefreshStatus call also runs the page-level chooser with m_pageNum, so
    /// the last call made decides the info board contents.
    /// </summary>
    void RefreshMap()
    {
        presentMap(m_MapObj[0], m_MapObj[1], m_MapObj[2]).GetComponent<MapPanelData>().RefreshMapData(m_pageNum);
        forwardMap(m_MapObj[0], m_MapObj[1], m_MapObj[2]).GetComponent<MapPanelData>().RefreshMapData(m_pageNum + 1);
        backwardMap(m_MapObj[0], m_MapObj[1], m_MapObj[2]).GetComponent<MapPanelData>().RefreshMapData(m_pageNum - 1);
        RefreshStatus(presentMap(m_MapObj[0], m_MapObj[1], m_MapObj[2]), m_pageNum);
        // Neighbours are painted only for pages 0 to 7 of a band. A page of 8 or -1 would read
        // m_levelstatus outside the band, and below index 0 in Simple.
        if (m_pageNum < 7)
        {
            var forward = forwardMap(m_MapObj[0], m_MapObj[1], m_MapObj[2]);
            RefreshStatus(forward, m_pageNum + 1);
        }

        if (m_pageNum > 0)
        {
            RefreshStatus(backwardMap(m_MapObj[0], m_MapObj[1], m_MapObj[2]), m_pageNum - 1);
        }

        GameObject present = presentMap(m_MapObj[0], m_MapObj[1], m_MapObj[2]);

        BindButton(present);
        // The direction buttons read the page state that was just settled.
        m_directButton.updateButtonStatus();
    }

    /// <summary>
    /// Finds level_1 to level_5 under the panel's level node. RemoveAllListeners stops handlers
    /// from piling up across repeated refreshes. Each listener captures the panel and a fixed slot
    /// number from 1 to 5.
    /// </summary>
    void BindButton(GameObject _presentMap)
    {
        for (int i = 0; i < 5; i++)
        {
            m_levelButton[i] = _presentMap.transform.Find("level/level_" + (i + 1)).GetComponent<Button>();
            m_levelButton[i].onClick.RemoveAllListeners();

        }

        m_levelButton[0].onClick.AddListener( () => { ChooseLevel(1,_presentMap); });
        m_levelButton[1].onClick.AddListener( () => { ChooseLevel(2,_presentMap); });
        m_levelButton[2].onClick.AddListener( () => { ChooseLevel(3,_presentMap); });
        m_levelButton[3].onClick.AddListener( () => { ChooseLevel(4,_presentMap); });
        m_levelButton[4].onClick.AddListener( () => { ChooseLevel(5,_presentMap); });
    }

    /// <summary>
    /// The refresh is deferred by 0.01 s and touch is blocked until DelayEnterLevelChoose runs 0.8
    /// s later. Invoke finds both methods by name string, so renaming them breaks this without a
    /// compile error.
    /// </summary>
    void OnEnable()
    {
        ShowMask();
        Invoke("DelayRefresh", 0.01f);
        GuideSystem.ShieldTouch();
        Invoke("DelayEnterLevelChoose", 0.8f);
    }

    void OnDestroy()
    {
        vp_GlobalEvent.Unregister(EventName.REFRESH_LEVELUI, RefreshMap);
    }

    /// <summary>
    /// After a finished level, the mode is looked up for that level. Otherwise it is looked up for
    /// the level after the highest one reached, from getLineLevelMaxLevel. The return value is
    /// discarded, and SetDifficulty then reads the mode from SaveManager. The flag is cleared only
    /// after SetDifficulty, so the finish-path branches see it during this one refresh.
    /// </summary>
    void DelayRefresh()
    {
        int totalItem = SaveManager.Instance.getLineLevelMaxLevel();

        if (GlobalLevelData.Instance.m_isfinishLevel)
        {
            GlobalLevelData.Instance.GetLevelMode((int)GlobalLevelData.Instance.levelNum);
            SetDifficulty();
        }else
        {
            GlobalLevelData.Instance.GetLevelMode(totalItem + 1);
            SetDifficulty();
        }
        GlobalLevelData.Instance.m_isfinishLevel = false;
    }

    void DelayEnterLevelChoose()
    {
        GuideSystem.NoShieldTouch();
        vp_GlobalEvent<string, string>.Send("GuideSystemEventName", "EnterUI", "LevelChoose");
    }

    /// <summary>
    /// m_mode must be set before ReturnCurrentLevelPage runs, because that method uses it to choose
    /// the range to scan. Both Difficult and Hell send the GUIDE_FINISH event with 47.
    /// </summary>
    public void SetDifficulty()
    {
        AudioMusicManager.PlayEffectByID("UI_button");
        transform.GetComponent<LevelCanvasManager>().ItemChooseReturn();
        m_mode = (LEVEL_MODE)SaveManager.Instance.GetLevelMode();
        switch (m_mode)
        {
            case LEVEL_MODE.Simple:
                m_difficultyNum = m_maxSimpleNum;
            	m_simpleImage.gameObject.SetActive(true);
                m_difficultImage.gameObject.SetActive(false);
                m_hellImage.gameObject.SetActive(false);
                GlobalLevelData.Instance.m_isSimple = true;
                break;
            case LEVEL_MODE.Difficult:
                m_difficultyNum = m_maxDifficultyNum;
                vp_GlobalEvent<int>.Send("GUIDE_FINISH", 47);
                m_simpleImage.gameObject.SetActive(false);
                m_difficultImage.gameObject.SetActive(true);
                m_hellImage.gameObject.SetActive(false);
                GlobalLevelData.Instance.m_isSimple = false;
                break;
            case LEVEL_MODE.Hell:
                m_difficultyNum = m_maxHellNum;
                vp_GlobalEvent<int>.Send("GUIDE_FINISH", 47);
                m_simpleImage.gameObject.SetActive(false);
                m_difficultImage.gameObject.SetActive(false);
                m_hellImage.gameObject.SetActive(true);
                GlobalLevelData.Instance.m_isSimple = false;
                break;
        }
        m_directButton.updateDefaultPageStatus();
        m_pageNum = ReturnCurrentLevelPage();
        RefreshMap(); 

    }

	/// <summary>
	/// Converts the page into the first absolute index it shows. For example, in Difficult with 120
	/// levels, page 2 gives 2*5+40 = 50, so slots 0 to 4 (k) show indices 50 to 54, which are
	/// levels 51 to 55.
	/// </summary>
	void RefreshStatus(GameObject _mapObj, int _curPageNum)
	{
        int index = 0;
        switch (m_mode)
        {
            case LEVEL_MODE.Simple:
                index = _curPageNum * 5;
                break;
            case LEVEL_MODE.Difficult:
                index = _curPageNum * 5 + m_maxDifficultyNum;
                break;
            case LEVEL_MODE.Hell:
                index = _curPageNum * 5 + m_maxHellNum;
                break;
            
        }

        int levelbuttonnum = index;
		int k = 0;
        while (levelbuttonnum < index + 5)
        {
			int l = m_levelstatus[levelbuttonnum];
			int star = m_levelStar[levelbuttonnum];
			{
				{
					Transform levelObject=_mapObj.GetComponent<MapPanelData>().m_level[k].transform;
					Image levelImage = levelObject.GetComponent<Image>();
                    GameObject numObj = levelObject.Find("NumImage").gameObject;
                    GameObject bossObj = levelObject.Find("BossImage").gameObject;
                    GameObject starBg = levelObject.Find("StarBG").gameObject;
                    Button levelButton = levelObject.GetComponent<Button>();
                    switch(l)
					{
						case 0:
                            // The level table is keyed by absolute level number, so 1 is added to
                            // the array index.
                            if (GetLevelModeById(levelbuttonnum + 1) == (int)SaveManager.LevelMode.BOSS)
                            {
                                levelImage.sprite = m_bossLockIcon;
                                numObj.SetActive(false);
                                bossObj.SetActive(true);
                            }
                            else
                            {
                                numObj.SetActive(true);
                                bossObj.SetActive(false);
                                levelImage.sprite = m_lockIcon;
                            }
							// SetNativeSize resizes the image to whichever sprite was picked,
							// because lock and boss sprites can differ in size.
							levelImage.SetNativeSize();
							levelButton.interactable = false;
							AllStarControl(levelObject,false);
                            starBg.SetActive(false);
							break;
						case 1:
                            if (GetLevelModeById(levelbuttonnum + 1) == (int)SaveManager.LevelMode.BOSS)
                            {
                                // The band icon is picked by comparing m_difficultyNum with the
                                // band starts. Anything that is neither the Simple nor the
                                // Difficult start falls through to the Hell icon.
                                if (m_difficultyNum == m_maxSimpleNum)
                                {
                                    levelImage.sprite = m_simpleBossIcon;
                                }
                                else if (m_difficultyNum == m_maxDifficultyNum)
                                {
                                    levelImage.sprite = m_difficultBossIcon;
                                }
                                else
                                {
                                    levelImage.sprite = m_hellBossIcon;
                                }
                                numObj.SetActive(false);
                                bossObj.SetActive(true);
                            }
                            else
                            {
                                numObj.SetActive(true);
                                bossObj.SetActive(false);
                                if (m_difficultyNum == m_maxSimpleNum)
                                {
                                    levelImage.sprite = m_simpleIcon;
                                }
                                else if (m_difficultyNum == m_maxDifficultyNum)
                                {
                                    levelImage.sprite = m_difficultIcon;
                                }
                                else
                                {
                                    levelImage.sprite = m_hellIcon;
                                }
                            }
                            levelImage.SetNativeSize();
							levelButton.interactable = true;
							AllStarControl(levelObject,false);
                            starBg.SetActive(false);
							break;
						case 2:
                            if (GetLevelModeById(levelbuttonnum + 1) == (int)SaveManager.LevelMode.BOSS)
                            {
                                if (m_difficultyNum == m_maxSimpleNum)
                                {
                                    levelImage.sprite = m_simpleBossIcon;
                                }
                                else if (m_difficultyNum == m_maxDifficultyNum)
                                {
                                    levelImage.sprite = m_difficultBossIcon;
                                }
                                else
                                {
                                    levelImage.sprite = m_hellBossIcon;
                                }
                                numObj.SetActive(false);
                                bossObj.SetActive(true);
                            }
                            else
                            {
                                numObj.SetActive(true);
                                bossObj.SetActive(false);
                                if (m_difficultyNum == m_maxSimpleNum)
                                {
                                    levelImage.sprite = m_simpleIcon;
                                }
                                else if (m_difficultyNum == m_maxDifficultyNum)
                                {
                                    levelImage.sprite = m_difficultIcon;
                                }
                                else
                                {
                                    levelImage.sprite = m_hellIcon;
                                }
                            }
                            levelImage.SetNativeSize();
							levelButton.interactable = true;
							// Only status 2 shows the star underboards and background, so star
							// counts are visible only on levels with status 2.
							AllStarControl(levelObject,true);
                            starBg.SetActive(true);
							break;
					}

					// This runs for every status. In states 0 and 1 the underboards are hidden, so
					// the stars set here stay invisible.
					showAllStarCount(levelObject,star);
				}
			}
			levelbuttonnum++;
			k++;
        }


		// The panel's lock overlay follows only the first level on the page. The page shows as
		// unlocked as soon as that first level is unlocked.
		if (m_levelstatus[index]!=0) 
		{
			_mapObj.GetComponent<MapPanelData>().m_lockImage.SetActive (false);
		}else
		{
			_mapObj.GetComponent<MapPanelData>().m_lockImage.SetActive (true);
		}



        // The two branches differ only in that ChoosPageLevel first hides the condition-lock
        // panel.
        if (GlobalLevelData.Instance.m_isfinishLevel)
        {
            ChoosFinishPageLevel(_mapObj, m_pageNum);
        }else
        {
            ChoosPageLevel(_mapObj, m_pageNum);
        }
	}

	/// <summary>
	/// Reads level_mode from the level table using the key id+"_1"; for example, level 12 reads row
	/// "12_1".
	/// </summary>
	int GetLevelModeById(int id)

	{
		int mode = 0;
		CSVReader c = level.Instance();
		mode = c.getIntById(id+"_1", "level_mode");
		return mode;
	}

	/// <summary>
	/// Shows or hides starUnderboard_1 to starUnderboard_3 together.
	/// </summary>
	void AllStarControl(Transform levelObject,bool isShow)
	{
		for(int i = 1; i <= 3; i ++)
		{
			levelObject.Find("starUnderboard_"+i).gameObject.SetActive(isShow);
		}
	}

	/// <summary>
	/// Hides all three stars, then shows the first starCount of them. A count of 0 or less shows
	/// none. A count above 3 looks up starUnderboard_4, where Find returns null and .gameObject
	/// throws.
	/// </summary>
	void showAllStarCount(Transform levelObject,int starCount)
	{
		for(int i = 1; i <= 3; i ++)
		{
			levelObject.Find("starUnderboard_"+i+"/star_"+i).gameObject.SetActive(false);
		}
		for(int i = 1; i <= starCount; i ++)
		{
			levelObject.Find("starUnderboard_"+i+"/star_"+i).gameObject.SetActive(true);
		}
	}

    /// <summary>
    /// The loop only matches pageNum against 0 to 7, so other pages do nothing. It scans the page's
    /// five levels in the current band from last to first and selects the first non-locked one. For
    /// example, if Simple page 1 has statuses 2,2,1,0,0 for indices 5 to 9, it selects level 8. The
    /// later RefreshInfoImage call uses pageNum*5+1 without the band offset, and its picture
    /// replaces the one RefreshLevelStatus set.
    /// </summary>
    private void ChoosFinishPageLevel(GameObject _mapObj, int pageNum)
    {
        for (int i = 0; i < 8; i++)
        {
            if (pageNum == i)
            {
                bool isLock=true;
                for (int j = (pageNum * 5) + 4 + m_difficultyNum; j >= (pageNum * 5) + m_difficultyNum; j--)
                {
                    if (m_levelstatus[j] != 0)
                    {
                        RefreshLevelStatus(pageNum, j + 1, _mapObj);
                        isLock=false;
                        break;
                    }
                }
                RefreshInfoImage(pageNum * 5 + 1);
                isLockChapterEffect(_mapObj, pageNum + 1, isLock);
                return;
            }
        }
    }

    /// <summary>
    /// The same scan as ChoosFinishPageLevel, after hiding the condition-lock panel. If all five
    /// levels are locked, no level is selected and isLock stays true.
    /// </summary>
    public void ChoosPageLevel(GameObject _mapObj, int pageNum)
    {
        m_infoBoardManager.HideConditionLock();
        for (int i = 0; i <8; i++)
        {
            if (pageNum == i)
            {
                bool isLock=true;
                for (int j = (pageNum * 5) + 4 + m_difficultyNum; j >= (pageNum * 5) + m_difficultyNum; j--)
                {
                    if (m_levelstatus[j] != 0)
                    {
                        RefreshLevelStatus(pageNum, j + 1, _mapObj);
                        isLock=false;
                        break;
                    }
                }
                RefreshInfoImage(pageNum * 5 + 1);
                isLockChapterEffect(_mapObj,pageNum+1 , isLock);
                return;
            }
        }
    }

    /// <summary>
    /// Switches the board between its locked and unlocked panels and hides the selection effect on
    /// locked pages. For a locked page, the chapter number is the page plus 1, plus 8 per band, so
    /// Hell page 3 becomes chapter 20. That number is sent as CURCHAPTER and used as the
    /// level_title row; "d%" in the unlock text becomes a line break.
    /// </summary>
    private void isLockChapterEffect(GameObject _mapObj,int chapterIndex, bool isLock)
    {
        m_lockInfo.SetActive(isLock);
        m_lockButton.SetActive(isLock);
        m_unLockInfo.SetActive(!isLock);
        _mapObj.GetComponent<MapPanelData>().m_ef.SetActive(!isLock);
        if (isLock)
        {
            switch (m_mode)
            {
                case LEVEL_MODE.Simple:
                    vp_GlobalEvent<int>.Send(EventName.CURCHAPTER, chapterIndex);
                    m_infoText.text = level_title.Instance().getById(chapterIndex+"", "level_name");
                    m_infoLockTips.GetComponent<Text>().text = level_title.Instance().getById(chapterIndex + "", "level_unlock").Replace("d%", "\n");
                    break;
                case LEVEL_MODE.Difficult:
                    vp_GlobalEvent<int>.Send(EventName.CURCHAPTER, chapterIndex+8);
                    m_infoText.text = level_title.Instance().getById((chapterIndex + 8) + "", "level_name");
                    m_infoLockTips.GetComponent<Text>().text = level_title.Instance().getById((chapterIndex + 8) + "", "level_unlock").Replace("d%", "\n");
                    break;
                case LEVEL_MODE.Hell:
                    vp_GlobalEvent<int>.Send(EventName.CURCHAPTER, chapterIndex+16);
                    m_infoText.text = level_title.Instance().getById((chapterIndex + 16) + "", "level_name");
                    m_infoLockTips.GetComponent<Text>().text = level_title.Instance().getById((chapterIndex + 16) + "", "level_unlock").Replace("d%", "\n");
                    break;
            }
        }
    }
    /// <summary>
    /// With 120 levels the scan ranges are 39 down to 0 for Simple, 79 to 40 for Difficult and 119
    /// to 80 for Hell. The -8 and -16 page offsets equal the band starts divided by 5 only when
    /// m_maxlevelCount is 120. This method also changes m_difficultyNum and the tab images, but not
    /// m_mode.
    /// </summary>
    public int ReturnCurrentLevelPage()
    {
        int _indexBegin=0;
        int _indexEnd=0;
        switch (m_mode)
        {
            case LEVEL_MODE.Simple:
                _indexBegin = m_maxDifficultyNum-1;
                _indexEnd = 0;
                break;
            case LEVEL_MODE.Difficult:
                _indexBegin = m_maxHellNum -1;
                _indexEnd = m_maxDifficultyNum;
                break;
            case LEVEL_MODE.Hell:
                _indexBegin = m_maxlevelCount-1;
                _indexEnd = m_maxHellNum;
                break;
        }

        // if the current level is finished
        //levelnum is from 1
        if (GlobalLevelData.Instance.m_isfinishLevel)
        {
            // For a finished level the page comes from its number. For example, level 57 gives
            // index 56, which is above 39 and not above 79, so it is Difficult: 56/5 = 11, minus
            // 8, which is page 3.
            if ((int)GlobalLevelData.Instance.levelNum - 1 > (m_maxHellNum - 1))
            {
                m_difficultyNum = m_maxHellNum;
                m_simpleImage.gameObject.SetActive(false);
                m_difficultImage.gameObject.SetActive(false);
                m_hellImage.gameObject.SetActive(true);

                return ((int)GlobalLevelData.Instance.levelNum - 1) / 5 - 16;
            }else if ((int)GlobalLevelData.Instance.levelNum - 1 > (m_maxDifficultyNum - 1))
            {
                m_difficultyNum = m_maxDifficultyNum;
                m_simpleImage.gameObject.SetActive(false);
                m_difficultImage.gameObject.SetActive(true);
                m_hellImage.gameObject.SetActive(false);

                return ((int)GlobalLevelData.Instance.levelNum - 1) / 5 - 8;
            }
            else
            {
                return ((int)GlobalLevelData.Instance.levelNum - 1) / 5;
            }
        }else
        {
            // Scans from the band's last level down to its first, and the first non-locked level
            // found decides the page. If the whole band is locked, the method returns 0.
            for (int i = _indexBegin; i >= _indexEnd; i--)
            {
                if (m_levelstatus[i] != 0)
                {
                    if(i > (m_maxHellNum - 1))
                    {
                        m_difficultyNum = m_maxHellNum;
                        m_simpleImage.gameObject.SetActive(false);
                        m_difficultImage.gameObject.SetActive(false);
                        m_hellImage.gameObject.SetActive(true);

                        return i / 5 - 16;
                    }
                    else if (i > (m_maxDifficultyNum - 1))
                    {
                        m_difficultyNum = m_maxDifficultyNum;
                        m_simpleImage.gameObject.SetActive(false);
                        m_difficultImage.gameObject.SetActive(true);
                        m_hellImage.gameObject.SetActive(false);

                        return i / 5 - 8;
                    }
                    else
                    {
                        return i / 5;
                    }
                    
                }
            }
        }

        return 0;
    }
	/// <summary>
	/// _levelNum is the button slot from 1 to 5, so currentLevel is band-relative. For example,
	/// page 2 slot 3 gives 13, and adding m_difficultyNum gives the absolute level. The guide
	/// checks below use the band-relative number, so they fire for the first seven levels of any
	/// band.
	/// </summary>
	public void ChooseLevel(int _levelNum, GameObject _mapObj)
	{
        int currentLevel = m_pageNum * 5 + _levelNum;
        RefreshInfoImage(currentLevel);
        AudioMusicManager.PlayEffectByID("UI_button");
        transform.GetComponent<LevelCanvasManager>().ItemChooseReturn();
        // add guide onclick here
        if (currentLevel == 1)
        {
            vp_GlobalEvent<int>.Send("GUIDE_FINISH", 3);
            vp_GlobalEvent<string, string>.Send("GuideSystemEventName", "ClickButton", "level_1");
        }
        if (currentLevel == 2)
        {
            vp_GlobalEvent<int>.Send("GUIDE_FINISH", 15);
        }
        if (currentLevel == 3)
        {
            vp_GlobalEvent<int>.Send("GUIDE_FINISH", 16);
        }
        if (currentLevel == 4)
        {
            vp_GlobalEvent<int>.Send("GUIDE_FINISH", 17);
        }
        if (currentLevel == 5)
        {
            vp_GlobalEvent<int>.Send("GUIDE_FINISH", 18);
        }
        if (currentLevel == 6)
        {
            vp_GlobalEvent<int>.Send("GUIDE_FINISH", 19);
        }
        if (currentLevel == 7)
        {
            vp_GlobalEvent<int>.Send("GUIDE_FINISH", 20);
        }
        // Moves the selection effect onto the clicked slot's position on the same panel.
        m_pressAnimation = _mapObj.GetComponent<MapPanelData>().m_ef.transform;
		Vector3 localPosition=_mapObj.GetComponent<MapPanelData>().m_level[_levelNum - 1].localPosition;
		m_pressAnimation.localPosition=localPosition;
        GlobalLevelData.Instance.levelNum = (ObscuredInt)(currentLevel + m_difficultyNum);
		RefreshMissionInfo(currentLevel + m_difficultyNum);
	}
    /// <summary>
    /// Takes a band-relative level number. For example, 13 gives page (13-1)/5 = 2 and slot 13-10 =
    /// 3. The page-0 branch gives the same result as the formula would. RefreshMap selects a
    /// default level first, and the lines after it replace that selection with the requested level.
    /// </summary>
    public void ChooseLevelFromOutSide(int _levelNum)
    {
        m_pageNum = (_levelNum - 1) / 5;
        int s_currentLevel;
        if (m_pageNum == 0)
        {
            s_currentLevel = _levelNum;
        }else
        {
            s_currentLevel = _levelNum - 5 * m_pageNum;
        }
        switch (m_mode)
        {
            case LEVEL_MODE.Simple:
                m_difficultyNum = m_maxSimpleNum;
                m_simpleImage.gameObject.SetActive(true);
                m_difficultImage.gameObject.SetActive(false);
                m_hellImage.gameObject.SetActive(false);
                GlobalLevelData.Instance.m_isSimple = true;
                break;
            case LEVEL_MODE.Difficult:
                m_difficultyNum = m_maxDifficultyNum;
                vp_GlobalEvent<int>.Send("GUIDE_FINISH", 47);
                m_simpleImage.gameObject.SetActive(false);
                m_difficultImage.gameObject.SetActive(true);
                m_hellImage.gameObject.SetActive(false);
                GlobalLevelData.Instance.m_isSimple = false;
                break;
            case LEVEL_MODE.Hell:
                m_difficultyNum = m_maxHellNum;
                vp_GlobalEvent<int>.Send("GUIDE_FINISH", 47);
                m_simpleImage.gameObject.SetActive(false);
                m_difficultImage.gameObject.SetActive(false);
                m_hellImage.gameObject.SetActive(true);
                GlobalLevelData.Instance.m_isSimple = false;
                break;
        }
        RefreshMap(); 

        RefreshInfoImage(_levelNum);
        AudioMusicManager.PlayEffectByID("UI_button");
        transform.GetComponent<LevelCanvasManager>().ItemChooseReturn();
        // add guide onclick here
        if (_levelNum == 1)
        {
            vp_GlobalEvent<int>.Send("GUIDE_FINISH", 3);
        }
        if (_levelNum == 2)
        {
            vp_GlobalEvent<int>.Send("GUIDE_FINISH", 15);
        }
        if (_levelNum == 3)
        {
            vp_GlobalEvent<int>.Send("GUIDE_FINISH", 16);
        }
        if (_levelNum == 4)
        {
            vp_GlobalEvent<int>.Send("GUIDE_FINISH", 17);
        }
        if (_levelNum == 5)
        {
            vp_GlobalEvent<int>.Send("GUIDE_FINISH", 18);
        }
        if (_levelNum == 6)
        {
            vp_GlobalEvent<int>.Send("GUIDE_FINISH", 19);
        }
        if (_levelNum == 7)
        {
            vp_GlobalEvent<int>.Send("GUIDE_FINISH", 20);
        }
        m_pressAnimation = presentMap(m_MapObj[0], m_MapObj[1], m_MapObj[2]).GetComponent<MapPanelData>().m_ef.transform;
        Vector3 localPosition = presentMap(m_MapObj[0], m_MapObj[1], m_MapObj[2]).GetComponent<MapPanelData>().m_level[s_currentLevel - 1].localPosition;
        m_pressAnimation.localPosition = localPosition;
        GlobalLevelData.Instance.levelNum = (ObscuredInt)( _levelNum + m_difficultyNum);
        RefreshMissionInfo(_levelNum + m_difficultyNum);
    }
    /// <summary>
    /// levelNum is absolute. The band start and the page's first five are subtracted to get the
    /// slot. For example, in Difficult with 120 levels, page 2, level 53 gives 53-40-10 = 3, which
    /// is m_level[2].
    /// </summary>
    public void RefreshLevelStatus(int _curPageNum, int levelNum, GameObject _mapObj)
    {
        RefreshInfoImage(levelNum);
        transform.GetComponent<LevelCanvasManager>().ItemChooseReturn();
        int indexEntry;
        if (m_difficultyNum == m_maxSimpleNum)
        {
            indexEntry = levelNum - 5 * (_curPageNum );
        }
        else if(m_difficultyNum == m_maxDifficultyNum)
        {
            indexEntry = levelNum - m_maxDifficultyNum -5 * (_curPageNum );
        }else
        {
            indexEntry = levelNum - m_maxHellNum - 5 * (_curPageNum);
        }
        m_pressAnimation = _mapObj.GetComponent<MapPanelData>().m_ef.transform;
        Vector3 localPosition = _mapObj.GetComponent<MapPanelData>().m_level[indexEntry - 1].localPosition;
        m_pressAnimation.localPosition = localPosition;
        GlobalLevelData.Instance.levelNum = (ObscuredInt)levelNum;
        RefreshMissionInfo(levelNum);
    }
    /// <summary>
    /// Gets the level's image column through GlobalLevelData.GetAdventrureLevelId and loads the
    /// matching chapter/chapter_ sprite.
    /// </summary>
    private void RefreshInfoImage(int levelNum)
    {
        int imageId = level.Instance().getIntById(GlobalLevelData.GetAdventrureLevelId(levelNum), "image");
        m_infoImage.sprite = IconManager.Instance.GetSpriteByImgName("chapter/chapter_" + imageId);
    }


    /// <summary>
    /// Hands the absolute level number to the info board.
    /// </summary>
    private void RefreshMissionInfo(int levelNum)
	{
        m_infoBoardManager.RefreshInfo(levelNum);

	}

    /// <summary>
    /// Takes an absolute level. It sets m_mode and the direction-button page from GlobalLevelData,
    /// then subtracts the band start to get the band-relative number that ChooseLevelFromOutSide
    /// expects. For example, with 120 levels, level 87 is in Hell and becomes 7.
    /// </summary>
    public void gotoLevel(int level)
    {
        m_mode = (LEVEL_MODE)GlobalLevelData.Instance.GetLevelMode(level);
        m_directButton.updateDefaultPageStatus();
        m_directButton.setPageStatus(GlobalLevelData.Instance.GetLevelPage(level), level);
        if (m_mode == LEVEL_MODE.Difficult)
        {
            level -= m_maxDifficultyNum;
        }
        else if (m_mode == LEVEL_MODE.Hell)
        {
            level -= m_maxHellNum;
        }
        ChooseLevelFromOutSide(level);
    }

    /// <summary>
    /// This overlay covers page changes: ShowMask makes it opaque and Update fades it out.
    /// </summary>
    private CanvasGroup m_mask;

    void ShowMask()
    {
        m_mask.alpha = 1;
        fade = true;
    }

    /// <summary>
    /// Starts as true, so whatever alpha the mask has at load also fades out.
    /// </summary>
    private bool fade = true;


    void Update()
    {
        if (fade)
        {
            // Alpha drops by 1 per second of frame time, so a full fade from 1 takes about one
            // second.
            m_mask.alpha -= Time.deltaTime;

            if (m_mask.alpha <= 0)
            {
                fade = false;
            }
        }
    }
}
