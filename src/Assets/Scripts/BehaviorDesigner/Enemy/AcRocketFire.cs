/*
 * Behavior tree action that fires the enemy's rocket launcher at the position held in the tree
 * variable m_rpg_target and then reports Success. Robot enemies also spend one rocket each time:
 * the count goes down both in the tree's m_rpgCount variable and in their RobotData. In debug
 * builds they then broadcast that data so a debug view can refresh. When EnemyModel has no RpgGun
 * nothing happens, yet the task still succeeds.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;
using CodeStage.AntiCheat.ObscuredTypes;

namespace BehaviorDesigner.Runtime.Tasks.Enemy
{
    [TaskCategory("Enemy")]
    public class AcRocketFire : Action
    {
        //AI控制器
        private EnemyModel m_enemyModel;

        public override void OnAwake()
        {
            m_enemyModel = transform.GetComponent<EnemyModel>();
        }

        public override TaskStatus OnUpdate()
        {
            //攻击判断
            DoAttack();           


            return TaskStatus.Success;
        }


        private void DoAttack()
        {
           if(m_enemyModel.RpgGun!=null)
            {
                //减去一发火箭弹
                if (EnemyModel.isRobot(m_enemyModel.enemy_type))
                {
                    // The shared count is read and written back by name, so a count of 3 becomes 2
                    // after one shot.
                    BehaviorDesigner.Runtime.SharedInt rpgCount = Owner.GetVariable("m_rpgCount") as SharedInt;
                    Owner.SetVariableValue("m_rpgCount", rpgCount.Value - 1);
                    //防共享（PVP时会改变实体）
                    var robotData = m_enemyModel.RobotData;
                    robotData.m_rpgCount--;
                    if(FunctionSwitch.m_isDebug)
                    {
                    	// Type 29 sends the PVE debug event; every other robot type sends the PVP
                    	// one.
                    	if(m_enemyModel.enemy_type == 29)
                    	{
                    		vp_GlobalEvent<RobotData>.Send(EventName.REFRESH_PVE_DEBUG, m_enemyModel.RobotData);
                    	}
                    	else
                    	{
                    		vp_GlobalEvent<RobotData>.Send(EventName.REFRESH_PVP_DEBUG, m_enemyModel.RobotData);
                    	}
                    }
                }
               
               //获取目标变量
               BehaviorDesigner.Runtime.SharedVector3 mVar=Owner.GetVariable("m_rpg_target") as SharedVector3;
               Vector3 mTar=mVar.Value;

               //发射火箭弹
               m_enemyModel.RpgGun.FireRPG(mTar);
            }
        }











    }
}
