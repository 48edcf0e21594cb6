/*
 * Shows a two-second "warn" effect from 0.3 units above the owner toward a shared target position.
 * In PvE it also warns robots around that position with a 2.5 argument.
 */
using System;
using UnityEngine;


namespace BehaviorDesigner.Runtime.Tasks.Enemy{
	[TaskCategory("Enemy/Spider")]
	public class SpikesWarnning : Action 
	{
		EnemyModel m_enemyModel;

        private SharedVector3 _target;

		public override void OnAwake()
		{
			m_enemyModel = transform.GetComponent<EnemyModel>();
		}

		public override TaskStatus OnUpdate()
		{
			ShowWarn();
			return TaskStatus.Success;
		}

		void ShowWarn()
		{
            // The shared variable is resolved only on the first update and then kept: story levels
            // use "m_AimTargetV", and all other modes use "SetTheCover".
            if (_target == null)
            {
                if (GlobalLevelData.Instance.IsStory())
                {
                    _target = Owner.GetVariable("m_AimTargetV") as SharedVector3;
                }
                else
                {
                    _target = Owner.GetVariable("SetTheCover") as SharedVector3;
                }
            }

            PlayEffectView.PlayDirectly("warn", 2f, m_enemyModel.transform.position + new Vector3(0, 0.3f, 0)
                , _target.Value);

            if (GlobalLevelData.Instance.IsPve())
            {
                CoversManager.Instance.WarnningRobots(_target.Value, 2.5f);
            }
        }


    }
}
