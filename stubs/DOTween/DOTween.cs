// Stand-in for DOTween: the tween manager (ticked once a frame by the engine), its delegates and enums.
using System.Collections.Generic;
using DG.Tweening.Core;
using UnityEngine;

namespace DG.Tweening.Core
{
    public delegate T DOGetter<out T>();

    public delegate void DOSetter<in T>(T pNewValue);
}

namespace DG.Tweening
{
    public delegate void TweenCallback();

    /// <summary>
    /// Only eight of DOTween's many eases exist in this stub.
    /// </summary>
    public enum Ease
    {
        Linear,
        InSine,
        OutQuad,
        OutCubic,
        InOutCubic,
        OutCirc,
        OutBack,
        OutElastic
    }

    public enum LoopType
    {
        Restart,
        Yoyo
    }

    /// <summary>
    /// DOTween also has LocalAxisAdd, missing here.
    /// </summary>
    public enum RotateMode
    {
        Fast,
        FastBeyond360,
        WorldAxisAdd
    }

    public static class DOTween
    {
        internal static readonly List<Tween> tweens = new List<Tween>();

        public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            return To(null, getter, setter, endValue, duration);
        }

        internal static Tweener To(UnityEngine.Object target, DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            return new Tweener(target, () => new Vector3(getter(), 0, 0), v => setter(v.x), new Vector3(endValue, 0, 0), duration);
        }

        /// <summary>
        /// Unlike DOTween, which advances only tweens set to UpdateType.Manual, this stub advances
        /// every live tween and ignores unscaledDeltaTime.
        /// </summary>
        public static void ManualUpdate(float deltaTime, float unscaledDeltaTime)
        {
            tweens.RemoveAll(t => t.killed);
            int count = tweens.Count;
            for (int i = 0; i < count; i++)
            {
                if (!tweens[i].killed)
                {
                    tweens[i].Update(deltaTime);
                }
            }
        }

        public static int Kill(object id, bool complete = false)
        {
            return Each(tweens.FindAll(t => Equals(t.id, id)), complete, true);
        }

        public static int Complete(object id)
        {
            return Each(tweens.FindAll(t => Equals(t.id, id) && t.loops >= 0), true, false);
        }

        public static int KillAll(bool complete = false)
        {
            return Each(new List<Tween>(tweens), complete, true);
        }

        static int Each(List<Tween> found, bool complete, bool kill)
        {
            found.RemoveAll(t => t.killed);
            foreach (Tween t in found)
            {
                if (complete)
                {
                    t.Complete();
                }
                t.killed |= kill;
            }
            return found.Count;
        }
    }
}
