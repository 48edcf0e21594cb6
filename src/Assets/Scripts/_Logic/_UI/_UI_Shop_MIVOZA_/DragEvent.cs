/*
 * Pages a shop's item lists sideways, one 1280-unit page at a time, for six item categories. Awake
 * counts shop entries per type, turns each count into a page total at four items per page, finds
 * the six content transforms and caches both arrow buttons. Clicks and drag callbacks tween the
 * current content with DOTween, disable both arrows for the tween, and change that category's page
 * counter at once. When the tween completes, updateButtonStatus re-enables the arrows from the
 * page position. A registered event switches category, which resets position and page.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class DragEvent : MonoBehaviour
{
    Image m_leftButtonimage;
    Image m_rightButtonimage;
    Button m_leftButton;
    Button m_rightButton;
    /// <summary>
    /// Content transforms for categories 1 to 6 in order, indexed by category value minus one like
    /// the page arrays.
    /// </summary>
    List<Transform> m_contents = new List<Transform>();
    float m_moveSpeed = 0.5f;

    GameDefine.EN_GoodType m_currentContentID = GameDefine.EN_GoodType.GoodWeapen;
    /// <summary>
    /// One-based current page per category; every slot starts on page 1.
    /// </summary>
    int[] m_currentPage = { 1, 1, 1, 1, 1, 1 };
    int[] m_maxPage = new int[6];

    void Awake()
    {
        for (int i=0;i<shop.Instance().num();i++)
        {
            // Shop "type" values are used as 1 to 6; any other value falls outside the array and
            // throws.
            m_maxPage[shop.Instance().getInt(i, "type") - 1]++;
        }
        for(int i=0;i<m_maxPage.Length;i++)
        {
            // Example: 9 items of type 2 give 9 / 4f = 2.25, rounded up to 3 pages.
            m_maxPage[i] = Mathf.CeilToInt(m_maxPage[i]/4f);    ///向上取整
        }

        vp_TargetEvent<GameDefine.EN_GoodType>.Register(transform, EventName.CURRENTSHOPCONTENT, SetCurrentContentID);   ///注册通知当前类型
        for (int i = 1; i < 7; i++)
        {
            // Builds paths such as "allScoll/scoll3/content", searched under the parent.
            Transform content = this.transform.parent.Find(string.Format("{0}{1}{2}", "allScoll/scoll", i, "/content"));
            m_contents.Add(content);
        }
        #region 按钮初始化
        GameObject leftButtonGo = transform.Find("shopLeftButton").gameObject;
        GameObject rightButtonGo = transform.Find("shopRightButton").gameObject;
        m_leftButtonimage = leftButtonGo.GetComponent<Image>();
        m_leftButton = leftButtonGo.GetComponent<Button>();
        m_rightButtonimage = rightButtonGo.GetComponent<Image>();
        m_rightButton = rightButtonGo.GetComponent<Button>();
        #endregion

        updateButtonStatus();   ///更新按钮状态
    }    

    // Use this for initialization
    void Start ()
    {        
    }	

    // Update is called once per frame
    void Update ()
    {	
	}
    /// <summary>
    ///     左键按钮点击事件
    /// </summary>
    public void leftButtonClick()
    {
        // Acts only when the arrow image is fully opaque.
        if (m_leftButtonimage.color.a == 1f)
        {
            AudioMusicManager.PlayEffectByID("UI_button");   ///按钮音效
            // Moving right by one page width shows the previous page; the button state is
            // refreshed only when the tween ends.
            GetCurrentContent().DOLocalMoveX(GetCurrentContent().localPosition.x + 1280f, m_moveSpeed).OnComplete(updateButtonStatus);                   ///向右移动
            // Both arrows are disabled at once so further clicks or drags cannot start overlapping
            // tweens.
            setButtonStatusFalse();      ///当移动结束时进行赋值按钮状态 
            // The page changes before the tween ends, so updateButtonStatus already sees the new
            // page.
            m_currentPage[(int)m_currentContentID - 1]--;          
        }                        
    }

    /// <summary>
    ///     右键按钮点击事件
    /// </summary>
    public void rightButtonClick()
    {
        if (m_rightButtonimage.color.a == 1f)
        {
            AudioMusicManager.PlayEffectByID("UI_button");   ///按钮音效
            GetCurrentContent().DOLocalMoveX(GetCurrentContent().localPosition.x - 1280f, m_moveSpeed).OnComplete(updateButtonStatus);                   ///向右移动
            setButtonStatusFalse();     ///当移动结束时进行赋值按钮状态 
            m_currentPage[(int)m_currentContentID - 1]++;           
        }                
    }

    /// <summary>
    ///     重置当前商店类型
    /// </summary>
    public void resetCurrentContent()
    {
        // Page 1 sits at x = -640.
        GetCurrentContent().localPosition = new Vector3(-640f, 20f, 0f);
        this.m_currentPage[(int)m_currentContentID - 1] = 1;
    }

    ///当滑动框快速滑动时,点击按钮会变回之前模式
    ///修改此问题,在dragEvent中添加public方法

    /// <summary>
    ///     执行左右移动
    /// </summary>
    public void rightMove(Vector3 originalPos)
    {
        if (m_rightButton.IsActive() && m_rightButton.interactable)
        {
            // Targets the drag's start position, not the current one, so the drag offset is not
            // added to the page step.
            GetCurrentContent().DOLocalMoveX(originalPos.x - 1280f, m_moveSpeed).OnComplete(updateButtonStatus);                   ///向右移动
            setButtonStatusFalse();     ///当移动结束时进行赋值按钮状态 
            m_currentPage[(int)m_currentContentID - 1]++;
        }
    }

    /// <summary>
    ///     执行左右移动
    /// </summary>
    public void leftMove(Vector3 originalPos)
    {
        // Checks interactable, so drags are ignored while a tween runs and both arrows are
        // disabled.
        if (m_leftButton.IsActive() && m_leftButton.interactable)
        {
            GetCurrentContent().DOLocalMoveX(originalPos.x + 1280f, m_moveSpeed).OnComplete(updateButtonStatus);                   ///向右移动
            setButtonStatusFalse();      ///当移动结束时进行赋值按钮状态 
            m_currentPage[(int)m_currentContentID - 1]--;
        }
    }

    /// <summary>
    ///     回原点
    /// </summary>
    public void resumeOriginalPos(Vector3 originalPos)
    {
        // Snaps back in 0.2 seconds; the page counter is unchanged.
        GetCurrentContent().DOLocalMoveX(originalPos.x, 0.2f).OnComplete(updateButtonStatus);                   ///不动
        setButtonStatusFalse();   
    }

    /// <summary>
    ///     设置按钮状态为关闭
    /// </summary>
    public void setButtonStatusFalse()      ///先给按钮状态设置为false
    {        
        m_leftButton.interactable = false;
        m_rightButton.interactable = false;
    }

    /// <summary>
    ///     更新按钮状态
    /// </summary>
    private void updateButtonStatus()
    {    
        m_leftButtonimage.gameObject.SetActive(true);
        m_rightButton.gameObject.SetActive(true);

        // Later checks override earlier ones. With 1 page, the first two set states, then the
        // third hides both arrows; with 3 pages on page 2, only the last check applies.
        if (GetCurrentContentPage() == 1)
        {
            m_leftButton.interactable = false;
            m_rightButton.interactable = true;                     
        }
        if (GetCurrentContentPage() == GetCurrentContentMaxPage())
        {
            m_rightButton.interactable = false;
            m_leftButton.interactable = true;
        }
        if(GetCurrentContentPage() == GetCurrentContentMaxPage() && GetCurrentContentPage() == 1)
        {            
            m_leftButtonimage.gameObject.SetActive(false);
            m_rightButton.gameObject.SetActive(false);
        }
        if(GetCurrentContentPage()>1 && GetCurrentContentPage() < GetCurrentContentMaxPage())
        {
            m_rightButton.interactable = true;
            m_leftButton.interactable = true;
        }
    }    

    public Transform GetCurrentContent()
    {
        // Treats category values as 1 to 6.
        return m_contents[(int)m_currentContentID - 1];
    }

    /// <summary>
    ///     获取当前页
    /// </summary>
    public int GetCurrentContentPage()
    {
        return m_currentPage[(int)m_currentContentID - 1];
    }

    /// <summary>
    ///     获取当前页最大值
    /// </summary>
    public int GetCurrentContentMaxPage()
    {
        return m_maxPage[(int)m_currentContentID - 1];
    }

    /// <summary>
    ///     外界调用当前内容ID
    /// </summary>
    /// <param name="currentContent"></param>
    public void SetCurrentContentID(GameDefine.EN_GoodType currentContent)
    {
        // Resetting first makes the button state reflect page 1.
        m_currentContentID = currentContent;
        resetCurrentContent();          ///重置当前显示内容
        updateButtonStatus();           ///更新按钮状态
    }

    /// <summary>
    ///     设置当前内容最大值
    /// </summary>
    /// <param name="maxPage"></param>
    public void SetCurrentContentMaxPage(int maxPage)
    {
        // Changes only the current category's total and does not refresh the buttons.
        m_maxPage[(int)m_currentContentID - 1] = maxPage;
    }

    void OnDestroy()
    {
        // Matches the registration in Awake.
        vp_TargetEvent<GameDefine.EN_GoodType>.Unregister(transform, EventName.CURRENTSHOPCONTENT, SetCurrentContentID);
    }
}
