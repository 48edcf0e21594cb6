/*
 * Shows a popup panel that, in the "PlayScene_" scene, pauses the game and freezes its animation,
 * and animates normally elsewhere; RemoveSelf clears the show flag and removes the parent popup.
 */
using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;

public class DroneBoard : MonoBehaviour {

    Animation m_anim;
    void Awake()
    {
        m_anim = transform.Find("PanelBg").GetComponent<Animation>();
    }
    void OnEnable()
    {
        if (GlobalLevelData.Instance.m_curScene.Equals("PlayScene_"))
        {
            PauseGameManager.Instance().PauseGame();
            // m_anim is null when PanelBg has no Animation component.
            if (m_anim != null)
                m_anim.enabled = false;
        }
        else
        {
            if (m_anim != null)
                m_anim.enabled = true;
        }
    }


    /// <summary>
    ///  移除自身
    /// </summary>
    public void RemoveSelf()
    {
        GlobalData.m_showDroneBoard = (ObscuredBool)false;
        // The parent object is removed, not just this panel.
        PopUiManager.GetInstance().RemovePopUI(transform.parent.gameObject);
        AudioMusicManager.PlayEffectByID("UI_button");      ///按钮点击音效
    }
}
