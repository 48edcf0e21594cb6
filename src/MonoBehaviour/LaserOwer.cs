/*
 * Collects child LaserScope components and relays each shot count to them; -1 hides this object
 * and any other count shows it.
 */
using UnityEngine;

public class LaserOwer : MonoBehaviour
{
    private LaserScope[] m_laserScope;

    public void SetLaserScope()
    {
        // Passing true includes inactive children; SetLaserScope must run before Shoot, or no
        // scopes are driven.
        m_laserScope = GetComponentsInChildren<LaserScope>(true);
    }

    public void Shoot(int attackCount)
    {
        

        if (attackCount == -1)
        {
            gameObject.SetActive(false);
        }
        else
        {
            gameObject.SetActive(true);
            
        }

        if (m_laserScope != null)
        {
            for (int i = 0; i < m_laserScope.Length; i++)
            {
                m_laserScope[i].Shoot(attackCount);
            }
        }
    }
}
