/*
 * Runs a camera close-up tutorial step. It switches the game state to E_God after remembering the
 * previous state, then hands the object named by actionCloseName to CloseUpManagerNew on the
 * overlay. End restores the saved state before the base End destroys the overlay.
 */
using UnityEngine;
using UnityEngine.UI;
using static GameDefine;

public class ActionCloseUpGuide : ActionBase
{
    public E_GameState m_gameState;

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
        // The state is saved here so resumePlayerState brings back whatever was active before, not
        // a fixed value.
        setPlayerGod();
        m_closeUp.gameObject.SetActive(true);
        m_closeUp.GetComponent<CloseUpManagerNew>().StartCloseUp(getCloseUpObj());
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

    public Transform getCloseUpObj()
    {
        GameObject obj = GameObject.Find(m_actionCloseName);
        if (obj == null)
        {
            Debug.LogError("obj is null = " + m_actionCloseName);
        }
        return obj.transform;
    }

    public void End()
    {
        resumePlayerState();
        // Restores the state first; the base End then destroys the overlay that holds the close-up
        // camera.
        base.End();
    }

    public void setPlayerGod()
    {
        m_gameState = PlayerDataManager.GetInstance().m_gameState;
        PlayerDataManager.GetInstance().m_gameState = E_GameState.E_God;
    }

    public void resumePlayerState()
    {
        PlayerDataManager.GetInstance().m_gameState = m_gameState;
    }
}
