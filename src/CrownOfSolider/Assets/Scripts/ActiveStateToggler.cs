/*
 * Pause panel toggle: ToggleActive flips this panel between shown, with the game paused, and
 * hidden, with it resumed, and the exit button calls the same toggle. Pausing mutes music, pauses
 * effects and, outside PvP, the game itself, then raises the UI camera's depth. Resuming undoes
 * each of these steps and sets the depth back to 0. Both directions post guide-system events
 * naming the button.
 */
using UnityEngine;
using UnityEngine.UI;

public class ActiveStateToggler : MonoBehaviour {

    private Camera m_UICameca;

    private Button m_exit;

    private Text m_PauseText;

    void Awake()
    {
        // Needs a UICamera object with a Camera under this object's grandparent, or Awake fails
        // with a null reference.
        m_UICameca = transform.parent.parent.Find("UICamera").GetComponent<Camera>();

        m_exit = transform.Find("exitGame").GetComponent<Button>();
        m_exit.onClick.AddListener(PauseExit);

        m_PauseText = transform.Find("Pausetext").GetComponent<Text>();

    }


    void OnDestroy()
    {
        // Removes the listener added in Awake, along with any others on this button.
        m_exit.onClick.RemoveAllListeners();
    }

    void PauseExit()
    {
        ToggleActive();
    }

    public void ToggleActive()
    {
        // The panel's current visibility decides the direction: shown means paused, so this branch
        // resumes.
        if (this.gameObject.activeSelf)
        {
            AudioMusicManager.Mute(false);
            this.gameObject.SetActive(false);
            PauseGameManager.Instance().ResumeGame();
            vp_GlobalEvent<string, string>.Send("GuideSystemEventName",
                "ClickButton", "resumeGame");
            AudioMusicManager.PlayEffectByID("UI_button");


            AudioMusicManager.isPause = false;
            AudioMusicManager.RecoverAllEffect();
            
            if (m_UICameca.depth != 0)
            {
                m_UICameca.depth = 0;
            }
        }
        else
        {
            AudioMusicManager.Mute(true);
            // Outside Goto-started guides, Android also gets a gamePause call through GlobalData's
            // jaro.
            if (GuideManager.Instance().getCurrStartType() != (int)guide.GuideStartType.Goto &&
                Application.platform == RuntimePlatform.Android)
            {
                GlobalData.Instance.jaro.Call("gamePause");
            }
            AudioMusicManager.PlayEffectByID("UI_button");
            this.gameObject.SetActive(true);

            // In PvP the panel opens but the game keeps running.
            if (!GlobalLevelData.Instance.IsPvp())
            {
                PauseGameManager.Instance().PauseGame();
            }


            AudioMusicManager.isPause = true;
            AudioMusicManager.PauseAllEffect();

            BattleUIManager.Instance.HideEventMask(true,
                BattleUIManager.HideMaskType.E_commom);

            // A point-type guide keeps the UI camera at depth 0; otherwise depth 20 lifts it.
            if (GuideSystem.Instance().isGuideIng() &&
                GuideSystem.Instance().getSpecialType() == (int)SpecialGuideType.Point)
            {


                m_UICameca.depth = 0;
            }
            else
            {
                m_UICameca.depth = 20;
            }
            vp_GlobalEvent<string, string>.Send("GuideSystemEventName",
               "ClickButton", "pauseButton");

            if (GlobalLevelData.Instance.IsGolden())
            {
                m_PauseText.gameObject.SetActive(true);
            }
            else
            {
                m_PauseText.gameObject.SetActive(false);
            }
            vp_GlobalEvent<string, string>.Send("GuideSystemEventName",
                "NowGuideFinish_check1", string.Empty);
        }
    }

    /// <summary>
    /// True when the current guide step's button type in the guide table is ReturnToLobby or
    /// Continue3.
    /// </summary>
    bool GetIsPauseBoardGuide()
    {
        int btnType = guide.Instance().getIntById(GuideManager.Instance().GetCurrentID().ToString(), "button");

        if (btnType == (int)GuideButtonType.ReturnToLobby
            || btnType == (int)GuideButtonType.Continue3)
        {
            return true;
        }

        return false;
    }
}
