/*
 * Runs the boss entrance each time it is reached. It fills the boss health bar, plays the warning
 * sound, enables the animator, sends player posture events, and shows a warning banner that is
 * hidden again after m_delay seconds. In PvE it also advances the wave counter, makes the player
 * drop weapons and crouch, and tells every PvE robot to respawn and crouch. The only return is
 * Success.
 */
namespace BehaviorDesigner.Runtime.Tasks.Enemy
{
    using System;
    using System.Collections.Generic;
    using UnityEngine;
    using BehaviorDesigner.Runtime.Tasks;
    using Action = BehaviorDesigner.Runtime.Tasks.Action;

    [TaskCategory("Enemy")]
    class SetBossInit : Action
    {
        [SerializeField]
        float m_delay = 1.5f;
        private Transform m_warn=null;
        private EnemyModel m_enemyModel;
        public override void OnAwake()
        {
             m_enemyModel = GetComponent<EnemyModel>();

        }
        public override TaskStatus OnUpdate()
        {
            // The boss bar is set up from the model's full HP value and its name.
            BattleUIManager.Instance.BossUIMgr.KingBlood.Init(m_enemyModel.enemy_HP, m_enemyModel.enemy_name);
            AudioMusicManager.Play3DEffectByID("BOSS_warning", m_enemyModel.Audio, false);

            m_enemyModel.Animator.enabled = true;
            // Boss challenge levels send the player a left-move event; every other level makes the
            // player crouch instead.
            if (GlobalLevelData.Instance.IsBossCLG())
            {
                vp_GlobalEvent.Send(EventName.LEFTMOVE);
              
            }
            else
            {
                vp_GlobalEvent<bool>.Send(EventName.CROUCH, true);
            }


            // A banner from an earlier run is reused, because the timer below only deactivates it.
            // Otherwise a new one is loaded from Resources, named so the next Find matches it, and
            // reset to unit scale at the parent's anchor.
            m_warn = BattleUIManager.Instance.transform.parent.Find("BossWarn");
            if (m_warn == null)
            {
                GameObject go = GameObject.Instantiate(Resources.Load<GameObject>("battleui/BossWarn")) as GameObject;
                m_warn = go.transform;
                m_warn.name = "BossWarn";
                m_warn.SetParent(BattleUIManager.Instance.transform.parent);
                RectTransform rect = m_warn as RectTransform;
                rect.localScale = Vector3.one;
                rect.anchoredPosition3D = Vector3.zero;
            }
            else
            {
                m_warn.gameObject.SetActive(true);
            }

            if (GlobalLevelData.Instance.IsPve())
            {
                vp_GlobalEvent.Send(EventName.PVE_SCENE_RUN_REBORN);
                PveManager.PveWaveIndex++;
                vp_GlobalEvent.Send(EventName.GIVEUPFIRE);
                vp_GlobalEvent.Send(EventName.RPG_GIVEUP);
                vp_GlobalEvent.Send(EventName.GRENADE_GIVEUP);
                vp_GlobalEvent<bool>.Send(EventName.CROUCH, true);
                vp_GlobalEvent<int>.Send(EventName.ROTATETOCENTER, 2);

                List<EnemyModel> models = EnemyBornManager.Instance.GetPveRobots();
                for (int i = 0; i < models.Count; i++)
                {
                    vp_TargetEvent.Send(models[i].transform, EventName.PVE_SCENE_RUN_REBORN, vp_TargetEventOptions.DontRequireReceiver);
                    vp_TargetEvent<bool>.Send(models[i].transform, EventName.PVE_BOSS_CROUCH, true, vp_TargetEventOptions.DontRequireReceiver);
                }
            }

            // Destroy here is the local method, which calls SetActive(false) rather than
            // destroying, so the banner survives for the next boss.
            TimerUtil.In(m_delay, Destroy, m_warn.gameObject);

            SpecialCtl();

            return TaskStatus.Success;
        }
        void SpecialCtl()
        {
            // Enemy type 14 hides the first child of its RPG gun; other types are left unchanged.
            if (m_enemyModel.enemy_type == 14)
            {
                Transform tmp = m_enemyModel.RpgGun.transform;
                Transform child = tmp.GetChild(0);
                child.gameObject.SetActive(false);
            }
        }
        void Destroy(object obj)
        {
            GameObject go = (GameObject)obj;
            go.SetActive(false);
        }
    }
}
