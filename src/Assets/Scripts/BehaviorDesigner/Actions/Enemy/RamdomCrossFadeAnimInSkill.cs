/*
 * Behavior tree action that cross-fades the enemy's animator to an animation picked at random from
 * the param_4 list of the current boss skill, and logs the choice.
 */
using BehaviorDesigner.Runtime.Tasks.Unity.UnityTransform;
using UnityEngine;
using BehaviorDesigner.Runtime.Tasks;
using BehaviorDesigner.Runtime;
using LogSystem;
using BehaviorDesigner;

namespace BehaviorDesigner.Runtime.Tasks.Enemy
{
    [TaskCategory("Enemy")]
    public class RandomCrossFadeAnimInSkill : Action
    {
        string m_AnimName;
        public float m_TransitionTime;
        EnemyModel m_enemyModel;
        Animator m_animator;
        SharedString m_curSkillId;

        // Use this for initialization
        public override void OnAwake()
        {
            m_enemyModel = GetComponent<EnemyModel>();
            m_animator = m_enemyModel.Animator;
        }

        public override void OnStart()
        {
            // The variable is looked up in OnStart, so it is fetched again each time the task
            // starts.
            m_curSkillId = Owner.GetVariable("m_curSkillId") as SharedString;
        }

        public override TaskStatus OnUpdate()
        {
            string[] skills = boss_skill.Instance().getArrayById(m_curSkillId.Value, "param_4");

            // Int Range excludes its upper bound, so rnd runs from 0 to Length-1; the name is used
            // as it stands, with no Base Layer prefix added.
            int rnd = UnityEngine.Random.Range(0, skills.Length);
            m_AnimName = skills[rnd];

            Debug.Log("RandomCrossFadeAnimInSkill:"+m_AnimName + ",rnd=" + rnd);

            Debug.Log("m_AnimName:" + m_AnimName);
            m_animator.CrossFade(m_AnimName, m_TransitionTime);

            return base.OnUpdate();
        }
    }
}
