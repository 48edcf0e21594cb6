/*
 * Drives a thrown fire bomb from the hand to a burning patch of ground that keeps sending damage
 * events. initFireBomb re-shows the child projectile and parents the bomb to the hand, and
 * ThrowFireBomb then tweens it to a target. While the root moves in a straight line, the child
 * rises and falls along an arc, and finishing that arc starts CleanUp. CleanUp waits a delay set
 * by damage type and then calls DoExplosion, which spawns fire ground at the target. FixedUpdate
 * counts down the burn, sending damage every Shot_gap until Shot_time runs out, and then removes
 * the bomb and the ground.
 */
using UnityEngine;
using DG.Tweening;
using LogSystem;


public class FireBomb : MonoBehaviour
{
    GameObject rightHand;

    GameObject m_FireFround;

    /// <summary>
    /// Saved when the bomb is thrown, so the fire ground appears where the flight ends.
    /// </summary>
    Vector3 m_targetPosition = Vector3.zero;
    /// <summary>
    /// lobHeight is the peak vertical offset of the child projectile, and lobTime is the total
    /// flight time, which initFireBomb overwrites.
    /// </summary>
    float lobHeight = 2f;
    float lobTime = 0.9f;

    Transform m_transform;
    public bool m_IsThrow;
    private ItemUseData m_itemData;

    private DamageInfo.DamageType m_damageType;
    public float m_explodeTime;

	/// <summary>
	/// The first child, which is the visible projectile; it only moves up and down while the root
	/// moves across, and it is hidden once the ground starts burning.
	/// </summary>
	Transform m_fireBombbullet;

    bool m_IsBurnning;

    /// <summary>
    /// m_totaltime holds the seconds of burn left and m_checktime counts down to the next damage
    /// pulse; m_checktime starts at 0, so the first burning tick sends damage at once.
    /// </summary>
    float m_totaltime;
    float m_checktime;

    void Awake()
    {
		// Needs at least one child, since GetChild(0) throws when there are none.
		m_fireBombbullet=transform.GetChild(0);
        m_transform = transform;
    }

    void FixedUpdate()
    {
        DoContinuedHurtUpdate();
    }

    //火弹，重新实例化火弹的构造函数，故需要判断fireBullet的激活状态，判断是否激活，若未激活，初始化，激活
    //将火弹的是否可用状态设置为true
    //设置手的信息
    public bool initFireBomb(GameObject _rightHand, DamageInfo.DamageType damageType,ItemUseData data, float flytime) {
        if (!m_fireBombbullet.gameObject.activeSelf)
        {
            m_fireBombbullet.gameObject.SetActive(true);
        }
        lobTime = flytime;
        m_damageType = damageType;
        // Only the first hand passed in is kept, so later calls cannot move the bomb to another
        // hand.
        if (rightHand == null)
        {
            rightHand = _rightHand;
        }
        m_itemData = data;
        OnHand();
        return true;
    }

    private void OnHand()
    {
        m_IsThrow = false;
        // An inactive bomb is not parented and stays where it is.
        if (gameObject.activeSelf)
            m_transform.SetParent(rightHand.transform);
    }

    public void ThrowFireBomb(Vector3 _value){
		
		ResoucesLoading.Instance.RestParent(m_transform);
        AudioMusicManager.PlayEffectByID("fight_grenade_fly", audio);
        m_IsThrow = true;
        // With lobTime 0.9, the child rises 2 units over 0.45 s (OutQuad) and falls 2 units over
        // 0.45 s (InCubic), ending at zero net offset. CleanUp hangs off this sequence, and the
        // sequence ends with the straight-line move because both last lobTime.
        DOTween.Sequence().Append(m_fireBombbullet.DOBlendableMoveBy(new Vector3(0, lobHeight, 0), lobTime / 2f, false).SetEase(Ease.OutQuad)).Append(m_fireBombbullet.DOBlendableMoveBy(new Vector3(0, -lobHeight, 0), lobTime / 2f, false).SetEase(Ease.InCubic)).OnComplete(CleanUp);
        transform.DOMove(_value, lobTime, false).SetEase(Ease.Linear);
        m_targetPosition = _value;
    }

    private void CleanUp()
    {
        // A PlayerExplosion waits 0.1 s and an enemy type waits 0.01 s. Any other type logs a
        // warning and keeps the last m_explodeTime.
        switch (m_damageType)
        {
            case DamageInfo.DamageType.PlayerExplosion:
                m_explodeTime = 0.1f;
                break;
            case DamageInfo.DamageType.EnemyExplosion:
            case DamageInfo.DamageType.EnemyFireGround:
                m_explodeTime = 0.01f;
                break;
            default:
                LogSystem.Logger.LogWarning("not SetOwner");
                break;
        }
        TimerUtil.In(m_explodeTime, DoExplosion);
    }

    private void DoExplosion()
    {
        // Only PlayerExplosion sends the explosion event and the global boom from the bomb, but
        // fire ground is created for every type.
        switch (m_damageType)
        {
            case DamageInfo.DamageType.PlayerExplosion:
                vp_TargetEvent<DamageInfo.DamageType, ItemUseData>.Send(gameObject, EventName.EXPLOSION_CREATE, m_damageType, m_itemData, vp_TargetEventOptions.DontRequireReceiver);
                vp_GlobalEvent.Send(EventName.GRENADERBOOM);
                break;
            case DamageInfo.DamageType.EnemyFireGround:
                break;
            default:
                LogSystem.Logger.LogWarning("not SetOwner");
                break;
        }
        CreateFireGround(m_targetPosition);
    }


    public void OnDestroyByCustom()
    {
        ResoucesLoading.Instance.Remove(transform);
    }


    public void CreateFireGround(Vector3 _position) {
        // A bomb keeps only one ground, so any earlier one is removed first.
        if (m_FireFround != null)
        {
            ResoucesLoading.Instance.Remove(m_FireFround.transform);
        }

        m_FireFround = ResoucesLoading.Instance.Instantiate(ResoucesLoading.ENEMYFIREGROUND, _position, Quaternion.Euler(0f, 0f, 0f));


        m_totaltime = m_itemData.Shot_time;
        m_IsBurnning = true;


        m_fireBombbullet.gameObject.SetActive(false);
    }

    void DoContinuedHurtUpdate()
    {
        if (m_IsBurnning)
        {
            // Inside FixedUpdate, Time.deltaTime is the fixed step. Example: with Shot_time 3 and
            // Shot_gap 0.5, damage fires on the first tick and then about every 0.5 s plus one
            // step, so about six pulses.
            if (m_totaltime > 0)
            {
                m_totaltime -= Time.deltaTime;
                if (m_checktime <= 0)
                {
                    m_checktime = m_itemData.Shot_gap;
                    vp_TargetEvent<DamageInfo.DamageType, ItemUseData>.Send(m_FireFround, EventName.EXPLOSION_CREATE, m_damageType, m_itemData, vp_TargetEventOptions.DontRequireReceiver);
                }
                else
                {
                    m_checktime -= Time.deltaTime;
                }
            }
            else
            {
                // The timer is reset before removal, so a reused bomb starts with a full burn.
                m_totaltime = m_itemData.Shot_time;
                m_IsBurnning = false;
                OnDestroyByCustom();
                ResoucesLoading.Instance.Remove(m_FireFround.transform);
            }
        }
    }
}
