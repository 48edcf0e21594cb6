/*
 * Pages a horizontal level map left and right one item width at a time, and keeps the left and
 * right buttons and the page indicator in step with a page index from 0 to m_maxLevel. The click
 * handlers act only when the button image is fully opaque. Each one tweens the map, tells
 * LevelManager to move, changes the index and disables both buttons. The buttons stay disabled
 * until updateButtonStatus, updateDefaultPageStatus or setPageStatus runs. The guide moves change
 * the index and LevelManager without tweening the map. The two page setters snap the map straight
 * to the x position for a page index.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class DirectionButtonEvent : MonoBehaviour {
    
    /// <summary>
    /// Highest page index, so there are eight pages, 0 to 7; setPageStatus maps pages 1 to 8 onto
    /// this range.
    /// </summary>
    private int m_maxLevel = 7;
    private int m_currentLevel;
 
    private RectTransform m_maps;
    private Image m_leftButtonimage;
    private Image m_rightButtonimage;
    private Button m_leftButton;
    private Button m_rightButton;
    
    private float m_moveSpeed = 0.5f;
    /// <summary>
    /// Local x distance between neighbouring pages, used both by the tweens and by the snap
    /// formula.
    /// </summary>
    private float m_itemWidth = 875f;
    private LevelPointManager m_levelPointManager;
    private LevelManager m_levelManager;

    void Awake()
    {
        m_maps = GameObject.Find("Maps").GetComponent<RectTransform>();
        GameObject leftButton = base.gameObject.transform.Find("leftButton").gameObject;
        GameObject rightButton = base.gameObject.transform.Find("rightButton").gameObject;

        m_leftButtonimage = leftButton.GetComponent<Image>();
        m_leftButton = leftButton.GetComponent<Button>();
        m_rightButtonimage = rightButton.GetComponent<Image>();
        m_rightButton = rightButton.GetComponent<Button>();
        m_levelPointManager = GameObject.Find("chapterPoint").GetComponent<LevelPointManager>();
        // LevelManager is found on the grandparent transform; the click handlers and guide moves
        // also fetch LevelCanvasManager from this same grandparent.
        m_levelManager = transform.parent.parent.GetComponent<LevelManager>();
    }

	void Start () {
	
	}
	/// <summary>
	/// 检测按钮状态并控制左移
	/// </summary>
    public void leftButtonClick()
    {
        // The enabled test is the image alpha being exactly 1, not Button.interactable, so a faded
        // button ignores the call; the index is not range-checked here, unlike in leftMove.
        if (m_leftButtonimage.color.a == 1)
        {
            // The target x comes from the current localPosition, and disabling both buttons below
            // keeps a second click from starting from a mid-tween x; the tween lasts m_moveSpeed
            // seconds.
            m_maps.DOLocalMoveX(m_maps.localPosition.x + m_itemWidth, m_moveSpeed);
            m_levelManager.MoveLeft();
            m_currentLevel--;
            setButtonStatusFalse();

            AudioMusicManager.PlayEffectByID("UI_button");
        }
    }
    /// <summary>
	/// 检测按钮状态并控制右移
	/// </summary>
    public void rightButtonClick()
    {
        if (m_rightButtonimage.color.a == 1)
        {
            // The grandparent's ItemChooseReturn runs before moving right; the left click has no
            // matching call.
            transform.parent.parent.GetComponent<LevelCanvasManager>().ItemChooseReturn();
            m_levelManager.MoveRight();
            m_maps.DOLocalMoveX(m_maps.localPosition.x - m_itemWidth, m_moveSpeed);
            m_currentLevel++;
            setButtonStatusFalse();

            AudioMusicManager.PlayEffectByID("UI_button");
        }
    }
    /// <summary>
    ///新手的右移
    /// </summary>
    public void rightMove(Vector3 originalPos)
    {
        // Bounded by m_maxLevel, sends guide step 21, does not tween m_maps and plays this
        // object's AudioSource instead of the shared button effect.
        if (m_currentLevel < m_maxLevel)
        {
            vp_GlobalEvent<int>.Send("GUIDE_FINISH", 21);
            transform.parent.parent.GetComponent<LevelCanvasManager>().ItemChooseReturn();
            m_levelManager.MoveRight();
            m_currentLevel++;
            setButtonStatusFalse();
            GetComponent<AudioSource>().Play();
        }    
    }
    /// <summary>
    ///新手的左移
    /// </summary>
    public void leftMove(Vector3 originalPos)
    {
        if (m_currentLevel > 0)
        {
            m_levelManager.MoveLeft();
            m_currentLevel--;
            setButtonStatusFalse();
            GetComponent<AudioSource>().Play();
        }
    }
    /// <summary>
    ///新手教学中禁用左右按钮
    /// </summary>
    public void resumeOriginalPos(Vector3 originalPos)
    {
        // Only disables both buttons; the map position is not touched.
        setButtonStatusFalse();
    }
    /// <summary>
    /// 使左右按钮不可点击
	/// </summary>
    public void setButtonStatusFalse()
    {
        m_leftButton.interactable = false;
        m_rightButton.interactable = false;
    }
    /// <summary>
    /// 返回当前左右按钮界面
    /// </summary>
    public int getCurrentPage()
    {
        return m_currentLevel;
    }
    /// <summary>
    /// 更新左右按钮界面
	/// </summary>
    public void updateDefaultPageStatus()
    {
        m_currentLevel = m_levelManager.ReturnCurrentLevelPage();
        // x = -438 - 875 * page, so page 2 gives -438 - 1750 = -2188.
        m_maps.localPosition = new Vector3(-438 - m_itemWidth * m_currentLevel, m_maps.localPosition.y, m_maps.localPosition.z);
        updateButtonStatus(true);
    }

    /// <summary>
	/// 通过信息板设置当前页面
    /// </summary>
    public void setPageStatus(int page, int level)
    {
        page--;//1-8变为0-7
        m_currentLevel = page;
        // Page 8 becomes index 7, giving x = -438 - 875 * 7 = -6563.
        m_maps.localPosition = new Vector3(-438 - m_itemWidth * page, m_maps.localPosition.y, m_maps.localPosition.z);
        updateButtonStatus(true);
    }

    public void updateButtonStatus()
    {
        updateButtonStatus(false);
    }
    /// <summary>
    /// 通过比较最大界面值和当前界面值来设置左右按钮的可点状态
    /// </summary>
    private void updateButtonStatus(bool isFirst)
    {
        // At index 0 only right is enabled, at m_maxLevel only left, and otherwise both; an index
        // outside 0..7 also falls through to enabling both.
        if (m_currentLevel == 0)
        {
            m_leftButton.interactable = false;
            m_rightButton.interactable = true;
        }
        else if (m_currentLevel == m_maxLevel)
        {
            m_rightButton.interactable = false;
            m_leftButton.interactable = true;
        }
        else
        {
            m_rightButton.interactable = true;
            m_leftButton.interactable = true;
        }

        // The page indicator is refreshed on every status update, including the snap calls.
        m_levelPointManager.PointChange(m_currentLevel);      
    }
}
