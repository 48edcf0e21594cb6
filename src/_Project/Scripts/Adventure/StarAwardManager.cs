/*
 * Shows a chapter's full-star reward box. It displays the stars earned out of 15 and sets the look
 * of the award and box by the chapter's reward flag: 0 not earned, 1 earned but unclaimed, 2
 * claimed. The CURCHAPTER event triggers a refresh, and clicking the box opens the StarAwardPg
 * page. That page calls back to switch to the claimed look or to restore the box effects on close.
 * SetChapter raises a flag from 0 to 1 once 15 stars are reached, and only then can the page grant
 * the reward.
 */
using UnityEngine;
using UnityEngine.UI;

public class StarAwardManager : MonoBehaviour
{
    Image m_awardImg;
    Image m_boxImg;
    Text m_starCount;
    Transform m_starAwardPg;
    StarAwardPg m_starpg;
    Transform m_awardTrans;
    Transform m_boxEffect;
    Transform m_boxShine;
    Transform m_boxStar;

    /// <summary>
    /// The stars earned in ChaPter under the current mode, set by SetChapter and passed to the page
    /// when the box is clicked.
    /// </summary>
    int StarCount { get; set; }

    int ChaPter { get; set; }

    /// <summary>
    /// Index 0 is the unclaimed award sprite and index 1 the claimed one; m_BoxSprites uses the
    /// same order for the box.
    /// </summary>
    public Sprite[] m_sprites;
    public Sprite[] m_BoxSprites;

    void Awake()
    {
        m_awardImg = transform.Find("AwardImage").GetComponent<Image>();
        m_boxImg = transform.Find("Box").GetComponent<Image>();
        m_starCount = transform.Find("StarCount").GetComponent<Text>();
        m_boxEffect = transform.Find("Box/ef_baoxiang_texiao");
        m_boxShine = transform.Find("Box/ef_baoxiang_texiao/ef_shanrao_xingxing2");
        m_boxStar = transform.Find("Box/ef_baoxiang_texiao/ef_shanrao_xingxing");
        // Pairs with the Unregister in OnDestroy so a destroyed panel is no longer called.
        vp_GlobalEvent<int>.Register(EventName.CURCHAPTER, SetChapter);
    }

    void OnDestroy()
    {
        vp_GlobalEvent<int>.Unregister(EventName.CURCHAPTER, SetChapter);
    }

    void ShowShine()
    {
        if (!m_boxShine.gameObject.activeSelf)
        {
            m_boxShine.gameObject.SetActive(true);
        }
    }

    void HideShine()
    {
        if (m_boxShine.gameObject.activeSelf)
        {
            m_boxShine.gameObject.SetActive(false);
        }
    }

    public void SetChapter(int chapter)
    {
        ChaPter = chapter;
        int modeType = (int)GlobalLevelData.Instance.CurModeType;
        ModeData curModeData;
        SaveManager.Instance.ModeGroup.TryGetValue(modeType, out curModeData);
        // With no saved data for the current mode the box is left as it was, although ChaPter has
        // already changed.
        if (curModeData == null)
        {
            return;
        }
        StarCount = curModeData.GetPassLevelStart(ChaPter);
        int getDiamondFlag = SaveManager.Instance.GetChapterDimandFlag(ChaPter);
        if (!m_awardImg.gameObject.activeSelf)
        {
            m_awardImg.gameObject.SetActive(true);
        }

        if (!m_boxEffect.gameObject.activeSelf)
        {
            m_boxEffect.gameObject.SetActive(true);
        }

		if (getDiamondFlag == 0)
		{
			int flag;
			// Fifteen stars is a full chapter, so the flag is saved as 1 below and the reward
			// becomes claimable; with fewer stars the award is hidden and the flag stays 0.
			if (StarCount == 15)
			{
				m_awardImg.sprite = m_sprites[0];
				flag = 1;
				ShowShine();
			}
			else
			{
				m_awardImg.gameObject.SetActive(false);
				flag = 0;
				HideShine();
			}
			if (!m_boxStar.gameObject.activeSelf)
			{
				m_boxStar.gameObject.SetActive(true);
			}
			m_boxImg.sprite = m_BoxSprites[0];
			m_boxImg.SetNativeSize();
			SaveManager.Instance.SetChapterDimandFlag(ChaPter, flag);
		}
		else if(getDiamondFlag == 1)
		{
			m_awardImg.sprite = m_sprites[0];
			m_awardImg.SetNativeSize();
			ShowShine();
            if (!m_boxStar.gameObject.activeSelf)
            {
                m_boxStar.gameObject.SetActive(true);
            }
            m_boxImg.sprite = m_BoxSprites[0];
            m_boxImg.SetNativeSize();
        }
		else if (getDiamondFlag == 2)
		{
			// Once claimed, the claimed sprites show and the box effect that was switched on above
			// is hidden again.
			m_awardImg.sprite = m_sprites[1];
			m_awardImg.SetNativeSize();
			m_boxEffect.gameObject.SetActive(false);
            m_boxImg.sprite = m_BoxSprites[1];
            m_boxImg.SetNativeSize();
        }

        m_starCount.text = string.Format("{0}/15", StarCount);
    }
    /// <summary>
    /// 打开宝箱小页面
    /// </summary>
    public void BoxBtnClick()
    {
        m_starAwardPg = transform.parent.Find("StarAwardPg");
        // Uses the inner StarAwardPg component, while its parent container is what gets shown here
        // and hidden by ClosePage.
        m_starpg = m_starAwardPg.FindChild("StarAwardPg").GetComponent<StarAwardPg>();
        m_starAwardPg.gameObject.SetActive(true);
        // Must be set before CurChapter, because the CurChapter setter redraws the page title at
        // once using CurStarCount.
        m_starpg.CurStarCount = StarCount;
        m_starpg.CurChapter = ChaPter;
        int getDiamondFlag = SaveManager.Instance.GetChapterDimandFlag(ChaPter);
        if(getDiamondFlag == 1)
        {
            m_boxShine.gameObject.SetActive(false);
        }
        if (m_boxStar.gameObject.activeSelf)
        {
            m_boxStar.gameObject.SetActive(false);
        }
        if (m_boxEffect.gameObject.activeSelf)
        {
            m_boxEffect.gameObject.SetActive(false);
        }
        // The page calls these when the reward is claimed and when it closes.
        m_starpg.OnGetDiamondCall = OnUpdateUI;
        m_starpg.OnCloseCall = OnCloseUpdateUI;
    }

    void OnUpdateUI()
    {
        m_awardImg.sprite = m_sprites[1];
        m_awardImg.SetNativeSize();
        m_boxImg.sprite = m_BoxSprites[1];
        m_boxImg.SetNativeSize();
        m_boxEffect.gameObject.SetActive(false);
    }

    void OnCloseUpdateUI()
    {
        int getDiamondFlag = SaveManager.Instance.GetChapterDimandFlag(ChaPter);
        // The effects come back only while the reward is unclaimed; after a claim, OnUpdateUI has
        // already switched the box effect off.
        if (getDiamondFlag == 0 || getDiamondFlag == 1)
        {
            m_boxEffect.gameObject.SetActive(true);
            m_boxStar.gameObject.SetActive(true);
        }
    }
}
