/*
 * Behavior tree action that prepares a route of cover points. OnStart resets the shared state.
 * OnUpdate returns Running until the EnemyModel reports Loaded, then collects the points and
 * enables the animator. Points come from scene objects named blindage_ plus each attack_pos entry,
 * in that order, and the last one is stored as m_lastTarget.
 */
using BehaviorDesigner.Runtime.Tasks.Unity.UnityTransform;
using UnityEngine;
using BehaviorDesigner.Runtime.Tasks;
using BehaviorDesigner.Runtime;
using LogSystem;
using BehaviorDesigner;

namespace BehaviorDesigner.Runtime.Tasks.Enemy
{
    [TaskCategory("Enemy/Bust")]
    public class PointInit : Action
    {
        NavMeshAgent m_agent;
        EnemyModel m_enemyModel;
        SharedVec3List m_allPoints;

        public override void OnAwake()
        {
            m_enemyModel = GetComponent<EnemyModel>();
            m_agent = GetComponent<NavMeshAgent>();
        }

        public override void OnStart()
        {
            Owner.SetVariableValue("m_aiState", 0);
            m_agent.speed = m_enemyModel.Enemy_speed;
            m_agent.radius = 0.1f;

            m_allPoints = Owner.GetVariable("m_allTarget") as SharedVec3List;
            // Because the list is cleared here, InitAllPoints refills it each time the task
            // starts, since it fills only an empty list.
            m_allPoints.Value.Clear();
            Owner.SetVariableValue("m_nextTarget", Vector3.zero);
        }

        public override TaskStatus OnUpdate()
        {
            if (m_enemyModel.Loaded)
            {
                InitAllPoints();
                m_enemyModel.Animator.enabled = true;
                return TaskStatus.Success;
            }
            else
            {
                return TaskStatus.Running;
            }
        }

        void InitAllPoints()
        {
            if (m_allPoints.Value.Count == 0)
            {
                string[] attack_poss = m_enemyModel.attack_pos;

                for (int i = 0; i < attack_poss.Length; i++)
                {
                    // For example, the entry "3" looks up the object named blindage_3.
                    string str = string.Format("{0}{1}", "blindage_", attack_poss[i]);
                    GameObject go = GameObject.Find(str);

                    if (go != null)
                    {
                        Vector3 pos = go.transform.position;
                        m_allPoints.Value.Add(pos);
                    }
                    else
                    {
                        // A missing object is logged and skipped, so the list can hold fewer
                        // points than attack_pos has entries.
                        LogSystem.Logger.LogError(str.ToString() + " is null");
                    }
                }
                Owner.SetVariableValue("m_lastTarget", m_allPoints.Value[m_allPoints.Value.Count - 1]);
            }
        }
    }
}
