using UnityEngine;

public static class DistanceUtility
{
    public static bool DistanceIsLess(Vector3 from, Vector3 to, float distance)
    {
        return (from - to).sqrMagnitude < distance * distance;
    }
}
