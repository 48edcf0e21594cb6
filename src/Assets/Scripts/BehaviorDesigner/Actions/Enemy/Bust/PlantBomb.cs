/*
 * Behavior tree action that plants a timed bomb on the enemy. It opens a countdown view keyed by
 * the enemy's name, spawns the Bomb prefab at the first body point, and hooks the countdown's
 * start and timeout to the bomb's flash and explosion. When this enemy's ENEMYDEAD event fires,
 * Close hides the bomb, closes that countdown and unregisters itself.
 */
using BehaviorDesigner.Runtime.Tasks.Unity.UnityTransform;
using BehaviorDesigner.Runtime.Tasks.Unity.UnityQuaternion;
using UnityEngine;
using BehaviorDesigner.Runtime.Tasks;
using BehaviorDesigner.Runtime;
using LogSystem;
using BehaviorDesigner;
using Random = UnityEngine.Random;

namespace BehaviorDesigner.Runtime.Tasks.Enemy
{
    [TaskCategory("Enemy/Bust")]
    public class PlantBomb : Action
    {
        EnemyModel m_model;
        BombModel m_bombModel;
        GameObject m_tempGo;
        CountDownView m_view;

        public override void OnAwake()
        {
            m_model = GetComponent<EnemyModel>();
        }

        void Close(EnemyModel model)
        {
            m_bombModel.gameObject.SetActive(false);
            // The countdown is closed by the enemy's name, the same key passed to Create.
            CountDownCtrl.Instance.Close(m_model.name);

            vp_TargetEvent<EnemyModel>.Unregister(m_model, EventName.ENEMYDEAD, Close);
        }

        public override TaskStatus OnUpdate()
        {
            m_view = CountDownCtrl.Instance.Create(m_model.Item_power, m_model.HitPoint.transform.position, m_model.name);
            m_tempGo = Resources.Load<GameObject>("actor/common/Bomb");
            m_tempGo = UnityEngine.Object.Instantiate(m_tempGo) as GameObject;

            m_tempGo.transform.position = m_model.BodyPoint[0].transform.position;
            m_bombModel = m_tempGo.GetComponent<BombModel>();
            m_bombModel.SetModel(m_model);
            m_view.m_onTimeStart += m_bombModel.OpenFlash;
            m_view.m_onTimeover += m_bombModel.OpenExplode;
            vp_TargetEvent<EnemyModel>.Register(m_model, EventName.ENEMYDEAD, Close);

            return TaskStatus.Success;
        }
    }
}
