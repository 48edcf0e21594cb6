/*
 * Reveals a string one character per tick into a child Text, then records level completion and
 * leaves the scene. A first click skips to the full text. Both paths schedule DestorySelf, which
 * hands off to DestorySelf2 for reporting and saving. The static flags are shared by every
 * instance.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using CodeStage.AntiCheat.ObscuredTypes;

public class TextPopEffect : MonoBehaviour, IEventSystemHandler, IPointerClickHandler
{
    /// <summary>
    /// Static, so only the first click across all instances skips the reveal until something resets
    /// it.
    /// </summary>
    public static bool m_firstClick = true;
    private Text m_text;
    private string m_showContent = null;
    private int m_showContentLength = 0;

    public static bool m_enterFirst = false;

    public void OnPointerClick(PointerEventData eventData)
    {
        if (m_firstClick)
        {
            m_firstClick = false;
            ShowAllContent();
        }
    }

    private void Awake()
    {
        m_text = transform.Find("Text").GetComponent<Text>();
    }

    public void ShowTextContent(string showContent)
    {
        m_showContent = showContent;
        m_showContentLength = 1;
        // Starts after 0.2 s, then repeats every 0.1 s. For "Hi" it shows "H", then "Hi", and the
        // next tick cancels the repeat.
        InvokeRepeating("RefreshTextContent", 0.2f, 0.1f);
    }

    private void RefreshTextContent()
    {
        if (m_text.text != m_showContent)
        {
            m_text.text = m_showContent.Substring(0, m_showContentLength);
            ++m_showContentLength;
        }
        else
        {
            CancelInvoke("RefreshTextContent");
            Invoke("DestorySelf", 2.5f);
        }
    }

    public void ShowAllContent()
    {
        // Skipped once the full text is showing, so DestorySelf is not scheduled a second time.
        if (m_text.text != m_showContent)
        {
            CancelInvoke("RefreshTextContent");
            m_text.text = m_showContent;
            Invoke("DestorySelf", 2.5f);
        }
    }

    private void DestorySelf()
    {
        // Static guard, so the completion steps run only once until the flag is reset.
        if (m_enterFirst)
            return;
        m_enterFirst = true;
        PushManager.Instance.PushPoint("successPush", GlobalLevelData.Instance.levelNum.ToString(), true);
        TimerUtil.In(0.1f, DestorySelf2);
    }

    private void DestorySelf2()
    {
        GlobalData.isKingRun = true;
        DataReportManager.instance.DotPointRecord(3);
        DataReportManager.instance.levelRecord(GlobalLevelData.Instance.GetCurrentSelectLevelName(), 9, 0);

        SaveManager.Instance.ModeGroup[1].LevelStates[0] = 2;
        SaveManager.Instance.ModeGroup[1].LevelStars[0] = 3;

        SaveManager.Instance.ModeGroup[1].LevelStates[1] = 1;
        SaveManager.Instance.SaveModeData();

        LevelEvaluating.Instance.SendLeveltoSDK();
        transform.GetComponent<RsetScene>().DirectorReturn();
    }
}
