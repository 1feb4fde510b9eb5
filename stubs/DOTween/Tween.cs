// Stand-in for DOTween (DG.Tweening): tweens, eases and the frame-loop updater, driven by UnityEngine.Engine.Frame.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    /// <summary>
    /// Only a handful of DOTween's eases exist here; DOTween itself defines many more.
    /// </summary>
    public enum Ease { Unset, Linear, OutQuad, InCubic, OutCubic, OutQuart, InCirc, InBack, OutBack }

    public enum LoopType { Restart, Yoyo }

    public enum PathType { Linear }

    public enum RotateMode { Fast }

    /// <summary>A running animation. Lives in DOTween's list until it completes or is killed.</summary>
    public abstract class Tween
    {
        internal object target;
        internal float duration, delay, delayElapsed, loopTime;
        internal int loops = 1, completedLoops;
        internal LoopType loopType;
        internal Ease ease = Ease.Unset;
        internal float overshoot = 1.70158f;
        internal AnimationCurve curve;
        internal bool independentUpdate, started, active = true;
        internal TweenCallback onUpdate, onStepComplete, onComplete;

        internal abstract void Startup();
        internal abstract void Apply(float t);

        internal bool TargetGone()
        {
            return target is UnityEngine.Object o && o == null;
        }

        // Eased position for a moment of loop number `loop` (0-based); yoyo plays odd loops backwards.
        float Position(int loop, float u)
        {
            if (loopType == LoopType.Yoyo && (loop & 1) == 1)
            {
                u = 1f - u;
            }
            return curve != null ? curve.Evaluate(u) : Eases.Evaluate(ease, u, overshoot);
        }

        internal void Step(float dt)
        {
            if (TargetGone())
            {
                active = false;
                return;
            }
            if (delayElapsed < delay)
            {
                delayElapsed += dt;
                if (delayElapsed < delay)
                {
                    return;
                }
                dt = delayElapsed - delay;
                delayElapsed = delay;
            }
            if (!started)
            {
                started = true;
                Startup();
            }
            loopTime += dt;
            while (loopTime >= duration)
            {
                int loop = completedLoops++;
                bool last = loops >= 0 && completedLoops >= loops;
                Apply(Position(loop, 1f));
                Fire(onUpdate);
                if (!active)
                {
                    return;
                }
                if (last)
                {
                    active = false;
                    Fire(onStepComplete);
                    Fire(onComplete);
                    return;
                }
                Fire(onStepComplete);
                if (!active || TargetGone())
                {
                    active = false;
                    return;
                }
                if (duration <= 0f)
                {
                    loopTime = 0f;
                    return;
                }
                loopTime -= duration;
            }
            Apply(Position(completedLoops, loopTime / duration));
            Fire(onUpdate);
        }

        internal void Kill(bool complete)
        {
            if (!active)
            {
                return;
            }
            active = false;
            if (complete && !TargetGone())
            {
                if (!started)
                {
                    started = true;
                    Startup();
                }
                Apply(Position(loops > 0 ? loops - 1 : 0, 1f));
                Fire(onComplete);
            }
        }

        internal static void Fire(TweenCallback callback)
        {
            if (callback == null)
            {
                return;
            }
            try
            {
                callback();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }
    }

    /// <summary>A tween of one value between a start and an end.</summary>
    public abstract class Tweener : Tween
    {
        internal abstract void SetStart(object value);

        public Tweener ChangeStartValue(object newStartValue, float newDuration = -1)
        {
            SetStart(newStartValue);
            if (newDuration > 0f)
            {
                duration = newDuration;
            }
            loopTime = 0f;
            completedLoops = 0;
            return this;
        }
    }

    /// <summary>Tweener of a T read by a getter and written by a setter; `lerp` maps (start, end, t) to a value.</summary>
    internal sealed class ValueTweener<T> : Tweener
    {
        readonly Func<T> getter;
        readonly Action<T> setter;
        readonly Func<T, T, float, T> lerp;
        T start, end;
        bool fixedStart;

        public ValueTweener(object target, Func<T> getter, Action<T> setter, T end, float duration, Func<T, T, float, T> lerp)
        {
            this.target = target;
            this.getter = getter;
            this.setter = setter;
            this.end = end;
            this.duration = duration;
            this.lerp = lerp;
        }

        internal override void Startup()
        {
            if (!fixedStart)
            {
                start = getter();
            }
        }

        internal override void Apply(float t)
        {
            setter(lerp(start, end, t));
        }

        internal override void SetStart(object value)
        {
            start = (T)value;
            fixedStart = true;
        }
    }

    public static class DOTween
    {
        static readonly List<Tween> tweens = new List<Tween>();
        static bool hooked;
        internal static System.Random random = new System.Random(7); // shakes

        internal static T Add<T>(T tween) where T : Tween
        {
            if (!hooked)
            {
                hooked = true;
                Engine.Frame += Update;
            }
            tweens.Add(tween);
            return tween;
        }

        // Tweens created while this runs (from callbacks) start next frame.
        static void Update()
        {
            float scaled = Time.deltaTime, unscaled = Time.unscaledDeltaTime;
            Tween[] now = tweens.ToArray();
            foreach (Tween t in now)
            {
                if (!t.active)
                {
                    continue;
                }
                try
                {
                    t.Step(t.independentUpdate ? unscaled : scaled);
                }
                catch (Exception e)
                {
                    t.active = false;
                    Debug.LogException(e);
                }
            }
            tweens.RemoveAll(t => !t.active);
        }

        public static Tweener To(Core.DOGetter<float> getter, Core.DOSetter<float> setter, float endValue, float duration)
        {
            return Add(new ValueTweener<float>(null, () => getter(), x => setter(x), endValue, duration, (a, b, t) => a + (b - a) * t));
        }

        public static Tweener To(Core.DOGetter<int> getter, Core.DOSetter<int> setter, int endValue, float duration)
        {
            return Add(new ValueTweener<int>(null, () => getter(), x => setter(x), endValue, duration,
                (a, b, t) => (int)Math.Round(a + (b - a) * (double)t)));
        }

        /// <summary>Kills every tween whose target is targetOrId; returns how many.</summary>
        public static int Kill(object targetOrId, bool complete = false)
        {
            int count = 0;
            foreach (Tween t in tweens.ToArray())
            {
                // Only the target is compared, by reference; DOTween's own Kill also matches
                // tweens whose id equals targetOrId. Tweens made by To here carry no target, so
                // this call never reaches them.
                if (t.active && t.target != null && ReferenceEquals(t.target, targetOrId))
                {
                    t.Kill(complete);
                    count++;
                }
            }
            return count;
        }
    }

    static class Eases
    {
        public static float Evaluate(Ease ease, float t, float s)
        {
            if (ease == Ease.Linear)
            {
                return t;
            }
            if (t <= 0f)
            {
                return 0f;
            }
            if (t >= 1f)
            {
                return 1f;
            }
            // Unset is OutQuad; an Out ease is its In curve mirrored.
            return ease == Ease.InCubic || ease == Ease.InCirc || ease == Ease.InBack ? In(ease, t, s) : 1f - In(ease, 1f - t, s);
        }

        static float In(Ease ease, float t, float s)
        {
            switch (ease)
            {
                case Ease.InCubic: case Ease.OutCubic: return (float)Math.Pow(t, 3);
                case Ease.OutQuart: return (float)Math.Pow(t, 4);
                case Ease.InCirc: return 1f - (float)Math.Sqrt(Math.Max(0f, 1f - t * t));
                case Ease.InBack: case Ease.OutBack: return t * t * ((s + 1f) * t - s);
                default: return (float)Math.Pow(t, 2);
            }
        }
    }
}

namespace DG.Tweening.Core
{
    public delegate T DOGetter<out T>();

    public delegate void DOSetter<in T>(T pNewValue);
}

// The scripts import these namespaces but use nothing from them.
namespace DG.Tweening.Plugins.Options { }

namespace DG.Tweening.Plugins.Core.PathCore { }
