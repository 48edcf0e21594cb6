/*
 * Each update fetches the current target from GameModeManager and eases the tank toward it. It
 * also aims the foot-point child and any live laser at the target, and publishes the target
 * position as "m_rpg_target". The laser comes from the shared "m_laser" variable, which
 * TankLaserAim sets and clears, so the laser steps run only while it exists.
 */
using System;
using UnityEngine;

namespace BehaviorDesigner.Runtime.Tasks.Enemy
{
	[TaskCategory("Enemy/TankAi")]
	public class TankAimScript : Action 
	{
		EnemyModel m_enemyModel;
		Transform  m_tankTarget;
		Transform  m_tankGun;

		GameObject m_laser;
		Transform  m_aniPos;
	
		
		public override void OnAwake()
		{
			m_enemyModel = GetComponent<EnemyModel>();
			m_aniPos = m_enemyModel.GetComponentInChildren<FootPoint>().transform;
			m_tankGun = transform.FindChild("tank_gun");
			
		}

		public override TaskStatus OnUpdate()
		{
		    m_tankTarget  = GameModeManager.Instance.GetEnemyTarget(1,
		        m_enemyModel.enemy_type, EnemyModel.E_TEAM.None);

			Vector3 rpgDirection = m_tankTarget.position - m_tankGun.position;
			Quaternion rpgRotation = Quaternion.LookRotation(rpgDirection);
			// Lerp with deltaTime*10 eases the turn instead of snapping; at 60 fps each frame
			// covers about a sixth of the remaining rotation.
			transform.rotation = Quaternion.Lerp(transform.rotation,rpgRotation,Time.deltaTime*10);

			//fireband瞄准
			m_aniPos.LookAt(m_tankTarget);

            //激光瞄准
		    m_laser = (Owner.GetVariable("m_laser") as SharedGameObject).Value;
		    if (m_laser != null)
		    {

		        m_laser.transform.LookAt(m_tankTarget);
                SetLaserLength();
            }

            Owner.SetVariableValue("m_rpg_target", m_tankTarget.position);//射击目标位置
			return TaskStatus.Success;
		}

        /// <summary>
        /// 设置激光长度及粗细
        /// </summary>
        void SetLaserLength()
		{
            //发射射线
            var dir = m_tankTarget.position - m_aniPos.position;
            // The ray runs from the foot point toward the target, up to 600 units, against
            // EnemyBlockers. On a hit, every LineRenderer under the laser gets its second point at
            // the hit distance along local Y. On a miss, the lengths stay as they were.
            Ray ray = new Ray(m_aniPos.position,dir.normalized);
			RaycastHit hit;
			bool isHit = Physics.Raycast(ray, out hit, 600f, Layers.Mask.EnemyBlockers);
			if (isHit)
			{
                //得到距离返回给激光 去改变激光头部
                var dis = Vector3.Distance(m_aniPos.position, hit.point);
                //获得目标距离
                LineRenderer[] lr = m_laser.transform.GetComponentsInChildren<LineRenderer>();
                foreach (LineRenderer lineRenderer in lr)
				{
					lineRenderer.SetPosition(1, new Vector3(0, dis, 0));
				}
			}
		}


    }
}
