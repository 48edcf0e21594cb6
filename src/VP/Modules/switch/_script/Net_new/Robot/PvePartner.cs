/*
 * A Unity component drives a PVE partner robot's reactions to scene events sent to its own
 * transform: scripted moves during scene runs, crouching on boss request, victory and a timed
 * revival after death. Awake caches the sibling EnemyModel and subscribes the handlers, and
 * OnDestroy removes the same subscriptions. Dead starts a 10-second countdown that Update drains
 * each frame. Either the countdown ending or a reborn event leads to Reborn, which restores hit
 * points, moves the robot to its stored next position and restarts its behavior tree.
 */
namespace Robot
{
    using BehaviorDesigner.Runtime;
    using CodeStage.AntiCheat.ObscuredTypes;
    using System;
    using UnityEngine;

    public class PvePartner : MonoBehaviour, IRobotData
    {
        private EnemyModel data;
        /// <summary>
        /// Seconds left before a dead partner revives; Dead sets it to 10 and Update counts it down
        /// only while dead and not flagged for reborn.
        /// </summary>
        private ObscuredFloat m_time = 0.0f;
        /// <summary>
        /// Set by SceneRunReborn so Update revives on the next frame without waiting for m_time;
        /// Reborn clears it.
        /// </summary>
        private ObscuredBool m_isReborn = false;
        /// <summary>
        /// Set when a crouch request arrives while m_aiState is 0; Update keeps polling and
        /// crouches once the value changes.
        /// </summary>
        private ObscuredBool m_isRunning = false;

        private void Awake()
        {
            this.ModelData = base.GetComponent<EnemyModel>();
            vp_TargetEvent.Register(base.transform, EventName.PVE_START_SCENE_RUN, new Action(this.StartSceneRun));
            vp_TargetEvent<Vector3, Quaternion>.Register(base.transform, EventName.PVE_SCENE_RUN, new Action<Vector3, Quaternion>(this.SceneRun));
            vp_TargetEvent.Register(base.transform, EventName.PVE_SCENE_RUN_REBORN, new Action(this.SceneRunReborn));
            vp_TargetEvent.Register(base.transform, EventName.PVE_SUCCESS, new Action(this.PveVictory));
            vp_TargetEvent<bool>.Register(base.transform, EventName.PVE_BOSS_CROUCH, new Action<bool>(this.BossCrouch));
            // The same event name is also bound to SceneRunReborn above, so one send both sets the
            // reborn flag and, if the robot is dead, revives it immediately.
            vp_TargetEvent.Register(base.transform, EventName.PVE_SCENE_RUN_REBORN, new Action(this.Reborn));
        }

        private void BossCrouch(bool _active)
        {
            if (_active)
            {
                SharedInt variable = this.ModelData.BehaviorTree.GetVariable("m_aiState") as SharedInt;
                // While m_aiState is 0 the crouch is postponed rather than dropped; Update applies
                // it once the tree reports another state.
                if (variable.Value == 0)
                {
                    this.m_isRunning = true;
                }
                else
                {
                    this.CrouchDown();
                }
            }
            else
            {
                // Releasing only re-enables the behavior tree; m_isRunning is not cleared here.
                this.ModelData.BehaviorTree.EnableBehavior();
            }
        }

        /// <summary>
        /// Navigation and the behavior tree are stopped before the crossfade so the robot holds
        /// still for the crouch animation.
        /// </summary>
        private void CrouchDown()
        {
            if (this.ModelData.RobotData.m_firstSpawn)
            {
                this.ModelData.RobotData.m_firstSpawn = false;
            }
            this.ModelData.StopNavAgent();
            this.ModelData.BehaviorTree.DisableBehavior();
            this.ModelData.Animator.CrossFade("BaseLayer.crouchrightforword", 0.3f);
        }

        /// <summary>
        /// Marks the robot dead and invincible, counts the death, freezes movement and AI, and
        /// plays the death animation.
        /// </summary>
        public void Dead()
        {
            this.ModelData.State = EnemyModel.E_ENEMY_STATE.Invincible;
            this.ModelData.EnemyDead = true;
            // Update subtracts Time.deltaTime from this; at 60 frames per second it reaches 0
            // after about 600 frames and Reborn runs.
            this.m_time = 10f;
            if (this.ModelData.RobotData.m_firstSpawn)
            {
                this.ModelData.RobotData.m_firstSpawn = false;
            }
            // Boss challenge levels are left out of the total death count; Reborn mirrors this
            // check with -1, so a death and its revival net to zero.
            if (!GlobalLevelData.Instance.IsBossCLG())
            {
                PveManager.Instance.CountTotalDieNum(1);
            }
            RobotData data = this.ModelData.RobotData;
            data.m_dead += 1;
            if (FunctionSwitch.m_isDebug)
            {
                vp_GlobalEvent<RobotData>.Send(EventName.REFRESH_PVE_DEBUG, this.ModelData.RobotData);
            }
            this.ModelData.StopNavAgent();
            this.ModelData.BehaviorTree.DisableBehavior();
            this.ModelData.Animator.CrossFade("BaseLayer.Dead", 0.1f);
        }

        public EnemyModel GetModel()
        {
            return this.ModelData;
        }

        public EnemyModel ModelData
        {
            get
            {
                return this.data;
            }
            set
            {
                this.data = value;
            }
        }

        private void OnDestroy()
        {
            vp_TargetEvent.Unregister(base.transform, EventName.PVE_START_SCENE_RUN, new Action(this.StartSceneRun));
            vp_TargetEvent<Vector3, Quaternion>.Unregister(base.transform, EventName.PVE_SCENE_RUN, new Action<Vector3, Quaternion>(this.SceneRun));
            vp_TargetEvent.Unregister(base.transform, EventName.PVE_SCENE_RUN_REBORN, new Action(this.SceneRunReborn));
            vp_TargetEvent.Unregister(base.transform, EventName.PVE_SUCCESS, new Action(this.PveVictory));
            vp_TargetEvent<bool>.Unregister(base.transform, EventName.PVE_BOSS_CROUCH, new Action<bool>(this.BossCrouch));
            vp_TargetEvent.Unregister(base.transform, EventName.PVE_SCENE_RUN_REBORN, new Action(this.Reborn));
        }

        private void PveVictory()
        {
            this.ModelData.StopNavAgent();
            this.ModelData.BehaviorTree.DisableBehavior();
            this.ModelData.Animator.CrossFade("BaseLayer.Victory", 0.1f);
        }

        private void Reborn()
        {
            // This guard makes Reborn do nothing for a living robot, so the direct event
            // subscription only acts after Dead.
            if (!this.ModelData.EnemyDead)
            {
                return;
            }
            this.m_isReborn = false;
            if (!GlobalLevelData.Instance.IsBossCLG())
            {
                PveManager.Instance.CountTotalDieNum(-1);
            }
            this.ModelData.Enemy_CurrentHp = this.ModelData.enemy_HP;
            base.transform.position = this.ModelData.RobotData.m_nextPos;
            vp_TargetEvent.Send(base.gameObject, EventName.FULL_ROBOT_HP, vp_TargetEventOptions.DontRequireReceiver);
            this.ModelData.BehaviorTree.EnableBehavior();
            this.ModelData.EnemyDead = false;
            // State stays Invincible, as set in Dead, for two more seconds after revival before
            // returning to Normal.
            TimerUtil.In(2f, () => this.ModelData.State = EnemyModel.E_ENEMY_STATE.Normal);
        }

        /// <summary>
        /// The agent and tree are stopped while the transform is written, then the tree restarts
        /// and the state returns to Normal, ending the invincibility set by StartSceneRun.
        /// </summary>
        private void SceneRun(Vector3 _newPos, Quaternion _rota)
        {
            if (!this.ModelData.RobotData.m_firstSpawn)
            {
                this.ModelData.RobotData.m_firstSpawn = true;
            }
            this.ModelData.StopNavAgent();
            this.ModelData.BehaviorTree.DisableBehavior();
            base.transform.position = _newPos;
            base.transform.rotation = _rota;
            this.ModelData.BehaviorTree.EnableBehavior();
            this.ModelData.State = EnemyModel.E_ENEMY_STATE.Normal;
        }

        private void SceneRunReborn()
        {
            if (this.ModelData.EnemyDead && !this.m_isReborn)
            {
                this.m_isReborn = true;
            }
        }

        /// <summary>
        /// Writes 9 into the tree's m_aiState and keeps the robot invincible until SceneRun sets it
        /// back to Normal.
        /// </summary>
        private void StartSceneRun()
        {
            this.ModelData.BehaviorTree.SetVariableValue("m_aiState", 9);
            this.ModelData.State = EnemyModel.E_ENEMY_STATE.Invincible;
        }

        private void Update()
        {
            if (this.ModelData.EnemyDead)
            {
                if (!this.m_isReborn)
                {
                    this.m_time -= Time.deltaTime;
                    if (this.m_time <= 0f)
                    {
                        this.Reborn();
                    }
                }
                else
                {
                    this.Reborn();
                }
            }
            // Polls the deferred crouch each frame; it fires CrouchDown once and clears the flag
            // so it does not repeat.
            if (this.m_isRunning)
            {
                SharedInt variable = this.ModelData.BehaviorTree.GetVariable("m_aiState") as SharedInt;
                if (variable.Value != 0)
                {
                    this.m_isRunning = false;
                    this.CrouchDown();
                }
            }
        }
    }
}
