// Stand-in for DOTween (DG.Tweening.Core): runs every live tween once per engine frame, and the ease curves.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening.Core
{
    public static class TweenManager
    {
        static readonly List<Tween> s_tweens = new List<Tween>();
        static bool s_hooked;

        internal static void Add(Tween t)
        {
            if (!s_hooked)
            {
                s_hooked = true;
                EngineLoop.Tick += Update;
                EngineLoop.Resetting += Clear;
            }
            s_tweens.Add(t);
        }

        internal static void Remove(Tween t)
        {
            s_tweens.Remove(t);
        }

        internal static List<Tween> WithTarget(object target)
        {
            return s_tweens.FindAll(t => t.active && Equals(t.target, target));
        }

        public static void Clear()
        {
            foreach (Tween t in s_tweens)
            {
                t.active = false;
            }
            s_tweens.Clear();
        }

        static void Update()
        {
            float dt = Time.deltaTime;
            foreach (Tween t in s_tweens.ToArray())
            {
                if (t.TargetGone())
                {
                    t.active = false;
                }
                try
                {
                    t.Advance(dt);
                }
                catch (Exception e)
                {
                    t.active = false;
                    Debug.LogException(e);
                }
            }
            s_tweens.RemoveAll(t => !t.active);
        }
    }

    public static class EaseManager
    {
        public static float Evaluate(Ease ease, float t)
        {
            switch (ease)
            {
                case Ease.Linear:
                    return t;
                case Ease.InCubic:
                    return t * t * t;
                case Ease.InOutQuart:
                    return t < 0.5f ? 8f * t * t * t * t : 1f - MathF.Pow(-2f * t + 2f, 4f) / 2f;
                default:
                    return 1f - (1f - t) * (1f - t);
            }
        }
    }
}
