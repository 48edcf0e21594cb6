/*
 * Behaviour-tree action that, on start, sets m_nextTarget to the position of a player info object
 * chosen by the level config. The level's config id selects a CSV row, and that row's player_pt
 * column indexes the GameController's m_playerinfoDIC.
 */
using System;
using System.Xml.Serialization;
using UnityEngine;

namespace BehaviorDesigner.Runtime.Tasks.Enemy
{
    [TaskCategory("Robot")]
    public class AcRobotSceneRunTarget : BehaviorDesigner.Runtime.Tasks.Action
    {
        EnemyModel m_enemyModel;

        public AcRobotSceneRunTarget() : base()
        {
        }

        public override void OnAwake()
        {
            this.m_enemyModel = base.GetComponent<EnemyModel>();
        }
        #region 设置场景寻路坐标点
        public override void OnStart()
        {
            GetSceneRunTarget();
        }


        private void GetSceneRunTarget()
        {
            string id = EnemyBornManager.Instance.GetLevelConfigId();
            // These null checks only log an error; execution continues to the lookups below either
            // way.
            if (id == null)
            {
                Debugger.LogError("id is null !");
            }

            CSVReader csvData = GlobalLevelData.Instance.GetLevelConfigData();
            if (csvData == null)
            {
                Debugger.LogError("Data is null !");
            }

            int playerPt = csvData.getIntById(id, "player_pt");

            GameController controller = vp_GlobalEventReturn<GameController>.Send(EventName.GET_GAME_CONTROLLER);
            Vector3 targetPos = controller.m_playerinfoDIC[playerPt].transform.position;

            base.Owner.SetVariableValue("m_nextTarget", targetPos);

        }
        #endregion
    }
}
