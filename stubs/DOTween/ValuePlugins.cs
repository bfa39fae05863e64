// Stands in for DOTween's plugins (DG.Tweening.Plugins): how each kind of value is carried from its
// start to its end, and the builders the shortcuts use.
using System;
using DG.Tweening.Core;
using UnityEngine;

namespace DG.Tweening.Plugins
{
    internal static class ValuePlugins
    {
        /// <summary>A tween that reads getter when it starts and sets the value for each step.</summary>
        internal static Tweener To<T>(object target, DOGetter<T> getter, DOSetter<T> setter, T endValue, float duration, Func<T, T, float, T> lerp)
        {
            T startValue = default;
            return new Tweener(target, duration, () => startValue = getter(), p => setter(lerp(startValue, endValue, p)));
        }

        /// <summary>A tween that adds its change since the last step, so other tweens of the value still count.</summary>
        internal static Tweener By(object target, float duration, Action startup, Action<float> addChange)
        {
            float last = 0f;
            return new Tweener(target, duration, () => { last = 0f; startup?.Invoke(); }, p => {
                addChange(p - last);
                last = p;
            });
        }

        /// <summary>
        /// A shake around the start value that dies away to it: vibrato half-waves, the backward
        /// ones scaled by elasticity.
        /// </summary>
        internal static float Punch(float p, int vibrato, float elasticity)
        {
            if (p >= 1f) {
                return 0f;
            }
            float wave = MathF.Sin(p * vibrato * MathF.PI);
            if (wave < 0f) {
                wave *= elasticity;
            }
            return wave * (1f - p);
        }

        // The ease may overshoot (Back, Elastic), so these do not clamp p.
        internal static float Lerp(float a, float b, float p) => a + (b - a) * p;

        internal static int Lerp(int a, int b, float p) => (int)MathF.Round(a + (b - a) * p);

        internal static Vector2 Lerp(Vector2 a, Vector2 b, float p) => new Vector2(Lerp(a.x, b.x, p), Lerp(a.y, b.y, p));

        internal static Vector3 Lerp(Vector3 a, Vector3 b, float p) => new Vector3(Lerp(a.x, b.x, p), Lerp(a.y, b.y, p), Lerp(a.z, b.z, p));

        internal static Color Lerp(Color a, Color b, float p) => new Color(Lerp(a.r, b.r, p), Lerp(a.g, b.g, p), Lerp(a.b, b.b, p), Lerp(a.a, b.a, p));

        /// <summary>The end text written in from the left over the start text.</summary>
        internal static string Lerp(string a, string b, float p)
        {
            a = a ?? "";
            b = b ?? "";
            int shown = Math.Clamp((int)MathF.Round(b.Length * p), 0, b.Length);
            return b.Substring(0, shown) + (a.Length > shown ? a.Substring(shown) : "");
        }

        internal static Vector2 Snap(Vector2 v, bool snapping) => snapping ? new Vector2(MathF.Round(v.x), MathF.Round(v.y)) : v;

        internal static Vector3 Snap(Vector3 v, bool snapping) => snapping ? new Vector3(MathF.Round(v.x), MathF.Round(v.y), MathF.Round(v.z)) : v;

        internal static float Snap(float v, bool snapping) => snapping ? MathF.Round(v) : v;

        /// <summary>The point at fraction p of the way along the straight lines joining the points.</summary>
        internal static Vector3 AlongPath(Vector3[] points, float p)
        {
            float total = 0f;
            for (int i = 1; i < points.Length; i++) {
                total += Vector3.Distance(points[i - 1], points[i]);
            }
            float left = total * p;
            for (int i = 1; i < points.Length; i++) {
                float length = Vector3.Distance(points[i - 1], points[i]);
                if (left <= length && length > 0f) {
                    return Lerp(points[i - 1], points[i], left / length);
                }
                left -= length;
            }
            return points[points.Length - 1];
        }

        /// <summary>Angle a moved to within 180 degrees of b, so a tween from it turns the short way.</summary>
        internal static float NearAngle(float a, float b)
        {
            float delta = (a - b) % 360f;
            if (delta > 180f) {
                delta -= 360f;
            } else if (delta < -180f) {
                delta += 360f;
            }
            return b + delta;
        }
    }
}
