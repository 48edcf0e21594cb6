/*
 * Action that switches the status of the active enemies to m_sKingStatu through EnemyBornManager,
 * and always returns Success. Status 1 plays a defence sound at once, then applies the status,
 * together with a second 3D sound, one second later through TimerUtil. Status 0 applies at once,
 * and any other value does nothing.
 */
using System;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
namespace BehaviorDesigner.Runtime.Tasks.Enemy
{
    [TaskCategory("Enemy/KingShield")]
    class SetKingShildStatu : Action
    {
        [UnityEngine.SerializeField]
        int m_sKingStatu;
        EnemyModel m_king;

        public override void OnStart()
        {
            m_king = GetComponent<EnemyModel>();         
        }

        public override TaskStatus OnUpdate()
        {
            string skillId = (Owner.GetVariable("m_curSkillId") as SharedString).Value;
            float delay = m_king.GetSkillFloatValue(skillId, "param_3");
            if(m_sKingStatu == 1)
            {
                AudioMusicManager.PlayEffectByID("BOSS_dw_defense_2", m_king.Audio, 0.5f);
                TimerUtil.In(1.0f, SendInviccible);
            }
            else if(m_sKingStatu == 0)
            {
                SendInviccible();
            }

            return TaskStatus.Success;
        }

        void SendInviccible()
        {
            // The 3D sound plays only for status 1, which reaches here through the timer.
            if(m_sKingStatu == 1)
            {
                AudioMusicManager.Play3DEffectByID("BOSS_dw_defense_1", m_king.Audio);
            }
            EnemyBornManager.Instance.SetActiveEnemyStatu(m_sKingStatu);
        }
    }
}
