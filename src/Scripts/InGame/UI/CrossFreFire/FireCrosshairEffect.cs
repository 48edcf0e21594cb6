/*
 * Animates a four-part crosshair that spreads apart while a weapon fires and drifts back
 * afterwards, plus a hit marker that appears when an enemy is hit. FireEffect is called from
 * outside and opens a short spread window by setting m_scaleTime. Each FixedUpdate either pushes
 * the arms outward and grows the marker while that window is open, or moves the arms back toward
 * fixed rest positions and hides the marker once it has closed. Spread limits and speeds come from
 * the weapon data in the player data fetched in Start, and other code can read the current spread
 * through GETCROSSHAIRDISTANCE.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class FireCrosshairEffect : MonoBehaviour {
    /// <summary>
    /// Outward speed per second while spreading; FireEffect replaces it from the weapon data on
    /// each call.
    /// </summary>
    private float m_fireDistance = 1.2f;
    private float m_recoverDistance = 0.8f;//回归准心速度
    /// <summary>
    /// Length of the spread window opened by each shot; FireEffect also replaces it.
    /// </summary>
    private float m_fireTime=0.055f;
    /// <summary>
    /// Base size of the hit marker image; the marker is reset to this size when shown and grows
    /// from it while spreading.
    /// </summary>
    private Vector2 m_hitV=new Vector2(56,56);

    private GameObject m_fireLeft;
    private GameObject m_fireRight;
    private GameObject m_fireUp;
    private GameObject m_fireDown;	

    /// <summary>
    /// Rest positions of the four arms in world space; spread is measured as each arm's offset from
    /// these, and recovery moves each arm back until it reaches its rest coordinate.
    /// </summary>
    private Vector3 m_fireLeftPos;
    private Vector3 m_fireRightPos;
    private Vector3 m_fireUpPos;
    private Vector3 m_fireDownPos;   
    
    /// <summary>
    /// Reused buffer for the recovery step, so each step sets positions without a new Vector3.
    /// </summary>
    private Vector3 m_sightTempPos;

    private PlayerData m_playerData;
    /// <summary>
    /// Time until which the crosshair keeps spreading; it is 0 at start, so nothing spreads before
    /// the first shot.
    /// </summary>
    private float m_scaleTime; 

    private Transform m_crossFireHit;

    private Image m_crossFireHitImg;

    void Awake()
    {
        // Lets other code read the current spread on demand; both handlers are unregistered in
        // OnDestroy so the events do not call into a destroyed object.
        vp_GlobalEventReturn<float>.Register(EventName.GETCROSSHAIRDISTANCE, GetCrossHairDistance);
        vp_GlobalEvent.Register(EventName.PLAYER_GUN_ENEMY, GunFireHand);
    }

    void OnDestroy()
    {
        vp_GlobalEventReturn<float>.Unregister(EventName.GETCROSSHAIRDISTANCE, GetCrossHairDistance);
        vp_GlobalEvent.Unregister(EventName.PLAYER_GUN_ENEMY, GunFireHand);
    }

    /// <summary>
    /// Shows the hit marker at its base size on a hit, unless it is already showing, in which case
    /// its current growth is kept.
    /// </summary>
    void GunFireHand()
    {
        if(!m_crossFireHit.gameObject.activeSelf)
        {
            m_crossFireHitImg.rectTransform.sizeDelta = m_hitV;
            m_crossFireHit.gameObject.SetActive(true);
        }
    }

	void Start () {
        // Player data must be available here, because FireEffect and GetMaxDistance read weapon
        // values through it.
        m_playerData = vp_GlobalEventReturn<PlayerData>.Send(EventName.GETPLAYERDATA);

        // Expects child objects with these exact names; Find returns null for a missing one and
        // the following access then throws.
        Transform trans = transform.Find("CrosshairImage");
        m_fireLeft = trans.transform.Find("crossFireLeft").gameObject;
        m_fireRight = trans.transform.Find("crossFireRight").gameObject;
        m_fireUp = trans.transform.Find("crossFireUp").gameObject;
        m_fireDown = trans.transform.Find("crossFireDown").gameObject;

        m_fireLeftPos = new Vector3(1.8f, 0, -413.6f);
        m_fireRightPos = new Vector3(2.4f, 0, -413.6f);
        m_fireUpPos = new Vector3(2.1f, 0.3f, -413.6f);
        m_fireDownPos = new Vector3(2.1f, -0.3f, -413.6f);

        m_sightTempPos = new Vector3(1, 1, 1);

        m_crossFireHit = transform.Find("CrossFireHit");
        m_crossFireHitImg = m_crossFireHit.GetComponent<Image>();
	}

    void FixedUpdate()
    {
        // Scale runs first, and Recover returns early while the window is open, so in any step
        // only one of the two moves the arms.
        CrosshairScale();
        CrosshairRecover();
    }

	public void FireEffect()
    {
        // Half the interval between shots, e.g. a fire rate of 10 per second gives 1 / 10 / 2 =
        // 0.05 seconds of spreading per shot.
        m_fireTime = 1.0f / m_playerData.WeaponData.Weapon_fire_rate / 2;
        m_fireDistance = m_playerData.WeaponData.increase_spped;
        m_recoverDistance = m_playerData.WeaponData.decrease_speed;

        // Only opens a new window while the left arm is still short of the maximum spread; once it
        // reaches it, further shots leave m_scaleTime alone and the arms recover after it passes.
        if (m_fireLeft.transform.position.x - m_fireLeftPos.x > -1*GetMaxDistance())
        {
            m_scaleTime = Time.time + m_fireTime;
        }
    }

	void CrosshairScale()
    {        
       // While the window is open, each arm moves outward by speed times the step time until its
       // offset from rest reaches GetMaxDistance; an arm can end up to one step past that limit
       // and then stays put.
       if (Time.time < m_scaleTime)
        {
			Vector3 tempPos;

            tempPos = new Vector3();
            if (m_fireLeft.transform.position.x - m_fireLeftPos.x > -1 * GetMaxDistance())
            {
				tempPos.Set(m_fireLeft.transform.position.x - Time.deltaTime * m_fireDistance, m_fireLeft.transform.position.y,
                            m_fireLeft.transform.position.z);
                m_fireLeft.transform.position = tempPos;
            }
           
            if (m_fireRight.transform.position.x - m_fireRightPos.x < GetMaxDistance())
            {
				tempPos.Set(m_fireRight.transform.position.x + Time.deltaTime * m_fireDistance, m_fireRight.transform.position.y,
                            m_fireRight.transform.position.z);
                m_fireRight.transform.position = tempPos;
            }

            if (m_fireUp.transform.position.y - m_fireUpPos.y < GetMaxDistance())
            {
				tempPos.Set(m_fireUp.transform.position.x, m_fireUp.transform.position.y + Time.deltaTime * m_fireDistance,
                            m_fireUp.transform.position.z);
                m_fireUp.transform.position = tempPos;
            }

            if (m_fireDown.transform.position.y - m_fireDownPos.y > -1 * GetMaxDistance())
            {
				tempPos.Set(m_fireDown.transform.position.x, m_fireDown.transform.position.y - Time.deltaTime * m_fireDistance,
                            m_fireDown.transform.position.z);
                m_fireDown.transform.position = tempPos;
            }

            // The marker widens at 200 times the arm speed, up to its base width plus the full
            // spread on both sides scaled by 100, e.g. a maximum distance of 0.2 gives 56 + 0.2 *
            // 2 * 100 = 96.
            if(m_crossFireHitImg.rectTransform.sizeDelta.x < m_hitV.x + GetMaxDistance() * 2 * 100)
            {
                m_crossFireHitImg.rectTransform.sizeDelta = m_crossFireHitImg.rectTransform.sizeDelta + Vector2.one * m_fireDistance * Time.deltaTime * 200;
            }
		}
 		else
		{
            // Once the window has closed the marker is hidden, so a hit outside a spread window
            // shows it for at most one step.
            if(m_crossFireHit.gameObject.activeSelf)
            {
                m_crossFireHit.gameObject.SetActive(false);
            }
		}
    }

	void CrosshairRecover()
    {
		// Moves each arm back only while it is still outside its rest coordinate, so an arm can
		// overshoot rest by up to one step and then stops.
		if (Time.time < m_scaleTime)
			return;
		if (m_fireLeft.transform.position.x < m_fireLeftPos.x)
        {
			m_sightTempPos.Set(m_fireLeft.transform.position.x + Time.deltaTime * m_recoverDistance, m_fireLeft.transform.position.y,
                        m_fireLeft.transform.position.z);
            m_fireLeft.transform.position = m_sightTempPos;
        }

       if (m_fireRight.transform.position.x > m_fireRightPos.x)
        {
			m_sightTempPos.Set(m_fireRight.transform.position.x - Time.deltaTime * m_recoverDistance, m_fireRight.transform.position.y,
                        m_fireRight.transform.position.z);
            m_fireRight.transform.position = m_sightTempPos;
        }

        if (m_fireUp.transform.position.y > m_fireUpPos.y)
        {
			m_sightTempPos.Set(m_fireUp.transform.position.x, m_fireUp.transform.position.y - Time.deltaTime * m_recoverDistance,
                        m_fireUp.transform.position.z);
            m_fireUp.transform.position = m_sightTempPos;
        }

        if (m_fireDown.transform.position.y < m_fireDownPos.y)
        {
			m_sightTempPos.Set(m_fireDown.transform.position.x, m_fireDown.transform.position.y + Time.deltaTime * m_recoverDistance,
                        m_fireDown.transform.position.z);
            m_fireDown.transform.position = m_sightTempPos;
        }

        if(m_crossFireHitImg.rectTransform.sizeDelta.x > m_hitV.x)
        {
            m_crossFireHitImg.rectTransform.sizeDelta = m_crossFireHitImg.rectTransform.sizeDelta + Vector2.one * m_recoverDistance * Time.deltaTime;
        }
    }

    float GetCrossHairDistance()
    {
        // Positive when the right arm is spread outward, 0 at rest.
        return m_fireRight.transform.position.x - m_fireRightPos.x;
    }
    float GetMaxDistance()
    {
        // Maximum arm offset, e.g. an accuracy of 0.8 and para_2 of 2 give (1 - 0.8) * 2 * 0.5 =
        // 0.2; an accuracy of 1 allows no spread.
        return (1-m_playerData.WeaponData.Weapon_accuracy)*m_playerData.WeaponData.para_2*0.5f;
    }
}
