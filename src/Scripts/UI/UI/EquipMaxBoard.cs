/*
 * Popup shown when a piece of equipment is at its maximum level. Its single button closes it by
 * removing the parent object through the popup manager and playing the button sound.
 */
using UnityEngine;
using UnityEngine.UI;

public class EquipMaxBoard : MonoBehaviour {
    private Button closeButton;

    void Awake() {
        closeButton = transform.Find("PanelBg/panel/shopSure").GetComponent<Button>();
        closeButton.onClick.AddListener(CloseBoard);
        transform.localScale = Vector3.one;
    }

    public void CloseBoard() {
        PopUiManager.GetInstance().RemovePopUI(transform.parent.gameObject); 
        AudioMusicManager.PlayEffectByID("UI_button");
    }
}
