/*
 * Prepares the enemy's RPGGun before a rocket shot, choosing the launch bone and damage type from
 * the numeric enemy_type. OnAwake searches the model once for a hang point, which only type 14
 * uses; the other branches read Rhand or a fixed helicopter bone path at each update. Types 14 and
 * 25 also read a fly speed from the current skill's parameter named by m_param. Robots use the
 * second entry of their item list instead of ItemData. Every path returns Success, including a
 * type that matches no branch.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using Robot;
using System.Linq;
using UnityEngine;

namespace BehaviorDesigner.Runtime.Tasks.Enemy
{
    [TaskCategory("Enemy")]
    public class AcCreateRpg : Action
    {
        private EnemyModel m_enemyModel;
        private RPGGun m_RPGGun;
        private Transform m_RightHand;
		private Transform m_CowBoyRHand;
        [SerializeField]
        private string m_param = "param_5";
        [SerializeField]
        private string m_hangName = "rocketfirepoint";
        [SerializeField]
        private bool m_bLeftFlag = true;

        public override void OnAwake()
        {
            m_enemyModel = GetComponent<EnemyModel>();
            // Type 14 needs a descendant named m_hangName to exist when the task awakens, since
            // this result is not refreshed later.
            m_CowBoyRHand = GetHangPoint(m_enemyModel.transform);
        }

        public override TaskStatus OnUpdate()
        {
            TaskStatus ret = TaskStatus.Success;
            if (6 == m_enemyModel.enemy_type)
            {
                m_RightHand = m_enemyModel.Rhand.transform;
                m_RPGGun = m_enemyModel.RpgGun;
                m_RPGGun.initRPG(m_RightHand.gameObject, DamageInfo.DamageType.EnemyExplosion, m_enemyModel.ItemData, m_enemyModel);
            }
            else if (16 == m_enemyModel.enemy_type)
            {
                m_RightHand = m_enemyModel.Rhand.transform;
                m_RPGGun = m_enemyModel.RpgGun;
                m_RPGGun.initRPG(m_RightHand.gameObject, DamageInfo.DamageType.EnemyExplosion, m_enemyModel.ItemData, m_enemyModel);
            }
            else if (26 == m_enemyModel.enemy_type)
            {
                // m_bLeftFlag picks the left or right weapon bone; the chosen path must exist
                // under the enemy root for the next lines to work.
                string path = m_bLeftFlag ? "helicopter/zhongxin/Bone001/weapon_left" : "helicopter/zhongxin/Bone001/weapon_right";
                m_RightHand = m_enemyModel.transform.FindChild(path);
                m_RPGGun = m_enemyModel.RpgGun;
                m_RPGGun.initRPG(m_RightHand.gameObject, DamageInfo.DamageType.EnemyExplosion, m_enemyModel.ItemData, m_enemyModel);
                m_RPGGun.ResetRPGGunPos();
            }
            else if (14 == m_enemyModel.enemy_type)
            {
                SharedString curSkillId = (SharedString)Owner.GetVariable("m_curSkillId");
                // The speed comes from the skill id stored in the tree's m_curSkillId and the
                // field named by m_param, "param_5" unless set in the inspector.
                float speed = m_enemyModel.GetSkillFloatValue(curSkillId.Value, m_param);
                m_RPGGun = m_enemyModel.RpgGun;
                m_RPGGun.initRPG(m_CowBoyRHand.gameObject, DamageInfo.DamageType.EnemyExplosion, m_enemyModel.ItemData, m_enemyModel);
                m_RPGGun.ResetRPGGunPos();
                m_RPGGun.ResetProjectPos();
                m_RPGGun.SetflySpeed(speed);

            }
            else if (25 == m_enemyModel.enemy_type)
            {
                m_RightHand = m_enemyModel.Rhand.transform;
                SharedString curSkillId = (SharedString)Owner.GetVariable("m_curSkillId");
                float speed = m_enemyModel.GetSkillFloatValue(curSkillId.Value, m_param);
                m_RPGGun = m_enemyModel.RpgGun;
                m_RPGGun.initRPG(m_RightHand.gameObject, DamageInfo.DamageType.EnemyExplosion, m_enemyModel.ItemData, m_enemyModel);
                m_RPGGun.ResetRPGGunPos();
                m_RPGGun.ResetProjectPos();
                m_RPGGun.SetflySpeed(speed);
            }
            else if (27 == m_enemyModel.enemy_type)
            {
                m_RightHand = m_enemyModel.Rhand.transform;
                m_RPGGun = m_enemyModel.RpgGun;
                m_RPGGun.initRPG(m_RightHand.gameObject, DamageInfo.DamageType.EnemyExplosion, m_enemyModel.ItemData, m_enemyModel);
                m_RPGGun.ResetRPGGunPos();
            }
            else if (EnemyModel.isRobot(m_enemyModel.enemy_type))
            {
                m_RightHand = m_enemyModel.Rhand.transform;
                m_RPGGun = m_enemyModel.RpgGun;

                // A robot on the enemy team in PvP deals EnemyExplosion damage; otherwise it deals
                // PartnerExplosion, but only when its item list has at least two entries, and with
                // fewer the gun is left as it was.
                if (GlobalLevelData.Instance.IsPvp() && m_enemyModel.RobotData.m_team == EnemyModel.E_TEAM.Enemy)
                {
                    m_RPGGun.initRPG(m_RightHand.gameObject, DamageInfo.DamageType.EnemyExplosion, m_enemyModel.RobotData.m_items[1],m_enemyModel.AttackSource);
                }
                else if (null != m_enemyModel && null != m_enemyModel.RobotData && null != m_enemyModel.RobotData.m_items && 1 < m_enemyModel.RobotData.m_items.Count)
                {
                    m_RPGGun.initRPG(m_RightHand.gameObject, DamageInfo.DamageType.PartnerExplosion, m_enemyModel.RobotData.m_items[1], m_enemyModel.AttackSource);
                }
            }
            return ret;
        }

        /// <summary>
        /// Depth-first search below root, root itself excluded: each child is compared by name,
        /// then its own subtree is searched before the next sibling, so the first match in that
        /// order wins; returns null when nothing matches.
        /// </summary>
        private Transform GetHangPoint(Transform root)
        {
            for (int i = 0, len = root.childCount; i < len; i++)
            {
                Transform trans = root.GetChild(i);
                if (string.Equals(m_hangName, trans.name))
                {
                    return trans;
                }

                Transform v = GetHangPoint(trans);
                if (null != v)
                {
                    return v;
                }
            }

            return null;
        }
    }
}
