using UnityEngine;

// 玩家身上的受击处理: 伤害按 DamageHandler 的算法(攻击减防御)计算, 从 PlayerData 扣血;
// 血量归零后血条(HPProgressUpdate)走玩家死亡流程
public class PlayerDamage : MonoBehaviour
{
    private PlayerData m_playerData;

    void Awake()
    {
        vp_TargetEvent<DamageInfo>.Register(gameObject, EventName.DAMAGE, Damage);
    }

    void OnDestroy()
    {
        vp_TargetEvent<DamageInfo>.Unregister(gameObject, EventName.DAMAGE, Damage);
    }

    public void Damage(DamageInfo damage)
    {
        m_playerData = vp_GlobalEventReturn<PlayerData>.Send(EventName.GETPLAYERDATA);
        if (m_playerData.Hero_CurHP <= 0)
        {
            return;
        }

        BattleUtil.AttackStu stu = new BattleUtil.AttackStu();
        BattleUtil.Instance.GetAttackStu(damage, stu);
        damage.DamageF = Mathf.Max(stu.attack - GetDef(damage), 1f) * stu.attackWeight * stu.critDamage;
        m_playerData.ChangeHp(-Mathf.Min((int)damage.DamageF, m_playerData.Hero_CurHP));
    }

    //只有敌人的子弹按命中部位计算防御
    float GetDef(DamageInfo damage)
    {
        if (damage.Type != DamageInfo.DamageType.EnemyBullet)
        {
            return 0f;
        }

        HeroData hero = m_playerData.HeroData1;
        if (damage.Hit.hit.GetComponent<HitPoint>())
        {
            return hero.hero_cur_def_head * hero.hero_total_def;
        }
        else if (damage.Hit.hit.GetComponent<BodyPoint>())
        {
            return hero.hero_cur_def_body * hero.hero_total_def;
        }
        return hero.hero_cur_def_limbs * hero.hero_total_def;
    }
}
