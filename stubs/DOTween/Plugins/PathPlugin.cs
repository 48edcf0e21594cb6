// Stand-in for DOTween (DG.Tweening.Plugins): samples a waypoint path by travelled length.
using DG.Tweening.Plugins.Options;
using UnityEngine;

namespace DG.Tweening.Plugins.Options
{
    public struct PathOptions
    {
        public PathType pathType;
        public PathMode mode;
        public int resolution;
    }
}

namespace DG.Tweening.Plugins
{
    public static class PathPlugin
    {
        public static Vector3[] WithStart(Vector3 start, Vector3[] path)
        {
            Vector3[] points = new Vector3[path.Length + 1];
            points[0] = start;
            path.CopyTo(points, 1);
            return points;
        }

        public static Vector3 Evaluate(Vector3[] points, float t, PathOptions options)
        {
            float total = 0f;
            for (int i = 1; i < points.Length; i++)
            {
                total += Vector3.Distance(points[i - 1], points[i]);
            }
            float left = total * t;
            for (int i = 1; i < points.Length; i++)
            {
                float seg = Vector3.Distance(points[i - 1], points[i]);
                if (left <= seg && seg > 0f)
                {
                    return Vector3.Lerp(points[i - 1], points[i], left / seg);
                }
                left -= seg;
            }
            return points[points.Length - 1];
        }
    }
}
