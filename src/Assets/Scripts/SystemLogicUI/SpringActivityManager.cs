/*
 * Component holding a prefab reference and an activity count of 5; Start is empty.
 */
using UnityEngine;

public class SpringActivityManager : MonoBehaviour
{
    public GameObject m_activityContantPrefab;

    private int m_activityCount = 5;

    public SpringActivityManager()
    {
    }

    public void Start()
    {
    }
}
