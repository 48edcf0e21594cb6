/*
 * Performs a melee hit when the HAND_ATTACK event arrives on this object. It stores the source,
 * reach and direction, then runs one scope attack against the Players mask. When an enemy source
 * lands a hit, it broadcasts SHOW_ZOMBIE_ATTACK with the direction. The event is registered in
 * Awake and unregistered in OnDestroy.
 */
using UnityEngine;

public class HandAttack : MonoBehaviour
{
    protected Transform m_Transform;
    protected object m_attackSource;

    private float m_distance;

    private int m_dir = 0;

    private void Awake()
    {
        vp_TargetEvent<object, float, int>.Register(gameObject, EventName.HAND_ATTACK, SetDmp);
        m_Transform = transform;
    }

    private void SetDmp(object attackSource, float distance, int dir)
    {
        m_dir = dir;
        m_attackSource = attackSource;
        m_distance = distance;
        DoHit();
    }

    //攻击
    private void DoHit()
    {
        DamageInfo.DamageType wpn_DamageType;
        float dis = m_distance;
        // Damage type is EnemyHand and the mask is Players on both branches, whatever the source.
        if (DamageInfo.IsEnemy(m_attackSource))
        {
            wpn_DamageType = DamageInfo.DamageType.EnemyHand;
        }
        else
        {
            wpn_DamageType = DamageInfo.DamageType.EnemyHand;
        }
        int mask;
        if (DamageInfo.IsEnemy(m_attackSource))
        {
            mask = Layers.Mask.Players;
        }
        else
        {
            mask = Layers.Mask.Players;
        }
        DamageInfo damage = new DamageInfo(m_attackSource, wpn_DamageType, transform, 0f);
        BattleUtil.AttackOneScope(damage, dis,mask, 0.01F);
        // The EnemyModel cast only runs when IsEnemy is true and the attack struck something.
        if (DamageInfo.IsEnemy(m_attackSource) &&
            damage.Hit != null)
        {
            vp_GlobalEvent<EnemyModel, int, bool>.Send(EventName.SHOW_ZOMBIE_ATTACK,
                (EnemyModel)m_attackSource,m_dir, true);
        }
    }

    private void OnDestroy()
    {
        vp_TargetEvent<object, float, int>.Unregister(gameObject, EventName.HAND_ATTACK, SetDmp);
    }
}
