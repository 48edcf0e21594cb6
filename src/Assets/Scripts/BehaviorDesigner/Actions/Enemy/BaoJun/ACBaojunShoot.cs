/*
 * Runs a boss burst-fire attack as a behavior-tree action. OnAwake caches the gun point under the
 * right hand and creates an attack effect and a bullet-tracer line, both parented or placed at the
 * gun point and hidden. OnStart shows the effect for 2 seconds and, after 0.4 seconds, starts a
 * coroutine on the scene canvas that fires a burst. For each shot it raycasts toward the shared
 * "m_aimTarget", shows the tracer, spawns a bullet and sends damage to the hit object's root.
 */
using System.Collections.Generic;
using BehaviorDesigner.Runtime.Tasks.Unity.UnityTransform;
using UnityEngine;
using BehaviorDesigner.Runtime.Tasks;
using BehaviorDesigner.Runtime;
using System.Collections;
using LogSystem;
using BehaviorDesigner;
using Random = UnityEngine.Random;
using BehaviorDesigner.Runtime.Tasks.Unity.UnityParticleSystem;



namespace BehaviorDesigner.Runtime.Tasks.Enemy
{
    [TaskCategory("Enemy/BossBaoJun")]
    public class AcBaojunShoot : Action
    {
        EnemyModel m_enemyModel;
        SharedTransform m_aimTarget;
        GameObject m_gunPoint;
        GameObject effect;
        GameObject m_bullet;
        GameObject m_bulletLine;
        WeaponData m_weaponData;
        /// <summary>
        /// Per-shot jitter, rebuilt before every shot. It offsets the tracer's end point and its
        /// reset position.
        /// </summary>
        Vector3 RndOffset;

        public override void OnAwake()
        {
            m_enemyModel = transform.GetComponent<EnemyModel>();
            m_aimTarget = Owner.GetVariable("m_aimTarget") as SharedTransform;
            m_gunPoint = m_enemyModel.Rhand.transform.Find("WeaponPoint").gameObject;
            m_weaponData = m_enemyModel.WeaponData;
            // This first bullet is only a placeholder; SpawnProjectiles replaces m_bullet with a
            // new instance on every shot that hits.
            m_bullet = ResoucesLoading.Instance.Instantiate(ResoucesLoading.ENEMY_BULLET);
            m_bullet.SetActive(false);

            effect = ResoucesLoading.Instance.Instantiate(ResoucesLoading.EF_BAOJUN_ATK);
            effect.transform.SetParent(m_gunPoint.transform);
            effect.transform.position = m_gunPoint.transform.position;
            effect.transform.localRotation = Quaternion.Euler(Vector3.zero);
            effect.SetActive(false);

            m_bulletLine = UnityEngine.Object.Instantiate(Resources.Load("effect/BulletLine")) as GameObject;
            m_bulletLine.transform.position = m_gunPoint.transform.position;
            m_bulletLine.transform.localScale = Vector3.one;
            m_bulletLine.transform.localRotation = Quaternion.Euler(Vector3.zero);
            // Thins the tracer's first child to 0.2 by 0.1 across while keeping its length scale
            // at 1.
            m_bulletLine.transform.GetChild(0).localScale = new Vector3(0.2f, 1.0f, 0.1f);
            m_bulletLine.SetActive(false);
        }

        public override void OnStart()
        {
            DoAttack();
        }

        void DoAttack()
        {
            effect.SetActive(true);

            TimerUtil.In(2.0f, delegate ()
            {
                effect.SetActive(false);
            });

            // The coroutine runs on the scene canvas rather than on this task, so the burst
            // continues on its own timing after OnStart returns.
            TimerUtil.In(0.4f, delegate ()
            {
                BattleUIManager.Instance.SceneCanvas.StartCoroutine(ShootBullet());
            });
        }

        IEnumerator ShootBullet()
        {
            int maxCount = 10;

            // Counts from 10 down through 0, giving 11 shots. At 0.12 seconds each, the burst
            // lasts about 1.32 seconds.
            while (maxCount >= 0)
            {
                AudioMusicManager.PlayEffectByID("wpn_Red95_fire");
                System.Random rnd = new System.Random();
                // Each component is a whole number from 1 to 99 divided by 200, giving 0.005 to
                // 0.495. For example, Next returning 50 gives 0.25.
                RndOffset.x = rnd.Next(1, 100) / 200.0f;
                RndOffset.y = rnd.Next(1, 100) / 200.0f;
                RndOffset.z = rnd.Next(1, 100) / 200.0f;
                maxCount--;
                Vector3 dir = m_aimTarget.Value.position - m_gunPoint.transform.position;
                Ray ray = new Ray();
                ray.origin = m_gunPoint.transform.position;
                ray.direction = dir.normalized;

                RaycastHit m_hit;
                // Aims straight at the target's current position with a 600-unit range. If nothing
                // is hit, no tracer, bullet or damage is produced for that shot.
                bool ret = Physics.Raycast(ray, out m_hit, 600.0f);
                if (ret)
                {
                    Vector3 dir2 = (m_aimTarget.Value.position - m_bulletLine.transform.position).normalized;
                    m_bulletLine.transform.forward = dir2;
                    SpawnProjectiles(m_hit);

                    GameObject hitO = ColliderCache.Instance.GetRootDamages(m_hit.collider.gameObject);
                    if (hitO)
                    {
                        // Damage is three times the enemy's weapon power. The source transform is
                        // the bullet just spawned by SpawnProjectiles for this shot.
                        DamageInfo damage = new DamageInfo(m_enemyModel, DamageInfo.DamageType.EnemyBullet, m_bullet.transform, m_enemyModel.WpnPower * 3.0f);
                        Hit hit = new Hit();
                        damage.Hit = hit;
                        hit.hit = m_hit.collider;
                        hit.hit_pos = m_hit.point;
                        hit.hit_normal = m_hit.normal;

                        vp_TargetEvent<DamageInfo>.Send(hitO, EventName.DAMAGE, damage);
                    }
                }
                // Waits 0.008 × 15 = 0.12 seconds, then stops the fire sound and hides the tracer.
                // This happens even on a miss.
                yield return new WaitForSeconds(0.008f * 15);
                AudioMusicManager.StopEffectByID("wpn_Red95_fire");
                ResetBulletLine();
            }
        }

        void SpawnProjectiles(RaycastHit m_hit)
        {
            m_bulletLine.SetActive(true);
            vp_TargetEvent<Vector3>.Send(m_bulletLine, EventName.PROJECTEND, (m_hit.collider.gameObject.transform.position + RndOffset));
            // Each hit spawns a new bullet at the enemy's own position, not at the gun point, and
            // tells it its owner and the value 5 through CREATE_BULLET.
            m_bullet = ResoucesLoading.Instance.Instantiate(ResoucesLoading.ENEMY_BULLET, transform.position, Quaternion.Euler(Vector3.one));
            m_bullet.SetActive(true);
            vp_TargetEvent<object, int>.Send(m_bullet, EventName.CREATE_BULLET, m_enemyModel, 5);
        }
        void ResetBulletLine()
        {
            // Moves the tracer back near the muzzle, shifted by the shot's jitter, and resets its
            // scale before hiding it.
            m_bulletLine.transform.position = m_gunPoint.transform.position + RndOffset;
            m_bulletLine.transform.localScale = Vector3.one;
            m_bulletLine.SetActive(false);
        }
    }
}
