// A small working replacement of DOTween (namespace DG.Tweening): the shortcuts the scripts call on
// transforms and sprites. Each tween takes its start value when it begins.
using System;
using UnityEngine;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        static Tweener To(Component target, Func<Vector3> getter, Action<Vector3> setter, Func<Vector3, Vector3> end, float duration)
        {
            Vector3 from = Vector3.zero, to = Vector3.zero;
            return DOTweenComponent.Add(target, duration, () => { from = getter(); to = end(from); }, t => setter(from + (to - from) * t));
        }

        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration)
        {
            return To(target, () => target.position, v => target.position = v, from => endValue, duration);
        }

        public static Tweener DOMoveX(this Transform target, float endValue, float duration)
        {
            return To(target, () => target.position, v => target.position = v, from => new Vector3(endValue, from.y, from.z), duration);
        }

        public static Tweener DOMoveY(this Transform target, float endValue, float duration)
        {
            return To(target, () => target.position, v => target.position = v, from => new Vector3(from.x, endValue, from.z), duration);
        }

        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration)
        {
            return To(target, () => target.localPosition, v => target.localPosition = v, from => endValue, duration);
        }

        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            return To(target, () => target.localScale, v => target.localScale = v, from => new Vector3(endValue, endValue, endValue), duration);
        }

        public static Tweener DOScaleX(this Transform target, float endValue, float duration)
        {
            return To(target, () => target.localScale, v => target.localScale = v, from => new Vector3(endValue, from.y, from.z), duration);
        }

        public static Tweener DOScaleY(this Transform target, float endValue, float duration)
        {
            return To(target, () => target.localScale, v => target.localScale = v, from => new Vector3(from.x, endValue, from.z), duration);
        }

        /// <summary>
        /// Fast turns the short way to the angle; WorldAxisAdd adds the angle, whole turns included.
        /// </summary>
        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            // Only Z turns, in this method and in DOLocalRotate: x and y of endValue are dropped
            // and end at 0, where DOTween tweens all three axes.
            return To(target, () => target.eulerAngles, v => target.eulerAngles = v,
                from => new Vector3(0, 0, from.z + (mode == RotateMode.WorldAxisAdd ? endValue.z : Mathf.DeltaAngle(from.z, endValue.z))), duration);
        }

        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration)
        {
            return To(target, () => target.localRotation.eulerAngles, v => target.localRotation = Quaternion.Euler(v),
                from => new Vector3(0, 0, from.z + Mathf.DeltaAngle(from.z, endValue.z)), duration);
        }

        /// <summary>
        /// Moves to endValue in numJumps hops that rise jumpPower above the straight path.
        /// </summary>
        public static Tweener DOJump(this Transform target, Vector3 endValue, float jumpPower, int numJumps, float duration)
        {
            Vector3 from = Vector3.zero;
            // Returns a plain Tweener, where DOTween's DOJump returns a Sequence and also takes an
            // optional snapping argument.
            return DOTweenComponent.Add(target, duration, () => from = target.position, t =>
            {
                float hop = t * numJumps % 1;
                target.position = from + (endValue - from) * t + new Vector3(0, jumpPower * 4 * hop * (1 - hop), 0);
            });
        }

        public static Tweener DOFade(this SpriteRenderer target, float endValue, float duration)
        {
            float from = 0;
            return DOTweenComponent.Add(target, duration, () => from = target.color.a, t =>
            {
                Color c = target.color;
                c.a = from + (endValue - from) * t;
                target.color = c;
            });
        }

        /// <summary>
        /// Drops the target's tweens without their OnComplete, or with complete ends them at once.
        /// </summary>
        public static void DOKill(this Component target, bool complete = false)
        {
            DOTweenComponent.Kill(target, complete);
        }
    }
}
