/*
 * Shows a countdown panel when a global event arrives. StartPlaying takes the duration, an
 * instructions flag and optional text, then shows the digits and hides the joystick control if the
 * flag is set. Update ticks the wait down each frame and updates the number once per second. When
 * the wait runs out, Over restores the controls and broadcasts COUNTDOWNEND. A reborn event ends a
 * running countdown on the next frame. HidePanel stops it silently and, outside PUBG mode, pauses
 * the game half a second later.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;



public class CountDownManager : MonoBehaviour
{
    #region local variable
    /// <summary>
    /// Gates Update: while false, no time is counted and Over is never reached.
    /// </summary>
    ObscuredBool isStr = false;

    ObscuredFloat m_time = 0;
    ObscuredFloat m_waitTime = 0;
    GameObject m_joyStickControl;
    
    ObscuredBool m_isInstructions = false;
    ObscuredString m_instructions = String.Empty;

     Text m_DigitaFontsText;
     Text m_instructionsText;

    ObscuredBool m_isReborn = false;
    #endregion

    void Awake()
    {
        m_DigitaFontsText = transform.Find("DigitaFonts").GetComponent<Text>();
        m_instructionsText = transform.Find("instructions").GetComponent<Text>();
        m_joyStickControl = transform.parent.Find("joyStickControl").gameObject;
        if (GlobalLevelData.Instance.IsBossCLG())
        {
            m_DigitaFontsText.color = Color.green;
            m_instructionsText.color = Color.green;
        }
    }
    void OnEnable()
    {
        m_instructionsText.gameObject.SetActive(false);
        m_DigitaFontsText.gameObject.SetActive(false);
        // Registered here and removed in OnDisable, so an inactive panel ignores these events.
        vp_GlobalEvent<float, bool, string>.Register(EventName.COUNTDOWNSTR, StartPlaying);
        vp_GlobalEvent.Register(EventName.PVE_SCENE_RUN_REBORN, SceneRunReborn);
        vp_GlobalEvent.Register(EventName.PVE_HIDE_COUNTDOWN, HidePanel);
    }
    void OnDisable()
    {
        vp_GlobalEvent<float, bool, string>.Unregister(EventName.COUNTDOWNSTR, StartPlaying);
        vp_GlobalEvent.Unregister(EventName.PVE_SCENE_RUN_REBORN, SceneRunReborn);
        vp_GlobalEvent.Unregister(EventName.PVE_HIDE_COUNTDOWN, HidePanel);
    }

    void StartPlaying(float time,bool isInstructions,string instructions)
    {
        isStr = true;
        m_waitTime = time;
        m_time = time;
        m_isInstructions = isInstructions;
        m_instructions = instructions;
        m_DigitaFontsText.text = m_time.ToString();
        if (isInstructions)
            m_joyStickControl.gameObject.SetActive(false);
        if (instructions != null && instructions.Length > 0)
        {
            m_instructionsText.gameObject.SetActive(true);
            m_instructionsText.text = instructions;
        }
        m_DigitaFontsText.gameObject.SetActive(true);
    }

    void Update()
    {
        if (isStr)
        {
            if (!m_isReborn)
            {
                m_waitTime -= Time.deltaTime;
                // For time 3, the first frame shows "3" and m_time becomes 2. Below 2 it shows
                // "2", below 1 it shows "1", and below 0 Over runs.
                if (m_waitTime < m_time)
                {
                    m_DigitaFontsText.text = m_time.ToString();
                    m_time -= 1;
                }
                if (m_waitTime < 0)
                {
                    Over();
                    
                }
            }
            else
            {
                Over();
            }
        }
    }
    void Over()
    {
        m_DigitaFontsText.gameObject.SetActive(false);
        m_instructionsText.gameObject.SetActive(false);
        m_joyStickControl.gameObject.SetActive(true);
        isStr = false;
        if (GlobalLevelData.Instance.IsPve())
        {
            // Reset here so the next PVE countdown ticks normally instead of ending at once.
            m_isReborn =false;
            PveManager.Instance.CountTotalDieNum(-1);
        }
        vp_GlobalEvent.Send(EventName.COUNTDOWNEND);
    }

    void SceneRunReborn()
    {
        // Only takes effect during a running countdown. Update then calls Over on its next frame,
        // skipping the remaining time.
        if (isStr&&!m_isReborn)
        {
            m_isReborn = true;
        }
    }

    void HidePanel()
    {
        // Unlike Over, this leaves the joystick hidden and sends no COUNTDOWNEND.
        isStr = false;
        m_DigitaFontsText.gameObject.SetActive(false);
        m_instructionsText.gameObject.SetActive(false);
        if (!GlobalLevelData.Instance.IsPUBG())
        {
            TimerUtil.In(0.5f, () =>
            {
                PauseGameManager.Instance().PauseGame();
            });
        }
    }
}
