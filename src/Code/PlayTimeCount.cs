/*
 * Runs a per-level countdown clock in the Text on this object. The starting seconds come from the
 * config table for the current level type. LateUpdate moves a reference time forward in whole
 * seconds and calls timeCount, which decrements minute and second and redraws through showTime.
 * When the clock reaches 0:00, showTime raises that mode's failure or end event. On game end the
 * elapsed seconds are reported, and a PUBG scene can save the remaining seconds and resume from
 * them on the next Start.
 */
using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;

public class PlayTimeCount : MonoBehaviour
{
    /// <summary>
    /// The starting limit in seconds. minute and second hold the time left, split from this limit.
    /// All three are anti-cheat obscured values.
    /// </summary>
    ObscuredInt maxTime;
    ObscuredInt minute;
    ObscuredInt second;
    Text timeText;

    Text resultText;

    /// <summary>
    /// Time.time at the last whole-second tick; the next tick runs once Time.time is one second
    /// past it.
    /// </summary>
    ObscuredFloat m_time;
    void Awake()
    {
        // Registered in Awake and removed in OnDestroy, so both handlers live exactly as long as
        // this component.
        vp_GlobalEvent.Register(EventName.GAME_END, sendCostTime);

        vp_GlobalEvent.Register(EventName.SAVEPUBG_COUNTTIME_SCENEUI, SaveCountTime);
    }

    void OnDestroy()
    {
        vp_GlobalEvent.Unregister(EventName.GAME_END, sendCostTime);

        vp_GlobalEvent.Unregister(EventName.SAVEPUBG_COUNTTIME_SCENEUI, SaveCountTime);
    }

    // Use this for initialization
    void Start()
    {
        m_time = Time.time;
        timeText = this.gameObject.GetComponent<Text>();
        if (GlobalLevelData.Instance.IsStory())
        {
            maxTime = level.Instance().getIntById(GlobalLevelData.Instance.GetLevelConfigId(1), "time");
            // Example: a limit of 125 gives minute 2 and second 5, drawn as "2 : 05".
            minute = maxTime / 60;
            second = maxTime % 60;
            showTime();
        }
        else if (GlobalLevelData.Instance.IsGolden())
        {
            maxTime = golden_mode.Instance().getIntById(((int)GlobalLevelData.Instance.CurModeType).ToString(), "time");
            if (maxTime > 0)
            {
                minute = maxTime / 60;
                second = maxTime % 60;
                showTime();
            }
            else
            {
                // A limit of zero or less means no countdown here, so the whole parent timer panel
                // is hidden.
                transform.parent.gameObject.SetActive(false);
            }

        }
        else if (GlobalLevelData.Instance.IsBase())
        {
            maxTime = BaseData.Instance.Fortmode.getInt(BaseData.Instance.Fortnum - 1, "time");
            if (maxTime > 0)
            {
                minute = maxTime / 60;
                second = maxTime % 60;
                showTime();
            }
            else
            {
                transform.parent.gameObject.SetActive(false);
            }
        }
        else if (GlobalLevelData.Instance.IsPve())
        {
            maxTime = pve_level_mode.Instance().getIntById(PveManager.Instance.GetModeId(), "time");
            if (maxTime > 0)
            {
                minute = maxTime / 60;
                second = maxTime % 60;
                showTime();
            }
        }
        else if (GlobalLevelData.Instance.IsPUBG())
        {
            // If SaveCountTime stored a remaining time earlier, resume from it instead of the
            // configured over_time.
            if (PUBGDataMag.Instance.m_PUBGCountTimeSaveBool)
            {
                maxTime = SaveManager.Instance.GetPUBGCountTimeSceneUi();
            }
            else
            {
                maxTime = chiji_level.Instance().getIntById(1.ToString(), "over_time");
            }
            if (maxTime > 0)
            {
                minute = maxTime / 60;
                second = maxTime % 60;
                showTime();
            }
        }
        else if (GlobalLevelData.Instance.IsBossCLG())
        {
            maxTime = boss_level.Instance().getIntById(PveManager.Instance.GetModeId(), "time_limit");
            if (maxTime > 0)
            {
                minute = maxTime / 60;
                second = maxTime % 60;
                showTime();
            }
        }
        else
        {
            transform.parent.gameObject.SetActive(false);
        }
    }

    void SaveCountTime() {
        // Stores the time left in seconds, which is the value Start reads back for PUBG.
        SaveManager.Instance.SetPUBGCountTimeSceneUi(minute * 60 + second);
    }

    void LateUpdate()
    {
        // While PUBG is paused, the base advances with the frame time so the paused span never
        // counts toward a tick.
        if (GlobalLevelData.Instance.IsPUBG() && PUBGDataMag.Instance.m_PUBGCountTimePauseBool) {
            m_time = m_time + Time.deltaTime;
            return;
        }
        if (Time.time < m_time + 1)
            return;
        // Adding exactly one second keeps ticks on whole-second steps. After a long frame only one
        // tick runs per frame, and the missed seconds catch up on later frames.
        m_time = m_time + 1;
        timeCount();
    }

    void timeCount()
    {
        // At 0:00 timeCount stops changing anything, so it reaches showTime's zero branch only on
        // the tick that gets there.
        if (minute <= 0 && second == 0)
            return;
        // Borrows a minute: "1 : 00" becomes "0 : 59".
        if (second == 0)
        {
            second = 59;
            minute -= 1;
        }
        else
            second -= 1;

        showTime();
    }

    void showTime()
    {
        if (second < 10)
        {
            timeText.text = minute.ToString() + " : 0" + second.ToString();
        }
        else
        {
            timeText.text = minute.ToString() + " : " + second.ToString();
        }
        if (minute == 0 && second == 0)
        {
            if (GlobalLevelData.Instance.IsStory())
            {
                DataReportManager.instance.levelRecord(GlobalLevelData.Instance.GetCurrentSelectLevelName(), 4, 0);
                vp_GlobalEvent.Send(EventName.GAMEFAIL_NODEAD);

            }
            else if (GlobalLevelData.Instance.IsGolden())
            {
                DataReportManager.instance.levelRecordGolden(GlobalLevelData.Instance.GetCurrentSelectLevelName(), 4);
                vp_GlobalEvent.Send(EventName.GOLDEN_BOARD);
            }
            else if (GlobalLevelData.Instance.IsBase())
            {
                vp_GlobalEvent.Send(EventName.GAMEFAIL_NODEAD);
            }
            else if (GlobalLevelData.Instance.IsPve())
            {
                DataReportManager.instance.levelRecordPve(GlobalLevelData.Instance.GetCurrentSelectLevelName(), 4);
                vp_GlobalEvent<ObscuredBool>.Send(EventName.END_PVE_BOARD, false);
            }
            else if (GlobalLevelData.Instance.IsPUBG())
            {
                PUBGDataMag.Instance.OnPUBGFailWay();
            }

        }
    }
    public void sendCostTime()
    {
        GameStatistics.setCostTime(GetCostTime());
    }

    public int GetCostTime() {
        // Elapsed seconds. Example: a 125 limit with "1 : 40" left gives 125 - 100 = 25.
        return maxTime - (minute * 60 + second);
    }
}
