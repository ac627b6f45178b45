// Stand-in for DOTween (DG.Tweening): plain tweens run by the host's frame loop.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public enum Ease { Linear, InBack, OutBack, InOutBack, InCubic, InOutSine, InQuart, OutBounce, OutElastic, OutExpo, OutQuad, OutQuint }
    public enum LoopType { Restart, Yoyo, Incremental }
    public enum PathType { Linear, CatmullRom }
    public enum PathMode { Full3D, Sidescroller2D, Sideways2D }
    public enum RotateMode { Fast }
    public enum ScrambleMode { None }

    public delegate void TweenCallback();
    public delegate void TweenCallback<in T>(T value);
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T value);

    /// <summary>A timed animation: loops of `duration` seconds, rendered each tick, with callbacks.</summary>
    public abstract class Tween
    {
        /// <summary>This tween's own speed factor (top-level tweens).</summary>
        public float timeScale = 1;
        internal object id, target;
        internal float duration, position, played;
        internal int loops = 1, completedLoops;
        internal LoopType loopType;
        internal Ease ease = DOTween.defaultEaseType;
        internal bool isPlaying = true, killed, started;
        internal Sequence parent;
        internal TweenCallback onStart, onUpdate, onStepComplete, onComplete;
        internal TweenCallback<int> onWaypointChange;

        internal bool TargetGone => target is UnityEngine.Object o && o == null;
        internal float FullDuration => duration * Math.Max(loops, 1);

        internal virtual void Begin() { }
        internal abstract void Render(int loop, float frac);

        /// <summary>Advances dt seconds: starts (capturing start values), renders, loops, completes.</summary>
        internal void Step(float dt)
        {
            if (!started)
            {
                started = true;
                Begin();
                Call(onStart);
            }
            position += dt;
            played += dt;
            while (!killed)
            {
                bool inLoop = duration > 0 && position < duration;
                Render(completedLoops, inLoop ? position / duration : 1);
                if (killed) return;
                if (inLoop)
                {
                    Call(onUpdate);
                    return;
                }
                position = duration > 0 ? position - duration : 0;
                completedLoops++;
                Call(onUpdate);
                Call(onStepComplete);
                if (loops != -1 && completedLoops >= loops)
                {
                    killed = true;
                    Call(onComplete);
                    return;
                }
                if (duration <= 0) return;
            }
        }

        /// <summary>Runs to the end (a hair past it, against rounding).</summary>
        internal void Finish() => Step(FullDuration - played + 1e-4f);

        internal static void Call(TweenCallback c)
        {
            try { c?.Invoke(); }
            catch (Exception e) { Debug.LogWarning("DOTween: an error in a tween callback was caught: " + e); }
        }

        internal bool Matches(object idOrTarget) => idOrTarget != null && ((id != null && idOrTarget.Equals(id)) || ReferenceEquals(idOrTarget, target));
    }

    /// <summary>A tween of one value: `begin` captures the start (at start time) and sets `apply`.</summary>
    public class Tweener : Tween
    {
        internal Action begin;
        internal Action<float> apply;
        internal object startValue;
        internal TweenPath path;

        internal Tweener(object target, float duration)
        {
            this.target = target;
            this.duration = duration;
            DOTween.Add(this);
        }

        internal override void Begin() => begin?.Invoke();

        internal override void Render(int loop, float frac)
        {
            if (loopType == LoopType.Yoyo && loop % 2 == 1) frac = 1 - frac;
            float p = DOTween.Evaluate(ease, frac);
            apply?.Invoke(loopType == LoopType.Incremental ? loop + p : p);
        }

        /// <summary>Sets the start value used instead of the target's current one, and rewinds.</summary>
        public Tweener ChangeStartValue(object newStartValue, float newDuration = -1)
        {
            startValue = newStartValue;
            if (newDuration >= 0) duration = newDuration;
            if (started)
            {
                position = played = 0;
                completedLoops = 0;
                Begin();
            }
            return this;
        }
    }

    /// <summary>Tweens played one after another; its duration is the sum of its parts.</summary>
    public sealed class Sequence : Tween
    {
        readonly List<(float at, Tween tween)> items = new List<(float at, Tween tween)>();

        internal Sequence() => DOTween.Add(this);

        public Sequence Append(Tween t)
        {
            t.parent = this;
            items.Add((duration, t));
            duration += t.FullDuration;
            return this;
        }

        public Sequence PrependInterval(float interval)
        {
            for (int i = 0; i < items.Count; i++) items[i] = (items[i].at + interval, items[i].tween);
            duration += interval;
            return this;
        }

        /// <summary>Brings each part up to the sequence's time; a part whose target was destroyed
        /// kills the whole sequence.</summary>
        internal override void Render(int loop, float frac)
        {
            float time = frac * duration;
            foreach (var (at, t) in items)
            {
                if (killed) return;
                // In this stub a finished part stays killed and parts only ever step forward, so
                // when the sequence loops its parts are neither replayed nor reversed, even with
                // Yoyo. DOTween rewinds and replays a looping sequence's nested tweens.
                if (t.killed || time < at) continue;
                if (t.TargetGone)
                {
                    killed = true;
                    return;
                }
                if (time - at >= t.FullDuration) t.Finish();
                else if (time - at > t.played) t.Step(time - at - t.played);
            }
        }
    }

    /// <summary>A delay that ends in a callback (DOVirtual.DelayedCall).</summary>
    sealed class DelayTween : Tween
    {
        internal DelayTween(float delay)
        {
            duration = delay;
            DOTween.Add(this);
        }

        internal override void Render(int loop, float frac) { }
    }

    public static class DOTween
    {
        public static Ease defaultEaseType = Ease.OutQuad;
        static readonly List<Tween> tweens = new List<Tween>();

        internal static void Add(Tween t) => tweens.Add(t);

        public static Sequence Sequence() => new Sequence();

        public static Tweener To(DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration) =>
            ShortcutExtensions.Make(null, () => getter(), v => setter(v), endValue, duration, Vector3.LerpUnclamped);

        public static int Kill(object targetOrId) => Each(targetOrId, t => t.killed = true);

        public static void KillAll() => Each(null, t => t.killed = true);

        /// <summary>
        /// In this stub IsTweening counts only tweens that are playing, so a paused tween gives
        /// false. DOTween's IsTweening also counts paused tweens unless its alsoCheckIfIsPlaying
        /// argument is set.
        /// </summary>
        public static bool IsTweening(object targetOrId) => tweens.Exists(t => Live(t) && t.isPlaying && t.Matches(targetOrId));

        /// <summary>Applies `act` to every live top-level tween matching the id or target (all if null).</summary>
        internal static int Each(object idOrTarget, Action<Tween> act)
        {
            int n = 0;
            foreach (Tween t in tweens.ToArray())
            {
                if (!Live(t) || (idOrTarget != null && !t.Matches(idOrTarget))) continue;
                act(t);
                n++;
            }
            return n;
        }

        static bool Live(Tween t) => !t.killed && t.parent == null;

        /// <summary>Runs one frame: every tween that existed before this call advances in scaled
        /// time; destroyed targets kill their tweens silently.</summary>
        internal static void Tick(float dt)
        {
            int n = tweens.Count;
            for (int i = 0; i < n && i < tweens.Count; i++)
            {
                Tween t = tweens[i];
                if (!Live(t)) continue;
                if (t.TargetGone)
                {
                    t.killed = true;
                    continue;
                }
                float d = dt * t.timeScale;
                if (!t.isPlaying || d <= 0) continue;
                try { t.Step(d); }
                catch (Exception e)
                {
                    t.killed = true;
                    Debug.LogWarning("DOTween: a tween failed and was killed: " + e.Message);
                }
            }
            tweens.RemoveAll(t => !Live(t));
        }

        internal static void ResetStatics()
        {
            tweens.Clear();
            defaultEaseType = Ease.OutQuad;
        }

        /// <summary>The eased fraction (0..1, Back and Elastic overshoot) of time fraction t.</summary>
        internal static float Evaluate(Ease ease, float t)
        {
            const float s = 1.70158f, s2 = s * 1.525f;
            switch (ease)
            {
                case Ease.InBack: return t * t * ((s + 1) * t - s);
                case Ease.OutBack: t -= 1; return t * t * ((s + 1) * t + s) + 1;
                case Ease.InOutBack:
                    t *= 2;
                    if (t < 1) return 0.5f * t * t * ((s2 + 1) * t - s2);
                    t -= 2;
                    return 0.5f * (t * t * ((s2 + 1) * t + s2) + 2);
                case Ease.InCubic: return t * t * t;
                case Ease.InOutSine: return -0.5f * (Mathf.Cos(Mathf.PI * t) - 1);
                case Ease.InQuart: return t * t * t * t;
                case Ease.OutBounce:
                    if (t < 1 / 2.75f) return 7.5625f * t * t;
                    if (t < 2 / 2.75f) { t -= 1.5f / 2.75f; return 7.5625f * t * t + 0.75f; }
                    if (t < 2.5f / 2.75f) { t -= 2.25f / 2.75f; return 7.5625f * t * t + 0.9375f; }
                    t -= 2.625f / 2.75f;
                    return 7.5625f * t * t + 0.984375f;
                case Ease.OutElastic:
                    if (t <= 0 || t >= 1) return t <= 0 ? 0 : 1;
                    return (float)Math.Pow(2, -10 * t) * Mathf.Sin((t - 0.075f) * 2 * Mathf.PI / 0.3f) + 1;
                case Ease.OutExpo: return t >= 1 ? 1 : 1 - (float)Math.Pow(2, -10 * t);
                case Ease.OutQuad: return -t * (t - 2);
                case Ease.OutQuint: t -= 1; return t * t * t * t * t + 1;
                default: return t;
            }
        }
    }

    /// <summary>
    /// In this stub DelayedCall has no ignoreTimeScale parameter and always runs on the tween
    /// clock. DOTween's DelayedCall ignores Time.timeScale by default.
    /// </summary>
    public static class DOVirtual
    {
        /// <summary>Calls back after `delay` seconds of scaled time, as every tween here runs (halted while Time.timeScale is 0).</summary>
        public static Tween DelayedCall(float delay, TweenCallback callback) =>
            new DelayTween(delay) { onComplete = callback };

        public static Tweener Float(float from, float to, float duration, TweenCallback<float> onVirtualUpdate) =>
            ShortcutExtensions.Make(null, () => from, v => onVirtualUpdate(v), to, duration, (a, b, p) => a + (b - a) * p);
    }

    /// <summary>Chained settings; each returns the tween it was called on. Safe on null tweens.</summary>
    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }
        public static T SetId<T>(this T t, object id) where T : Tween { t.id = id; return t; }
        public static T OnStart<T>(this T t, TweenCallback action) where T : Tween { t.onStart = action; return t; }
        public static T OnUpdate<T>(this T t, TweenCallback action) where T : Tween { t.onUpdate = action; return t; }
        public static T OnStepComplete<T>(this T t, TweenCallback action) where T : Tween { t.onStepComplete = action; return t; }
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
        public static T OnWaypointChange<T>(this T t, TweenCallback<int> action) where T : Tween { t.onWaypointChange = action; return t; }

        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
        {
            t.loops = loops < 0 ? -1 : Math.Max(loops, 1);
            t.loopType = loopType;
            return t;
        }

        /// <summary>Kills the tween; with complete it first jumps to its end (firing its callbacks).</summary>
        public static void Kill(this Tween t, bool complete = false)
        {
            if (t == null || t.killed) return;
            if (complete && t.loops != -1) t.Finish();
            t.killed = true;
        }

        public static T Pause<T>(this T t) where T : Tween { if (t != null) t.isPlaying = false; return t; }
        public static T Play<T>(this T t) where T : Tween { if (t != null) t.isPlaying = true; return t; }

        /// <summary>The point at `pathPercentage` (0..1, by length) of a started path tween, else zero.</summary>
        public static Vector3 PathGetPoint(this Tween t, float pathPercentage) =>
            t is Tweener tw && tw.path != null ? tw.path.GetPoint(pathPercentage) : Vector3.zero;
    }
}
