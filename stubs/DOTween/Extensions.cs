// Stand-in for DOTween (DG.Tweening): settings and kill extensions, and the Transform/uGUI shortcut tweens.
using System;
using UnityEngine;
using UnityEngine.UI;
using static DG.Tweening.ShortcutExtensions;

namespace DG.Tweening
{
    public static class TweenSettingsExtensions
    {
        public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween
        {
            t.independentUpdate = isIndependentUpdate;
            return t;
        }

        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t.ease = ease;
            t.curve = null;
            return t;
        }

        public static T SetEase<T>(this T t, Ease ease, float overshoot) where T : Tween
        {
            t.overshoot = overshoot;
            return t.SetEase(ease);
        }

        /// <summary>The curve is read over time 0..1; a missing curve keeps the current ease.</summary>
        public static T SetEase<T>(this T t, AnimationCurve animCurve) where T : Tween
        {
            t.curve = animCurve;
            return t;
        }

        /// <summary>loops -1 repeats forever.</summary>
        public static T SetLoops<T>(this T t, int loops) where T : Tween
        {
            t.loops = loops < 0 ? -1 : Math.Max(1, loops);
            return t;
        }

        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
        {
            t.loopType = loopType;
            return t.SetLoops(loops);
        }

        public static T SetDelay<T>(this T t, float delay) where T : Tween
        {
            t.delay = delay;
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }

        public static T OnUpdate<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onUpdate = action;
            return t;
        }

        public static T OnStepComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onStepComplete = action;
            return t;
        }
    }

    public static class TweenExtensions
    {
        /// <summary>Stops the tween; with complete it first jumps to the end and calls OnComplete.</summary>
        public static void Kill(this Tween t, bool complete = false)
        {
            t.Kill(complete);
        }
    }

    public static class ShortcutExtensions
    {
        static Vector3 Lerp(Vector3 a, Vector3 b, float t)
        {
            return a + (b - a) * t;
        }

        internal static float Lerp(float a, float b, float t)
        {
            return a + (b - a) * t;
        }

        internal static Tweener Make<T>(object target, Func<T> get, Action<T> set, T end, float duration, Func<T, T, float, T> lerp)
        {
            return DOTween.Add(new ValueTweener<T>(target, get, set, end, duration, lerp));
        }

        /// <summary>Kills the tweens made by shortcuts on this component; returns how many.</summary>
        public static int DOKill(this Component target, bool complete = false)
        {
            return DOTween.Kill(target, complete);
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return Make(target, () => target.localScale, v => target.localScale = v, endValue, duration, Lerp);
        }

        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            return target.DOScale(new Vector3(endValue, endValue, endValue), duration);
        }

        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration)
        {
            return Make(target, () => target.position, v => target.position = v, endValue, duration, Lerp);
        }

        public static Tweener DOMoveY(this Transform target, float endValue, float duration)
        {
            return Make(target, () => target.position.y, y =>
            {
                Vector3 p = target.position;
                p.y = y;
                target.position = p;
            }, endValue, duration, Lerp);
        }

        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration)
        {
            return Make(target, () => target.localPosition, v => target.localPosition = v, endValue, duration, Lerp);
        }

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration)
        {
            return Make(target, () => target.localPosition.y, y =>
            {
                Vector3 p = target.localPosition;
                p.y = y;
                target.localPosition = p;
            }, endValue, duration, Lerp);
        }

        /// <summary>Rotates the euler angles to endValue; Fast turns each axis the short way round.</summary>
        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            // The mode argument is ignored in this stub: every axis always turns the short way
            // round, unlike DOTween, which also honours RotateMode's other modes, such as
            // FastBeyond360 and the axis-add modes.
            return Make(target, () => target.eulerAngles, v => target.eulerAngles = v, endValue, duration, (a, b, t) =>
            {
                Vector3 d = b - a;
                return a + new Vector3(Shortest(d.x), Shortest(d.y), Shortest(d.z)) * t;
            });
        }

        static float Shortest(float degrees)
        {
            degrees %= 360f;
            return degrees > 180f ? degrees - 360f : degrees < -180f ? degrees + 360f : degrees;
        }

        /// <summary>Moves the world position from where it is through every point, at even speed, ending on the last.</summary>
        public static Tweener DOPath(this Transform target, Vector3[] path, float duration, PathType pathType = PathType.Linear)
        {
            // The pathType argument is ignored in this stub: the path is always straight lines
            // between the points, unlike DOTween, which curves a CatmullRom path through them.
            Vector3[] points = (Vector3[])path.Clone();
            Vector3 last = points.Length > 0 ? points[points.Length - 1] : Vector3.zero;
            return Make(target, () => target.position, v => target.position = v, last, duration,
                (start, end, t) => PathPoint(start, points, t));
        }

        static Vector3 PathPoint(Vector3 start, Vector3[] path, float t)
        {
            Vector3[] p = new Vector3[path.Length + 1];
            p[0] = start;
            path.CopyTo(p, 1);
            float total = 0f;
            for (int i = 1; i < p.Length; i++)
            {
                total += (p[i] - p[i - 1]).magnitude;
            }
            if (total <= 0f)
            {
                return p[p.Length - 1];
            }
            float distance = t * total;
            int seg = 0;
            float segLength = (p[1] - p[0]).magnitude;
            while (seg < p.Length - 2 && distance > segLength)
            {
                distance -= segLength;
                seg++;
                segLength = (p[seg + 1] - p[seg]).magnitude;
            }
            return Lerp(p[seg], p[seg + 1], segLength > 0f ? distance / segLength : 1f);
        }

        public static Tweener DOShakeScale(this Transform target, float duration, float strength = 1, int vibrato = 10, float randomness = 90, bool fadeOut = true)
        {
            // The randomness argument is ignored in this stub, here and in DOShakeRotation and
            // DOShakeAnchorPos. DOTween uses it to vary how far each shake direction may stray.
            Vector3[] shake = Shake(duration, strength, vibrato, fadeOut, false);
            return Make(target, () => target.localScale, v => target.localScale = v, Vector3.zero, duration,
                (start, end, t) => start + ShakeOffset(shake, t)).SetEase(Ease.Linear);
        }

        public static Tweener DOShakeRotation(this Transform target, float duration, float strength = 90, int vibrato = 10, float randomness = 90, bool fadeOut = true)
        {
            Vector3[] shake = Shake(duration, strength, vibrato, fadeOut, false);
            return Make(target, () => target.localEulerAngles, v => target.localEulerAngles = v, Vector3.zero, duration,
                (start, end, t) => start + ShakeOffset(shake, t)).SetEase(Ease.Linear);
        }

        /// <summary>Random offsets of up to `strength` (shrinking if fadeOut), vibrato per second; the last is zero,
        /// so a shake ends where it started.</summary>
        internal static Vector3[] Shake(float duration, float strength, int vibrato, bool fadeOut, bool flat)
        {
            int count = Math.Max(2, (int)Math.Round(vibrato * duration));
            Vector3[] offsets = new Vector3[count];
            for (int i = 0; i < count - 1; i++)
            {
                double a = DOTween.random.NextDouble() * Math.PI * 2, z = flat ? 0 : DOTween.random.NextDouble() * 2 - 1;
                double r = Math.Sqrt(1 - z * z);
                float size = strength * (fadeOut ? 1f - (float)i / (count - 1) : 1f);
                offsets[i] = new Vector3((float)(r * Math.Cos(a)), (float)(r * Math.Sin(a)), (float)z) * size;
            }
            return offsets;
        }

        internal static Vector3 ShakeOffset(Vector3[] offsets, float t)
        {
            float x = Mathf.Clamp01(t) * offsets.Length;
            int i = Math.Min((int)x, offsets.Length - 1);
            Vector3 from = i == 0 ? Vector3.zero : offsets[i - 1];
            return Lerp(from, offsets[i], x - i);
        }
    }

    public static class ShortcutExtensions46
    {
        static Tweener Alpha(Graphic target, float endValue, float duration)
        {
            return ShortcutExtensions.Make(target, () => target.color.a, a =>
            {
                Color c = target.color;
                c.a = a;
                target.color = c;
            }, endValue, duration, Lerp);
        }

        public static Tweener DOFade(this CanvasGroup target, float endValue, float duration)
        {
            return ShortcutExtensions.Make(target, () => target.alpha, a => target.alpha = a, endValue, duration, Lerp);
        }

        public static Tweener DOFade(this Image target, float endValue, float duration)
        {
            return Alpha(target, endValue, duration);
        }

        public static Tweener DOFade(this Text target, float endValue, float duration)
        {
            return Alpha(target, endValue, duration);
        }

        public static Tweener DOColor(this Image target, Color endValue, float duration)
        {
            return ShortcutExtensions.Make(target, () => target.color, c => target.color = c, endValue, duration,
                (a, b, t) => new Color(Lerp(a.r, b.r, t), Lerp(a.g, b.g, t), Lerp(a.b, b.b, t), Lerp(a.a, b.a, t)));
        }

        public static Tweener DOFillAmount(this Image target, float endValue, float duration)
        {
            return ShortcutExtensions.Make(target, () => target.fillAmount, f => target.fillAmount = f, endValue, duration, Lerp);
        }

        public static Tweener DOSizeDelta(this RectTransform target, Vector2 endValue, float duration)
        {
            return ShortcutExtensions.Make(target, () => target.sizeDelta, v => target.sizeDelta = v, endValue, duration,
                (a, b, t) => a + (b - a) * t);
        }

        public static Tweener DOShakeAnchorPos(this RectTransform target, float duration, float strength = 100, int vibrato = 10, float randomness = 90, bool snapping = false, bool fadeOut = true)
        {
            Vector3[] shake = ShortcutExtensions.Shake(duration, strength, vibrato, fadeOut, true);
            return ShortcutExtensions.Make(target, () => target.anchoredPosition, v => target.anchoredPosition = v, Vector2.zero, duration,
                (start, end, t) =>
                {
                    Vector3 o = ShortcutExtensions.ShakeOffset(shake, t);
                    Vector2 p = start + new Vector2(o.x, o.y);
                    return snapping ? new Vector2((float)Math.Round(p.x), (float)Math.Round(p.y)) : p;
                }).SetEase(Ease.Linear);
        }
    }
}
