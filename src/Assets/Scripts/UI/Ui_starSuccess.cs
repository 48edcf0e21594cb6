/*
 * Plays a "star up success" panel comparing a weapon's stats before and after gaining a star.
 * ShowBoard fills the current and next columns and hides every star. After 0.1 s, ShowStar reveals
 * the first nst.Star stars and attaches a particle effect to the last one. The weapon image slides
 * and fades in, and after 1 s the close button rises and fades in. m_stari and m_maxStar are state
 * shared between ShowBoard and the delayed ShowStar, so ShowBoard must reset them before the timer
 * fires.
 */
using DG.Tweening;
using DG.Tweening.Plugins;
using UnityEngine;
using UnityEngine.UI;

public class UIStarSuccess : MonoBehaviour
{
    private Image weaponImage;
    private Image[] starArray;

    private Text m_curStar;
    private Text m_nextStar;

    private Text m_curCE;
    private Text m_curAttack;
    private Text m_curPenetrate;
    private Text m_curCrit;
    private Text m_curFireRate;
    private Text m_curMagazineSize;
    private Text m_curReloadSpeed;
    private Text m_curAccuracy;
    private Text m_curRecoil;

    private Text m_nextCE;
    private Text m_nextAttack;
    private Text m_nextPenetrate;
    private Text m_nextCrit;
    private Text m_nextFireRate;
    private Text m_nextMagazineSize;
    private Text m_nextReloadSpeed;
    private Text m_nextAccuracy;
    private Text m_nextRecoil;

    private Image m_weaponImage;
    private Button m_closeButton;
    private Image m_closeBgImage;
    private Image m_closeFgImage;
    private Transform m_starSuccessTrans;
    private int m_maxStar = 10;

    /// <summary>
    /// Index of the next star ShowStar will reveal; ShowBoard resets it to 0.
    /// </summary>
    private int m_stari;

    private GameObject effect;

    private void Awake()
    {
        m_starSuccessTrans = transform.Find("StarSuccess");

        m_curStar = transform.Find("StarSuccess/Star/curText").GetComponent<Text>();

        m_curCE = transform.Find("StarSuccess/PanelAll/CE/Text").GetComponent<Text>();
        m_curAttack = transform.Find("StarSuccess/PanelAll/Attack/Text").GetComponent<Text>();
        m_curPenetrate = transform.Find("StarSuccess/PanelAll/Penetrate/Text").GetComponent<Text>();
        m_curCrit = transform.Find("StarSuccess/PanelAll/Crit/Text").GetComponent<Text>();
        m_curFireRate = transform.Find("StarSuccess/PanelAll/FireRate/Text").GetComponent<Text>();
        m_curMagazineSize = transform.Find("StarSuccess/PanelAll/MagazineSize/Text").GetComponent<Text>();
        m_curReloadSpeed = transform.Find("StarSuccess/PanelAll/ReloadSpeed/Text").GetComponent<Text>();
        m_curAccuracy = transform.Find("StarSuccess/PanelAll/Accuracy/Text").GetComponent<Text>();
        m_curRecoil = transform.Find("StarSuccess/PanelAll/Recoil/Text").GetComponent<Text>();

        m_nextStar = transform.Find("StarSuccess/Star/nextText").GetComponent<Text>();

        m_nextCE = transform.Find("StarSuccess/PanelAll/CE/nextText").GetComponent<Text>();
        m_nextAttack = transform.Find("StarSuccess/PanelAll/Attack/nextText").GetComponent<Text>();
        m_nextPenetrate = transform.Find("StarSuccess/PanelAll/Penetrate/nextText").GetComponent<Text>();
        m_nextCrit = transform.Find("StarSuccess/PanelAll/Crit/nextText").GetComponent<Text>();
        m_nextFireRate = transform.Find("StarSuccess/PanelAll/FireRate/nextText").GetComponent<Text>();
        m_nextMagazineSize = transform.Find("StarSuccess/PanelAll/MagazineSize/nextText").GetComponent<Text>();
        m_nextReloadSpeed = transform.Find("StarSuccess/PanelAll/ReloadSpeed/nextText").GetComponent<Text>();
        m_nextAccuracy = transform.Find("StarSuccess/PanelAll/Accuracy/nextText").GetComponent<Text>();
        m_nextRecoil = transform.Find("StarSuccess/PanelAll/Recoil/nextText").GetComponent<Text>();

        starArray = transform.Find("StarSuccess/start").GetComponentsInChildren<Image>();
        m_weaponImage = transform.Find("StarSuccess/weaponImage").GetComponent<Image>();
        m_closeButton = transform.Find("StarSuccess/closeButton").GetComponent<Button>();
        m_closeBgImage = m_closeButton.GetComponent<Image>();
        m_closeFgImage = m_closeButton.transform.Find("Image").GetComponent<Image>();
        m_closeButton.onClick.AddListener(CloseBoard);
    }

    private void CloseBoard()
    {
        gameObject.SetActive(false);
    }
    /// <summary>
    /// st supplies the current stats and nst the next stats and star count. sst supplies the
    /// picture and the current star number shown.
    /// </summary>
    public void ShowBoard(ST_WEAPON st, ST_WEAPON nst, ST_WEAPON sst)
    {
        m_stari = 0;
        m_maxStar = (int)nst.Star;

        gameObject.SetActive(true);

        // A zero-duration scale tween resets the panel to full size immediately.
        m_starSuccessTrans.DOScale(1.0f, 0.0f);
        m_weaponImage.sprite = IconManager.Instance.GetSpriteByImgName(sst.PicName);
        m_weaponImage.SetNativeSize();

        // The current star label reads sst.Star, while the current stat column reads st.
        m_curStar.text = sst.Star.ToString();
        m_curCE.text = st.CE.ToString();
        m_curAttack.text = st.Attack.ToString();
        // Penetrate and Crit are fractions shown as percentages with two decimals, e.g. 0.125
        // becomes "12.50%".
        m_curPenetrate.text = ((float)st.Penetrate * 100f).ToString("F2") + "%";
        m_curCrit.text = ((float)st.Crit * 100f).ToString("F2") + "%";
        m_curFireRate.text = st.FireRate.ToString();
        m_curMagazineSize.text = st.MagazineSize.ToString();
        m_curReloadSpeed.text = st.ReloadSpeed.ToString();
        m_curAccuracy.text = st.Accuracy.ToString();
        m_curRecoil.text = st.Recoil.ToString();

        m_nextStar.text = nst.Star.ToString();
        m_nextCE.text = nst.CE.ToString();
        m_nextAttack.text = nst.Attack.ToString();
        m_nextPenetrate.text = ((float)nst.Penetrate * 100f).ToString("F2") + "%";
        m_nextCrit.text = ((float)nst.Crit * 100f).ToString("F2") + "%";
        m_nextFireRate.text = nst.FireRate.ToString();
        m_nextMagazineSize.text = nst.MagazineSize.ToString();
        m_nextReloadSpeed.text = nst.ReloadSpeed.ToString();
        m_nextAccuracy.text = nst.Accuracy.ToString();
        m_nextRecoil.text = nst.Recoil.ToString();

        // Every star is hidden first so a shorter row from a previous showing does not linger.
        for (int i = 0; i < starArray.Length; i++)
        {
            starArray[i].gameObject.SetActive(false);
        }

        // Stars appear 0.1 s after opening.
        TimerUtil.In(0.1f, ShowStar);

        // The image's layout position is saved, it is snapped to the anchor origin, and it slides
        // back over 1.5 s while fading in over 2 s.
        Vector3 imgPos = m_weaponImage.rectTransform.anchoredPosition3D;
        m_weaponImage.rectTransform.anchoredPosition3D = Vector3.zero;
        m_weaponImage.rectTransform.DOAnchorPos3D(imgPos, 1.5f);
        m_weaponImage.color = new Color(1, 1, 1, 0);
        m_weaponImage.DOFade(1, 2);

        // The close button starts transparent and becomes visible only once ShowCloseButton runs 1
        // s later.
        m_closeBgImage.color = new Color(1, 1, 1, 0);
        m_closeFgImage.color = new Color(1, 1, 1, 0);
        TimerUtil.In(1f, ShowCloseButton);
    }

    private void ShowCloseButton()
    {
        Vector3 closeBgPos = m_closeBgImage.rectTransform.anchoredPosition3D;
        // Starts 165 units below the origin, then rises to its saved position over 2 s while
        // fading in.
        m_closeBgImage.rectTransform.anchoredPosition3D = new Vector3(0, -165, 0);
        m_closeBgImage.rectTransform.DOAnchorPos3D(closeBgPos, 2.0f);
        m_closeBgImage.DOFade(1, 2);
        m_closeFgImage.DOFade(1, 2);
    }
    /// <summary>
    /// Recurses once per star within the same frame, so all stars appear together. With m_maxStar 3
    /// it reveals indices 0, 1 and 2, then returns at m_stari 3. With m_maxStar 0 it returns at
    /// once.
    /// </summary>
    private void ShowStar()
    {
        if (m_stari > (m_maxStar - 1))
        {
            return;
        }
        Transform starTrans = this.starArray[m_stari].transform;

        // Each revealed star image is passed to WeaponDataManager.SetStars together with the new
        // star count.
        WeaponDataManager.instance.SetStars(starArray[m_stari], m_maxStar);
        starTrans.gameObject.SetActive(true);
        // Only the last revealed star gets the effect. It is loaded from Resources once and then
        // re-parented on later showings.
        if (m_stari == (m_maxStar - 1))
        {
            if (effect == null)
            {
                effect = Instantiate(Resources.Load("effect/ef_shengxing_xingxingchuxian")) as GameObject;
            }
            // worldPositionStays false keeps the effect's local offset relative to the new star.
            effect.transform.SetParent(starTrans, false);
        }
        // Advancing before the recursive call makes the next call handle the next star and
        // eventually reach the stop check.
        m_stari++;
        ShowStar();
    }
}
