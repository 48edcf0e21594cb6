/*
 * Starts a guide step: it reads the step's ShowType, creates the matching Action subclass and
 * calls its Begin through a cast, because the subclasses hide Begin rather than override it. The
 * new action is passed with its type to GuideSystem.HideGuide, and CloseGuide later ends it.
 */
using UnityEngine;

public class GuideAction
{
    public string ShowType = string.Empty;

    public ActionBase actionUI;
    public int m_step;

    public void start(int step)
    {
        m_step = step;
        ShowGuide();
    }

    public void ShowGuide()
    {
        ShowType = guide_manager.Instance().getIDByString(m_step, "ShowType");
        switch (ShowType)
        {
            case "NPCTalkUI":
                actionUI = new ActionNPCTalkUI();
                (actionUI as ActionNPCTalkUI).Begin(m_step);
                break;
            case "ButtonGuide":
                actionUI = new ActionButtonTalkUI();
                (actionUI as ActionButtonTalkUI).Begin(m_step);
                break;
            case "TipsGuide":
                actionUI = new ActionTipsGuide();
                (actionUI as ActionTipsGuide).Begin(m_step);
                break;
            case "CloseUp":
                actionUI = new ActionCloseUpGuide();
                (actionUI as ActionCloseUpGuide).Begin(m_step);
                break;
            case "NoAction":
                actionUI = new ActionNoAction();
                (actionUI as ActionNoAction).Begin(m_step);
                break;
            default:
                // An unknown ShowType leaves actionUI unchanged, and that value is still passed on
                // below.
                break;
        }

        GuideSystem.Instance().HideGuide(ShowType, actionUI);
    }

    public void CloseGuide()
    {
        // The cast makes ActionCloseUpGuide's End run and restore the saved game state; the other
        // types use ActionBase.End.
        if (ShowType == "CloseUp")
        {
            (actionUI as ActionCloseUpGuide).End();
        }
        else
        {
            actionUI.End();
        }
        
    }
}
