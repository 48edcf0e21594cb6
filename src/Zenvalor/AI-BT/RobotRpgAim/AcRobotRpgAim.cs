/*
 * Behavior Designer action that, on each update, stores a fresh random aim offset between -0.3 and
 * 0.3 in the tree's m_r_aim variable. It then crossfades into the right-side standing RPG aim
 * animation over 0.1 seconds and reports Success at once, without turning the robot or choosing a
 * target.
 */
using System;
using UnityEngine;

namespace BehaviorDesigner.Runtime.Tasks.Enemy
{
    [TaskCategory("Robot")]
    public class AcRobotRpgAim : BehaviorDesigner.Runtime.Tasks.Action
    {
        EnemyModel m_enemyModel;
        Animator m_animator;
    
       
        public AcRobotRpgAim() : base()
        {
        }
        public override void OnAwake()
        {
            this.m_enemyModel = base.GetComponent<EnemyModel>();
            this.m_animator = this.m_enemyModel.Animator;
           
            
        }
        public override TaskStatus OnUpdate()
        {
            base.Owner.SetVariableValue("m_r_aim", UnityEngine.Random.Range(-0.3f, 0.3f));
            this.RpgAim();
            TaskStatus result = TaskStatus.Success;
            return result;
        }
        private void RpgAim()
        {
            m_animator.CrossFade("BaseLayer.aim_stand_RPG_right", 0.1f);
        }
    }
}
