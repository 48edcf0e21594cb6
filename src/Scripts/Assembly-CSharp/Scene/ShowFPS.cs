/*
 * Shows the frame rate in this object's Text while FunctionSwitch.m_isDebug is on. Update counts
 * frames and, once per f_UpdateInterval of real time, divides the count by the elapsed time. A
 * timer calls ShowFps once a second to copy the latest value into the text.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShowFPS : MonoBehaviour
{
    /// <summary>  
    /// 更新频率  
    /// </summary>  
    public float f_UpdateInterval = 0.5f;

    /// <summary>  
    /// 上次更新时间  
    /// </summary>  
    private float f_LastInterval;

    /// <summary>  
    /// 累计帧数  
    /// </summary>  
    private int i_Frames = 0;

    /// <summary>  
    /// 每秒帧数    
    /// </summary>  
    private float f_Fps;

    private Text text;

    private void Start()
    {
        // Real time ignores timeScale, so a paused game still measures correctly.
        f_LastInterval = Time.realtimeSinceStartup;
        i_Frames = 0;

        text = GetComponent<Text>();

        //每隔1秒中去检测是否开启调试模块
        TimerUtil.InSchedule(0.1f, ShowFps, 1.0f);
    }

    private void ShowFps()
    {
        if (FunctionSwitch.m_isDebug)
        {
            text.text = f_Fps.ToString();
        }
    }

    private void Update()
    {
        if (FunctionSwitch.m_isDebug)
        {
            //累积帧数  
            ++i_Frames;
            // Example: 30 frames over 0.5 s gives 60.
            if (Time.realtimeSinceStartup > f_LastInterval + f_UpdateInterval)
            {
                //计算 帧数/时间 得到帧速率  
                f_Fps = i_Frames / (Time.realtimeSinceStartup - f_LastInterval);
                //清零累计帧数  
                i_Frames = 0;
                //更新时间  
                f_LastInterval = Time.realtimeSinceStartup;
            }
        }
    }
}
