using UnityEngine;

namespace Mogo.Util
{
    public static class Utility3D
    {
        /// <summary>
        /// 两点距离是否在range之内，distance返回两点距离
        /// </summary>
        public static bool WithinRange(Vector3 from, Vector3 to, float range, out float distance)
        {
            distance = Vector3.Distance(from, to);
            return distance <= range;
        }
    }
}
