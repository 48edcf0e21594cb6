/*
 * Switches the loading screen between a default background and a PUBG background. The PUBG image
 * starts hidden, and updateBg activates exactly one of the two images.
 */
using UnityEngine;
using UnityEngine.UI;

public class LoadingImage : MonoBehaviour
{

    public enum Background
    {
        Default,
        PUBG
    }

    private Image m_logBG;
    private Image m_PUBGlogBg;
    private Sprite m_default;
    
    void Awake()
    {
        m_logBG = transform.Find("Panel/ImageBg").GetComponent<Image>();
        m_PUBGlogBg = transform.Find("Panel/PUBGImageBg").GetComponent<Image>();
        m_PUBGlogBg.gameObject.SetActive(false);
    }

    public void updateBg(Background id)
    {
        switch (id){
        case Background.Default:
            m_logBG.gameObject.SetActive(true);
            m_PUBGlogBg.gameObject.SetActive(false);
            break;
        case Background.PUBG:
            m_logBG.gameObject.SetActive(false);
            m_PUBGlogBg.gameObject.SetActive(true);
            break;

        // Unknown values fall back to the default background.
        default:
            m_logBG.gameObject.SetActive(true);
            m_PUBGlogBg.gameObject.SetActive(false);
            break;
        }
        // Resets the global choice, so the next loading screen shows the default unless a caller
        // sets the id again.
        GlobalData.LoadingImageId = LoadingImage.Background.Default;
    }
}
