// Stand-in for DOTween, not the library itself: the tweens that the scripts start, run each frame on
// game time, or on real time after SetUpdate(true), with linear easing.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public class Tweener
    {
        internal Transform target;
        internal Action<float> apply;
        internal float duration, elapsed;
        internal bool independentUpdate;
    }

    public static class DOTween
    {
        static readonly List<Tweener> tweens = new List<Tweener>();

        internal static Tweener Start(Transform target, float duration, Action<float> apply)
        {
            Tweener tween = new Tweener { target = target, duration = duration, apply = apply };
            tweens.Add(tween);
            return tween;
        }

        internal static void Tick(float deltaTime, float unscaledDeltaTime)
        {
            foreach (Tweener tween in tweens.ToArray())
            {
                if (tween.target == null)
                {
                    tweens.Remove(tween);
                    continue;
                }
                tween.elapsed += tween.independentUpdate ? unscaledDeltaTime : deltaTime;
                float done = tween.duration > 0 ? Math.Min(1, tween.elapsed / tween.duration) : 1;
                tween.apply(done);
                if (done >= 1)
                {
                    tweens.Remove(tween);
                }
            }
        }

        internal static int Kill(Transform target) => tweens.RemoveAll(tween => tween.target == target);
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration)
        {
            // The start value is read here, when the tween is made; DOTween reads it when the
            // tween starts, on its first update.
            float from = target.localPosition.x;
            return DOTween.Start(target, duration, done => target.localPosition.x = from + (endValue - from) * done);
        }

        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            Vector3 from = target.localScale;
            return DOTween.Start(target, duration, done => target.localScale = from + (new Vector3(endValue, endValue, endValue) - from) * done);
        }

        public static int DOKill(this Transform target) => DOTween.Kill(target);
    }

    public static class TweenSettingsExtensions
    {
        public static T SetUpdate<T>(this T tween, bool isIndependentUpdate) where T : Tweener
        {
            tween.independentUpdate = isIndependentUpdate;
            return tween;
        }
    }
}
