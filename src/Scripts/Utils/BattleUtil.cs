/*
 * Resolves weapon hits against physics colliders and works out the attack figures for a hit. The
 * static hit methods cast a ray, a short sphere or an overlap sphere from the attack item or a
 * given point. They map each collider to its damage root through ColliderCache, record the hit on
 * the shared DamageInfo, and send DAMAGE to that root; area hits also send DEBUFF_CREATE.
 * Separately, GetAttackStu on the singleton picks a routine by damage type and fills an AttackStu
 * with base attack, weight, crit multiplier and a crit code. The player, partner and enemy-bullet
 * routines read damage.Hit, so a hit must already be recorded.
 */
using System;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

class BattleUtil
{
    /// <summary>
    /// The single shared instance. GetAttackStu and its helpers are instance methods, and the
    /// obscured fields below live on this object, so every call made through Instance shares them.
    /// </summary>
    static private BattleUtil m_instance = new BattleUtil();
    public BattleUtil() { }
    static internal BattleUtil Instance{get{return m_instance;}}

    //单次射击检测
    public static GameObject AttackOnePoint(DamageInfo damage, float range, int mask)
    {
        // Casts from the attack item's position along its forward axis, up to range, on the masked
        // layers. It returns the root that received DAMAGE, or null when nothing was hit or the
        // collider has no damage root.
        Transform trans = damage.AttackItem;
        Ray ray = new Ray(trans.position, trans.forward);
        RaycastHit hitInfo;
        if (Physics.Raycast(ray, out hitInfo, range, mask))
        {
            GameObject hitRoot = ColliderCache.Instance.GetRootDamages(hitInfo.collider.gameObject);
            Hit hit = new Hit();
            // damage.Hit is replaced even when the collider has no root, so a caller that gets
            // null back can still find fresh hit data on damage.
            damage.Hit = hit;
            hit.hit = hitInfo.collider;
            hit.hit_pos = hitInfo.point;
            hit.hit_normal = hitInfo.normal;
            if (hitRoot != null)
            {
                vp_TargetEvent<DamageInfo>.Send(hitRoot, EventName.DAMAGE, damage, vp_TargetEventOptions.DontRequireReceiver);
                return hitRoot;
            }
        }
        return null;
    }

    public static void AttackOneScope(DamageInfo damage,float radius, int mask, float dis = 0.01f)
    {
        // Unlike AttackOnePoint this returns nothing. The sphere travels only dis along forward,
        // 0.01 by default, so it works as a near-contact check around the attack item.
        Transform trans = damage.AttackItem;
        Ray ray = new Ray(trans.position, trans.forward);
        RaycastHit hitInfo;
        if (Physics.SphereCast(ray, radius, out hitInfo, dis, mask))
        {
            GameObject hitRoot = ColliderCache.Instance.GetRootDamages(hitInfo.collider.gameObject);
            Hit hit = new Hit();
            damage.Hit = hit;
            hit.hit = hitInfo.collider;
            hit.hit_pos = hitInfo.point;
            hit.hit_normal = hitInfo.normal;
            if (hitRoot != null)
            {
                vp_TargetEvent<DamageInfo>.Send(hitRoot, EventName.DAMAGE, damage, vp_TargetEventOptions.DontRequireReceiver);
            }
        }
    }

    //多体检测
    public static void AttackMulti(DamageInfo damage, float radius, int mask)
    {
        // The base damage is saved so it can be restored before each target's events, because the
        // same DamageInfo object is passed to every target in turn.
        float orig_damageF = damage.DamageF;
        if (damage.Type == DamageInfo.DamageType.OilExplosion)
        {
            vp_GlobalEvent<int, Vector3>.Send(EventName.SHAKECAMERA, 1, damage.AttackItem.position);
        }
        Transform trans = damage.AttackItem;
        Ray ray = new Ray(trans.transform.position, trans.transform.forward);
        Collider[] colls = Physics.OverlapSphere(ray.origin, radius, mask);
        // In a boss challenge level a second, unmasked query is appended, so colliders on any
        // layer count. A collider can then appear twice, and the per-root check below absorbs
        // that.
        if (GlobalLevelData.Instance.IsBossCLG())
        {
            var colls_new = Physics.OverlapSphere(ray.origin, radius);
            if (colls_new.Length > 0)
            {
                List<Collider> collList = new List<Collider>();
                collList.AddRange(colls);
                collList.AddRange(colls_new);
                colls = collList.ToArray();
            }
        }
        var outlist = new List<GameObject>();
        for (int i = 0; i < colls.Length; ++i)
        {
            Collider coll = colls[i];
            // Skips the attack item's own collider, compared against the Collider on its
            // transform.
            if (coll.collider != trans.GetComponent<Collider>())
            {
                GameObject RootObj = ColliderCache.Instance.GetRootDamages(coll.gameObject);
                if (RootObj != null)
                { 
                    // Several colliders can share one root, so each root is damaged at most once
                    // per call.
                    if (!outlist.Contains(RootObj))
                    {
                        EnemyModel enemyModel = damage.AttackSource as EnemyModel;

                        // An enemy's own area attack never hits itself. The continue comes before
                        // the root is added, so any later collider of that root is skipped the
                        // same way.
                        if (enemyModel != null && enemyModel.gameObject == RootObj)
                        {
                            continue;
                        }
                        outlist.Add(RootObj);
                        Hit hit = new Hit();
                        // The Hit is overwritten for each target, so after the loop damage.Hit
                        // describes the last root reached.
                        damage.Hit = hit;
                        hit.hit = coll;
                        hit.hit_pos = coll.transform.position;
                        hit.hit_normal = coll.transform.position;
                        // Restoring here means that if a DAMAGE handler changes DamageF, the next
                        // target still starts from the original value. For example, with 80 saved
                        // and a handler cutting it to 40, the next root still receives 80.
                        damage.DamageF = orig_damageF;
                        vp_TargetEvent<DamageInfo>.Send(RootObj, EventName.DAMAGE, damage, vp_TargetEventOptions.DontRequireReceiver);

                        // DEBUFF_CREATE always follows DAMAGE for the same root, with the same
                        // DamageInfo.
                        vp_TargetEvent<DamageInfo>.Send(RootObj, EventName.DEBUFF_CREATE, damage, vp_TargetEventOptions.DontRequireReceiver);
                    }
                }
            }
        }
    }

    public static void AttackMulti(Vector3 center, float radius, int mask,DamageInfo damage)
    {
        float orig_damageF = damage.DamageF;
        // Same area pass, centred on a given point rather than the attack item. It has no camera
        // shake, no boss-level extra query and no attacker check, so the attacker's own root is
        // hit if its colliders match the mask.
        Ray ray = new Ray(center, Vector3.up);
        Collider[] colls = Physics.OverlapSphere(ray.origin, radius, mask);
        var outlist = new List<GameObject>();
        for (int i = 0; i < colls.Length; ++i)
        {
            Collider coll = colls[i];
            GameObject RootObj = ColliderCache.Instance.GetRootDamages(coll.gameObject);
            if (RootObj != null)
            {
                if (!outlist.Contains(RootObj))
                {
                    outlist.Add(RootObj);
                    Hit hit = new Hit();
                    damage.Hit = hit;
                    hit.hit = coll;
                    hit.hit_pos = coll.transform.position;
                    hit.hit_normal = coll.transform.position;
                    damage.DamageF = orig_damageF;
                    vp_TargetEvent<DamageInfo>.Send(RootObj, EventName.DAMAGE, damage, vp_TargetEventOptions.DontRequireReceiver);

                    vp_TargetEvent<DamageInfo>.Send(RootObj, EventName.DEBUFF_CREATE, damage, vp_TargetEventOptions.DontRequireReceiver);
                }
            }
        }
    }

    /// <summary>
    /// Same as the first overload, except that it does not skip the attacking enemy, it passes
    /// _item along with DEBUFF_CREATE, and it returns the damaged roots.
    /// </summary>
    public static List<GameObject> AttackMulti(DamageInfo damage, float radius, int mask,object _item /*该参数属于避免冲突*/)
    {
        float orig_damageF = damage.DamageF;
        if (damage.Type == DamageInfo.DamageType.OilExplosion)
        {
             vp_GlobalEvent<int, Vector3>.Send(EventName.SHAKECAMERA, 1, damage.AttackItem.position);
        }
        Transform trans = damage.AttackItem;
        Ray ray = new Ray(trans.transform.position, trans.transform.forward);
        Collider[] colls = Physics.OverlapSphere(ray.origin, radius, mask);
        if (GlobalLevelData.Instance.IsBossCLG())
        {
            var colls_new = Physics.OverlapSphere(ray.origin, radius);
            if (colls_new.Length > 0)
            {
                List<Collider> collList = new List<Collider>();
                collList.AddRange(colls);
                collList.AddRange(colls_new);
                colls = collList.ToArray();
            }
        }
        var outlist = new List<GameObject>();
        for (int i = 0; i < colls.Length; ++i)
        {
            Collider coll = colls[i];
            if (coll.collider != trans.GetComponent<Collider>())
            {
                GameObject RootObj = ColliderCache.Instance.GetRootDamages(coll.gameObject);
                if (RootObj != null)
                {             
                    if (!outlist.Contains(RootObj))
                    {
                        outlist.Add(RootObj);
                        Hit hit = new Hit();
                        damage.Hit = hit;
                        hit.hit = coll;
                        hit.hit_pos = coll.transform.position;
                        hit.hit_normal = coll.transform.position;
                        damage.DamageF = orig_damageF;//避免重复计算
                        vp_TargetEvent<DamageInfo>.Send(RootObj, EventName.DAMAGE, damage, vp_TargetEventOptions.DontRequireReceiver);

                        vp_TargetEvent<DamageInfo, object>.Send(RootObj, EventName.DEBUFF_CREATE, damage, _item, vp_TargetEventOptions.DontRequireReceiver);
                    }
                }
            }
        }
        // Roots appear in the order their first collider was found; the list is empty, not null,
        // when nothing was hit.
        return outlist;
    }

    /// <summary>
    /// Output of GetAttackStu. attackWeight and critDamage default to 1. Iscrit is 0 for no crit, 1
    /// for a crit roll or buff damage, 2 for a player headshot and 3 for any other damage type.
    /// </summary>
    public class AttackStu
    {
        public float attack;
        public float attackWeight;
        public float critDamage;
        public int Iscrit;
    }

    /// <summary>
    /// Lookup key and multiplier for the player routine. They are instance fields, not locals, so
    /// for a weapon type other than "1" to "3" they keep whatever the previous call set.
    /// </summary>
    CodeStage.AntiCheat.ObscuredTypes.ObscuredString wpnid = string.Empty;
    CodeStage.AntiCheat.ObscuredTypes.ObscuredInt wpnid2 = 0;
    CodeStage.AntiCheat.ObscuredTypes.ObscuredString damage1 = string.Empty;
    CodeStage.AntiCheat.ObscuredTypes.ObscuredString damage2 = string.Empty;
    CodeStage.AntiCheat.ObscuredTypes.ObscuredFloat damage1num = 0;
    CodeStage.AntiCheat.ObscuredTypes.ObscuredFloat damage2num = 0;
    string roleWeaponId = string.Empty;
    public void GetAttackStu(DamageInfo damage,AttackStu attackStu)
    {
        // EnemyBullet and EnemyHand both go to EnemyAttack, which branches again on the type.
        // Every type not listed here, OilExplosion included, falls through to SimpleAttack.
        if (damage.Type == DamageInfo.DamageType.PlayerBullet)
        {
            PoliceAttack(damage, attackStu);
        }
        else if (damage.Type == DamageInfo.DamageType.PartnerBullet)
        {
            PartnerAttack(damage, attackStu);
        }
        else if (damage.Type == DamageInfo.DamageType.EnemyBullet)
        {
            EnemyAttack(damage, attackStu);
        }
        else if (damage.Type == DamageInfo.DamageType.EnemyHand)
        {
            EnemyAttack(damage, attackStu);
        }
        else if (damage.Type == DamageInfo.DamageType.BuffDamage)
        {
            BuffAttack(damage, attackStu);
        }
        else
        {
            SimpleAttack(damage, attackStu);
        }

    }

    private void BuffAttack(DamageInfo damage, AttackStu attackStu)
    {
        float attack = 0;
        float attackWeight = 1;
        int Iscrit = 0;
        float critDamage = 1;

        // Buff damage passes through unchanged, with no extra weight or multiplier, and is marked
        // with code 1.
        attack = damage.DamageF;
        Iscrit = 1;

        attackStu.attack = attack;
        attackStu.attackWeight = attackWeight;
        attackStu.critDamage = critDamage;
        attackStu.Iscrit = Iscrit;
    }

    private void SimpleAttack(DamageInfo damage, AttackStu attackStu)
    {
        float attack = 0;
        float attackWeight = 1;
        int Iscrit = 0;
        float critDamage = 1;

        // Passes the damage through unchanged with code 3.
        attack = damage.DamageF;
        Iscrit = 3;

        attackStu.attack = attack;
        attackStu.attackWeight = attackWeight;
        attackStu.critDamage = critDamage;
        attackStu.Iscrit = Iscrit;
    }

    //玩家攻击
    private void PoliceAttack(DamageInfo damage, AttackStu attackStu)
    {
        float attack = 0;
        float attackWeight = 1;
        int Iscrit = 0;
        float critDamage = 1;
        // Always true here, since the dispatcher only sends PlayerBullet. Were it false, the
        // output would be a zero attack.
        if (damage.Type == DamageInfo.DamageType.PlayerBullet)
        {
            Transform item = damage.AttackItem;
            // The bullet effect and the global event go out before any number is worked out.
            vp_TargetEvent<DamageInfo>.Send(item, EventName.SHOW_BULLETEFFECT, damage, vp_TargetEventOptions.DontRequireReceiver);
            vp_GlobalEvent.Send(EventName.PLAYER_GUN_ENEMY);
            PlayerData player = damage.AttackSource as PlayerData;
            float wpnsize = 0f;
            float MaisSize = 0f;
            // A loaded special bullet adds a percentage bonus and a fixed bonus. The fixed bonus
            // is truncated, so 15.7 becomes 15.
            if (player.WeaponData.m_IsLoadSpecialBullet)
            {
                wpnsize = player.WeaponData.BulletItem.Percent_damage;
                MaisSize = (int)player.WeaponData.BulletItem.fixed_damage;
            }
            // The weapon type string from config picks the star and promote row, keyed by the
            // weapon id plus "_9". Type "1" uses multiplier 30; types "2" and "3" use 40.
            string wpn_type = wpnConfig.Instance().getById(player.WeaponData.wpn_ID.ToString(),"wpn_type");
            switch (wpn_type)
            {
                case "1":
                    wpnid = player.WeaponData.wpn_ID + "_9";
                    wpnid2 = 30;
                    break;
                case "2":
                    wpnid = player.WeaponData.wpn_ID + "_9";
                    wpnid2 = 40;
                    break;
                case "3":
                    wpnid = player.WeaponData.wpn_ID + "_9";
                    wpnid2 = 40;
                    break;
            }

            damage1 = wpn_star.Instance().getById(wpnid, "fire_power");
            damage1num = Convert.ToSingle(damage1);
            damage2 = wpn_promote.Instance().getById(wpnid, "fire_power");
            // For example, star fire_power 50 and promote fire_power 2 on a type "2" weapon give
            // 50 + 2 × 40 = 130 in a PUBG level.
            damage2num = Convert.ToSingle(damage2) * wpnid2;
            if (GlobalLevelData.Instance.IsPUBG())
            {
                attack = Convert.ToSingle(damage1num+ damage2num);
            }
            else
            {
                // Outside PUBG levels: fire power 100 with hero bonus 0.2, bullet percent 0.1 and
                // fixed 15 gives 100 × (1 + 0.2 + 0.1) + 15 = 145.
                attack = (player.WeaponData.Weapon_fire_power * (1 + player.HeroData1.hero_total_wpn + wpnsize) + MaisSize);
            }
            // Base levels override the attack with the damage of the first guninfo entry whose
            // type matches. If none matches, the earlier value stays.
            if (GlobalLevelData.Instance.IsBase())
            {
                for (int i = 0; i < BaseData.Instance.ClientInfo.guninfo.Count; ++i)
                {
                    if (player.WeaponData.wpn_type == BaseData.Instance.ClientInfo.guninfo[i].type)
                    {
                        attack = BaseData.Instance.ClientInfo.guninfo[i].damage;
                        break;
                    }
                }
            }
            float sc = 0;
            sc = player.WeaponData.Weapon_crit;
            // Range(0f, 1f) can return either end. With Weapon_crit at 0.25, about a quarter of
            // shots crit; at 0 none do, and above 1 all do.
            float rd = UnityEngine.Random.Range(0f, 1f);
            if (rd < sc)
            {
                Iscrit = 1;
                critDamage = player.WeaponData.Crit_damage;
            }

            // The headshot check runs after the crit roll. Iscrit becomes 2, but critDamage keeps
            // any crit multiplier already rolled, so a headshot can carry both.
            if(damage.Hit.hit.collider.GetComponent<HitPoint>())
            {
                Iscrit = 2;
                attackWeight = player.WeaponData.headshot_damage;
            }

        }

        attackStu.attack = attack;
        attackStu.attackWeight = attackWeight;
        attackStu.critDamage = critDamage;
        attackStu.Iscrit = Iscrit;
    }
    //敌方攻击
    private void EnemyAttack(DamageInfo damage, AttackStu attackStu)
    {
        float attack = 0;
        float attackWeight = 1;
        int Iscrit = 0;
        float critDamage = 1;
        if (damage.Type == DamageInfo.DamageType.EnemyBullet)
        {

            Transform item = damage.AttackItem;
            vp_TargetEvent<DamageInfo>.Send(item, EventName.SHOW_BULLETEFFECT, damage, vp_TargetEventOptions.DontRequireReceiver);

            EnemyModel em = damage.AttackSource as EnemyModel;
            // An enemy headshot changes only the weight; Iscrit is not set to 2 as it is for the
            // player.
            if (damage.Hit.hit.transform.GetComponent<HitPoint>() != null)
            {
                attackWeight = em.WeaponData.headshot_damage;
            }
            // PUBG levels always use enemy_atk. Elsewhere enemy_type 30 uses enemy_atk and every
            // other type uses WpnPower.
            if (GlobalLevelData.Instance.IsPUBG())
            {
                attack = em.enemy_atk;
            }
            else
            {
                attack = em.enemy_type == 30 ? em.enemy_atk : em.WpnPower;
            }

            // Same roll rule as the player: the crit lands when the random value is below
            // Weapon_crit.
            ObscuredFloat sc = em.WeaponData.Weapon_crit;
            ObscuredFloat rd = UnityEngine.Random.Range(0f, 1f);
            if (rd < sc)
            {
                critDamage = em.WeaponData.Crit_damage;
                Iscrit = 1;
            }
        }
        else if (damage.Type == DamageInfo.DamageType.EnemyHand)
        {
            // A hand attack uses only enemy_atk. It sends no bullet effect, has no headshot weight
            // and no crit roll, so its weight and multiplier stay 1 and its code stays 0.
            EnemyModel em = damage.AttackSource as EnemyModel;

            attack = em.enemy_atk;
        }

        attackStu.attack = attack;
        attackStu.attackWeight = attackWeight;
        attackStu.critDamage = critDamage;
        attackStu.Iscrit = Iscrit;
    }
    //小伙伴攻击
    private void PartnerAttack(DamageInfo damage, AttackStu attackStu)
    {
        float attack = 0;
        float attackWeight = 1;
        int Iscrit = 0;
        float critDamage = 1;
        if (damage.Type == DamageInfo.DamageType.PartnerBullet)
        {

            Transform item = damage.AttackItem;
            vp_TargetEvent<DamageInfo>.Send(item, EventName.SHOW_BULLETEFFECT, damage, vp_TargetEventOptions.DontRequireReceiver);

            // The partner's stats come through GetModel, with the same headshot, type-30 and crit
            // rules as the enemy non-PUBG branch, but with no PUBG case.
            Robot.IRobotData em = damage.AttackSource as Robot.IRobotData;
            if (damage.Hit.hit.transform.GetComponent<HitPoint>() != null)
            {
                attackWeight = em.GetModel().WeaponData.headshot_damage;
            }
            attack = em.GetModel().enemy_type == 30 ? em.GetModel().enemy_atk : em.GetModel().WpnPower;

            ObscuredFloat sc = em.GetModel().WeaponData.Weapon_crit;
            ObscuredFloat rd = UnityEngine.Random.Range(0f, 1f);
            if (rd < sc)
            {
                critDamage = em.GetModel().WeaponData.Crit_damage;
                Iscrit = 1;
            }
        }

        attackStu.attack = attack;
        attackStu.attackWeight = attackWeight;
        attackStu.critDamage = critDamage;
        attackStu.Iscrit = Iscrit;
    }
}
