/*
 * Launches venom projectiles from the enemy toward the tree's shared m_AimTargetV point. When
 * m_Amount is set, it lines up that many landing points along the nearest cover, shows a warning
 * at each and fires one bomb per point on a staggered timer. When m_Amount is zero it fires a
 * single projectile straight at the target. Each projectile is driven by a DOPATHHANDLE event
 * whose callback is CreateZombieBomb.CreateBomb. The task succeeds in one update once the launches
 * are scheduled, and fails when the target variable is missing or no cover is nearby.
 */
using UnityEngine;
using System.Collections.Generic;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using DG.Tweening;
namespace BehaviorDesigner.Runtime.Tasks.Enemy
{
    [TaskCategory("Enemy/zombie")]
    public class AcSprayVenom : Action
    {
        /// <summary>
        /// Spawn point on the enemy. E_Head has no case of its own and spawns at the right hand;
        /// E_Body is handled only in the single-shot branch.
        /// </summary>
        enum E_Position
        { 
            E_RHand,
            E_Head,
            E_Body,
            E_Hit
        }
        private SharedVector3 m_target;
        private EnemyModel m_enemyModel;
        [SerializeField]
        private SharedFloat m_speed;
        [SerializeField]
        private E_Position m_pos;
        /// <summary>
        /// Number of staggered bombs; zero selects the single-shot branch.
        /// </summary>
        [SerializeField]
        private int m_Amount;
        [SerializeField]
        private float m_Scale=1;
        /// <summary>
        /// Seconds between successive launches in the multi-bomb branch.
        /// </summary>
        [SerializeField]
        private float m_DeltaTime = 0.3f;

        /// <summary>
        /// Reused for every launch and handed to CreateBomb with the owner ID, the aim point and
        /// the enemy's attack value.
        /// </summary>
        private CreateZombieBomb.BombInfo m_bombinfo;
        private PathHandle.PathHandleinfo m_pathInfo;
        public override void OnAwake()
        {
            m_enemyModel = GetComponent<EnemyModel>();
        }
        public override TaskStatus OnUpdate()
        {
            m_target = Owner.GetVariable("m_AimTargetV") as SharedVector3;
            if (m_target != null)
            {
                if (m_Amount != 0)
                {
                    Vector3 centerPos = m_target.Value;
                    // The landing row sits 0.8 above the enemy's own height, not the target's.
                    centerPos.y = m_enemyModel.transform.position.y + 0.8f;
                    // Uses cover within 3 units of the centre and 0.8 spacing between points.
                    List<Vector3> poss = InterplatePos(centerPos, 3.0f, m_Amount, 0.8f);
                    if (poss.Count == 0) return TaskStatus.Failure;

                    // The loop walks the points from last to first, but each launch waits i *
                    // m_DeltaTime. With 3 bombs and a delay of 0.3, point 0 fires at once and
                    // point 2 fires at 0.6 s.
                    for (int i = m_Amount - 1; i >= 0; i--)
                    {
                        GameObject bomb = ResoucesLoading.Instance.Instantiate(ResoucesLoading.EF_BAOJUN_DUYEQIU);
                        bomb.transform.localScale = Vector3.one * m_Scale;
                        switch (m_pos)
                        {
                            case E_Position.E_RHand:
                                bomb.transform.position = m_enemyModel.Rhand.transform.position;
                                break;
                            case E_Position.E_Hit:
                                bomb.transform.position = m_enemyModel.HitPoint.transform.position;
                                break;
                            default:
                                bomb.transform.position = m_enemyModel.Rhand.transform.position;
                                break;
                        }
                        // Declared inside the loop, so each timer closure keeps its own landing
                        // point.
                        Vector3 targetPos = poss[i];
                        m_bombinfo.m_ID = m_enemyModel.enemyAI_ID;
                        m_bombinfo.m_target = m_target.Value;
                        m_bombinfo.m_attackValue = m_enemyModel.RobotData.m_attack;
                        m_pathInfo.m_speed = m_speed.Value;
                        m_pathInfo.m_target = m_target.Value;
                        CreateZombieBomb _bomb = bomb.GetComponent<CreateZombieBomb>();
                        Vector3 _targetPos = poss[i];
                        Vector3 _warningTarget = new Vector3(_targetPos.x, poss[i].y + 0.3f, _targetPos.z);
                        _bomb.CreateWarning(poss[i]);
                        if (GlobalLevelData.Instance.IsPve())
                        {
                            // In PvE, robots within 2.5 of the point raised by 0.3 are warned
                            // while the bomb is still in flight.
                            CoversManager.Instance.WarnningRobots(_warningTarget, 2.5f);
                        }
                        TimerUtil.In(i * m_DeltaTime, () =>
                        {
                            PathHandle.PathHandleinfo info = new PathHandle.PathHandleinfo();
                            info.m_speed = m_speed.Value;
                            info.m_target = targetPos;
                            // The impact resource is chosen when the timer fires, by enemy type.
                            // Only BaoJun gets its own; every other type uses the spider bomb.
                            switch (m_enemyModel.enemy_type)
                            {
                                case (int)EnemyModel.E_ENEMY_TYPE.BaoJun:
                                    _bomb.BombResource = ResoucesLoading.EF_BAOJUN_DUYE;
                                    break;
                                case (int)EnemyModel.E_ENEMY_TYPE.SPIDER:
                                    _bomb.BombResource = ResoucesLoading.SPIDER_BOMB;
                                    break;
                                default:
                                    _bomb.BombResource = ResoucesLoading.SPIDER_BOMB;
                                    break;
                            }
                            // The path ends at this bomb's landing point, while m_bombinfo carries
                            // the shared aim point. DontRequireReceiver means a bomb with no
                            // listener raises no error.
                            vp_TargetEvent<PathHandle.PathHandleinfo, PathHandle.ArgCallback, object>.Send(bomb.gameObject, EventName.DOPATHHANDLE, info, _bomb.CreateBomb, m_bombinfo, vp_TargetEventOptions.DontRequireReceiver);
                        });
                    }
                }
                else
                {
                    // Single-shot branch: one SPRAYVENOM projectile sent along m_pathInfo directly
                    // to the target.
                    GameObject bomb = ResoucesLoading.Instance.Instantiate(ResoucesLoading.SPRAYVENOM);
                    bomb.transform.localScale = Vector3.one * m_Scale;
                    switch (m_pos)
                    {
                        case E_Position.E_RHand:
                            bomb.transform.position = m_enemyModel.Rhand.transform.position;
                            break;
                        case E_Position.E_Hit:
                            bomb.transform.position = m_enemyModel.HitPoint.transform.position;
                            break;
                        case E_Position.E_Body:
                            bomb.transform.position = m_enemyModel.BodyPoint[0].transform.position;
                            break;
                        default:
                            bomb.transform.position = m_enemyModel.Rhand.transform.position;
                            break;
                    }
                    m_bombinfo.m_ID = m_enemyModel.enemyAI_ID;
                    m_bombinfo.m_target = m_target.Value;
                    m_bombinfo.m_attackValue =m_enemyModel.RobotData.m_attack;
                    m_pathInfo.m_speed = m_speed.Value;
                    m_pathInfo.m_target = m_target.Value;
                    CreateZombieBomb _bomb = bomb.GetComponent<CreateZombieBomb>();
                    vp_TargetEvent<PathHandle.PathHandleinfo, PathHandle.ArgCallback, object>.Send(bomb.gameObject, EventName.DOPATHHANDLE, m_pathInfo, _bomb.CreateBomb, m_bombinfo, vp_TargetEventOptions.DontRequireReceiver);
                    if (GlobalLevelData.Instance.IsPve())
                    {
                        // Robots near the target itself are warned after the launch event is sent.
                        CoversManager.Instance.WarnningRobots(m_target.Value, 2.5f);
                    }

                }
                // Success is returned at once; landing and damage happen later through the path
                // callback.
                return TaskStatus.Success;
            }
            else
            {
                return TaskStatus.Failure;
            }
        }
        /// <summary>
        /// 插值创建点
        /// </summary>
        /// <param name="centerPos"></param>
        /// <param name="dis"></param>
        /// <param name="count"></param>
        /// <param name="interval"></param>
        private List<Vector3> InterplatePos(Vector3 centerPos, float dis, int count, float interval)
        {
            // Points start at centerPos and step along the right axis of the first cover found
            // within dis. For example, count 3 with interval 0.8 gives offsets 0, 0.8 and 1.6. If
            // no cover is found the list stays empty.
            List<Vector3> ps = new List<Vector3>();
            List<CoversManager.CoverPointEntry> list = CoversManager.Instance.GetNearbyCover(centerPos, dis);         
            if (list.Count > 0)
            {
                CoversManager.CoverPointEntry entry = list[0];
                Transform t = entry.targetTransform;
                Vector3 scaleVector = t.right;
                for (int i = 0; i < count; i++)
                {
                    Vector3 pos = centerPos + scaleVector * i * interval;
                    ps.Add(pos);
                }
            }
            return ps;
        }
    }
}
