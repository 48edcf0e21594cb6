/*
 * Shows the boss UI and sends PVE_BOSS_CROUCH with false to each PvE robot listed by
 * EnemyBornManager, then succeeds.
 */
using UnityEngine;
using System.Collections.Generic;

namespace BehaviorDesigner.Runtime.Tasks.Enemy
{
    [TaskCategory("Enemy/Spider")]
    public class AcActiveBossUI : Action
    {


        public override TaskStatus OnUpdate()
        {
            BattleUIManager.Instance.BossUIMgr.SetVisible(true);

            List<EnemyModel> bossList = EnemyBornManager.Instance.GetPveRobots();
            for (int i = 0; i < bossList.Count; i++)
            {
                // DontRequireReceiver lets the event go to robots that have no listener for it.
                vp_TargetEvent<bool>.Send(bossList[i].transform, EventName.PVE_BOSS_CROUCH, false,
                    vp_TargetEventOptions.DontRequireReceiver);
            }


            return TaskStatus.Success;
        }
    }
}
