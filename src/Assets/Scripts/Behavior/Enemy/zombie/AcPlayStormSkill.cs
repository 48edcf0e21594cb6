/*
 * Spawns a storm effect for the current skill when a target exists. It reads the skill id from the
 * shared m_curSkillId variable and asks the game mode for a target. If one comes back, it
 * instantiates the Storm object at the enemy's hit point and passes it five values from that
 * skill's config. Otherwise the task fails and nothing spawns.
 */
using UnityEngine;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
namespace BehaviorDesigner.Runtime.Tasks.Enemy
{
    [TaskCategory("Enemy/zombie")]
    public class AcPlayStormSkill : Action
    {
        private EnemyModel m_enemyModel;
        private SharedString m_curSkillId;
        public override void OnStart()
        {
            m_enemyModel=GetComponent<EnemyModel>();
            m_curSkillId = Owner.GetVariable("m_curSkillId") as SharedString;
        }
        public override TaskStatus OnUpdate()
        {
            // The returned target is only tested for null; the storm is never given it.
            var bestTarget = GameModeManager.Instance.GetEnemyTarget(3, m_enemyModel.enemy_type);
            if (bestTarget != null)
            {
                GameObject go = ResoucesLoading.Instance.Instantiate("Storm");
                StormSkill stormSkill =go.GetComponent<StormSkill>();
                go.transform.position = m_enemyModel.HitPoint.transform.position;
                float pre = m_enemyModel.GetSkillFloatValue(m_curSkillId.Value, "param_2");
                float time = m_enemyModel.GetSkillFloatValue(m_curSkillId.Value, "param_3");
                float floatTime = m_enemyModel.GetSkillFloatValue(m_curSkillId.Value, "param_4");
                float length = m_enemyModel.GetSkillFloatValue(m_curSkillId.Value, "param_5");
                float width = m_enemyModel.GetSkillFloatValue(m_curSkillId.Value, "param_6");
                stormSkill.InitSkill(pre,time,floatTime,length,width,m_enemyModel);
                return TaskStatus.Success;
            }
            else {
                return TaskStatus.Failure;
            }
        }
    }
}
