/*
 * Behaviour-tree action that switches a robot between its regular gun and its RPG under the
 * RightHand object, driven by the public m_changeRPG flag. It always succeeds. When the shared
 * m_reviving flag is set, the RPG is destroyed through RPGDestoryByCustom instead of being
 * toggled.
 */
using System;
using UnityEngine;


namespace BehaviorDesigner.Runtime.Tasks.Enemy
{
    [TaskCategory("Robot")]
    public class AcRobotChangeRPG : BehaviorDesigner.Runtime.Tasks.Action
    {
        EnemyModel m_enemyModel;
        public bool m_changeRPG = false;

        public AcRobotChangeRPG() : base()
        {

        }
        public override void OnAwake()
        {
            this.m_enemyModel = base.GetComponent<EnemyModel>();
        }
        public override TaskStatus OnUpdate()
        {
            var guns = m_enemyModel.transform.GetComponentInChildren<RightHand>().gameObject;
            // Every direct child is activated first because GetComponentInChildren skips inactive
            // objects. Without this, the gun lookups below could miss a hidden gun.
            for (int i = 0; i < guns.transform.childCount; i++)
            {
                if (!guns.transform.GetChild(i).gameObject.activeSelf)
                {
                    guns.transform.GetChild(i).gameObject.SetActive(true);
                }
            }

            GameObject robotGun = guns.transform.GetComponentInChildren<RobotGun>().gameObject;
            // When m_changeRPG is true the regular gun is hidden; when it is false the gun is
            // shown.
            robotGun.SetActive(!m_changeRPG);
            var rpgGun = guns.transform.GetComponentInChildren<RPGGun>();
            SharedBool m_reviving = base.Owner.GetVariable("m_reviving") as SharedBool;
            if (m_reviving.Value)
            {
                if (rpgGun != null)
                {
                    rpgGun.RPGDestoryByCustom();
                }
            }
            else
            {
                if (rpgGun != null) rpgGun.gameObject.SetActive(m_changeRPG);
            }
            TaskStatus result = TaskStatus.Success;
            return result;
        }
    }
}
