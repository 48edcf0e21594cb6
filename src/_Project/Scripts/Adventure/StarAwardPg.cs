/*
 * Popup page for claiming a chapter's full-star diamond reward. Setting CurChapter loads the
 * diamond amount and the reward flag, then picks the title and button for that state. GetDiamond
 * grants the diamonds only when the flag is 1 and advances it to 2, plays an effect and notifies
 * the opener. ClosePage hides the popup and calls the opener back through the callbacks assigned
 * in StarAwardManager.BoxBtnClick.
 */
using UnityEngine;
using UnityEngine.UI;

public class StarAwardPg : MonoBehaviour
{
    public OnGetDiamond OnGetDiamondCall;
    public OnClose OnCloseCall;

    Text m_title;

    int m_curChapter;

    public int CurChapter
    {
        get { return m_curChapter; }
        // Assigning a chapter redraws the page, so CurStarCount must already hold that chapter's
        // stars.
        set
        {
            m_curChapter = value;
            ShowDiamondCount();
        }
    }

    public int CurStarCount { get; set; }

    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt CurDiamand { get; set; }
    Text m_diamand;
    int m_flag;
    Transform m_topCanvas;
    private Transform[] m_starBtns = new Transform[3];

    void Awake()
    {
        m_title = transform.Find("titleinfor").GetComponent<Text>();
        m_starBtns[0] = transform.Find("BtnStatus/NotAchieveBtn");
        m_starBtns[1] = transform.Find("BtnStatus/BeReceive");
        m_diamand = transform.Find("Diamond/count").GetComponent<Text>();
        m_topCanvas = GameObject.Find("TopCanvas").transform;
    }

    void HideTopCanvas()
    {
        if (m_topCanvas.gameObject.activeSelf)
        {
            m_topCanvas.gameObject.SetActive(false);
        }
    }

    void ShowTopCanvas()
    {
        if (!m_topCanvas.gameObject.activeSelf)
        {
            m_topCanvas.gameObject.SetActive(true);
        }
    }

    void ShowDiamondCount()
    {
        // The diamond amount is reward_number1 from the level_title row whose id is the chapter
        // number, and it shows as "X" followed by the amount, e.g. X50.
        CurDiamand = (CodeStage.AntiCheat.ObscuredTypes.ObscuredInt)level_title.Instance().getIntById(CurChapter.ToString(), "reward_number1");
        m_diamand.text = string.Format("{0}{1}", "X", CurDiamand);

        m_flag = SaveManager.Instance.GetChapterDimandFlag(CurChapter);
        ShowBtns(m_flag);

        // The top canvas stays hidden while the page is open, and ClosePage shows it again.
        HideTopCanvas();
    }

    void ShowBtns(int flag)
    {
        // Flag 0 shows the stars against 15 with the not-achieved button, flag 1 shows the claim
        // button, and flag 2 shows a claimed title with the not-achieved button; any other value
        // changes nothing.
        if (flag == 0)
        {
            m_title.text = string.Format("未达成15星  {0}/{1}", CurStarCount, 15);
            m_starBtns[0].gameObject.SetActive(true);
            m_starBtns[1].gameObject.SetActive(false);
        }
        else if (flag == 1)
        {
            m_title.text = string.Format("本章满星通关获得奖励");
            m_starBtns[1].gameObject.SetActive(true);
            m_starBtns[0].gameObject.SetActive(false);
        }
        else if (flag == 2)
        {
            m_title.text = string.Format("已领取通关奖励");
            m_starBtns[0].gameObject.SetActive(true);
            m_starBtns[1].gameObject.SetActive(false);
        }
    }

    public void GetDiamond()
    {
        // Re-reads the flag from the save, so a reward already at flag 2 is not granted again.
        m_flag = SaveManager.Instance.GetChapterDimandFlag(CurChapter);
        if (m_flag == 1)
        {
            GameDefine.ObjectInfo info;
            info = new GameDefine.ObjectInfo();
            {
                info.objectType = GameDefine.EN_ObjectType.ObjectDiamond;
                info.objectId = CurChapter;
                info.objectNum = CurDiamand;
            }
            DataReportManager.instance.STARS_TEMP = CurChapter;
            AddObjectManager.Instance.AddObjectByObjectInfo(info, 17);

            // Moves the flag from 1 to 2, marking the reward claimed before the effect and
            // callback run.
            SaveManager.Instance.SetChapterDimandFlag(CurChapter, m_flag + 1);
            var effect = Resources.Load<GameObject>("effect/uief_goumaichenggong");
            GameObject effectClone = Instantiate(effect) as GameObject;
            effectClone.name = "eff";
            // The effect sits at the page's centre with default rotation and scale, and TimerUtil
            // removes it through DestroyEff after one second.
            effectClone.transform.SetParent(transform);
            effectClone.transform.localPosition = Vector3.zero;
            effectClone.transform.localRotation = Quaternion.identity;
            effectClone.transform.localScale = Vector3.one;
            ShowBtns(2);
            OnGetDiamondCall();
            TimerUtil.In(1f, DestroyEff, effectClone);
        }
    }

    public void ClosePage()
    {
        // Hides the container that BoxBtnClick activated, not only this page object.
        transform.parent.gameObject.SetActive(false);
        ShowTopCanvas();
        OnCloseCall();
    }

    void DestroyEff(object obj)
    {
        Destroy((GameObject)obj);
    }

    public delegate void OnClose();

    public delegate void OnGetDiamond();
}
