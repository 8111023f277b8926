// Stand-in for DOTween (DG.Tweening): a small working replacement for the transform tweens that the
// scripts start. The engine stand-in steps them once a frame, on game time.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    /// <summary>
    /// Only these five of DOTween's eases exist here.
    /// </summary>
    public enum Ease { Linear, InExpo, OutExpo, InBack, OutBack }

    // Starts from the value at its first step, ends exactly on its target, then calls OnComplete
    // once; it stops when its transform is destroyed.
    public class Tween
    {
        static readonly List<Tween> running = new List<Tween>();

        readonly Transform target;
        readonly Func<Vector3> getter;
        readonly Action<Vector3> setter;
        readonly Vector3 end;
        readonly float duration;
        Vector3 start;
        double elapsed = -1;
        /// <summary>
        /// An ease that is never set stays Linear here; DOTween's default ease is OutQuad.
        /// </summary>
        Ease ease;
        TweenCallback onComplete;

        internal Tween(Transform target, Func<Vector3> getter, Action<Vector3> setter, Vector3 end, float duration)
        {
            this.target = target;
            this.getter = getter;
            this.setter = setter;
            this.end = end;
            this.duration = duration;
            running.Add(this);
        }

        public Tween SetEase(Ease ease)
        {
            this.ease = ease;
            return this;
        }

        public Tween OnComplete(TweenCallback action)
        {
            onComplete = action;
            return this;
        }

        internal static void Step(float deltaTime)
        {
            foreach (Tween tween in running.ToArray())
            {
                if (tween.target == null)
                {
                    running.Remove(tween);
                    continue;
                }
                if (tween.elapsed < 0)
                {
                    tween.start = tween.getter();
                    tween.elapsed = 0;
                }
                tween.elapsed += deltaTime;
                if (tween.elapsed + 1e-6 < tween.duration)
                {
                    tween.setter(tween.start + (tween.end - tween.start) * Evaluate(tween.ease, (float)(tween.elapsed / tween.duration)));
                    continue;
                }
                tween.setter(tween.end);
                running.Remove(tween);
                tween.onComplete?.Invoke();
            }
        }

        static float Evaluate(Ease ease, float t)
        {
            const float overshoot = 1.70158f;
            switch (ease)
            {
                case Ease.InExpo:
                    return t == 0 ? 0 : (float)Math.Pow(2, 10 * (t - 1));
                case Ease.OutExpo:
                    return 1 - (float)Math.Pow(2, -10 * t);
                case Ease.InBack:
                    return t * t * ((overshoot + 1) * t - overshoot);
                case Ease.OutBack:
                    t -= 1;
                    return t * t * ((overshoot + 1) * t + overshoot) + 1;
                default:
                    return t;
            }
        }
    }

    public static class ShortcutExtensions
    {
        public static Tween DOLocalMove(this Transform target, Vector3 endValue, float duration)
        {
            return new Tween(target, () => target.localPosition, v => target.localPosition = v, endValue, duration);
        }

        public static Tween DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return new Tween(target, () => target.localScale, v => target.localScale = v, endValue, duration);
        }

        public static Tween DOScaleX(this Transform target, float endValue, float duration)
        {
            return new Tween(target, () => new Vector3(target.localScale.x, 0, 0), v => target.localScale = new Vector3(v.x, target.localScale.y, target.localScale.z), new Vector3(endValue, 0, 0), duration);
        }
    }
}
