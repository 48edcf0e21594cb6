// Stand-in for DOTween (DG.Tweening): tweens that move their target over the engine's time.
using DG.Tweening.Core;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum Ease
    {
        Unset,
        Linear,
        OutQuad,
        InCubic,
        InOutQuart
    }

    public enum PathType
    {
        Linear
    }

    public enum PathMode
    {
        Ignore,
        Full3D
    }

    public enum AxisConstraint
    {
        None = 0,
        X = 2,
        Y = 4,
        Z = 8
    }

    public abstract class Tween
    {
        internal object target;
        internal float duration;
        internal float position;
        internal Ease easeType = Ease.OutQuad;
        internal TweenCallback onComplete;
        internal bool isPlaying = true;
        internal bool isComplete;
        internal bool active = true;
        internal bool started;
        internal Sequence parent;

        internal Tween()
        {
            TweenManager.Add(this);
        }

        internal void Complete()
        {
            if (!active || isComplete)
            {
                return;
            }
            Goto(duration);
            Finish();
        }

        internal void Advance(float dt)
        {
            if (!active || !isPlaying || isComplete)
            {
                return;
            }
            position = System.Math.Min(position + dt, duration);
            Goto(position);
            if (position >= duration)
            {
                Finish();
            }
        }

        internal void Restart()
        {
            if (!active)
            {
                return;
            }
            Rewind();
            isPlaying = true;
        }

        internal virtual void Rewind()
        {
            if (started)
            {
                Goto(0f);
            }
            position = 0f;
            isComplete = false;
        }

        internal void Finish()
        {
            position = duration;
            isComplete = true;
            onComplete?.Invoke();
            if (parent == null)
            {
                active = false;
            }
        }

        internal abstract void Goto(float time);

        internal bool TargetGone()
        {
            UnityEngine.Object obj = target as UnityEngine.Object;
            return target is UnityEngine.Object && obj == null;
        }
    }

    public class Tweener : Tween
    {
        readonly System.Func<System.Action<float>> m_setup;
        System.Action<float> m_apply;

        internal Tweener(object target, float duration, System.Func<System.Action<float>> setup)
        {
            this.target = target;
            this.duration = System.Math.Max(0f, duration);
            m_setup = setup;
        }

        internal override void Goto(float time)
        {
            if (TargetGone())
            {
                return;
            }
            if (!started)
            {
                started = true;
                m_apply = m_setup();
            }
            float t = duration > 0f ? time / duration : 1f;
            m_apply(EaseManager.Evaluate(easeType, System.Math.Clamp(t, 0f, 1f)));
        }
    }

    public sealed class Sequence : Tween
    {
        readonly System.Collections.Generic.List<(float start, Tween tween)> m_items = new System.Collections.Generic.List<(float, Tween)>();

        internal Sequence()
        {
            easeType = Ease.Linear;
        }

        public Sequence Append(Tween t)
        {
            TweenManager.Remove(t);
            t.parent = this;
            m_items.Add((duration, t));
            duration += t.duration;
            return this;
        }

        internal override void Goto(float time)
        {
            started = true;
            foreach (var item in m_items)
            {
                if (time < item.start || item.tween.isComplete)
                {
                    continue;
                }
                float local = System.Math.Min(time - item.start, item.tween.duration);
                item.tween.position = local;
                item.tween.Goto(local);
                if (local >= item.tween.duration)
                {
                    item.tween.Finish();
                }
            }
        }

        internal override void Rewind()
        {
            for (int i = m_items.Count - 1; i >= 0; i--)
            {
                m_items[i].tween.Rewind();
            }
            position = 0f;
            isComplete = false;
        }
    }
}
