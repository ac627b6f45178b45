// Stand-in for DOTween (DG.Tweening): shortcut tweens on Unity components, and tween paths.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    /// <summary>Shortcuts: each tween's target is the component it was called on.</summary>
    public static class ShortcutExtensions
    {
        /// <summary>A tween from the value read at start (or ChangeStartValue's) to `end`.</summary>
        internal static Tweener Make<T>(object target, Func<T> get, Action<T> set, T end, float duration, Func<T, T, float, T> lerp)
        {
            var tw = new Tweener(target, duration);
            tw.begin = () =>
            {
                T start = tw.startValue is T v ? v : get();
                tw.apply = p => set(lerp(start, end, p));
            };
            return tw;
        }

        static float Lerp(float a, float b, float p) => a + (b - a) * p;
        static Vector3 Snap(Vector3 v, bool snapping) => snapping ? new Vector3(MathF.Round(v.x), MathF.Round(v.y), MathF.Round(v.z)) : v;

        static Tweener Axis(Transform t, bool local, bool y, float end, float duration) =>
            Make(t, () => { Vector3 p = local ? t.localPosition : t.position; return y ? p.y : p.x; }, v =>
            {
                Vector3 p = local ? t.localPosition : t.position;
                if (y) p.y = v; else p.x = v;
                if (local) t.localPosition = p; else t.position = p;
            }, end, duration, Lerp);

        /// <summary>Euler angles turned the short way round, per axis.</summary>
        static Vector3 LerpAngles(Vector3 a, Vector3 b, float p) =>
            new Vector3(a.x + Turn(a.x, b.x) * p, a.y + Turn(a.y, b.y) * p, a.z + Turn(a.z, b.z) * p);

        static float Turn(float from, float to)
        {
            float d = (to - from) % 360f;
            return d > 180f ? d - 360f : d < -180f ? d + 360f : d;
        }

        public static Tweener DOMove(this Transform t, Vector3 endValue, float duration, bool snapping = false) =>
            Make(t, () => t.position, v => t.position = Snap(v, snapping), endValue, duration, Vector3.LerpUnclamped);

        public static Tweener DOLocalMove(this Transform t, Vector3 endValue, float duration) =>
            Make(t, () => t.localPosition, v => t.localPosition = v, endValue, duration, Vector3.LerpUnclamped);

        public static Tweener DOMoveX(this Transform t, float endValue, float duration) => Axis(t, false, false, endValue, duration);
        public static Tweener DOMoveY(this Transform t, float endValue, float duration) => Axis(t, false, true, endValue, duration);
        public static Tweener DOLocalMoveX(this Transform t, float endValue, float duration) => Axis(t, true, false, endValue, duration);
        public static Tweener DOLocalMoveY(this Transform t, float endValue, float duration) => Axis(t, true, true, endValue, duration);

        public static Tweener DORotate(this Transform t, Vector3 endValue, float duration) =>
            Make(t, () => t.eulerAngles, v => t.eulerAngles = v, endValue, duration, LerpAngles);

        public static Tweener DOLocalRotate(this Transform t, Vector3 endValue, float duration) =>
            Make(t, () => t.localEulerAngles, v => t.localEulerAngles = v, endValue, duration, LerpAngles);

        public static Tweener DOScale(this Transform t, Vector3 endValue, float duration) =>
            Make(t, () => t.localScale, v => t.localScale = v, endValue, duration, Vector3.LerpUnclamped);

        public static Tweener DOScale(this Transform t, float endValue, float duration) =>
            t.DOScale(new Vector3(endValue, endValue, endValue), duration);

        /// <summary>Turns by `byValue` over the duration, adding each step's change to the current
        /// rotation, so it blends with other rotations.</summary>
        public static Tweener DOBlendableLocalRotateBy(this Transform t, Vector3 byValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            var tw = new Tweener(t, duration);
            tw.begin = () =>
            {
                Vector3 done = Vector3.zero;
                tw.apply = p =>
                {
                    Vector3 now = byValue * p;
                    t.localRotation = t.localRotation * Quaternion.Euler(now - done);
                    done = now;
                };
            };
            return tw;
        }

        /// <summary>Swings the scale by `punch` and back, `vibrato` half swings that fade out; the
        /// backward swings are scaled by `elasticity`.</summary>
        public static Tweener DOPunchScale(this Transform t, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1)
        {
            var tw = new Tweener(t, duration);
            tw.begin = () =>
            {
                Vector3 start = t.localScale;
                tw.apply = p =>
                {
                    p = Mathf.Clamp01(p);
                    float w = Mathf.Sin(p * Mathf.PI * vibrato) * (1 - p);
                    t.localScale = start + punch * (w < 0 ? w * elasticity : w);
                };
            };
            return tw;
        }

        public static Tweener DOShakeScale(this Transform t, float duration, Vector3 strength, int vibrato = 10, float randomness = 90) =>
            Shake(t, () => t.localScale, v => t.localScale = v, duration, strength, vibrato, randomness);

        public static Tweener DOShakeScale(this Transform t, float duration, float strength, int vibrato = 10, float randomness = 90) =>
            t.DOShakeScale(duration, new Vector3(strength, strength, strength), vibrato, randomness);

        public static Tweener DOShakePosition(this Camera camera, float duration, Vector3 strength, int vibrato = 10, float randomness = 90) =>
            Shake(camera, () => camera.transform.localPosition, v => camera.transform.localPosition = v, duration, strength, vibrato, randomness);

        /// <summary>Passes through vibrato-per-second random offsets (each turned about half round
        /// from the last, give or take `randomness` degrees) that shrink to the start value.</summary>
        static Tweener Shake(object target, Func<Vector3> get, Action<Vector3> set, float duration, Vector3 strength, int vibrato, float randomness)
        {
            var tw = new Tweener(target, duration);
            tw.begin = () =>
            {
                int n = Math.Max(2, (int)Math.Round(vibrato * duration));
                var keys = new Vector3[n + 1];
                keys[0] = keys[n] = get();
                float angle = UnityEngine.Random.Range(0f, 360f);
                for (int i = 1; i < n; i++)
                {
                    angle += 180f + UnityEngine.Random.Range(-randomness, randomness);
                    float r = angle * Mathf.Deg2Rad;
                    var dir = new Vector3(Mathf.Cos(r), Mathf.Sin(r), UnityEngine.Random.Range(-1f, 1f));
                    keys[i] = keys[0] + Vector3.Scale(dir, strength) * (1 - (float)i / n);
                }
                tw.apply = p =>
                {
                    float f = Mathf.Clamp01(p) * n;
                    int i = Math.Min((int)f, n - 1);
                    set(Vector3.LerpUnclamped(keys[i], keys[i + 1], f - i));
                };
            };
            return tw;
        }

        /// <summary>Moves along the waypoints from the current position, at even speed; CatmullRom
        /// curves through them, sampled `resolution` times per segment. PathMode (orientation) is not used.</summary>
        public static Tweener DOPath(this Transform t, Vector3[] path, float duration, PathType pathType = PathType.Linear,
            PathMode pathMode = PathMode.Full3D, int resolution = 10)
        {
            var tw = new Tweener(t, duration);
            tw.begin = () =>
            {
                var wps = new Vector3[path.Length + 1];
                wps[0] = t.position;
                path.CopyTo(wps, 1);
                tw.path = new TweenPath(wps, pathType, resolution);
                int last = -1;
                tw.apply = p =>
                {
                    t.position = tw.path.GetPoint(p);
                    for (int reached = tw.path.WaypointAt(p); last < reached;)
                    {
                        int index = ++last;
                        Tween.Call(() => tw.onWaypointChange?.Invoke(index));
                    }
                };
            };
            return tw;
        }

        public static Tweener DOSizeDelta(this RectTransform t, Vector2 endValue, float duration) =>
            Make(t, () => t.sizeDelta, v => t.sizeDelta = v, endValue, duration, (a, b, p) => a + (b - a) * p);

        public static Tweener DOColor(this Image target, Color endValue, float duration) =>
            Make(target, () => target.color, v => target.color = v, endValue, duration, Color.LerpUnclamped);

        public static Tweener DOFillAmount(this Image target, float endValue, float duration) =>
            Make(target, () => target.fillAmount, v => target.fillAmount = Mathf.Clamp01(v), endValue, duration, Lerp);

        /// <summary>Writes the new text over the old one, a growing number of characters at a time.
        /// Rich text tags and scrambling (only ScrambleMode.None exists) are not handled.</summary>
        public static Tweener DOText(this Text target, string endValue, float duration, bool richTextEnabled = true,
            ScrambleMode scrambleMode = ScrambleMode.None, string scrambleChars = null) =>
            Make(target, () => target.text ?? "", v => target.text = v, endValue ?? "", duration, (from, to, p) =>
            {
                // The new text is typed in while what is left of the old one shrinks away by the end.
                float q = Mathf.Clamp01(p);
                int n = (int)Math.Round(to.Length * q);
                int left = Math.Min(from.Length, Math.Max(n, (int)Math.Round(from.Length * (1 - q))));
                return to.Substring(0, n) + (left > n ? from.Substring(n, left - n) : "");
            });

        public static Tweener DOValue(this Slider target, float endValue, float duration) =>
            Make(target, () => target.value, v => target.value = v, endValue, duration, Lerp);

        public static Tweener DOOrthoSize(this Camera target, float endValue, float duration) =>
            Make(target, () => target.orthographicSize, v => target.orthographicSize = v, endValue, duration, Lerp);

        /// <summary>
        /// In this stub DOKill takes no complete flag and never jumps tweens to their end first.
        /// DOTween's DOKill(complete) can complete them before killing.
        /// </summary>
        public static int DOKill(this Component target) => DOTween.Each(target, t => t.killed = true);
        public static int DOPause(this Component target) => DOTween.Each(target, t => t.isPlaying = false);
        public static int DOPlay(this Component target) => DOTween.Each(target, t => t.isPlaying = true);
    }

    /// <summary>A path as a polyline with cumulative lengths, so points can be found by distance.</summary>
    sealed class TweenPath
    {
        readonly List<Vector3> points = new List<Vector3>();
        readonly List<float> lengths = new List<float>();
        readonly float[] waypointLengths;

        internal TweenPath(Vector3[] wps, PathType type, int resolution)
        {
            waypointLengths = new float[wps.Length];
            int steps = type == PathType.CatmullRom ? Math.Max(resolution, 1) : 1;
            points.Add(wps[0]);
            lengths.Add(0);
            for (int i = 0; i + 1 < wps.Length; i++)
            {
                for (int k = 1; k <= steps; k++)
                {
                    Vector3 p = type == PathType.Linear ? wps[i + 1]
                        : CatmullRom(wps[Math.Max(i - 1, 0)], wps[i], wps[i + 1], wps[Math.Min(i + 2, wps.Length - 1)], (float)k / steps);
                    lengths.Add(lengths[lengths.Count - 1] + Vector3.Distance(points[points.Count - 1], p));
                    points.Add(p);
                }
                waypointLengths[i + 1] = lengths[lengths.Count - 1];
            }
        }

        static Vector3 CatmullRom(Vector3 p0, Vector3 p1, Vector3 p2, Vector3 p3, float t) =>
            0.5f * (2 * p1 + (p2 - p0) * t + (2 * p0 - 5 * p1 + 4 * p2 - p3) * (t * t) + (3 * p1 - p0 - 3 * p2 + p3) * (t * t * t));

        float Total => lengths[lengths.Count - 1];

        internal Vector3 GetPoint(float perc)
        {
            float d = Mathf.Clamp01(perc) * Total;
            int i = 1;
            while (i < points.Count - 1 && lengths[i] < d) i++;
            if (points.Count == 1) return points[0];
            float seg = lengths[i] - lengths[i - 1];
            return Vector3.LerpUnclamped(points[i - 1], points[i], seg > 0 ? (d - lengths[i - 1]) / seg : 1);
        }

        /// <summary>The index of the last waypoint reached at `perc` (0 is the start).</summary>
        internal int WaypointAt(float perc)
        {
            float d = Mathf.Clamp01(perc) * Total + 1e-5f;
            int w = 0;
            while (w + 1 < waypointLengths.Length && waypointLengths[w + 1] <= d) w++;
            return w;
        }
    }
}
