/*
 * Behavior-tree action that prepares a flying enemy's patrol. On start it empties the shared
 * m_allTarget list, refills m_currentBulletCount from the weapon's magazine size, and resets
 * m_aiState to 0. On update it rebuilds the list if it is empty, sets the last point as the first
 * m_nextTarget, and enables the animator.
 */
using UnityEngine;
using Mogo.Util;
using System;
using Object = UnityEngine.Object;
using DG.Tweening;

namespace BehaviorDesigner.Runtime.Tasks.Enemy
{
	[TaskCategory("Enemy/Uav")]
	public class FlyPointInit : Action
	{
        private EnemyModel m_enemyModel;
        private SharedVec3List m_allPoints;
        private float m_back_distance;
        public FlyPointInit()
        {
            m_back_distance = 1.5f;
        }
        public override void OnAwake()
        {
            m_enemyModel = GetComponent<EnemyModel>();
            m_allPoints = Owner.GetVariable("m_allTarget") as SharedVec3List;
        }

        public override void OnStart()
        {
            m_allPoints.Value.Clear();
			Owner.SetVariableValue("m_currentBulletCount", (int)m_enemyModel.WeaponData.Weapon_magazine_size);
			Owner.SetVariableValue("m_aiState", 0);
        }

        public override TaskStatus OnUpdate()
        {
            InitAllPoints();
			m_enemyModel.Animator.enabled = true;
            TaskStatus sta = TaskStatus.Success;
            return sta;
        }

        private void InitAllPoints()
        {
            if (m_allPoints.Value.Count == 0)
            {
                // Each attack_pos entry names a scene object "blindage_" plus that entry, and the
                // object must exist for the lookup below.
                string[] pos = m_enemyModel.attack_pos;
                for (int i = 0; i < pos.Length; i++)
                {
                    string name = string.Format("{0}{1}", "blindage_", pos[i]);
                    GameObject goPos = GameObject.Find(name);
                    // Each point lies 1.5 units behind the cover along the cover's own facing. For
                    // example, a cover at the origin facing +Z gives (0, 0, -1.5).
                    Vector3 posBack = goPos.transform.position + goPos.transform.rotation * (Vector3.back * m_back_distance);
                    m_allPoints.Value.Add(posBack);
                }
                Owner.SetVariableValue("m_nextTarget", m_allPoints.Value[m_allPoints.Value.Count - 1]);
            }
        }
	}
}
