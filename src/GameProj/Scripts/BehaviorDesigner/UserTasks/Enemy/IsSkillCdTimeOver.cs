/*
 * Condition that succeeds when the deadline stored for m_skillId in the shared m_skillCdTime
 * dictionary has passed.
 */
using UnityEngine;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

namespace BehaviorDesigner.Runtime.Tasks.Enemy
{
    [TaskCategory("Enemy")]
    class IsSkillCdTimeOver : Conditional
    {
        [SerializeField]
        string m_skillId;

        public override TaskStatus OnUpdate()
        {
            SharedFloatDic skillTime = Owner.GetVariable("m_skillCdTime") as SharedFloatDic;
            float endTime;
            // A skill with no entry in the dictionary never succeeds here.
            bool result = skillTime.Value.TryGetValue(m_skillId, out endTime);
            if(result && Time.time > endTime)
            {
                // The entry is overwritten with 0 in place, so later checks succeed again once
                // Time.time is above 0.
                skillTime.Value[m_skillId] = 0.0f;
                return TaskStatus.Success;
            }

            return TaskStatus.Failure;
        }
    }
}
