/*
 * Hands out the cannon nearest to a given transform and hides it while it is in use. The chosen
 * index is kept in curIndex, so ReleaseCannon shows again the cannon taken by the most recent
 * FindNearestCannon call.
 */
using UnityEngine;
using System.Collections.Generic;

public class CarrierUtil : MonoBehaviour
{
    public static CarrierUtil Ins { get; private set; }

    private int curIndex = 0;
    public List<Cannon> m_Carriers;

    void Awake()
    {
        Ins = this;
    }

    public Transform FindNearestCannon(Transform pos)
    {
        Vector3 objPos;
        int objIndex = 0;
        float dis;
        // The starting distance is a large value, so any cannon closer than that replaces it.
        float minDis = 99999;

        for (int i = 0; i < m_Carriers.Count; i++)
        {
            objPos = m_Carriers[i].transform.position;
            dis = Vector3.Distance(pos.position, objPos);
            if (dis < minDis)
            {
                minDis = dis;
                objIndex = i;
                curIndex = i;
            }
        }

        // Hiding the chosen cannon marks it as occupied until ReleaseCannon reactivates it.
        OccupyCannon(curIndex);

        return m_Carriers[objIndex].transform;
    }

    void OccupyCannon(int index)
    {
        m_Carriers[index].gameObject.SetActive(false);
    }

    public void ReleaseCannon()
    {
        m_Carriers[curIndex].gameObject.SetActive(true);
    }
}
