// A small working replacement of DOTween (namespace DG.Tweening): tweens move transform and
// sprite values over the player's frames, with the eases the scripts name, SetDelay and OnComplete.
// A hidden object's script advances them each frame; a tween whose target is destroyed stops.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum Ease
    {
        /// <summary>
        /// Only the eases the scripts name exist here; DOTween's Ease has many more, such as
        /// InQuad, InSine and the elastic ones.
        /// </summary>
        Linear, OutQuad, InBack, OutBack, OutBounce, InOutBounce, InOutQuad, OutExpo
    }

    public enum RotateMode
    {
        /// <summary>
        /// Only two of DOTween's rotate modes exist here; FastBeyond360 and LocalAxisAdd are not
        /// here.
        /// </summary>
        Fast, WorldAxisAdd
    }

    /// <summary>
    /// This is a plain class here. In DOTween, Tweener derives from Tween, and SetEase, SetDelay
    /// and OnComplete are generic extension methods that return the same tween type.
    /// </summary>
    public class Tweener
    {
        internal Component target;
        internal float duration;
        internal float delay;
        internal float elapsed;
        internal Ease ease = Ease.OutQuad;
        internal TweenCallback onComplete;
        internal Action begin;
        internal Action<float> apply;
        internal bool begun;

        public Tweener SetEase(Ease ease)
        {
            this.ease = ease;
            return this;
        }

        public Tweener SetDelay(float delay)
        {
            this.delay = delay;
            return this;
        }

        public Tweener OnComplete(TweenCallback action)
        {
            onComplete = action;
            return this;
        }
    }

    /// <summary>
    /// The script that advances every tween once a frame.
    /// </summary>
    public class DOTweenComponent : MonoBehaviour
    {
        static DOTweenComponent instance;
        readonly List<Tweener> tweens = new List<Tweener>();

        internal static Tweener Add(Component target, float duration, Action begin, Action<float> apply)
        {
            if (instance == null)
            {
                instance = new GameObject("[DOTween]").AddComponent<DOTweenComponent>();
            }
            var tween = new Tweener { target = target, duration = duration, begin = begin, apply = apply };
            instance.tweens.Add(tween);
            return tween;
        }

        internal static void Kill(Component target, bool complete)
        {
            if (instance == null)
            {
                return;
            }
            foreach (var tween in instance.tweens.ToArray())
            {
                if (ReferenceEquals(tween.target, target) && instance.tweens.Remove(tween) && complete)
                {
                    Finish(tween);
                }
            }
        }

        static void Finish(Tweener tween)
        {
            if (!tween.begun)
            {
                tween.begin();
            }
            tween.apply(1);
            if (tween.onComplete != null)
            {
                tween.onComplete();
            }
        }

        void Update()
        {
            foreach (var tween in tweens.ToArray())
            {
                if (!tweens.Contains(tween))
                {
                    continue;
                }
                if (tween.target == null)
                {
                    tweens.Remove(tween);
                    continue;
                }
                tween.elapsed += Time.deltaTime;
                if (tween.elapsed < tween.delay)
                {
                    continue;
                }
                if (!tween.begun)
                {
                    tween.begun = true;
                    tween.begin();
                }
                float t = tween.duration <= 0 ? 1 : Math.Min(1, (tween.elapsed - tween.delay) / tween.duration);
                if (t >= 1)
                {
                    tweens.Remove(tween);
                    Finish(tween);
                }
                else
                {
                    tween.apply(Evaluate(tween.ease, t));
                }
            }
        }

        static float Evaluate(Ease ease, float t)
        {
            const float back = 1.70158f;
            switch (ease)
            {
                case Ease.Linear: return t;
                case Ease.InBack: return t * t * ((back + 1) * t - back);
                case Ease.OutBack: t -= 1; return t * t * ((back + 1) * t + back) + 1;
                case Ease.OutBounce: return Bounce(t);
                case Ease.InOutBounce: return t < 0.5f ? (1 - Bounce(1 - 2 * t)) / 2 : (1 + Bounce(2 * t - 1)) / 2;
                case Ease.InOutQuad: return t < 0.5f ? 2 * t * t : 1 - 2 * (1 - t) * (1 - t);
                case Ease.OutExpo: return 1 - (float)Math.Pow(2, -10 * t);
                default: return 1 - (1 - t) * (1 - t);
            }
        }

        static float Bounce(float t)
        {
            if (t < 1 / 2.75f) return 7.5625f * t * t;
            if (t < 2 / 2.75f) { t -= 1.5f / 2.75f; return 7.5625f * t * t + 0.75f; }
            if (t < 2.5f / 2.75f) { t -= 2.25f / 2.75f; return 7.5625f * t * t + 0.9375f; }
            t -= 2.625f / 2.75f;
            return 7.5625f * t * t + 0.984375f;
        }
    }
}
