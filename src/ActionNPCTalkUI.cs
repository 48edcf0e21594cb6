/*
 * Shows an NPC dialogue step: a system board with the step text, a grey shade, and a full-screen
 * touch area whose clicks send ClickGuide. The board and touch area are set up before the base
 * EnableGuide pauses and lifts any button.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class ActionNPCTalkUI : ActionBase
{
    public void Begin(int step)
    {
        m_step = step;
        init();
        EnableGuide();
        base.Begin(step);
    }
    public void init()
    {
        base.init();
    }

    /// <summary>
    /// 激活新手引导
    /// </summary>
    public void EnableGuide()
    {
        Transform tips = m_guideSystemChild.Find("guideTips/systemBoard");
        tips.gameObject.SetActive(true);
        tips.Find("boardText").GetComponent<Text>().text = guide_word;
        m_guideSystemChild.Find("greyShade").gameObject.SetActive(true);

        //开启任意点击
        m_guideSystemChild.Find("touchShade").gameObject.SetActive(true);
        m_guideSystemChild.Find("touchShade").GetComponent<Button>().onClick.AddListener(OnClick);

        base.EnableGuide();

        // If the last guide event was NowGuideFinish, GuideCheck is triggered, so taps in the next
        // half second are ignored.
        if (GuideSystem.m_lastEventName == "NowGuideFinish")
        {
            vp_GlobalEvent.Send("GuideCheck");
        }
    }

    public void OnClick()
    {
        if (GuideCheck.m_isTouch == true)
        {
            //发送点击事件
            vp_GlobalEvent<string, string>.Send("GuideSystemEventName", "ClickGuide", string.Empty);

            // specialType 18 also sends NowGuideFinish_check1 after the click event.
            if (m_specialType == 18)
            {
                vp_GlobalEvent<string, string>.Send("GuideSystemEventName", "NowGuideFinish_check1", string.Empty);
            }
        }
    }

    /// <summary>
    /// 失活新手引导
    /// </summary>
    public void DisableGuide()
    {
        base.DisableGuide();
    }
    /// <summary>
    /// 隐藏新手引导
    /// </summary>
    public void HideGuide()
    {
        base.HideGuide();
    }
}
