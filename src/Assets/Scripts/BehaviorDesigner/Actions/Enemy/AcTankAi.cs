/*
 * Runs one smoke-grenade attack for a tank enemy as a behavior-tree action. OnAwake caches the
 * enemy model, its audio source and a ShowPoint child that serves as the spawn point. OnStart
 * spawns and initialises a fresh grenade there and plays the smoke sound. The first OnUpdate reads
 * the shared "m_rpg_target" position, raises the grenade alert and throws, then returns Success,
 * so each run of the task spawns one grenade and throws it at most once.
 */
using System.Collections.Generic;
using BehaviorDesigner.Runtime.Tasks.Unity.UnityTransform;
using UnityEngine;
using BehaviorDesigner.Runtime.Tasks;
using BehaviorDesigner.Runtime;
using LogSystem;
using BehaviorDesigner;
using Random = UnityEngine.Random;

namespace BehaviorDesigner.Runtime.Tasks.Enemy
{
    [TaskCategory("Enemy/TankAi")]
    public class TankThrowSmogBomb : Action
    {
        private EnemyModel m_enemyModel;
        private Vector3 m_target;
        private Transform m_smogPos;
        private Grenades m_gren;
        private AudioSource m_audio;

        public override void OnAwake()
        {
            m_audio = GetComponent<AudioSource>();
            m_enemyModel = GetComponent<EnemyModel>();
            // The ShowPoint found anywhere under the enemy model is both where the grenade appears
            // and the object passed to initGrenades.
            m_smogPos = m_enemyModel.GetComponentInChildren<ShowPoint>().transform;
        }

        public override void OnStart()
        {
            // A new grenade instance is made on every task start, so OnStart must run before
            // OnUpdate uses m_gren.
            var go = ResoucesLoading.Instance.Instantiate(ResoucesLoading.ENEMYGRENADE, m_smogPos.position, Quaternion.Euler(0, 0, 0));

            m_gren = go.GetComponent<Grenades>();

            ItemUseData damageInfo = new ItemUseData();
            damageInfo.Item_type = ItemUseData.ItemType.Magazine;
            m_gren.initGrenades(m_smogPos.gameObject, DamageInfo.DamageType.EnemySmog, damageInfo, m_enemyModel);

            AudioMusicManager.PlayEffectByID("Boss_Tank_smoke", m_audio, 2.0f, false, false);
        }

        public override TaskStatus OnUpdate()
        {
            ScanForTarget();
            DoAttack();

            return TaskStatus.Success;
        }

        void ScanForTarget()
        {
            // Reads the shared value on each update rather than once at awake, so the latest
            // target set elsewhere in the tree is used.
            m_target = (Owner.GetVariable("m_rpg_target") as SharedVector3).Value;
        }

        void DoAttack()
        {
            if (GlobalLevelData.Instance.IsPve())
            {
                // In PvE the alert goes out only if a cover point within 2.5 units of the target
                // has a "Player" owner, and it is sent once for each such cover. In other modes it
                // is always sent.
                List<CoversManager.CoverPointEntry> coverStatus = CoversManager.Instance.GetNearbyCover(m_target, 2.5f);
                for (int i = 0; i < coverStatus.Count; i++)
                {
                    List<string> owners = coverStatus[i].GetOwners();
                    if (owners.Contains("Player"))
                    {
                        vp_GlobalEvent.Send(EventName.GRENDALERT);
                    }
                }
            }
            else
            {
                vp_GlobalEvent.Send(EventName.GRENDALERT);
            }

            // A zero vector counts as no target: the grenade stays spawned but is not thrown.
            if (m_target != Vector3.zero)
            {
                m_gren.ThrowGrenades(m_target);
            }
        }
    }
}
