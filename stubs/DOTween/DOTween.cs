// Stand-in for DOTween (DG.Tweening): a small working replacement. A tween moves its target from
// the value it has when the tween starts to the end value over its duration, one step each frame
// of the host; OnComplete fires once, at the end.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public enum Ease
    {
        Linear, InBack, OutBack, InCubic, OutCubic
    }

    public delegate void TweenCallback();

    public class Tweener
    {
        readonly float duration;
        readonly Func<Action<float>> begin;
        Action<float> apply;
        float elapsed;
        /// <summary>
        /// Without SetEase a tween runs linear here, where DOTween's default ease is OutQuad.
        /// </summary>
        Ease ease = Ease.Linear;
        TweenCallback onComplete;

        internal Tweener(float duration, Func<Action<float>> begin)
        {
            this.duration = duration;
            this.begin = begin;
        }

        public Tweener SetEase(Ease ease)
        {
            this.ease = ease;
            return this;
        }

        /// <summary>Time never scales in this host, so independent updates run as the others do.</summary>
        public Tweener SetUpdate(bool isIndependentUpdate)
        {
            return this;
        }

        public Tweener OnComplete(TweenCallback action)
        {
            onComplete = action;
            return this;
        }

        /// <summary>Moves one frame on; true once finished.</summary>
        internal bool Step(float deltaTime)
        {
            apply ??= begin();
            elapsed += deltaTime;
            float progress = duration <= 0 ? 1 : Math.Min(1, elapsed / duration);
            apply(Eased(progress));
            if (progress < 1) return false;
            onComplete?.Invoke();
            return true;
        }

        float Eased(float t)
        {
            const float overshoot = 1.70158f;
            switch (ease)
            {
                case Ease.InBack:
                    return t * t * ((overshoot + 1) * t - overshoot);
                case Ease.OutBack:
                    t -= 1;
                    return t * t * ((overshoot + 1) * t + overshoot) + 1;
                case Ease.InCubic:
                    return t * t * t;
                case Ease.OutCubic:
                    t -= 1;
                    return t * t * t + 1;
                default:
                    return t;
            }
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return TweenManager.Add(duration, () =>
            {
                Vector3 from = target.localScale;
                return p => target.localScale = Lerp(from, endValue, p);
            });
        }

        /// <summary>
        /// snapping is ignored here; DOTween rounds the moved value to whole numbers when it is
        /// true.
        /// </summary>
        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return TweenManager.Add(duration, () =>
            {
                float from = target.localPosition.x;
                return p => target.localPosition.x = from + (endValue - from) * p;
            });
        }

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return TweenManager.Add(duration, () =>
            {
                float from = target.localPosition.y;
                return p => target.localPosition.y = from + (endValue - from) * p;
            });
        }

        /// <summary>Fades the material's colour alpha.</summary>
        public static Tweener DOFade(this Material target, float endValue, float duration)
        {
            return TweenManager.Add(duration, () =>
            {
                float from = target.color.a;
                return p => target.color.a = from + (endValue - from) * p;
            });
        }

        static Vector3 Lerp(Vector3 from, Vector3 to, float p)
        {
            return new Vector3(from.x + (to.x - from.x) * p, from.y + (to.y - from.y) * p, from.z + (to.z - from.z) * p);
        }
    }

    /// <summary>The running tweens; the host steps them once a frame.</summary>
    internal static class TweenManager
    {
        static readonly List<Tweener> running = new List<Tweener>();

        internal static Tweener Add(float duration, Func<Action<float>> begin)
        {
            var tweener = new Tweener(duration, begin);
            running.Add(tweener);
            return tweener;
        }

        internal static void Update(float deltaTime)
        {
            foreach (Tweener tweener in running.ToArray())
            {
                bool done = true;
                Host.Guard(() => done = tweener.Step(deltaTime));
                if (done) running.Remove(tweener);
            }
        }

        internal static void Clear()
        {
            running.Clear();
        }
    }
}
