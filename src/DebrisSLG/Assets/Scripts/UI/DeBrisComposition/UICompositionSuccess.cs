/*
 * Fills in the popup shown after a weapon is composed. Awake finds the weapon image, the star
 * icons and the close button under CompositionSuccess, and makes the close button destroy the
 * whole popup object. UpdateUI looks up the weapon's picture name and top star count, hides the
 * extra stars, sets the sprite at native size and plays a sound.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
public class UICompositionSuccess : MonoBehaviour {
    private Image weaponImage;
    private Transform[] starArray;
    private Button closeButton;
    void Awake()
    {
		weaponImage = transform.Find("CompositionSuccess/weaponImage").GetComponent<Image>();
        starArray = transform.Find("CompositionSuccess/start").GetComponentsInChildren<Transform>();
        closeButton = transform.Find("CompositionSuccess/closeButton").GetComponent<Button>();
        closeButton.onClick.AddListener(CloseWindow);
    }
    public void UpdateUI(int weaponID)
    {
        string softName = wpnConfig.Instance().getById(weaponID.ToString(), "wpn_config");
        int star = wpnConfig.Instance().getIntById(weaponID.ToString(), "highest_star");
        for (int i = 0; i < starArray.Length; i++)
        {
            // GetComponentsInChildren also returns the "start" container itself at index 0, so
            // with highest_star 3 indices 0 to 3 stay on: the container plus three stars.
            if (i>star)
            {
                 starArray[i].gameObject.SetActive(false);
            }
        }
        weaponImage.sprite = IconManager.Instance.GetSpriteByImgName(softName);
        weaponImage.SetNativeSize();

        AudioMusicManager.PlayEffectByID("UI_levelup_wpn");
    }
    private void CloseWindow()
    {
        DestroyImmediate(gameObject);
    }
}
