/*
 * Shows a button tutorial step: a grey shade, a text board placed from the step's dialog settings,
 * and a pointing hand offset from the lifted button. Begin stores the step, loads it and shows the
 * UI, and then the base Begin grants the start reward. These methods hide ActionBase's members of
 * the same name rather than overriding them, so which version runs depends on the type the caller
 * holds.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class ActionButtonTalkUI : ActionBase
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
        base.EnableGuide();
        m_guideSystemChild.Find("greyShade").gameObject.SetActive(true);
        showTipsBoard();
        showHand();
    }

    public void showTipsBoard()
    {
        string objName = string.Empty;
        // dialog values 5 to 8 choose one of four boards; for example, 6 gives normalSmallBoard_2.
        // Any other value leaves the name empty.
        if (dialog == 6)
        {
            objName = "normalSmallBoard_2";
        }
        else if (dialog == 5)
        {
            objName = "normalSmallBoard_1";
        }
        else if (dialog == 7)
        {
            objName = "normalSmallBoard_3";
        }
        else if (dialog == 8)
        {
            objName = "normalSmallBoard_4";
        }

        Transform iconObj = m_guideSystemChild.Find(objName);
        iconObj.gameObject.SetActive(true);
        // The board position comes straight from dialog_X and dialog_Y in the table.
        iconObj.localPosition = new Vector3(dialog_X, dialog_Y, 0);
        iconObj.Find("boardText").GetComponent<Text>().text = guide_word;

        // tipsType 2 makes the whole screen clickable through touchShade instead of only the
        // button.
        if(m_tipsType == 2)
        {
            //开启任意点击
            m_guideSystemChild.Find("touchShade").gameObject.SetActive(true);
            m_guideSystemChild.Find("touchShade").GetComponent<Button>().onClick.AddListener(OnClick);
        }
    }

    public void OnClick()
    {
        //发送点击事件
        if (GuideCheck.m_isTouch == true)
        {
            vp_GlobalEvent<string, string>.Send("GuideSystemEventName", "ClickGuide", string.Empty);
        }
        
    }

    private void showHand()
    {
        Transform handObj = m_guideSystemChild.Find("hand");
        handObj.gameObject.SetActive(true);
        // The hand sits at the button's local position plus finger_X and finger_Y. Both are
        // children of m_guideSystemChild, so their local coordinates share one space.
        handObj.localPosition = new Vector3(m_Highlightbutton.localPosition.x + finger_X, m_Highlightbutton.localPosition.y + finger_Y, m_Highlightbutton.localPosition.z);
        // One sibling index past the button, so the hand draws on top of it.
        handObj.SetSiblingIndex(m_Highlightbutton.GetSiblingIndex() + 1);

        // For full-screen click steps the hand is hidden; otherwise its tap effect is shown.
        if (m_tipsType == 2)
        {
            handObj.Find("uief_dianji_2D").gameObject.SetActive(false);
            handObj.Find("handImage").GetComponent<Animator>().SetBool("isSlider",false);
            handObj.gameObject.SetActive(false);
        }
        else
        {
            handObj.Find("handImage").GetComponent<Animator>().SetBool("isSlider", false);
            handObj.Find("uief_dianji_2D").gameObject.SetActive(true);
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
