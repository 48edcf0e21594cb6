/*
 * Drives an RPG fire button. A click sends aim and fire events. A global RPG_FIRE_RIDE event
 * starts a cooldown, and clicks do nothing while it runs. During the cooldown, FixedUpdate drains
 * a fill image from 1 to 0 over one second of accumulated time and shows the two BossCLGGameMgr
 * bullet indicators. When the cooldown ends, the indicators are hidden and a particle effect
 * plays. RPG_COOLDOWNRESET cancels it without the effect. Handlers are registered in Awake and
 * removed in OnDestroy, but they use references that Start looks up.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using CodeStage.AntiCheat.ObscuredTypes;

public class RPGPlayerShoot : MonoBehaviour, IPointerClickHandler
{
    /// <summary>
    /// Gates all click handling; it starts true.
    /// </summary>
    private bool m_isShowButton = true;

    /// <summary>
    /// When true, a click throws a grenade at the sight point instead of firing, and skips the
    /// cooldown check; Start sets it to false.
    /// </summary>
    bool m_isCatchGrenades;
    bool m_isCoolingTime;

    /// <summary>
    /// Seconds accumulated since the cooldown began; the end of the cooldown is detected through
    /// the fill amount, not this value.
    /// </summary>
    ObscuredFloat m_coolingUpdateTime;
    ObscuredFloat m_throwUpdateTime;

    Image m_coolingProgress;
    Image m_throwProgress;

    GameObject m_crossHair;
    GameObject m_fireCrossHair;
    public CrossHairSight m_crossHairSight;

    ParticleSystem m_effect;
    /// <summary>
    /// OnDestroy removes these same handlers, so the global event table keeps no reference to a
    /// destroyed component.
    /// </summary>
    void Awake() {
        vp_GlobalEvent.Register(EventName.RPG_FIRE_RIDE, StartCoolDown);
        vp_GlobalEvent.Register(EventName.RPG_COOLDOWNRESET, ReSetCoolDown);
    }

	void OnDestroy() {
		vp_GlobalEvent.Unregister(EventName.RPG_FIRE_RIDE, StartCoolDown);
		vp_GlobalEvent.Unregister(EventName.RPG_COOLDOWNRESET, ReSetCoolDown);
	}

		// Use this for initialization
		void Start()
    {
        m_isCatchGrenades = false;
        m_isCoolingTime = false;

        m_coolingUpdateTime = 0;
        m_throwUpdateTime = 0;

        // Start depends on objects named joyStickControl and Main Camera and on fixed child paths;
        // if one is missing, Find returns null and the following member access throws.
        GameObject joyStick = GameObject.Find("joyStickControl");

        m_throwProgress = joyStick.transform.Find("Crosshair/CrouchCrosshair/grenadesProgress").GetComponent<Image>();

        m_crossHair = joyStick.transform.Find("Crosshair/CrouchCrosshair/crossHairImage").gameObject;
        m_fireCrossHair = joyStick.transform.Find("Crosshair/FireCrosshair/CrosshairImage").gameObject;
        m_crossHairSight = GameObject.Find("Main Camera").GetComponent<CrossHairSight>();

        m_coolingProgress = this.transform.Find("item_progress").GetComponent<Image>();
        m_effect = this.transform.Find("uief_jinengshuaxin_tishi").GetComponent<ParticleSystem>();
    }

    /// <summary>
    /// Inside FixedUpdate, Time.deltaTime returns the fixed time step, so the cooldown advances by
    /// that step per call.
    /// </summary>
    void FixedUpdate()
    {
        if (m_isCoolingTime)
        {
            coolingProgressAction();
        }
    }

    /// <summary>
    /// Cancels a running cooldown at once: it hides and refills the ring, clears the timer and
    /// flag, and hides the bullet indicators, without playing the ready effect.
    /// </summary>
    void ReSetCoolDown() {
        m_coolingProgress.gameObject.SetActive(false);
                m_coolingUpdateTime = 0;
        m_isCoolingTime = false;
        m_coolingProgress.fillAmount = 1;
        BossCLGGameMgr.Instance.m_UIBullet[0].SetActive(false);
        BossCLGGameMgr.Instance.m_UIBullet[1].SetActive(false);
    }

    /// <summary>
    /// The timer is reset to zero, so a second RPG_FIRE_RIDE during a cooldown starts a full new
    /// one.
    /// </summary>
    void StartCoolDown()
    {
        m_coolingProgress.gameObject.SetActive(true);
        m_isCoolingTime = true;
        m_coolingUpdateTime = 0;

        BossCLGGameMgr.Instance.m_UIBullet[0].SetActive(true);
        BossCLGGameMgr.Instance.m_UIBullet[1].SetActive(true);

    }

    void coolingProgressAction()
    {
        // Mathf.Lerp clamps its factor to 0..1, so the fill falls linearly over one second: 0.75
        // at 0.25 s, 0.5 at 0.5 s, and 0 from 1 s on, which ends the cooldown.
        m_coolingUpdateTime += Time.deltaTime;
        float a = Mathf.Lerp(1, 0, (float)m_coolingUpdateTime / 1);
        m_coolingProgress.fillAmount = a;
        if (m_coolingProgress.fillAmount <= 0)
        {
            m_isCoolingTime = false;
            // Refilling to 1 before hiding leaves the ring full for the next StartCoolDown.
            m_coolingProgress.fillAmount = 1;
            BossCLGGameMgr.Instance.m_UIBullet[0].SetActive(false);
            BossCLGGameMgr.Instance.m_UIBullet[1].SetActive(false);

            m_coolingProgress.gameObject.SetActive(false);
            m_effect.Play();
        }
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (m_isShowButton)
        {
            if (m_isCatchGrenades)
            {
                vp_GlobalEvent<Vector3>.Send(EventName.GRENADE_FIRE, m_crossHairSight.GetSightPoint());
            }
            else
            {
                if (!m_isCoolingTime)
                {
                    // Queries the role state through a return event; RPG_AIM is sent first only
                    // when the role is not already aiming, then RPG_FIRE is sent on every click.
                    if (vp_GlobalEventReturn<GameDefine.RoleActionType>.Send(EventName.ROLESTATE) != GameDefine.RoleActionType.E_RPG_Aim)
                    {
                        vp_GlobalEvent.Send(EventName.RPG_AIM);
                    }

                    vp_GlobalEvent.Send(EventName.RPG_FIRE);

                }
            }
        }
    }
}
