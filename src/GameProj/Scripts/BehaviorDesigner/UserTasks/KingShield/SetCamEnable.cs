/*
 * Action that hands camera and input control to or from the boss sequence, depending on m_enable.
 * Outside PvE it toggles the FPS camera, and in every mode it shows or hides the joystick. On
 * enable in PvE, it also tells each robot to stop crouching. It then always sends GIVEUPFIRE and
 * sets the visibility of the boss UI.
 */
using System;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

namespace BehaviorDesigner.Runtime.Tasks.Enemy
{
    [TaskCategory("Enemy/KingShield")]
    class SetCamEnable : Action
    {
        [UnityEngine.SerializeField]
        bool m_enable;
        EnemyModel m_enemyModel;
        public override void OnAwake()
        {
            m_enemyModel = transform.GetComponent<EnemyModel>();
        }

        public override TaskStatus OnUpdate()
        {
            FPSCameraController fpsCam = EnemyBornManager.Instance.CamCtl;
            if (m_enable)
            {
                if (!fpsCam.enabled && !GlobalLevelData.Instance.IsPve())
                {
                    fpsCam.enabled = true;
                }

                BattleUIManager.Instance.SetJoyActive(true);

                if (GlobalLevelData.Instance.IsPve())
                {
                    var list = EnemyBornManager.Instance.GetPveRobots();
                    for(int i = 0; i < list.Count; ++i)
                    {
                        // DontRequireReceiver lets the event go to robots that have no handler for
                        // it.
                        vp_TargetEvent<bool>.Send(list[i].transform, EventName.PVE_BOSS_CROUCH, false, vp_TargetEventOptions.DontRequireReceiver);
                    }
                }
            }
            else
            {
                if (fpsCam.enabled && !GlobalLevelData.Instance.IsPve())
                {
                    fpsCam.enabled = false;
                }

                BattleUIManager.Instance.SetJoyActive(false);
            }

            vp_GlobalEvent.Send(EventName.GIVEUPFIRE);
            // In base mode, only enemy type 28 follows m_enable, and any other type always hides
            // the boss UI; every other mode follows m_enable.
            if(GlobalLevelData.Instance.IsBase())
            {
                if (m_enemyModel.enemy_type != 28)
                {
                    BattleUIManager.Instance.BossUIMgr.transform.gameObject.SetActive(false);
                }
                else
                {
                    BattleUIManager.Instance.BossUIMgr.transform.gameObject.SetActive(m_enable);
                }               
            }
            else
            {
                BattleUIManager.Instance.BossUIMgr.transform.gameObject.SetActive(m_enable);
            }           
            return TaskStatus.Success;
        }
    }
}
