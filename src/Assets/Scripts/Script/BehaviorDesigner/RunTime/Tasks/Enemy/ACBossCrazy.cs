/*
 * Behavior-tree action for a boss phase that, when started, schedules two timed events through
 * TimerUtil. After 1.75 seconds it plays a scene effect placed at an anchor under one of the boss
 * zone objects held by BossCLGSceneMgr. After 2.5 seconds it spawns a storm projectile at the
 * boss's hit point, configured from skill values read off the enemy model. Both run in timer
 * callbacks after OnStart has already returned.
 */
using UnityEngine;
using Object = UnityEngine.Object;

namespace BehaviorDesigner.Runtime.Tasks.Enemy
{
	[TaskCategory("Enemy")]
    public class ACBossCrazy : Action
    {
		private EnemyModel m_EnemyModel;
        public override void OnAwake()
        {
			m_EnemyModel = GetComponent<EnemyModel>();
        }
        public override void OnStart()
        {
            // Both delays count from OnStart, so the storm follows the effect by 0.75 seconds.
            TimerUtil.In(1.75f, () => { PlayFenChen(Effect.FenChen); });
            TimerUtil.In(2.5f, () => { PlayStorm(); });
        }
        private void PlayStorm()
        {
            // The nearest target only decides whether a storm is spawned; its position is not
            // passed to the skill, and nothing spawns when no target is found.
            Transform target = GameModeManager.Instance.GetEnemyTarget((int)TARGET_TYPE.NEAREST, m_EnemyModel.enemy_type, EnemyModel.E_TEAM.None);
            if(target!=null)
            {
                GameObject storm = ResoucesLoading.Instance.Instantiate("Storm");
                StormSkill script = storm.GetComponent<StormSkill>();
                // The storm starts at the boss's hit point rather than at its root transform.
                storm.transform.position = m_EnemyModel.HitPoint.transform.position;
                float scale = m_EnemyModel.GetSkillFloatValue("4105", "param_2");
                float speed = m_EnemyModel.GetSkillFloatValue("4105", "param_3");
                float randomX = m_EnemyModel.GetSkillFloatValue("4105", "param_4");
                float randomZ = m_EnemyModel.GetSkillFloatValue("4105", "param_5");
                float hitValue= m_EnemyModel.GetSkillFloatValue("4105", "param_6");
                script.InitSkill(scale, speed, randomX, randomZ, 0, m_EnemyModel,false);
            }
        }
        /// <summary>
        /// Fire and PoSui move objects already held by the scene manager to their named anchors.
        /// FenChen spawns a new instance, kept inactive, at the "crazy" anchor. Any other value
        /// falls back to the task's own game object.
        /// </summary>
        private void PlayFenChen(Effect e)
        {
            GameObject bossZone = BossCLGSceneMgr.Ins.m_Zone[2];
            GameObject g;
            switch (e)
            {
                case Effect.Fire:
                    g = BossCLGSceneMgr.Ins.m_FirePrefab;
                    g.transform.position = bossZone.transform.Find("fire").transform.position;
                    break;
                case Effect.PoSui:
                    g = BossCLGSceneMgr.Ins.m_PoSuiEffect;
                    g.transform.position = bossZone.transform.Find("break").transform.position;
                    break;
                case Effect.FenChen:
                    g = ResoucesLoading.Instance.Instantiate(ResoucesLoading.SHBOSSHiTBOMB);
                    g.SetActive(false);
                    g.transform.position = bossZone.transform.Find("crazy").transform.position;
                    break;
                default:
                    g = gameObject;
                    break;
            }

            AudioMusicManager.PlayEffectByID("Zombie_Shield_Clap");
            // The effect coroutine is hosted on the scene canvas behaviour, and the clap sound
            // plays for every effect type.
            BattleUIManager.Instance.SceneCanvas.StartCoroutine(
                EffectUtil.PlayEffect(g, true, 0f));
        }
    }
}
