/*
 * Drives one lobby ON/OFF switch whose role is picked by its GameObject name: "musicEffect",
 * "musicVol" or "aimSwitch". Awake finds or adds a Button, sets the knob and label positions and
 * the background colors, then draws the current setting. OnEnable attaches the click handler for
 * that name and OnDisable detaches it. Each handler flips its stored flag, announces the new value
 * where it has one, and redraws through ChangeEffect, where true means OFF.
 */
using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;

public class SwitchManager : MonoBehaviour
{
    private Vector3 m_buttonLeftPos;
    private Vector3 m_buttonRightPos;
    private Vector3 m_textLeftPos;
    private Vector3 m_textRightPos;
    private Color m_backgroundColorShow;
    private Color m_backgroundColorHide;

    private Button m_myButton;
    private Image m_backImageI;
    private void Awake()
    {
        m_myButton = GetComponent<Button>();
        if (!m_myButton)
        {
            m_myButton = gameObject.AddComponent<Button>();
        }
        // With no transition, only ChangeEffect changes how the switch looks.
        m_myButton.transition = Selectable.Transition.None;

        m_buttonLeftPos = new Vector3(-50f, 0f, 0f);
        m_buttonRightPos = new Vector3(50f, 0f, 0f);
        m_textLeftPos = new Vector3(-22f, 0f, 0f);
        m_textRightPos = new Vector3(22f, 0f, 0f);
        m_backgroundColorShow = new Color(1f, 1f, 1f, 1f);
        m_backgroundColorHide = new Color(1f, 1f, 1f, 0f);

        // An object with any other name gets no first drawing and, in OnEnable, no click handler.
        if (gameObject.name == "musicEffect")
        {
            ChangeEffect((bool)PlayerDataManager.GetInstance().P_playerinfo.m_IsEffectclose);
        }
        else if (gameObject.name == "musicVol")
        {
            ChangeEffect((bool)PlayerDataManager.GetInstance().P_playerinfo.m_IsMusicClose);
        }
        else if (gameObject.name == "aimSwitch")
        {
            // The saved aim flag is true when aim assist is on, so it is negated to fit
            // ChangeEffect, where true draws OFF.
            ChangeEffect(!SaveManager.Instance.GetAssistAim());
        }
    }

    private void OnEnable()
    {
        if (gameObject.name == "musicEffect")
        {
            m_myButton.onClick.AddListener(ChangeEffectStatus);
        }
        else if (gameObject.name == "musicVol")
        {
            m_myButton.onClick.AddListener(ChangeVolStatus);
        }
        else if (gameObject.name == "aimSwitch")
        {
            m_myButton.onClick.AddListener(ChangeAimStatus);
        }
    }
    private void OnDisable()
    {
        // Pairs with OnEnable, so disabling and enabling again does not leave two handlers on one
        // click.
        m_myButton.onClick.RemoveAllListeners();
    }

    /// <summary>
    /// 辅助瞄准开关
    /// </summary>
    private void ChangeAimStatus()
    {

        AudioMusicManager.PlayEffectByID("UI_button");
        vp_GlobalEvent<int>.Send("GUIDE_FINISH", 51);
        vp_GlobalEvent<string, string>.Send("GuideSystemEventName", "ClickButton", "aimSwitch");
        // Flips the in-memory flag first and then saves that same value, so the stored and
        // displayed states match.
        PlayerDataManager.GetInstance().m_SaveIsAssistAaim = !PlayerDataManager.GetInstance().m_SaveIsAssistAaim;
        SaveManager.Instance.SaveAssistAim(PlayerDataManager.GetInstance().m_SaveIsAssistAaim);
        ChangeEffect(!PlayerDataManager.GetInstance().m_SaveIsAssistAaim);
    }

    /// <summary>
    /// 音效开关
    /// </summary>
    private void ChangeEffectStatus()
    {
        AudioMusicManager.PlayEffectByID("UI_button");
        // Inverts the current flag. For example, if effects are closed (true), they become open:
        // the flag is set to false and false is sent with EFFECT.
        if ((bool)PlayerDataManager.GetInstance().P_playerinfo.m_IsEffectclose)
        {
            GlobalData.isCloseEffect = false;
            vp_GlobalEvent<bool>.Send(EventName.EFFECT, false);
        }
        else
        {
            GlobalData.isCloseEffect = true;
            vp_GlobalEvent<bool>.Send(EventName.EFFECT, true);
        }

        // Writing the new value back makes the next click toggle again from it.
        PlayerDataManager.GetInstance().P_playerinfo.m_IsEffectclose = GlobalData.isCloseEffect;
        ChangeEffect(GlobalData.isCloseEffect);
    }

    /// <summary>
    /// 音量开关
    /// </summary>
    private void ChangeVolStatus()
    {
        AudioMusicManager.PlayEffectByID("UI_button");
        // Same inversion as the effect switch, applied to the music flag and the MUSIC event.
        if ((bool)PlayerDataManager.GetInstance().P_playerinfo.m_IsMusicClose)
        {
            GlobalData.isCloseMusic = false;
            vp_GlobalEvent<bool>.Send(EventName.MUSIC, false);
        }
        else
        {
            GlobalData.isCloseMusic = true;
            vp_GlobalEvent<bool>.Send(EventName.MUSIC, true);
        }
        PlayerDataManager.GetInstance().P_playerinfo.m_IsMusicClose = GlobalData.isCloseMusic;
        ChangeEffect(GlobalData.isCloseMusic);
    }

    /// <summary>
    /// 切换开关
    /// </summary>
    /// <param name="changeSwitch"></param>
    private void ChangeEffect(bool changeSwitch)
    {
        // True draws OFF: the knob moves to x = -50, the label moves to x = 22 and reads "OFF",
        // and onImage's alpha drops to 0. False mirrors this.
        if (changeSwitch)
        {
            transform.Find("Button").localPosition = m_buttonLeftPos;
            // The children "Button", "Text" and "onImage" are looked up by name on every call.
            Transform text = transform.Find("Text") as Transform;
            text.localPosition = m_textRightPos;
            text.GetComponent<Text>().text = "OFF";
            transform.Find("onImage").GetComponent<Image>().color = m_backgroundColorHide;
        }
        else
        {
            transform.Find("Button").localPosition = m_buttonRightPos;
            Transform text = transform.Find("Text") as Transform;
            text.localPosition = m_textLeftPos;
            text.GetComponent<Text>().text = "ON";
            transform.Find("onImage").GetComponent<Image>().color = m_backgroundColorShow;
        }
    }
}
