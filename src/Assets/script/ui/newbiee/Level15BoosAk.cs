/*
 * Adds a one-time mid-fight prompt to a boss. When the boss first drops below half health, it
 * pauses the game and shows a tip canvas. Clicking the tip button resumes play, sends a guide
 * award event and destroys the canvas. Separately, a SENDPOP event opens the VIP popup.
 */
using UnityEngine;
using UnityEngine.UI;

public class Level15BoosAk : MonoBehaviour
{
    private EnemyModel m_model;
    private bool m_ak;
    private GameObject m_guid;
    private Text m_text;
    private Button m_bu;

	void Awake () 
    {
        m_model = GetComponent<EnemyModel>();
        m_guid = Instantiate(Resources.Load("common/TipCanvas")) as GameObject;
        m_guid.SetActive(false);
        m_text = m_guid.transform.Find("TipButton/systemBoard/boardText").GetComponent<Text>();
        m_bu = m_guid.transform.Find("TipButton").GetComponent<Button>();
        // The listener is removed in SendGun before the canvas is destroyed, so one click handles
        // the whole prompt.
        m_bu.onClick.AddListener(SendGun);
        vp_GlobalEvent.Register(EventName.SENDPOP, SendPop);
	}

    private void OnDestroy()
    {
        vp_GlobalEvent.Unregister(EventName.SENDPOP, SendPop);
    }

    private void SendPop()
    {
        PopUiManager.GetInstance().ShowPopUI(PopUiManager.EN_PopType.e_Vip, true);
    }

    private void LateUpdate()
    {
        // m_ak latches after the prompt is shown, so the pause and tip happen only once per boss.
        if (m_ak)
        {
            return;
        }
        if (m_model.Enemy_CurrentHp < 0.5f * m_model.enemy_HP)
        {
            PauseGameManager.Instance().PauseGame();
            m_text.text = "BOSS太强，体验下M4A1吧！";
            m_guid.SetActive(true);
            m_ak = true;
        }
    }

    private void SendGun()
    {
        PauseGameManager.Instance().ResumeGame();
        // The three integers are passed as given to whatever handles SENDGUIDEAWARD.
        vp_GlobalEvent<int, int, int>.Send(EventName.SENDGUIDEAWARD, 1, 2, 1);
        m_bu.onClick.RemoveListener(SendGun);
        Destroy(m_guid);        
    }
}
