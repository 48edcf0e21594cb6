/*
 * Action that starts skill 1304. It stamps that skill's entry in m_skillCdTime with the current
 * time, makes it the current skill, and stores the position of spawnPoint_4 under the spawn root
 * as the m_to destination.
 */
using UnityEngine;
using System;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

namespace BehaviorDesigner.Runtime.Tasks.Enemy
{
    [TaskCategory("Enemy/KingShield")]
    class AcRunAway : Action
    {
        public override TaskStatus OnUpdate()
        {
            SharedFloatDic skillTime = Owner.GetVariable("m_skillCdTime") as SharedFloatDic;
            skillTime.Value["1304"] = Time.time;
            Owner.SetVariableValue("m_curSkillId", "1304");
            Vector3 endP = EnemyBornManager.Instance.BornPoint.Find("spawnPoint_4").transform.position;
            Owner.SetVariableValue("m_to", endP);
            return TaskStatus.Success;
        }
    }
}
