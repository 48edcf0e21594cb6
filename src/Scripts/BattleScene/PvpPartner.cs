/*
 * Handles the death of a PVP robot. It becomes invincible, its death is counted and credited to
 * the opposing team, and after three seconds it respawns at its next position with full HP and its
 * behavior tree running again.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

namespace Robot
{
    public class PvpPartner : MonoBehaviour, IRobotData
    {
        EnemyModel data;

        public EnemyModel ModelData
        {
            get { return data; }
            set { data = value; }
        }

        private void Awake()
        {
            ModelData = this.GetComponent<EnemyModel>();
        }

        public EnemyModel GetModel()
        {
            return ModelData;
        }

        public void Dead()                                                      //敌人死掉后
        {
            // Invincibility lasts five seconds, so it covers the three-second corpse phase and the
            // first two seconds after respawn.
            ModelData.State = EnemyModel.E_ENEMY_STATE.Invincible;

            TimerUtil.In(5.0f, delegate
            {
                ModelData.State = EnemyModel.E_ENEMY_STATE.Normal;
            });
            if (ModelData.RobotData.m_firstSpawn)
            {
                ModelData.RobotData.m_firstSpawn = false;
            }

            #region 算击杀数
            ModelData.RobotData.m_dead += 1;

            if (FunctionSwitch.m_isDebug)
            {
                vp_GlobalEvent<RobotData>.Send(EventName.REFRESH_PVP_DEBUG, ModelData.RobotData);
            }
            // The dead robot's own team is passed, and PvpGameStatistics credits the kill to the
            // other side.
            PvpGameStatistics.addTeamKillNum(ModelData.RobotData.m_team);

            #endregion
            ModelData.StopNavAgent();
            ModelData.BehaviorTree.DisableBehavior();
            ModelData.Animator.CrossFade("BaseLayer.Dead", 0.1f);
            TimerUtil.In(3.0f, delegate
            {
                // Health is restored before the move and the re-enabled tree, so the robot
                // reappears at m_nextPos already full.
                ModelData.Enemy_CurrentHp = ModelData.enemy_HP;
                transform.position = ModelData.RobotData.m_nextPos;
                vp_TargetEvent.Send(gameObject, EventName.FULL_ROBOT_HP, vp_TargetEventOptions.DontRequireReceiver);
                ModelData.BehaviorTree.EnableBehavior();
            
            });
           
        }
    }
}
