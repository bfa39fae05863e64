// Stands in for DOTween (DG.Tweening): the Ease curves src names, each taking the tween's time
// fraction (0 to 1) to its value fraction.
using System;

namespace DG.Tweening
{
    /// <summary>
    /// Lacks DOTween's Quart, Bounce and Flash eases, so the members from InQuint on have other
    /// numeric values than in DOTween.
    /// </summary>
    public enum Ease
    {
        Unset,
        Linear,
        InSine,
        OutSine,
        InOutSine,
        InQuad,
        OutQuad,
        InOutQuad,
        InCubic,
        OutCubic,
        InOutCubic,
        InQuint,
        OutQuint,
        InOutQuint,
        InExpo,
        OutExpo,
        InOutExpo,
        InCirc,
        OutCirc,
        InOutCirc,
        InElastic,
        OutElastic,
        InOutElastic,
        InBack,
        OutBack,
        InOutBack
    }

    internal static class Easing
    {
        private const float Back = 1.70158f;
        private const float BackInOut = Back * 1.525f;

        /// <summary>
        /// Back's overshoot and Elastic's amplitude and period are fixed here, while DOTween's
        /// easing takes them per tween (SetEase's extra arguments).
        /// </summary>
        internal static float Evaluate(Ease ease, float t)
        {
            if (t <= 0f) {
                return 0f;
            }
            if (t >= 1f) {
                return 1f;
            }
            switch (ease) {
                case Ease.Linear: return t;
                case Ease.InSine: return 1f - MathF.Cos(t * MathF.PI / 2f);
                case Ease.OutSine: return MathF.Sin(t * MathF.PI / 2f);
                case Ease.InOutSine: return -(MathF.Cos(MathF.PI * t) - 1f) / 2f;
                case Ease.InQuad: return In(t, 2);
                case Ease.OutQuad: return Out(t, 2);
                case Ease.InOutQuad: return InOut(t, 2);
                case Ease.InCubic: return In(t, 3);
                case Ease.OutCubic: return Out(t, 3);
                case Ease.InOutCubic: return InOut(t, 3);
                case Ease.InQuint: return In(t, 5);
                case Ease.OutQuint: return Out(t, 5);
                case Ease.InOutQuint: return InOut(t, 5);
                case Ease.InExpo: return Pow2(10f * t - 10f);
                case Ease.OutExpo: return 1f - Pow2(-10f * t);
                case Ease.InOutExpo: return t < 0.5f ? Pow2(20f * t - 10f) / 2f : (2f - Pow2(-20f * t + 10f)) / 2f;
                case Ease.InCirc: return 1f - Sqrt(1f - t * t);
                case Ease.OutCirc: return Sqrt(1f - (t - 1f) * (t - 1f));
                case Ease.InOutCirc:
                    return t < 0.5f
                        ? (1f - Sqrt(1f - 4f * t * t)) / 2f
                        : (Sqrt(1f - (2f - 2f * t) * (2f - 2f * t)) + 1f) / 2f;
                case Ease.InElastic: return -Pow2(10f * t - 10f) * Sin((10f * t - 10.75f) * (2f * MathF.PI / 3f));
                case Ease.OutElastic: return Pow2(-10f * t) * Sin((10f * t - 0.75f) * (2f * MathF.PI / 3f)) + 1f;
                case Ease.InOutElastic:
                    return t < 0.5f
                        ? -(Pow2(20f * t - 10f) * Sin((20f * t - 11.125f) * (2f * MathF.PI / 4.5f))) / 2f
                        : Pow2(-20f * t + 10f) * Sin((20f * t - 11.125f) * (2f * MathF.PI / 4.5f)) / 2f + 1f;
                case Ease.InBack: return (Back + 1f) * t * t * t - Back * t * t;
                case Ease.OutBack: return 1f + (Back + 1f) * Cube(t - 1f) + Back * (t - 1f) * (t - 1f);
                case Ease.InOutBack:
                    return t < 0.5f
                        ? 4f * t * t * ((BackInOut + 1f) * 2f * t - BackInOut) / 2f
                        : ((2f * t - 2f) * (2f * t - 2f) * ((BackInOut + 1f) * (2f * t - 2f) + BackInOut) + 2f) / 2f;
                // Unset gets OutQuad, DOTween's stock default; DOTween itself uses
                // DOTween.defaultEaseType, which can be changed.
                default: return Out(t, 2);
            }
        }

        private static float In(float t, int power) => MathF.Pow(t, power);

        private static float Out(float t, int power) => 1f - MathF.Pow(1f - t, power);

        private static float InOut(float t, int power) =>
            t < 0.5f ? MathF.Pow(2f, power - 1) * MathF.Pow(t, power) : 1f - MathF.Pow(2f - 2f * t, power) / 2f;

        private static float Pow2(float x) => MathF.Pow(2f, x);

        private static float Sqrt(float x) => MathF.Sqrt(x);

        private static float Sin(float x) => MathF.Sin(x);

        private static float Cube(float x) => x * x * x;
    }
}
