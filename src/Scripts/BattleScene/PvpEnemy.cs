/*
 * Handles what a battle robot does when it dies and when it comes back. Awake caches the
 * EnemyModel that every later step reads. Dead is the entry point: it records the death, freezes
 * the robot, and then either schedules a respawn in place outside PUBG mode or hands off to
 * PUBGRevival. Both respawn paths wait 3 seconds, refill HP from enemy_HP, send FULL_ROBOT_HP to
 * the object and re-enable the behavior tree.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;

namespace Robot
{
    public class PvpEnemy : MonoBehaviour, IRobotData
    {
        /// <summary>
        /// Set in Awake; Dead and PUBGRevival read it through ModelData, so both assume Awake has
        /// already run.
        /// </summary>
        EnemyModel data;

        public EnemyModel ModelData
        {
            get { return data; }
            set { data = value; }
        }

        private void Awake()
        {
            ModelData = this.GetComponent<EnemyModel>();
        }

        public EnemyModel GetModel()
        {
            return ModelData;
        }

        public void PUBGRevival()
        {
            EnemyModel enemy = this.gameObject.GetComponent<EnemyModel>();
            //特殊情况:吃鸡模式下，玩家还有复活次数，机器人复活在进入吃鸡场景的位置
            string level_id=string.Empty;
            // Everything below runs 3 seconds later, and level_id is filled inside the delayed
            // callback, so the scene lookup uses the PUBG scene that is current when the timer
            // fires.
            TimerUtil.In(3.0f, delegate
            {
                ModelData.Enemy_CurrentHp = ModelData.enemy_HP;
                // Config rows are keyed by the strings "1" to num(); the first row whose playscene
                // matches the current PUBG scene supplies the reborn position.
                for (int i = 1; i <= chiji_level.Instance().num(); i++) 
                {
                    if (chiji_level.Instance().getById(i.ToString(), "playscene").Equals(PUBGDataMag.Instance.m_PUBGCurrentScene))
                    {
                        level_id=i.ToString();
                        break;
                    }
                }
                // rebornPos holds x|y|z, and each part is parsed with the invariant culture so a
                // decimal point reads the same under every device locale; an empty third part only
                // logs and leaves the robot where it lies.
                string[] strPos = chiji_level.Instance().getById(level_id, "rebornPos").Split('|');
                if (strPos[2]!=string.Empty)
                {
                    transform.localPosition = new Vector3(float.Parse(strPos[0], CultureInfo.InvariantCulture), float.Parse(strPos[1], CultureInfo.InvariantCulture), float.Parse(strPos[2], CultureInfo.InvariantCulture));
                }
                else
                {
                    Debug.Log("PUBGRebornPos is Null");
                }
                // Gives back the cover slot stored in CoverindexPubg under this robot's team and
                // ID, so the respawned robot no longer holds it.
                CoversManager.Instance.ReleaseCoverSubPos((int)enemy.CoverindexPubg, enemy.RobotData.m_team, enemy.ID);
                vp_TargetEvent.Send(gameObject, EventName.FULL_ROBOT_HP, vp_TargetEventOptions.DontRequireReceiver);
                ModelData.BehaviorTree.EnableBehavior();
                // Marks the new life as a first spawn; Dead sets it back to false.
                ModelData.RobotData.m_firstSpawn = true;
            
            });
        }

        public void Dead()                                                      //敌人死掉后
        {
            EnemyModel enemy = this.gameObject.GetComponent<EnemyModel>();
            if (GlobalLevelData.Instance.IsPUBG())
            {
                vp_GlobalEvent<EnemyModel>.Send(EventName.PUBG_ENEMEYDIE, enemy);
            }

            // The robot stays Invincible for 5 seconds from death, which covers the 3-second
            // respawn delay plus 2 seconds after it.
            ModelData.State = EnemyModel.E_ENEMY_STATE.Invincible;

            TimerUtil.In(5.0f, delegate
            {
                ModelData.State = EnemyModel.E_ENEMY_STATE.Normal;
            });
            if (ModelData.RobotData.m_firstSpawn)
            {
                ModelData.RobotData.m_firstSpawn = false;
            }
            #region 算击杀数
            // In PUBG mode m_dead counts this robot's deaths and is raised before the revival
            // check below, so that check sees the new count.
            if (GlobalLevelData.Instance.IsPUBG())
            {
                ModelData.RobotData.m_dead += 1;//第几次挂
                PUBGDataMag.Instance.CountTotalEnemyDieNum(1);      //总共击杀数加1
            }
            if (FunctionSwitch.m_isDebug)
            {
                vp_GlobalEvent<RobotData>.Send(EventName.REFRESH_PVP_DEBUG, ModelData.RobotData);
            }
            // The kill is counted under the dead robot's own team value.
            PvpGameStatistics.addTeamKillNum(ModelData.RobotData.m_team);

            #endregion
            // Navigation and AI stop before the death animation so the body does not keep moving
            // or acting while it plays.
            ModelData.StopNavAgent();
            ModelData.BehaviorTree.DisableBehavior();
            ModelData.Animator.CrossFade("BaseLayer.Dead", 0.1f);
            // With a mask other than 3, every PUBG death revives. With mask 3, revival happens
            // only while m_dead is under 3, so deaths one and two revive and the third does not;
            // that robot then stays down, because the non-PUBG branch is skipped.
            if (GlobalLevelData.Instance.IsPUBG() && PUBGManager.Instance.GetMyCurrentMask()!= 3)
            {
                PUBGRevival();
            }
            else
            {
                if(GlobalLevelData.Instance.IsPUBG()&& ModelData.RobotData.m_dead<3)
                {
                    if (PUBGManager.Instance.GetMyCurrentMask().Equals(3))
                    {
                        PUBGRevival();
                        return;
                    }
                }
                if (!GlobalLevelData.Instance.IsPUBG())
                {
                    // Outside PUBG the robot always returns after 3 seconds at
                    // RobotData.m_nextPos, which is set as a world position rather than the local
                    // position used in PUBG.
                    TimerUtil.In(3.0f, delegate
                    {
                        ModelData.Enemy_CurrentHp = ModelData.enemy_HP;
                        transform.position = ModelData.RobotData.m_nextPos;
                        vp_TargetEvent.Send(gameObject, EventName.FULL_ROBOT_HP, vp_TargetEventOptions.DontRequireReceiver);
                        ModelData.BehaviorTree.EnableBehavior();
                    
                    });
                }

            }
               

        }
    }
}
