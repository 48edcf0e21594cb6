/*
 * Shows or hides a background panel and a player panel in response to global events, and swaps the
 * background sprite between two named images. Handlers are registered in Awake and removed in
 * OnDestroy, so the object reacts only while it exists.
 */
using UnityEngine;
using UnityEngine.UI;

public class Background3DUI : MonoBehaviour {

    GameObject bgGo;
    Image m_Bg;
    GameObject playerGo;

    void Awake()
    {
        bgGo = transform.Find("PanelBg").gameObject;
        m_Bg = bgGo.transform.GetComponent<Image>();
        playerGo = transform.Find("playerPanel").gameObject;

        vp_GlobalEvent.Register(EventName.SHOWBACKGROUND_3D, OnShow);
        vp_GlobalEvent.Register(EventName.HIDEBACKGROUND_3D, OnHide);
        vp_GlobalEvent.Register(EventName.CHANGEPUBGBG, OnChangePUNGBg);
        vp_GlobalEvent.Register(EventName.BACKOLDBG, OnBackOldBg);
    }

    void OnDestroy()
    {
        // Each Register in Awake is paired here, so the global events stop holding these handlers
        // once the component is destroyed.
        vp_GlobalEvent.Unregister(EventName.SHOWBACKGROUND_3D, OnShow);
        vp_GlobalEvent.Unregister(EventName.HIDEBACKGROUND_3D, OnHide);
        vp_GlobalEvent.Unregister(EventName.CHANGEPUBGBG, OnChangePUNGBg);
        vp_GlobalEvent.Unregister(EventName.BACKOLDBG, OnBackOldBg);
    }

    void OnShow()
    {
        // activeInHierarchy is also false when a parent is inactive, so SetActive can run here on
        // an object whose own flag is already set.
        if (!bgGo.activeInHierarchy)
        {
            bgGo.SetActive(true);
        }

        if (!playerGo.activeInHierarchy)
        {
            playerGo.SetActive(true);
        }
    }

    void OnHide()
    {
        if (bgGo.activeInHierarchy)
        {
            bgGo.SetActive(false);
        }

        if (playerGo.activeInHierarchy)
        {
            playerGo.SetActive(false);
        }
    }

    void OnChangePUNGBg()
    {
        m_Bg.sprite = IconManager.Instance.GetSpriteByImgName("PUBGUI/PUNGBg");
    }

    void OnBackOldBg()
    {
        m_Bg.sprite = IconManager.Instance.GetSpriteByImgName("Mainui/bg_mian");
    }
	
}
