/*
 * On the first Update only, gives each boss-challenge robot a Rigidbody and a DebufDamage
 * component. The isInit flag keeps the components from being added again on later frames.
 */
using UnityEngine;
using System.Collections.Generic;

public class BossClgGameSceneSetting : ModeCompBase
{
    private bool isInit = false;
    private List<EnemyModel> m_PartnerAndActor = new List<EnemyModel>();

    public override void Update()
    {
        if (!isInit)
        {
            m_PartnerAndActor = EnemyBornManager.Instance.GetBossCLGRobots();

            for (int i = 0; i < m_PartnerAndActor.Count; i++)
            {
                Rigidbody tempRgibody = m_PartnerAndActor[i].gameObject.AddComponent<Rigidbody>();
                m_PartnerAndActor[i].gameObject.AddComponent<DebufDamage>();
                // Turning off gravity and making the body kinematic means the physics engine does
                // not move the robots.
                tempRgibody.useGravity = false;
                tempRgibody.isKinematic = true;
            }
            isInit = true;
        }
    }
}
