// Stand-in for DOTween (DG.Tweening) and its UI and audio modules: DOFade tweens a value over
// frames of scaled time, OnComplete runs once at the end, DOKill stops without completing.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public abstract class Tween
    {
        internal object target;
        internal TweenCallback onComplete;
    }

    public sealed class Tweener : Tween
    {
        internal float from;
        internal float to;
        internal float duration;
        internal float elapsed;
        internal Action<float> setter;

        /// <summary>Moves the value on by dt; true once the tween has ended.</summary>
        internal bool Step(float dt)
        {
            elapsed += dt;
            // DOTween eases with OutQuad by default, but this stub moves the value linearly, so
            // halfway through a one-second fade from 0 to 1 gives 0.5.
            float t = duration <= 0f ? 1f : Math.Min(1f, elapsed / duration);
            setter(from + (to - from) * t);
            return t >= 1f;
        }
    }

    public static class DOTween
    {
        internal static readonly List<Tweener> tweens = new List<Tweener>();

        internal static Tweener To(object target, float from, float to, float duration, Action<float> setter)
        {
            var t = new Tweener { target = target, from = from, to = to, duration = duration, setter = setter };
            tweens.Add(t);
            return t;
        }

        internal static void Step(float dt)
        {
            foreach (Tweener t in tweens.ToList())
            {
                // As in DOTween's safe mode, a tween whose target was destroyed is dropped.
                if (!tweens.Contains(t)) continue;
                if ((UnityEngine.Object)t.target == null)
                {
                    tweens.Remove(t);
                    continue;
                }
                if (!t.Step(dt)) continue;
                tweens.Remove(t);
                try
                {
                    t.onComplete?.Invoke();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
            }
        }
    }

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
        /// <summary>
        /// The complete argument is ignored: DOTween completes the tweens before killing them when
        /// it is true, while this stub always drops them without running OnComplete.
        /// </summary>
        public static int DOKill(this Component target, bool complete = false)
        {
            List<Tweener> mine = DOTween.tweens.Where(t => t.target == (object)target).ToList();
            foreach (Tweener t in mine) DOTween.tweens.Remove(t);
            return mine.Count;
        }
    }

    public static class DOTweenModuleAudio
    {
        public static Tweener DOFade(this AudioSource target, float endValue, float duration)
        {
            return DOTween.To(target, target.volume, endValue, duration, v => target.volume = v);
        }
    }

    public static class DOTweenModuleUI
    {
        public static Tweener DOFade(this CanvasGroup target, float endValue, float duration)
        {
            return DOTween.To(target, target.alpha, endValue, duration, v => target.alpha = v);
        }

        public static Tweener DOFade(this Image target, float endValue, float duration)
        {
            return DOTween.To(target, target.color.a, endValue, duration, v => target.color = new Color(target.color.r, target.color.g, target.color.b, v));
        }
    }
}
