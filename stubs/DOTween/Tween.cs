// Stand-in for DOTween: tweens, their fluent settings and their eases.
using System;
using DG.Tweening.Core;
using UnityEngine;

namespace DG.Tweening
{
    public abstract class Tween
    {
        internal object id;
        internal Ease ease = Ease.OutQuad;
        internal float amplitude = 1.70158f;
        internal float period;
        internal float delay;
        internal int loops = 1;
        internal LoopType loopType;
        internal TweenCallback onComplete;
        internal bool killed;
        readonly UnityEngine.Object target;
        readonly float duration;
        float time;
        bool started;

        internal Tween(UnityEngine.Object target, float duration)
        {
            this.target = target;
            this.duration = duration;
            DOTween.tweens.Add(this);
        }

        internal abstract void Startup();

        internal abstract void Apply(float factor);

        internal void Update(float deltaTime)
        {
            if (Lost())
            {
                return;
            }
            if (!started)
            {
                delay -= deltaTime;
                if (delay > 0)
                {
                    return;
                }
                deltaTime = -delay;
                Start();
            }
            time += deltaTime;
            Goto();
        }

        internal void Complete()
        {
            if (!Lost() && loops >= 0)
            {
                if (!started)
                {
                    Start();
                }
                time = duration * loops;
                Goto();
            }
        }

        bool Lost()
        {
            killed |= target is not null && target == null;
            return killed;
        }

        void Start()
        {
            started = true;
            Startup();
        }

        void Goto()
        {
            bool done = loops >= 0 && time >= duration * loops;
            float t = done ? duration * loops : time;
            int loop = duration > 0 ? (int)(t / duration) : loops - 1;
            if (loops >= 0 && loop >= loops)
            {
                loop = loops - 1;
            }
            float p = duration > 0 ? Math.Clamp(t / duration - loop, 0f, 1f) : 1f;
            if (loopType == LoopType.Yoyo && loop % 2 == 1)
            {
                p = 1f - p;
            }
            float e = Evaluate(p);
            Apply(e);
            if (done)
            {
                killed = true;
                onComplete?.Invoke();
            }
        }

        float Evaluate(float t)
        {
            float u = 1f - t;
            switch (ease)
            {
                case Ease.Linear:
                    return t;
                case Ease.InSine:
                    return 1f - (float)Math.Cos(t * Math.PI / 2);
                case Ease.OutCubic:
                    return 1f - u * u * u;
                case Ease.InOutCubic:
                    return t < 0.5f ? 4f * t * t * t : 1f - 4f * u * u * u;
                case Ease.OutCirc:
                    return (float)Math.Sqrt(1f - u * u);
                case Ease.OutBack:
                    return 1f - u * u * ((amplitude + 1f) * u - amplitude);
                case Ease.OutElastic:
                    if (t <= 0f || t >= 1f)
                    {
                        return t <= 0f ? 0f : 1f;
                    }
                    float per = period == 0f ? 0.3f : period;
                    float amp = Math.Max(amplitude, 1f);
                    double s = amplitude < 1f ? per / 4 : per / (2 * Math.PI) * Math.Asin(1 / amp);
                    return (float)(amp * Math.Pow(2, -10 * t) * Math.Sin((t - s) * 2 * Math.PI / per) + 1);
                default:
                    return 1f - u * u;
            }
        }
    }

    public class Tweener : Tween
    {
        readonly DOGetter<Vector3> getter;
        readonly DOSetter<Vector3> setter;
        Vector3 start;
        Vector3 end;
        bool from;

        internal Tweener(UnityEngine.Object target, DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration) : base(target, duration)
        {
            this.getter = getter;
            this.setter = setter;
            end = endValue;
        }

        internal override void Startup()
        {
            if (!from)
            {
                start = getter();
            }
        }

        internal override void Apply(float factor)
        {
            setter(start + (end - start) * factor);
        }

        internal void FromCurrent()
        {
            from = true;
            start = end;
            end = getter();
            Apply(0f);
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetId<T>(this T t, object id) where T : Tween
        {
            t.id = id;
            return t;
        }

        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            return t.SetEase(ease, 1.70158f, 0f);
        }

        public static T SetEase<T>(this T t, Ease ease, float amplitude, float period) where T : Tween
        {
            t.ease = ease;
            t.amplitude = amplitude;
            t.period = period;
            return t;
        }

        public static T SetLoops<T>(this T t, int loops, LoopType loopType = LoopType.Restart) where T : Tween
        {
            // Zero is kept as given here, so the tween jumps to its end on its first update;
            // DOTween turns zero loops into one.
            t.loops = loops;
            t.loopType = loopType;
            return t;
        }

        public static T SetDelay<T>(this T t, float delay) where T : Tween
        {
            t.delay = delay;
            return t;
        }

        public static T From<T>(this T t) where T : Tweener
        {
            t.FromCurrent();
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }
    }
}
