// Stand-in for DOTween (DG.Tweening): the tweens the scripts start (Image.DOFillAmount, Transform.DOMoveY) run on the
// host's frame loop in scaled time, or in real time when set independent, after their delay, with their ease, and
// set the value each frame; a tween whose target is destroyed is killed.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    /// <summary>
    /// Only Normal is defined here; DOTween's UpdateType also has Late, Fixed and Manual, which run
    /// tweens in other loops.
    /// </summary>
    public enum UpdateType
    {
        Normal,
    }

    /// <summary>
    /// Only the two eases the scripts set are defined here; DOTween's Ease has many more, such as
    /// Linear and InQuad.
    /// </summary>
    public enum Ease
    {
        OutQuad,
        InOutElastic,
    }

    public abstract class Tween
    {
        internal UnityEngine.Object m_Target;
        internal float m_Delay;
        internal float m_Duration;
        internal float m_Elapsed = -1f;
        internal bool m_Independent;
        internal Ease m_Ease = Ease.OutQuad;
        internal bool m_Killed;

        internal abstract void Begin();
        internal abstract void Apply(float easedProgress);
    }

    public sealed class Tweener : Tween
    {
        readonly Func<float> m_Getter;
        readonly Action<float> m_Setter;
        readonly float m_EndValue;
        float m_StartValue;

        internal Tweener(UnityEngine.Object target, Func<float> getter, Action<float> setter, float endValue, float duration)
        {
            m_Target = target;
            m_Getter = getter;
            m_Setter = setter;
            m_EndValue = endValue;
            m_Duration = duration;
        }

        internal override void Begin() => m_StartValue = m_Getter();
        internal override void Apply(float easedProgress) => m_Setter(m_StartValue + (m_EndValue - m_StartValue) * easedProgress);
    }

    public static class DOTween
    {
        static readonly List<Tween> s_Tweens = new List<Tween>();

        internal static T Add<T>(T tween) where T : Tween
        {
            s_Tweens.Add(tween);
            return tween;
        }

        internal static void Reset() => s_Tweens.Clear();

        /// <summary>Advances every tween by the frame's scaled (or, independent, real) time.</summary>
        internal static void Update()
        {
            foreach (Tween tween in s_Tweens.ToList())
            {
                if (tween.m_Killed)
                    continue;
                if (tween.m_Target == null)
                {
                    tween.m_Killed = true;
                    continue;
                }
                float dt = tween.m_Independent ? Time.unscaledDeltaTime : Time.deltaTime;
                if (tween.m_Elapsed < 0f)
                {
                    tween.m_Delay -= dt;
                    if (tween.m_Delay > 0f)
                        continue;
                    dt = -tween.m_Delay;
                    tween.m_Elapsed = 0f;
                    tween.Begin();
                }
                tween.m_Elapsed += dt;
                float progress = tween.m_Duration <= 0f ? 1f : Mathf.Clamp01(tween.m_Elapsed / tween.m_Duration);
                try
                {
                    tween.Apply(Evaluate(tween.m_Ease, progress));
                    if (progress >= 1f)
                        tween.m_Killed = true;
                }
                catch (Exception e)
                {
                    UnityEngine.Debug.LogException(e);
                    tween.m_Killed = true;
                }
            }
            s_Tweens.RemoveAll(t => t.m_Killed);
        }

        internal static float Evaluate(Ease ease, float t)
        {
            switch (ease)
            {
                case Ease.OutQuad: return 1f - (1f - t) * (1f - t);
                case Ease.InOutElastic:
                    const float c_Period = 2f * Mathf.PI / 4.5f;
                    if (t <= 0f || t >= 1f)
                        return t;
                    return t < 0.5f
                        ? -(Mathf.Pow(2f, 20f * t - 10f) * Mathf.Sin((20f * t - 11.125f) * c_Period)) / 2f
                        : Mathf.Pow(2f, -20f * t + 10f) * Mathf.Sin((20f * t - 11.125f) * c_Period) / 2f + 1f;
                default: return t;
            }
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetDelay<T>(this T t, float delay) where T : Tween
        {
            t.m_Delay = delay;
            return t;
        }

        /// <summary>isIndependentUpdate: the tween runs in real time, whatever Time.timeScale.</summary>
        public static T SetUpdate<T>(this T t, UpdateType updateType, bool isIndependentUpdate) where T : Tween
        {
            // The updateType argument is ignored, so every tween advances in this stub's one frame
            // update; DOTween uses it to choose the loop the tween runs in.
            t.m_Independent = isIndependentUpdate;
            return t;
        }

        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t.m_Ease = ease;
            return t;
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOMoveY(this Transform target, float endValue, float duration)
        {
            return DOTween.Add(new Tweener(target, () => target.position.y, y =>
            {
                Vector3 position = target.position;
                position.y = y;
                target.position = position;
            }, endValue, duration));
        }

        public static Tweener DOFillAmount(this Image target, float endValue, float duration)
        {
            return DOTween.Add(new Tweener(target, () => target.fillAmount, value => target.fillAmount = value, Mathf.Clamp01(endValue), duration));
        }
    }
}
