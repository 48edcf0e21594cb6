/*
 * Runs a step with no visible guide. Begin stores and loads the step and grants the start reward
 * without calling EnableGuide, so nothing is paused or highlighted at the start.
 */
using UnityEngine;

public class ActionNoAction : ActionBase
{
    public void Begin(int step)
    {
        m_step = step;
        init();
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
