/*
 * Shows the adventure draw activity panel. Awake caches the widgets, wires both buttons and
 * subscribes Refresh to the REFRESH_ADDRAW global event, and OnDestroy removes all three hooks.
 * Refresh runs on every enable and on that event. It fills in the activity dates and rules and
 * decides whether the draw button works.
 */
using UnityEngine;
using UnityEngine.UI;

using static GameDefine;
using pvp;

public class AdventureDrawBoard : MonoBehaviour
{
    private Text m_timeT;
    private Text m_ruleT;
    private Button m_drawButton;
    private Button m_closeButton;
    void Awake()
    {
        m_timeT = transform.Find("TimeText").GetComponent<Text>();
        m_ruleT = transform.Find("Background2/scrollrect/Info").GetComponent<Text>();
        m_drawButton = transform.Find("DrawButton").GetComponent<Button>();
        m_closeButton = transform.Find("CloseButton").GetComponent<Button>();
        m_drawButton.onClick.AddListener(OnDraw);
        // Destroying the parent object also destroys this panel, which triggers OnDestroy.
        m_closeButton.onClick.AddListener(() => { DestroyImmediate(transform.parent.gameObject); });
        vp_GlobalEvent.Register(EventName.REFRESH_ADDRAW, Refresh);
    }
    void OnDestroy()
    {
        vp_GlobalEvent.Unregister(EventName.REFRESH_ADDRAW, Refresh);
        m_drawButton.onClick.RemoveAllListeners();
        m_closeButton.onClick.RemoveAllListeners();
    }
    void OnEnable()
    {
        Refresh();
    }

    void Refresh()
    {
        // The dates show only the month and day, without the year.
        m_timeT.text = GlobalData.ActTimeDic[PHONE_CHANNEL.P_AdDraw].m_startTime.ToString("MM月dd日") + " - " + GlobalData.ActTimeDic[PHONE_CHANNEL.P_AdDraw].m_endTime.ToString("MM月dd日");
        // Each '&' in the rule text becomes a line break.
        m_ruleT.text = GlobalData.ActTimeDic[PHONE_CHANNEL.P_AdDraw].m_rule.Replace("&", "\n");
        // Drawing is allowed only when level 11 of mode group 1 is unlocked and no draw has been
        // saved yet.
        m_drawButton.interactable = SaveManager.Instance.ModeGroup[1].GetlevelIsUnlock(11) && !SaveManager.Instance.IsAdventureDrew();
    }

    void OnDraw()
    {
		DataReportManager.instance.RecordButton ("闯关抽奖活动参与抽奖");
        PopUiManager.GetInstance().ShowPopUI(PopUiManager.EN_PopType.e_PhoneBoard);
        vp_GlobalEvent.Send(EventName.PHONE_UPLOAD_ADDRAW);
    }
}
