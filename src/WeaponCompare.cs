/*
 * Switches the weapon stat comparison mode when its button, identified by GameObject name, is
 * pressed; the name is cached in Start, so renames after Start are ignored.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class WeaponCompare : MonoBehaviour, IPointerDownHandler {


    public string m_objName = string.Empty;

    void Start() {
        m_objName = gameObject.name;
    }

    public void OnPointerDown(PointerEventData eventData) {
        AudioMusicManager.PlayEffectByID("UI_button");
        if (m_objName.Equals("ButtonMaxComp")) {
            WeaponDataManager.instance.weaponChangeCompareMode(WeaponDataManager.WEAPONCOMPAREMAX);
        }
        else if (m_objName.Equals("ButtonLevelComp")) {
            WeaponDataManager.instance.weaponChangeCompareMode(WeaponDataManager.WEAPONCOMPARELEVEL);
        }

    }
}
