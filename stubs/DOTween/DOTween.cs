// Stand-in of DOTween: DOScaleX, DOColor, DOKill and OnComplete. A tween moves its value over its duration
// in the player loop (a component on a hidden object, as DOTween's own), then calls OnComplete.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public class Tween
    {
        internal Component target;
        internal float duration, elapsed;
        internal Action<float> apply;
        internal TweenCallback onComplete;
    }

    public class Tweener : Tween { }

    public static class TweenSettingsExtensions
    {
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOScaleX(this Transform target, float endValue, float duration)
        {
            float start = target.localScale.x;
            return DOTweenComponent.Add(target, duration, t => target.localScale = new Vector3(Mathf.Lerp(start, endValue, t), target.localScale.y, target.localScale.z));
        }

        /// <summary>Kills the tweens of this target without completing them.</summary>
        public static int DOKill(this Component target)
        {
            return DOTweenComponent.tweens.RemoveAll(t => t.target == target);
        }
    }

    public static class DOTweenModuleUI
    {
        public static Tweener DOColor(this Image target, Color endValue, float duration)
        {
            Color start = target.color;
            return DOTweenComponent.Add(target, duration, t => target.color = Color.Lerp(start, endValue, t));
        }
    }

    public class DOTweenComponent : MonoBehaviour
    {
        internal static readonly List<Tween> tweens = new List<Tween>();
        static DOTweenComponent instance;

        internal static Tweener Add(Component target, float duration, Action<float> apply)
        {
            if (instance == null)
            {
                tweens.Clear();
                instance = new GameObject("[DOTween]").AddComponent<DOTweenComponent>();
            }
            var tween = new Tweener { target = target, duration = duration, apply = apply };
            tweens.Add(tween);
            return tween;
        }

        void Update()
        {
            foreach (var tween in tweens.ToArray())
            {
                if (!tweens.Contains(tween)) continue;
                if (tween.target == null) { tweens.Remove(tween); continue; }
                tween.elapsed += Time.deltaTime;
                // Progress here is linear in elapsed time, so halfway through the duration the
                // value is exactly halfway, whereas DOTween eases by default with OutQuad and
                // would be well past halfway.
                tween.apply(tween.duration > 0 ? tween.elapsed / tween.duration : 1f);
                if (tween.elapsed < tween.duration) continue;
                tweens.Remove(tween);
                if (tween.onComplete != null) tween.onComplete();
            }
        }
    }
}
