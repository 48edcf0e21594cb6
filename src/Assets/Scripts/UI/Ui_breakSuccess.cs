/*
 * Plays a "break success" panel after a weapon's star cap is raised. ShowBoard reads the new cap
 * from the wpn_star table and resets the panel. It then schedules two delayed steps through
 * TimerUtil: the star row at 0.1 s and the close-button entrance at 1 s. The weapon image slides
 * and fades in at the same time. The bright and dark star sprites are taken once in Awake from the
 * star row's own images and reused by ShowStar.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class UIBreakSuccess : MonoBehaviour
{
    private Image weaponImage;
    private Image[] starArray;

    private Image m_weaponImage;
    private Button m_closeButton;
    private Image m_closeBgImage;
    private Image m_closeFgImage;
    private Transform m_breakSuccessTrans;
    private Text m_content;
    private int m_current;
    private int m_maxStar = 10;
    private Sprite m_Starbright;
    private Sprite m_Stardark;

    private GameObject effect;

    private void Awake()
    {
        m_breakSuccessTrans = transform.Find("BreakSuccess");

        // GetComponentsInChildren also returns an Image on the "start" object itself if it has
        // one. That is why the bright sprite is read from index 1 and the dark one from the last
        // entry.
        starArray = transform.Find("BreakSuccess/start").GetComponentsInChildren<Image>();
        m_Starbright = starArray[1].GetComponent<Image>().sprite;
        m_Stardark = starArray[starArray.Length - 1].GetComponent<Image>().sprite;
        m_weaponImage = transform.Find("BreakSuccess/weaponImage").GetComponent<Image>();
        m_closeButton = transform.Find("BreakSuccess/closeButton").GetComponent<Button>();
        m_closeBgImage = m_closeButton.GetComponent<Image>();
        m_closeFgImage = m_closeButton.transform.Find("Image").GetComponent<Image>();
        m_content = transform.Find("BreakSuccess/content").GetComponent<Text>();
        m_closeButton.onClick.AddListener(CloseBoard);
    }

    private void CloseBoard()
    {
        gameObject.SetActive(false);
    }
    /// <summary>
    /// Only sst is read: its Star is the current star count and its ID and star form the table key.
    /// nst is not used.
    /// </summary>
    public void ShowBoard(ST_WEAPON nst, ST_WEAPON sst)
    {
        gameObject.SetActive(true);

        m_current = (int)sst.Star;
        // Key is "ID_star", e.g. ID 3001 at star 5 looks up "3001_5" in the highest_star column.
        m_maxStar = wpn_star.Instance().getIntById((sst.ID + "_" + m_current).ToString(), "highest_star");

        // A zero-duration tween sets the scale to 1 immediately, undoing any scale left from a
        // previous showing.
        m_breakSuccessTrans.DOScale(1.0f, 0.0f);
        m_weaponImage.sprite = IconManager.Instance.GetSpriteByImgName(sst.PicName);
        m_weaponImage.SetNativeSize();
        // All stars are hidden until ShowStar runs 0.1 s later.
        for (int i = 0; i < starArray.Length; i++)
        {
            starArray[i].gameObject.SetActive(false);
        }
        m_content.text = string.Format("枪械最高星级升为{0}星", m_maxStar);

        TimerUtil.In(0.1f, ShowStar);
        // The image's layout position is saved, the image is snapped to the anchor origin, and it
        // slides back over 1.5 s while fading from transparent over 2 s.
        Vector3 imgPos = m_weaponImage.rectTransform.anchoredPosition3D;
        m_weaponImage.rectTransform.anchoredPosition3D = Vector3.zero;
        m_weaponImage.rectTransform.DOAnchorPos3D(imgPos, 1.5f);
        m_weaponImage.color = new Color(1, 1, 1, 0);
        m_weaponImage.DOFade(1, 2);

        // Both close-button images start fully transparent so the button stays invisible until
        // ShowCloseButton fades it in 1 s later.
        m_closeBgImage.color = new Color(1, 1, 1, 0);
        m_closeFgImage.color = new Color(1, 1, 1, 0);
        TimerUtil.In(1f, ShowCloseButton);
    }
    private void ShowCloseButton()
    {
        Vector3 closeBgPos = m_closeBgImage.rectTransform.anchoredPosition3D;
        // Starts 165 units below the origin and slides up to its saved position over 2 s while
        // both images fade in.
        m_closeBgImage.rectTransform.anchoredPosition3D = new Vector3(0, -165, 0);
        m_closeBgImage.rectTransform.DOAnchorPos3D(closeBgPos, 2.0f);
        m_closeBgImage.DOFade(1, 2);
        m_closeFgImage.DOFade(1, 2);
    }
    /// <summary>
    /// Example with m_current 3 and m_maxStar 5: indices 0–2 get the bright sprite, 3 onward get
    /// the dark one, and indices above 5 are hidden again, so indices 0–5 stay visible.
    /// </summary>
    private void ShowStar()
    {
        for (int i = 0; i < starArray.Length; i++)
        {
            starArray[i].gameObject.SetActive(true);
            if (starArray[i].GetComponent<Image>())
            {
                if (i < m_current)
                {
                    starArray[i].sprite = m_Starbright;
                }
                else
                {
                    starArray[i].sprite = m_Stardark;
                }
                if (i > m_maxStar)
                {
                    starArray[i].gameObject.SetActive(false);
                }
            }
        }
    }
}
