/*
 * Behavior tree action that picks an animation for the current skill. It reads the boss_skill
 * entry for the shared m_curSkillId in the column named by m_Param, splits it on '|', and
 * cross-fades to one part chosen at random.
 */
using BehaviorDesigner.Runtime.Tasks.Unity.UnityTransform;
using UnityEngine;
using BehaviorDesigner.Runtime.Tasks;
using BehaviorDesigner.Runtime;
using LogSystem;
using BehaviorDesigner;

namespace BehaviorDesigner.Runtime.Tasks.Enemy
{
    public class CrossFadeAnimByParam : Action
    {
        public string m_Param;
        public float m_TransitionTime;
        EnemyModel m_enemyModel;
        Animator m_animator;
        SharedString m_curSkillId;

        // Use this for initialization
        public override void OnAwake()
        {
            m_enemyModel = GetComponent<EnemyModel>();
            m_animator = m_enemyModel.Animator;
            m_curSkillId = Owner.GetVariable("m_curSkillId") as SharedString;
        }

        public override TaskStatus OnUpdate()
        {
            string skillInfo = boss_skill.Instance().getById(m_curSkillId.Value, m_Param);
            string[] skills = skillInfo.Split('|');

            // Int Random.Range excludes its upper bound, so any index from 0 to Length-1 can be
            // chosen; for example, "atk1|atk2" gives Base Layer.atk1 or Base Layer.atk2.
            string m_AnimName = "Base Layer." + skills[UnityEngine.Random.Range(0, skills.Length)];

            m_animator.CrossFade(m_AnimName, m_TransitionTime);

            return base.OnUpdate();
        }
    }
}
