/*
 * Handles a press on one weapon category tab, chosen by the GameObject's name: ImageWep0 lists all
 * weapons, ImageWep1 to ImageWep3 switch to types 0 to 2 and jump to the equipped weapon's index,
 * and ImageWep4 shows an image that fades out. Each press plays a button sound and sends refresh
 * and guide events. While enabled, a red marker follows player data changes, and on
 * WEAPONTYPECHANGE the tab whose m_typeId matches the current type moves a shared highlight above
 * itself.
 */
using DG.Tweening; using UnityEngine; using UnityEngine.UI; using System.Collections; using System.Collections.Generic; using System; using UnityEngine.EventSystems; public class WeaponchangeType : MonoBehaviour, IPointerDownHandler {
    private bool m_showNoOpen = false;
    private Image m_noOpenGun = null;
    private float m_imageAlpha = 1.0f;
    public int m_typeId;
    private GameObject m_redState = null;
    /// <summary>
    /// Static and shared by all tabs, but found only in ImageWep1's Awake; isOnLight checks for
    /// null before using it.
    /// </summary>
    private static GameObject m_imageLight;
    protected AudioSource m_Audio;
    // Use this for initialization
    void Awake() {
        m_Audio = transform.gameObject.GetComponent<AudioSource>();
        if (gameObject.name.Equals("ImageWep1"))m_imageLight = GameObject.Find("ImageWep11");
        else if (gameObject.name.Equals("ImageWep2")) {
            // Each of ImageWep2 to ImageWep4 looks up its own image and starts it hidden; only
            // ImageWep4 ever shows it.
            m_noOpenGun = GameObject.Find("ImageSniperGun").GetComponent<Image>();
            m_noOpenGun.enabled = false;
        } else if (gameObject.name.Equals("ImageWep3")) {
            m_noOpenGun = GameObject.Find("ImageSanDangGun").GetComponent<Image>();
            m_noOpenGun.enabled = false;
        } else if (gameObject.name.Equals("ImageWep4")) {
            m_noOpenGun = GameObject.Find("ImageMachineGun").GetComponent<Image>();
            m_noOpenGun.enabled = false;
        }
        // The UpIdentify child is required, since OnChange uses it without a null check.
        m_redState = transform.FindChild("UpIdentify").gameObject;
        // Registered in Awake and removed in OnDestroy, so a disabled tab still moves the
        // highlight.
        vp_GlobalEvent.Register(EventName.WEAPONTYPECHANGE, isOnLight);
    }
    void Start() { }
    void OnEnable() {
        // Subscribes and refreshes at once, so the marker is right when the tab appears.
        m_Audio.clip = null; vp_GlobalEvent.Register(EventName.PLAYERDATACHANGE, OnChange); OnChange();
    }
    void OnDisable() {
        m_Audio.clip = null; vp_GlobalEvent.Unregister(EventName.PLAYERDATACHANGE, OnChange);
    }
    void OnChange() {
        // The last type index, WEAPON_TYPE_NUM - 1, never shows the marker; other types show it
        // when an upgrade is available.
        if (m_typeId != WeaponDataManager.WEAPON_TYPE_NUM - 1) { if (WeaponDataManager.instance.IsWeaponTypeUp(m_typeId)) m_redState.SetActive(true); else m_redState.SetActive(false); } else m_redState.SetActive(false);
    }
    void Update() {
        if (m_showNoOpen) {
            // Fades by 0.01 per frame, so from 1.0 it takes about 100 frames, depending on frame
            // rate.
            m_imageAlpha -= 0.01f;
            m_noOpenGun.color = new Color(255, 255, 255, m_imageAlpha);
            if (m_imageAlpha <= 0) {
                m_showNoOpen = false; m_imageAlpha = 255; m_noOpenGun.enabled = false;
            }
        }
    }
    public void OnPointerDown(PointerEventData eventData) {
        if (gameObject.name.Equals("ImageWep0")) {
            WeaponDataManager.instance.m_showAllWeapon = true; WeaponDataManager.instance.weponChangeType(0);
        } else if (gameObject.name.Equals("ImageWep1")) {
            WeaponDataManager.instance.m_showAllWeapon = false; WeaponDataManager.instance.weponChangeType(0);
            // The type slot comes from the weapon id: 12345 / 1000 = 12, % 100 = 12, minus 1 gives
            // index 11; ids below 1000 give -1 and no jump.
            int index = PlayerDataManager.GetInstance().GetFirstWeaponIDs() / 1000 % 100 - 1;
            if (index >= 0) WeaponDataManager.instance.weaponGotoIndex(index);
        } else if (gameObject.name.Equals("ImageWep2")) {
            WeaponDataManager.instance.m_showAllWeapon = false; WeaponDataManager.instance.weponChangeType(1);
            int index = PlayerDataManager.GetInstance().GetSecondWeaponIDs() / 1000 % 100 - 1;
            if (index >= 0)WeaponDataManager.instance.weaponGotoIndex(index);
            // Only the ImageWep2 tab reports this guide step as finished.
            vp_GlobalEvent<int>.Send("GUIDE_FINISH", 57);
        } else if (gameObject.name.Equals("ImageWep3")) {
            WeaponDataManager.instance.m_showAllWeapon = false; WeaponDataManager.instance.weponChangeType(2);
            int index = PlayerDataManager.GetInstance().GetThirdWeaponIDs() / 1000 % 100 - 1;
            if (index >= 0) WeaponDataManager.instance.weaponGotoIndex(index);
        } else if (gameObject.name.Equals("ImageWep4")) {
            m_showNoOpen = true; m_imageAlpha = 1.0f; m_noOpenGun.enabled = true; m_noOpenGun.color = new Color(255, 255, 255, 1f);
        }
        #region 播放声音
        if (m_Audio != null) { m_Audio.loop = false; m_Audio.Play(); }
        AudioMusicManager.PlayEffectByID("UI_button", m_Audio);
        #endregion 播放声音	
        // These events go out after every press, including ImageWep4's, which changes no weapon
        // type.
        vp_GlobalEvent.Send(EventName.WEAPONUIREFRESH);
        vp_GlobalEvent.Send(EventName.WEAPONLEFTRIGHT);
        vp_GlobalEvent<int>.Send("GUIDE_START", 66);
    }
    public void isOnLight() {
        // Places the highlight 8 units above the matching tab.
        if (WeaponDataManager.instance.m_currentWeaponType == m_typeId) { if (m_imageLight != null) m_imageLight.transform.localPosition = this.gameObject.transform.localPosition + new Vector3(0, 8, 0); }
    }
    void OnDestroy() {
        vp_GlobalEvent.Unregister(EventName.WEAPONTYPECHANGE, isOnLight);
    }
}
