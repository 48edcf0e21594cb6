/*
 * Shows or hides the fight controls and the boss UI together, according to m_bVisible, and always
 * succeeds.
 */
namespace BehaviorDesigner.Runtime.Tasks.Enemy
{
    using System;
    using UnityEngine;
    using BehaviorDesigner.Runtime.Tasks;
    using Action = BehaviorDesigner.Runtime.Tasks.Action;

    [TaskCategory("Enemy")]
    class SetFightUi : Action
    {
        [SerializeField]
        private bool m_bVisible;
        private GameObject m_sceneUI;
        public override void OnStart()
        {
            // The joystick object is looked up by name only while shared "m_sceneUI" is empty. It
            // is then cached there, so later starts skip GameObject.Find.
            GameObject tmp=(Owner.GetVariable("m_sceneUI") as SharedGameObject).Value;
            if(tmp==null)
            {
                m_sceneUI = GameObject.Find("joyStickControl");
                Owner.SetVariableValue("m_sceneUI", m_sceneUI);
            }
            else
            {
                m_sceneUI = tmp;
            }
        }

        public override TaskStatus OnUpdate()
        {
            m_sceneUI.SetActive(m_bVisible);
            BattleUIManager.Instance.BossUIMgr.transform.gameObject.SetActive(m_bVisible);
            return TaskStatus.Success;
        }
    }
}
