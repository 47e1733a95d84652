// Stand-in for DOTween (namespace DG.Tweening), not DOTween's code: only the members that the game
// calls. Tweens move their value linearly over the frames' time, from a MonoBehaviour of their own,
// take their start value on their first frame and call OnComplete at their end.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();
    public delegate void TweenCallback<in T>(T value);

    public class Tween
    {
        internal object target;
        internal float duration, elapsed;
        internal bool begun, killed;
        internal TweenCallback begin, onComplete;
        internal TweenCallback<float> update;
    }

    public class Tweener : Tween { }

    public static class TweenSettingsExtensions
    {
        public static T OnComplete<T>(this T tween, TweenCallback action) where T : Tween
        {
            tween.onComplete = action;
            return tween;
        }
    }

    public static class DOVirtual
    {
        public static Tweener Float(float from, float to, float duration, TweenCallback<float> onVirtualUpdate)
        {
            return TweenRunner.Add(null, null, progress => onVirtualUpdate(from + (to - from) * progress), duration);
        }

        public static Tween DelayedCall(float delay, TweenCallback callback)
        {
            return TweenRunner.Add(null, null, null, delay).OnComplete(callback);
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration)
        {
            float from = 0;
            return TweenRunner.Add(target, () => from = target.localPosition.x, progress =>
            {
                Vector3 now = target.localPosition;
                target.localPosition = new Vector3(from + (endValue - from) * progress, now.y, now.z);
            }, duration);
        }

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration)
        {
            float from = 0;
            return TweenRunner.Add(target, () => from = target.localPosition.y, progress =>
            {
                Vector3 now = target.localPosition;
                target.localPosition = new Vector3(now.x, from + (endValue - from) * progress, now.z);
            }, duration);
        }

        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 from = Vector3.zero;
            return TweenRunner.Add(target, () => from = target.position, progress => target.position = from + (endValue - from) * progress, duration);
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 from = Vector3.zero;
            return TweenRunner.Add(target, () => from = target.localScale, progress => target.localScale = from + (endValue - from) * progress, duration);
        }

        public static Tweener DOFade(this CanvasGroup target, float endValue, float duration)
        {
            float from = 0;
            return TweenRunner.Add(target, () => from = target.alpha, progress => target.alpha = from + (endValue - from) * progress, duration);
        }

        /// <summary>Stops the target's tweens where they are.</summary>
        public static int DOKill(this Component target)
        {
            return TweenRunner.Kill(target);
        }
    }

    internal class TweenRunner : MonoBehaviour
    {
        private static readonly List<Tween> tweens = new List<Tween>();
        private static TweenRunner runner;

        internal static Tweener Add(object target, TweenCallback begin, TweenCallback<float> update, float duration)
        {
            if (runner == null)
            {
                GameObject go = new GameObject("[DOTween]");
                runner = go.AddComponent<TweenRunner>();
            }
            Tweener tween = new Tweener { target = target, begin = begin, update = update, duration = duration };
            tweens.Add(tween);
            return tween;
        }

        internal static int Kill(object target)
        {
            foreach (Tween tween in tweens) tween.killed |= tween.target == target;
            return tweens.RemoveAll(tween => tween.target == target);
        }

        private void Update()
        {
            foreach (Tween tween in tweens.ToArray())
            {
                if (tween.killed) continue;
                if (!tween.begun)
                {
                    tween.begun = true;
                    tween.begin?.Invoke();
                }
                tween.elapsed += Time.deltaTime;
                // Progress rises linearly in this stub, so every tweened value moves evenly over
                // its duration; real DOTween eases tweens with OutQuad unless another ease is set.
                float progress = tween.duration <= 0 ? 1 : Math.Min(1, tween.elapsed / tween.duration);
                tween.update?.Invoke(progress);
                if (progress < 1) continue;
                tween.killed = true;
                tweens.Remove(tween);
                tween.onComplete?.Invoke();
            }
        }
    }
}
