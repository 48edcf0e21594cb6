/*
 * Drives one weapon-browse arrow, left or right, chosen by whether the GameObject is named
 * "ButtonWpLeft" or "ButtonWpRight". A click steps the shared WeaponDataManager selection and then
 * broadcasts events. Every arrow listening for WEAPONLEFTRIGHT re-tints itself and dims at the
 * first or last index.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class WeaponChange : MonoBehaviour {
    protected AudioSource m_Audio;
    private Image m_arrowImage;
    Button m_changButton;

    Color m_activeColor;
    Color m_disableColor;
    void Awake() {
        m_Audio = this.GetComponent<AudioSource>();
        m_arrowImage = this.GetComponent<Image>();
        m_changButton = this.GetComponent<Button>();
        m_activeColor = new Color(255f,255f,255f,1f);
        // The alpha is 70/255, about 0.27.
        m_disableColor = new Color(255f,255f,255f,70f/255f);
    }


    void OnEnable() {
        CheckLeftOrRight();
        m_changButton.onClick.AddListener(this.OnPointerClick);
        vp_GlobalEvent.Register(EventName.WEAPONLEFTRIGHT, CheckLeftOrRight);
    }

    void OnDisable() {
        vp_GlobalEvent.Unregister(EventName.WEAPONLEFTRIGHT, CheckLeftOrRight);
        m_changButton.onClick.RemoveAllListeners();
    }

    /// <summary>
    /// Resets to the active tint first. It then dims only the left arrow at index 0, or the right
    /// arrow at WEAPONNUM - 1, the count weponChange last set for the current type.
    /// </summary>
    void CheckLeftOrRight() {
        int id = WeaponDataManager.instance.m_currentUiWeapon;
        m_arrowImage.color = m_activeColor;
        if (id == 0 && gameObject.name.Equals("ButtonWpLeft")) {
            m_arrowImage.color = m_disableColor;
            return;
        }
        else if (id == WeaponDataManager.WEAPONNUM - 1 && gameObject.name.Equals("ButtonWpRight")) {
            m_arrowImage.color = m_disableColor;
            return;
        }
    }

    public void OnPointerClick() {
        if (gameObject.name.Equals("ButtonWpLeft")) {
            WeaponDataManager.instance.weponChange(-1);
        }
        else if (gameObject.name.Equals("ButtonWpRight")) {
            WeaponDataManager.instance.weponChange(1);
        }
        // Sent after weponChange so that listeners read the updated index.
        vp_GlobalEvent.Send(EventName.WEAPONLEFTRIGHT);
        vp_GlobalEvent.Send(EventName.WEAPONUIREFRESH);
        AudioMusicManager.PlayEffectByID("UI_button",m_Audio, 0,false,false);
    }
}
