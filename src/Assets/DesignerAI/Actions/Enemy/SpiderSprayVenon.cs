/*
 * Behavior task that fires a spread of venom projectiles at the cover position held in the shared
 * "SetTheCover" variable. OnUpdate gets landing points from InterplatePos, spawns one projectile
 * per point at the hand or head, and marks a ground warning under each point. It then staggers the
 * launches with TimerUtil, and each path ends by calling the bomb's CreateBomb. In PvE it also
 * warns robots near the target.
 */
using System.Collections.Generic;
using BehaviorDesigner.Runtime;
using UnityEngine;

namespace  BehaviorDesigner.Runtime.Tasks.Enemy{

	[TaskCategory("Enemy/Spider")]
	class SpiderSprayVenom : Action {

        /// <summary>
        /// Chooses which EnemyModel transform the projectiles spawn from; any other value falls
        /// back to the hand.
        /// </summary>
        private enum E_Position
        {
            E_Hand,     //手部
            E_Head      //头部
        }
        
		private EnemyModel m_enemyModel;
		private SharedVector3 m_target;
		[SerializeField] private SharedFloat m_speed;
        [SerializeField] private E_Position m_pos;
        private CreateZombieBomb.BombInfo m_bombinfo;
        /// <summary>
        /// Number of landing points; 3 gives offsets -1, 0 and +1 times _disInterval.
        /// </summary>
        [SerializeField] private int _sprayCount = 3;
        [SerializeField] private float _disInterval = 1.5f;
        [SerializeField] private float _timeInterval = 0.5f;//喷射时间间隔


        public override void OnAwake()
		{
			// Cached once; OnUpdate reads Rhand, HitPoint and enemyAI_ID from it.
			m_enemyModel = GetComponent<EnemyModel>();
		}
		
		public override TaskStatus OnUpdate()
		{
			// Fetched again on every update, so the latest cover position is used.
			m_target = Owner.GetVariable("SetTheCover") as SharedVector3;
            //以目标为中心 左右插入生成位置
		    List<Vector3> checkPosisions =
		        InterplatePos(m_target.Value,_sprayCount,_disInterval);

            Vector3 oldTarget = m_target.Value;

            // The clamp runs after the points are computed, so only the bomb info target and the
            // robot warning see y = 0; the spray points keep the original height.
            if (oldTarget.y < 0)
            {
                m_target.Value = new Vector3(m_target.Value.x, 0, m_target.Value.z);
            }

		    for (int i = 0; i < checkPosisions.Count; i++)
			{
				if (m_target != null)
				{
					GameObject bomb = ResoucesLoading.Instance.Instantiate(ResoucesLoading.SPIDER_SPRAYVENON);
					switch (m_pos)
					{
						case E_Position.E_Hand:
							bomb.transform.position = m_enemyModel.Rhand.transform.position;
							break;
						case E_Position.E_Head:
							bomb.transform.position = m_enemyModel.HitPoint.transform.position;
							break;
						default:
							bomb.transform.position = m_enemyModel.Rhand.transform.position;
							break;
					}
				    
					//传入数据
					m_bombinfo.m_ID = m_enemyModel.enemyAI_ID;
					m_bombinfo.m_target = m_target.Value;
					//创建炸弹产生的地面警告
					CreateZombieBomb _bomb = bomb.GetComponent<CreateZombieBomb>();
		            //地面爆炸升高点数
					_bomb.CreateWarning(new Vector3(checkPosisions[i].x,0.6f,checkPosisions[i].z));
                     // Copied into a local so each delayed callback keeps its own point.
                     Vector3 targetPos = checkPosisions[i];
				    //按时间间隔依次发射
                    TimerUtil.In(i* _timeInterval, () =>
				    {
					    // When the path ends, the handler calls _bomb.CreateBomb with m_bombinfo,
					    // and the bomb uses SPIDER_BOMB as its resource.
					    PathHandle.PathHandleinfo pathfindinfo = default(PathHandle.PathHandleinfo);
					    pathfindinfo.m_speed = m_speed.Value;
					    pathfindinfo.m_target = targetPos;
					    //所创建特效设置好，传过去播放。
					    _bomb.BombResource = ResoucesLoading.SPIDER_BOMB;
					    //移动到指定位置然后播放
					    vp_TargetEvent<PathHandle.PathHandleinfo, PathHandle.ArgCallback,System.Object>.Send(bomb.gameObject, EventName.DOPATHHANDLE, pathfindinfo, _bomb.CreateBomb, (System.Object)m_bombinfo, vp_TargetEventOptions.DontRequireReceiver);
				    });
				}
				else
				{
					Debug.Log("Target is null");
					return TaskStatus.Failure;
				}
			}

            if (GlobalLevelData.Instance.IsPve())
		    {
		        // Robots within 2.5 of the clamped target are warned.
		        CoversManager.Instance.WarnningRobots(m_target.Value, 2.5f);
            }
            
			// Success is returned even when no points were found and nothing was fired.
			return TaskStatus.Success;

		}
        //根据一定的距离插值出来几个不同的坐标 从中间左右均分
        private List<Vector3> InterplatePos(Vector3 centerPos,int num,float interval)
        {
            List<Vector3> recordPoss = new List<Vector3>();

            // Only the first nearby cover is used, and only for its right axis.
            List<CoversManager.CoverPointEntry> coverInRange = CoversManager.Instance.GetNearbyCover(centerPos, num);

            if (coverInRange.Count > 0)
            {
                CoversManager.CoverPointEntry entry = coverInRange[0];

                int holder = num;
                Transform targetTransform = entry.targetTransform;
                Vector3 dir = targetTransform.right;
                // The offsets run from -num/2 to num - num/2 - 1, so an even num puts the extra
                // point on the negative side; for example, num 4 gives -2, -1, 0 and 1.
                int summonOffesetId = holder / 2; //偏移量
                for (int i = -summonOffesetId; i < holder - summonOffesetId; i++)
                {
                    var targetPos = centerPos + i * dir * interval;
                    recordPoss.Add(targetPos);
                }
            }

            // The list is empty when no cover is near, which leaves OnUpdate's loop with nothing
            // to fire.
            return recordPoss;
        }

    }
}
