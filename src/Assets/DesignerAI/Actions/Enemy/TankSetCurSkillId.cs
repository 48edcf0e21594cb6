/*
 * Picks a skill whose cooldown end time in the shared "m_skillCdTime" table has passed and stores
 * its id in "m_curSkillId", succeeding; otherwise it stores "0" and fails.
 */
using UnityEngine;
using System.Collections.Generic;

namespace BehaviorDesigner.Runtime.Tasks.Enemy
{
    [TaskCategory("Enemy/TankAi")]
	class TankSetCurSkillId : Action
	{
		SharedFloatDic m_dicskillCd;

		public override void OnStart()
		{
			m_dicskillCd = Owner.GetVariable("m_skillCdTime") as SharedFloatDic;
		}

		public override TaskStatus OnUpdate()
		{
			// Keys are checked in the dictionary's enumeration order, so with several ready skills
			// the first one enumerated wins.
			List<string> mSkillID = new List<string>(m_dicskillCd.Value.Keys);

			for (int i = 0; i < mSkillID.Count; i++)
			{
				string id = mSkillID[i];
				if (Time.time > m_dicskillCd.Value[id])
				{
					Owner.SetVariableValue("m_curSkillId", id);
					return TaskStatus.Success;
				}
			}

            Owner.SetVariableValue("m_curSkillId", "0");
			return TaskStatus.Failure;
		}
	}
}
