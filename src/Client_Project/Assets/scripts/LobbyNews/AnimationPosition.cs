/*
 * Slides lobby panels out of view and back in with DOTween tweens. On first use, zAwake finds the
 * child RectTransforms by path and records their resting anchored positions. PlayButtomAnim tweens
 * the panels away from those positions and hides the bottom menu. RestButtomAnim snaps the panels
 * to the same offset positions and tweens them back. Reset also blocks touches through GuideSystem
 * for one duration, then sends the guide system's "EnterUI" event.
 */
using DG.Tweening;
using UnityEngine;

public class AnimationPosition : MonoBehaviour
{
    // 移动时间
    public float duration;
    private RectTransform m_present;
    private Vector3 m_posPresent;

    // 优惠礼包
    private RectTransform m_btmMenu;
    private RectTransform sbGiftGo;
    private Vector3 m_posSBGift;

    // 活动
    private RectTransform Activity;
    private Vector3 m_posActivity;

    // 简化信息
    private RectTransform BriefInformation;
    private Vector3 m_posBriefInformation;

    private Transform m_DroneButton;

    private SelectModeUI m_selectMode;

    /// <summary>
    /// Set by zAwake so the resting positions are read only once. If they were read while a panel
    /// sat at an offset, the offsets would build on each other.
    /// </summary>
    private bool m_isAwake;

    /// <summary>
    /// Runs lazily from both animation methods. Every Find path must exist under this transform, or
    /// the later calls throw on a null reference.
    /// </summary>
    private void zAwake()
    {
        m_isAwake = true;
        m_present = transform.Find("PopGift/PanelPresent") as RectTransform;
        m_posPresent = m_present.anchoredPosition3D;

        m_btmMenu = transform.Find("PanelBtm") as RectTransform;
        sbGiftGo = transform.Find("PopGift/SBGift") as RectTransform;
        m_posSBGift = sbGiftGo.anchoredPosition3D;

        Activity = transform.Find("PopGift/PhoneGift") as RectTransform;
        m_posActivity = Activity.anchoredPosition3D;

        BriefInformation = transform.Find("BriefInformation") as RectTransform;
        m_posBriefInformation = BriefInformation.anchoredPosition3D;

        m_selectMode = transform.Find("SelectMode").GetComponent<SelectModeUI>();
        m_DroneButton = transform.Find("BriefInformation/DroneButton");

    }

    /// <summary>
    /// Tweens the panels back in and blocks input until the tweens finish, which takes duration
    /// seconds.
    /// </summary>
    public void Reset()
    {
        RestButtomAnim();
        GuideSystem.ShieldTouch();
        // Runs after the same duration the tweens use, so touches come back and the guide event
        // fires once the panels have settled.
        TimerUtil.In(duration, () =>
        {
            GuideSystem.NoShieldTouch();
            vp_GlobalEvent<string, string>.Send("GuideSystemEventName", "EnterUI", "mainUI");
        });
    }

    static TimerUtil.Callback asm;

    public void Play(DG.Tweening.TweenCallback action = null)
    {
        PlayButtomAnim(action);
    }

    public void PlayWeaponAnim()
    {
    }

    public void ResetWeaponAnim()
    {
    }

    public void PlayButtomAnim(DG.Tweening.TweenCallback action = null)
    {
        if (!m_isAwake)
            zAwake();
        // The drone button is hidden as the exit starts.
        m_DroneButton.gameObject.SetActive(false);

        m_selectMode.PlayExitAnimation();

        if (action != null)
        {
            // The optional callback is attached only to this tween, so it runs when the SBGift
            // slide ends. With x = 200, that panel slides to x = 400.
            sbGiftGo.DOAnchorPos3D(new Vector3(m_posSBGift.x * 2, m_posSBGift.y, m_posSBGift.z), duration).OnComplete(action);
        }
        else
        {
            sbGiftGo.DOAnchorPos3D(new Vector3(m_posSBGift.x * 2, m_posSBGift.y, m_posSBGift.z), duration);
        }

        m_btmMenu.gameObject.SetActive(false);
        m_present.DOAnchorPos3D(new Vector3(m_posPresent.x * 2, m_posPresent.y, m_posPresent.z), duration);
        // The phone gift panel moves vertically instead. A y of 80 becomes 400.
        Activity.DOAnchorPos3D(new Vector3(m_posActivity.x, m_posActivity.y * 5, m_posActivity.z), duration);

        // The brief info panel drops 300 units below its resting y.
        BriefInformation.DOAnchorPos3D(new Vector3(m_posBriefInformation.x, m_posBriefInformation.y - 300, m_posBriefInformation.z), duration);
    }

    public void RestButtomAnim()
    {
        if (!m_isAwake)
            zAwake();

        m_selectMode.PlayEnterAnimation();

        // m_present is placed at its own resting position, so its tween ends where it starts and
        // it does not visibly slide.
        m_present.anchoredPosition3D = new Vector3(m_posPresent.x, m_posPresent.y, m_posPresent.z);
        m_present.DOAnchorPos3D(m_posPresent, duration);

        // Each panel starts from the same offset PlayButtomAnim moves it to, so entry mirrors
        // exit.
        sbGiftGo.anchoredPosition3D = new Vector3(m_posSBGift.x * 2, m_posSBGift.y, m_posSBGift.z);
        sbGiftGo.DOAnchorPos3D(m_posSBGift, duration);

        Activity.anchoredPosition3D = new Vector3(m_posActivity.x, m_posActivity.y * 5, m_posActivity.z);
        Activity.DOAnchorPos3D(m_posActivity, duration);

        m_btmMenu.gameObject.SetActive(true);

        BriefInformation.anchoredPosition3D = new Vector3(m_posBriefInformation.x, m_posBriefInformation.y - 300, m_posBriefInformation.z);
        BriefInformation.DOAnchorPos3D(m_posBriefInformation, duration);
    }
}
