// Stand-in for DOTween (DG.Tweening): the shortcut tweens on transforms and UI that the game calls.
using System;
using DG.Tweening.Core;
using DG.Tweening.Plugins;
using DG.Tweening.Plugins.Options;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            return Make(target, duration, () =>
            {
                Vector3 from = target.position;
                return k => target.position = Snap(Lerp(from, endValue, k), snapping);
            });
        }

        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            return Make(target, duration, () =>
            {
                Vector3 from = target.localPosition;
                return k => target.localPosition = Snap(Lerp(from, endValue, k), snapping);
            });
        }

        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return DOLocalAxis(target, 0, endValue, duration, snapping);
        }

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return DOLocalAxis(target, 1, endValue, duration, snapping);
        }

        public static Tweener DOBlendableMoveBy(this Transform target, Vector3 byValue, float duration, bool snapping = false)
        {
            return Make(target, duration, () =>
            {
                Vector3 applied = Vector3.zero;
                return k =>
                {
                    Vector3 now = Snap(byValue * k, snapping);
                    target.position = target.position + (now - applied);
                    applied = now;
                };
            });
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return Make(target, duration, () =>
            {
                Vector3 from = target.localScale;
                return k => target.localScale = Lerp(from, endValue, k);
            });
        }

        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            return DOScale(target, new Vector3(endValue, endValue, endValue), duration);
        }

        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration)
        {
            return Make(target, duration, () =>
            {
                Quaternion from = target.rotation;
                Quaternion to = Quaternion.Euler(endValue);
                return k => target.rotation = Quaternion.Slerp(from, to, k);
            });
        }

        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration)
        {
            return Make(target, duration, () =>
            {
                Quaternion from = target.localRotation;
                Quaternion to = Quaternion.Euler(endValue);
                return k => target.localRotation = Quaternion.Slerp(from, to, k);
            });
        }

        public static Tweener DOLookAt(this Transform target, Vector3 towards, float duration, AxisConstraint axisConstraint = AxisConstraint.None, Vector3? up = null)
        {
            return Make(target, duration, () =>
            {
                Quaternion from = target.rotation;
                Vector3 dir = towards - target.position;
                Quaternion to = dir == Vector3.zero ? from : Quaternion.LookRotation(dir, up ?? Vector3.up);
                to = Constrain(from, to, axisConstraint);
                return k => target.rotation = Quaternion.Slerp(from, to, k);
            });
        }

        public static Tweener DOPath(this Transform target, Vector3[] path, float duration, PathType pathType = PathType.Linear, PathMode pathMode = PathMode.Full3D, int resolution = 10, Color? gizmoColor = null)
        {
            PathOptions options = new PathOptions { pathType = pathType, mode = pathMode, resolution = resolution };
            return Make(target, duration, () =>
            {
                Vector3[] points = PathPlugin.WithStart(target.position, path);
                return k => target.position = PathPlugin.Evaluate(points, k, options);
            });
        }

        public static int DOPause(this Component target)
        {
            return ForTarget(target, t => t.isPlaying = false);
        }

        public static int DORestart(this Component target, bool includeDelay = false)
        {
            return ForTarget(target, t => t.Restart());
        }

        internal static Tweener Make(object target, float duration, Func<Action<float>> setup)
        {
            return new Tweener(target, duration, setup);
        }

        internal static Vector3 Lerp(Vector3 from, Vector3 to, float k)
        {
            return from + (to - from) * k;
        }

        internal static Vector3 Snap(Vector3 v, bool snapping)
        {
            return snapping ? new Vector3(MathF.Round(v.x), MathF.Round(v.y), MathF.Round(v.z)) : v;
        }

        static Tweener DOLocalAxis(Transform target, int axis, float endValue, float duration, bool snapping)
        {
            return Make(target, duration, () =>
            {
                float from = target.localPosition[axis];
                return k =>
                {
                    Vector3 p = target.localPosition;
                    float v = from + (endValue - from) * k;
                    p[axis] = snapping ? MathF.Round(v) : v;
                    target.localPosition = p;
                };
            });
        }

        static Quaternion Constrain(Quaternion from, Quaternion to, AxisConstraint axis)
        {
            if (axis == AxisConstraint.None)
            {
                return to;
            }
            Vector3 keep = from.eulerAngles;
            Vector3 turn = to.eulerAngles;
            int i = axis == AxisConstraint.X ? 0 : axis == AxisConstraint.Y ? 1 : 2;
            keep[i] = turn[i];
            return Quaternion.Euler(keep);
        }

        static int ForTarget(object target, Action<Tween> action)
        {
            var tweens = TweenManager.WithTarget(target);
            tweens.ForEach(action);
            return tweens.Count;
        }
    }

    public static class ShortcutExtensions46
    {
        public static Tweener DOFade(this Graphic target, float endValue, float duration)
        {
            return ShortcutExtensions.Make(target, duration, () =>
            {
                float from = target.color.a;
                return k =>
                {
                    Color c = target.color;
                    c.a = from + (endValue - from) * k;
                    target.color = c;
                };
            });
        }

        public static Tweener DOText(this Text target, string endValue, float duration, bool richTextEnabled = true)
        {
            string text = endValue ?? string.Empty;
            return ShortcutExtensions.Make(target, duration, () =>
            {
                return k => target.text = text.Substring(0, (int)MathF.Round(text.Length * k));
            });
        }

        public static Tweener DOAnchorPos(this RectTransform target, Vector2 endValue, float duration, bool snapping = false)
        {
            return ShortcutExtensions.Make(target, duration, () =>
            {
                Vector2 from = target.anchoredPosition;
                return k =>
                {
                    Vector3 v = ShortcutExtensions.Snap(ShortcutExtensions.Lerp(from, endValue, k), snapping);
                    target.anchoredPosition = new Vector2(v.x, v.y);
                };
            });
        }

        public static Tweener DOAnchorPos3D(this RectTransform target, Vector3 endValue, float duration, bool snapping = false)
        {
            return ShortcutExtensions.Make(target, duration, () =>
            {
                Vector3 from = target.anchoredPosition3D;
                return k => target.anchoredPosition3D = ShortcutExtensions.Snap(ShortcutExtensions.Lerp(from, endValue, k), snapping);
            });
        }
    }
}
