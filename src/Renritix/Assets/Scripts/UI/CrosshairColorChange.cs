/*
 * Crosshair root controller. Awake subscribes to game events, and Start caches the crosshair
 * images by fixed child paths. crossHair tints the crouch, fire and grenade images, and snipe
 * aiming swaps the fire crosshair for the sniper one. The aim effect follows SET_ZHUNXIN, and
 * winning the game hides the whole root.
 */
using UnityEngine;
using UnityEngine.UI;

public class CrosshairColorChange : MonoBehaviour
{

    private Image m_crouchSprite;
    private Image m_fireLeftSprite;
    private Image m_fireRightSprite;
    private Image m_fireUpSprite;
    private Image m_fireDownSprite;
    private Image m_grenadeCrossHair;
    private GameObject m_zhunxin;
    private Transform m_fireCrossHair;
    private Transform m_snipeCrossHair;

	// Use this for initialization
	void Start () {
        m_crouchSprite = transform.Find("CrouchCrosshair/crossHairImage").GetComponent<Image>();
        m_grenadeCrossHair = transform.Find("CrouchCrosshair/grenadesProgress").GetComponent<Image>();
        m_zhunxin = transform.Find("CrouchCrosshair/grenadesProgress/ef_zhunxin_texiao").gameObject;

        Transform trans2 = transform.Find("FireCrosshair/CrosshairImage");
        m_fireLeftSprite = trans2.Find("crossFireLeft").GetComponent<Image>();
        m_fireRightSprite = trans2.Find("crossFireRight").GetComponent<Image>();
        m_fireUpSprite = trans2.Find("crossFireUp").GetComponent<Image>();
        m_fireDownSprite = trans2.Find("crossFireDown").GetComponent<Image>();
        m_fireCrossHair = transform.Find("FireCrosshair/CrosshairImage");
        m_snipeCrossHair = transform.Find("snipeCrossHair/snipeCrossHairImage");
	}

    /// <summary>
    /// The sniper crosshair is not tinted. The fields are filled in Start, so this needs Start to
    /// have run.
    /// </summary>
    public void crossHair(Color color)
    {

        m_crouchSprite.color = color;
        m_fireLeftSprite.color = color;
        m_fireRightSprite.color = color;
        m_fireUpSprite.color = color;
        m_fireDownSprite.color = color;
        m_grenadeCrossHair.color = color;
                                                                                                  
    }

    void Awake()
    {
        vp_GlobalEvent.Register(EventName.GAMESUCESS, EventGameSucess);
        vp_GlobalEvent<bool>.Register(EventName.SET_ZHUNXIN, setZhunXin);
        vp_GlobalEvent<bool>.Register(EventName.SNIPERAIM, openSnipeCamera);
    }

    private void openSnipeCamera(bool isOpen)
    {
        // Awake subscribes before Start caches the fields, so an early event is ignored through
        // Unity's null check.
        if (!m_snipeCrossHair)
        {
            return;
        }

        if (isOpen)
        {
            m_fireCrossHair.gameObject.SetActive(false);
            m_snipeCrossHair.gameObject.SetActive(true);
        }
        else
        {
            // Closing only hides the sniper crosshair; the fire crosshair stays as it was.
            m_snipeCrossHair.gameObject.SetActive(false);
        }
    }

    void OnDestroy()
    {
        // Each registration made in Awake is removed here, so the global events hold no callback
        // to this destroyed object.
        vp_GlobalEvent.Unregister(EventName.GAMESUCESS, EventGameSucess);
        vp_GlobalEvent<bool>.Unregister(EventName.SET_ZHUNXIN, setZhunXin);
        vp_GlobalEvent<bool>.Unregister(EventName.SNIPERAIM, openSnipeCamera);
    }

    public void setZhunXin(bool isShow)
    {
        m_zhunxin.SetActive(isShow);
    }

    private void EventGameSucess()
    {
        gameObject.SetActive(false);
    }
  
}
