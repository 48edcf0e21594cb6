/*
 * Behavior task for a spike strike: it picks the target position by game mode and reads damage and
 * radius from the current skill's table entry. It plays a spike effect at once and applies area
 * damage 0.8 seconds later. OnUpdate returns Success right away, without waiting for the hit.
 */
using System;
using UnityEngine;

namespace BehaviorDesigner.Runtime.Tasks.Enemy{
    [TaskCategory("Enemy/Spider")]
    public class SpikesHit : Action {

        EnemyModel model;//AI

        public override void OnAwake()
        {
            model = GetComponent<EnemyModel>();
        }

        public override TaskStatus OnUpdate()
        {
            DoHit();
            return TaskStatus.Success;
        }

        private void DoHit()
        {
            SharedVector3 target; //目标
            if (GlobalLevelData.Instance.IsStory())
            {
                // Story mode aims at m_AimTargetV; every other mode aims at the shared cover
                // position.
                target = Owner.GetVariable("m_AimTargetV") as SharedVector3;
            }
            else
            {
                target = Owner.GetVariable("SetTheCover") as SharedVector3;
            }

            SharedString skillId = Owner.GetVariable("m_curSkillId") as SharedString;//技能

            string id = skillId.Value;
            DamageInfo.DamageType type = DamageInfo.DamageType.Spikes;//伤害类型
            int mask = Layers.Mask.RobotBlockers;//层级mask

            // Keyed by m_curSkillId, param_6 gives the damage amount and param_5 the hit radius.
            float hert = boss_skill.Instance().getFloatById(id, "param_6");
            DamageInfo damage = new DamageInfo(this, type, transform, hert);//伤害

            float radius = boss_skill.Instance().getFloatById(id, "param_5");
            
            //特效
            if (model.enemy_type == 36)
            {
                // Enemy type 36 gets its own effect plus a sound; every other type plays "dici"
                // with no sound.
                PlayEffectView.PlayDirectly("baojun_dici", 2f, model.transform.position, target.Value);
                AudioMusicManager.PlayEffectByID("dragon_fire_2");
            }
            else
            {
                PlayEffectView.PlayDirectly("dici", 2f, model.transform.position, target.Value);
            }

            //延时伤害
            TimerUtil.In(0.8f, () =>
            {
                // target.Value is read when the timer fires, so the hit lands where the shared
                // variable points after the delay, not where the effect was aimed.
                BattleUtil.AttackMulti(target.Value, radius, mask, damage);
                AudioMusicManager.StopEffectByID("dragon_fire_2");
            });
        }



    }

}
