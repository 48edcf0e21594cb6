/*
 * Behaviour-tree action that, each time it starts, chooses the robot's next cover index and turns
 * it into a world position. GetOtherTarget changes m_currentCoverIndex by at most one step, or
 * jumps to a configured heal point after a PVP_LOWBLOOD event; the choice depends on the robot's
 * grenade and RPG counts and on the direction SceneItemManager reports. GetNextTarget then frees
 * the old cover slot, claims one at the new cover, and publishes the result to m_nextTarget, the
 * global m_allNextTarget list and the model. OnUpdate does no work and always succeeds, so every
 * effect happens in OnStart.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace BehaviorDesigner.Runtime.Tasks.Enemy
{
    [TaskCategory("Robot")]
    public class AcRobotNextTarget : BehaviorDesigner.Runtime.Tasks.Action
    {
        private float m_back_distance = 0.8f;
        SharedVec3List m_allTarget;
        SharedVec3List m_allNextTarget;
        SharedVector3 m_nextTarget;
        SharedInt m_currentCoverIndex;
        EnemyModel m_enemyModel;
        Animator m_animator;
        /// <summary>
        /// Set by the PVP_LOWBLOOD handler and cleared after one heal-point move, so each event
        /// redirects the robot once.
        /// </summary>
        bool m_lowBlood = false;
        private int m_preIndex;
        private string m_aniName;


        public AcRobotNextTarget() : base()
        {
        }
        public override void OnAwake()
        {
            
            this.m_enemyModel = base.GetComponent<EnemyModel>();
            this.m_animator = this.m_enemyModel.Animator;
            this.m_allNextTarget = GlobalVariables.Instance.GetVariable("m_allNextTarget") as SharedVec3List;
            this.m_allTarget = base.Owner.GetVariable("m_allTarget") as SharedVec3List;
            this.m_nextTarget = base.Owner.GetVariable("m_nextTarget") as SharedVector3;
            this.m_currentCoverIndex = base.Owner.GetVariable("m_currentCoverIndex") as SharedInt;
        }
        public override void OnStart()
        {
            // Registration happens in OnStart, before the target is computed; Destory holds the
            // matching unregister.
            vp_GlobalEvent.Register(EventName.PVP_LOWBLOOD, lowBloodPvp);

            GetNextTarget();
        }
        private void lowBloodPvp()
        {
            m_lowBlood = true;
        }

        #region 消息管理器
        public void Destory()
        {
            vp_GlobalEvent.Unregister(EventName.PVP_LOWBLOOD, lowBloodPvp);
        }
        #endregion

        public override TaskStatus OnUpdate()
        {

            TaskStatus result = TaskStatus.Success;
            return result;
        }
       
        private void GetNextTarget()
        {
            // The index before the move is saved as m_PreTarget, which AcRobotCanRun reads when
            // deciding whether to revert.
            m_preIndex = m_currentCoverIndex.Value;
            base.Owner.SetVariableValue("m_PreTarget", m_preIndex);
            GetOtherTarget();
            // Indexes outside 0..5 are only logged; the cover calls below still receive them as
            // they are.
            if(m_currentCoverIndex.Value<0 || m_currentCoverIndex.Value>=6)
            {
                Debug.Log("xxxx");
            }
            // The previous slot is released before the new one is claimed, so when the index is
            // unchanged the release and the claim act on the same cover.
            CoversManager.Instance.ReleaseCoverSubPos(m_preIndex, m_enemyModel.RobotData.m_team, m_enemyModel.ID);
            Vector3 nextPos = CoversManager.Instance.UseCoverSubPos(m_currentCoverIndex.Value, m_enemyModel.RobotData.m_team, m_enemyModel.ID, m_enemyModel);
            var cp = CoversManager.Instance.GetCoverByIndex(m_enemyModel.RobotData.m_team, m_currentCoverIndex.Value);
            // Same offset as in AcRobotCanRun: the point moves 0.8 units along the cover's forward
            // axis.
            nextPos -= cp.targetTransform.rotation * (Vector3.back * m_back_distance);
            m_enemyModel.RobotData.m_nextPos = nextPos;
            // This robot's previous destination is removed from the shared list before the new one
            // is added.
            m_allNextTarget.Value.Remove(m_nextTarget.Value);
            m_allNextTarget.Value.Add(nextPos);
            base.Owner.SetVariableValue("m_nextTarget", nextPos);
            m_enemyModel.NextTarget = nextPos;
        }
        private void GetOtherTarget()
        {
            // Snapshot of the starting index. Every IsNotFull check uses it as the base with an
            // offset of -1, 1 or 0, even after the index has been changed below.
            int preIndex = m_currentCoverIndex.Value;
            if (m_lowBlood)
            {
                // Row "1", column heal_point of the pvp_level table gives an absolute cover index,
                // which replaces the step logic entirely.
                int heal = pvp_level.Instance().getIntById("1", "heal_point");
                m_currentCoverIndex.Value = heal;
                m_lowBlood = false;
            }
            else if (m_enemyModel.RobotData.m_grenadeCount == 0 && m_enemyModel.RobotData.m_rpgCount != 0)
            {
                // When no enemy items are reported, this branch leaves the index unchanged.
                if (SceneItemManager.Instance.ReturnEnemyItemCount() != 0)
                {
                    // Directions 1 and 0 prefer a step of -1 and fall back to +1. Any other value
                    // picks at random when both neighbours pass IsNotFull, or else takes whichever
                    // neighbour does.
                    int direction = SceneItemManager.Instance.ReturnDirectionIndex(401);
                    if (direction == 1)
                    {
                        // Direction 1 never steps down from index 0. For example, index 2 with the
                        // -1 side passing becomes 1; index 0, or a -1 side that fails, moves to +1
                        // if that side passes, and otherwise the index stays.
                        if (m_currentCoverIndex.Value != 0 && CoversManager.Instance.IsNotFull(m_enemyModel.RobotData.m_team, preIndex, -1))
                            m_currentCoverIndex.Value -= 1;
                        else if (CoversManager.Instance.IsNotFull(m_enemyModel.RobotData.m_team, preIndex, 1))
                            m_currentCoverIndex.Value += 1;
                    }
                    else if (direction == 0)
                    {
                        // Direction 0 blocks the -1 step at index 3 instead. From 3 it tries only
                        // +1, giving 4 if that side passes.
                        if (m_currentCoverIndex.Value != 3 && CoversManager.Instance.IsNotFull(m_enemyModel.RobotData.m_team, preIndex, -1))
                            m_currentCoverIndex.Value -= 1;
                        else if (CoversManager.Instance.IsNotFull(m_enemyModel.RobotData.m_team, preIndex, 1))
                            m_currentCoverIndex.Value += 1;
                    }
                    else
                    {
                        int coverCount = CoversManager.Instance.GetCoverCount(m_enemyModel.RobotData.m_team);
                        if (CoversManager.Instance.IsNotFull(m_enemyModel.RobotData.m_team, preIndex, 1) && CoversManager.Instance.IsNotFull(m_enemyModel.RobotData.m_team, preIndex, -1))
                        {
                            // For ints, Range(0, 100) yields 0..99, so 0..49 step -1 and 50..99
                            // step +1: an even split.
                            int dense = UnityEngine.Random.Range(0, 100) < 50 ? -1 : 1;
                            m_currentCoverIndex.Value += dense;
                        }
                        else if (CoversManager.Instance.IsNotFull(m_enemyModel.RobotData.m_team, preIndex, 1))
                        {
                            m_currentCoverIndex.Value += 1;
                        }
                        else if (CoversManager.Instance.IsNotFull(m_enemyModel.RobotData.m_team, preIndex, -1))
                        {
                            m_currentCoverIndex.Value -= 1;
                        }
                    }
                }
            }
            else if (m_enemyModel.RobotData.m_rpgCount == 0 && m_enemyModel.RobotData.m_grenadeCount != 0)
            {
                if (SceneItemManager.Instance.ReturnEnemyItemCount() != 0)
                {
                    // Same rules as the RPG branch above, but the direction comes from
                    // ReturnDirectionIndex(402).
                    int direction = SceneItemManager.Instance.ReturnDirectionIndex(402);
                    if (direction == 1)
                    {
                        if (m_currentCoverIndex.Value != 0 && CoversManager.Instance.IsNotFull(m_enemyModel.RobotData.m_team, preIndex, -1))
                            m_currentCoverIndex.Value -= 1;
                        else if (CoversManager.Instance.IsNotFull(m_enemyModel.RobotData.m_team, preIndex, 1))
                            m_currentCoverIndex.Value += 1;
                    }
                    else if (direction == 0)
                    {
                        if (m_currentCoverIndex.Value != 3 && CoversManager.Instance.IsNotFull(m_enemyModel.RobotData.m_team, preIndex, -1))
                            m_currentCoverIndex.Value -= 1;
                        else if (CoversManager.Instance.IsNotFull(m_enemyModel.RobotData.m_team, preIndex, 1))
                            m_currentCoverIndex.Value += 1;
                    }
                    else
                    {
                        int coverCount = CoversManager.Instance.GetCoverCount(m_enemyModel.RobotData.m_team);
                        if (CoversManager.Instance.IsNotFull(m_enemyModel.RobotData.m_team, preIndex, 1) && CoversManager.Instance.IsNotFull(m_enemyModel.RobotData.m_team, preIndex, -1))
                        {
                            int dense = UnityEngine.Random.Range(0, 100) < 50 ? -1 : 1;
                            m_currentCoverIndex.Value += dense;
                        }
                        else if (CoversManager.Instance.IsNotFull(m_enemyModel.RobotData.m_team, preIndex, 1))
                        {
                            m_currentCoverIndex.Value += 1;
                        }
                        else if (CoversManager.Instance.IsNotFull(m_enemyModel.RobotData.m_team, preIndex, -1))
                        {
                            m_currentCoverIndex.Value -= 1;
                        }
                    }
                }
            }
            else if (m_enemyModel.RobotData.m_rpgCount == 0 && m_enemyModel.RobotData.m_grenadeCount == 0)
            {

                if (SceneItemManager.Instance.ReturnEnemyItemCount() != 0)
                {
                    // With both counts at zero, 401 is asked first, and 402 is used only when 401
                    // returns 2. Only directions 1 and 0 move the index here; any other value
                    // leaves it unchanged.
                    int direction = SceneItemManager.Instance.ReturnDirectionIndex(401);
                    if (direction == 2)
                        direction = SceneItemManager.Instance.ReturnDirectionIndex(402);
                    if (direction == 1)
                    {
                        if (m_currentCoverIndex.Value != 0 && CoversManager.Instance.IsNotFull(m_enemyModel.RobotData.m_team, preIndex, -1))
                            m_currentCoverIndex.Value -= 1;
                        else if (CoversManager.Instance.IsNotFull(m_enemyModel.RobotData.m_team, preIndex, 1))
                            m_currentCoverIndex.Value += 1;

                    }
                    else if (direction == 0)
                    {
                        if (m_currentCoverIndex.Value != 3 && CoversManager.Instance.IsNotFull(m_enemyModel.RobotData.m_team, preIndex, -1))
                            m_currentCoverIndex.Value -= 1;
                        else if (CoversManager.Instance.IsNotFull(m_enemyModel.RobotData.m_team, preIndex, 1))
                            m_currentCoverIndex.Value += 1;
                    }
                }
            }
            else
            {
                // Both counts are non-zero here, so there is no item check, just a random or
                // one-sided step. If neither neighbour passes IsNotFull, the index stays.
                int coverCount = CoversManager.Instance.GetCoverCount(m_enemyModel.RobotData.m_team);
                if (CoversManager.Instance.IsNotFull(m_enemyModel.RobotData.m_team, preIndex, 1) && CoversManager.Instance.IsNotFull(m_enemyModel.RobotData.m_team, preIndex, -1))
                {
                    int dense = UnityEngine.Random.Range(0, 100) < 50 ? -1 : 1;
                    m_currentCoverIndex.Value += dense;
                }
                else if (CoversManager.Instance.IsNotFull(m_enemyModel.RobotData.m_team, preIndex, 1))
                {
                    m_currentCoverIndex.Value += 1;
                }
                else if (CoversManager.Instance.IsNotFull(m_enemyModel.RobotData.m_team, preIndex, -1))
                {
                    m_currentCoverIndex.Value -= 1;
                }
            }

            // This checks the starting cover with offset 0 and only logs; the index chosen above
            // is kept either way.
            if (!CoversManager.Instance.IsNotFull(m_enemyModel.RobotData.m_team, preIndex, 0))
            {
                Debugger.Log("不可用index");
            }
        }
    }
}
