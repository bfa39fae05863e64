// Stands in for DOTween (DG.Tweening): the chained settings (TweenSettingsExtensions) and the
// controls (TweenExtensions) that src calls on tweens and sequences.
using System;

namespace DG.Tweening
{
    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t.ease = ease;
            return t;
        }

        public static T SetDelay<T>(this T t, float delay) where T : Tween
        {
            t.delay = delay;
            return t;
        }

        /// <summary>-1 loops for ever.</summary>
        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
        {
            t.loops = loops < 0 ? -1 : Math.Max(loops, 1);
            t.loopType = loopType;
            return t;
        }

        /// <summary>isIndependentUpdate: run on unscaled time, so the tween ignores Time.timeScale.</summary>
        public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween
        {
            return t.SetUpdate(UpdateType.Normal, isIndependentUpdate);
        }

        public static T SetUpdate<T>(this T t, UpdateType updateType, bool isIndependentUpdate = false) where T : Tween
        {
            t.updateType = updateType;
            t.isIndependentUpdate = isIndependentUpdate;
            return t;
        }

        /// <summary>The object that DOTween.Kill(target) and DOKill find the tween by.</summary>
        public static T SetTarget<T>(this T t, object target) where T : Tween
        {
            t.target = target;
            return t;
        }

        public static T OnStart<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onStart = action;
            return t;
        }

        public static T OnUpdate<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onUpdate = action;
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }

        public static T OnKill<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onKill = action;
            return t;
        }

        /// <summary>Adds the tween at the end of the sequence.</summary>
        public static Sequence Append(this Sequence s, Tween t)
        {
            s.DoAppend(t);
            return s;
        }

        /// <summary>Adds the tween at the start of the last appended tween or interval, to run beside it.</summary>
        public static Sequence Join(this Sequence s, Tween t)
        {
            s.DoJoin(t);
            return s;
        }

        public static Sequence AppendInterval(this Sequence s, float interval)
        {
            s.DoAppendInterval(interval);
            return s;
        }

        public static Sequence AppendCallback(this Sequence s, TweenCallback callback)
        {
            s.DoAppendCallback(callback);
            return s;
        }
    }

    public static class TweenExtensions
    {
        /// <summary>complete: jump to the end first, running OnComplete.</summary>
        public static void Kill(this Tween t, bool complete = false)
        {
            if (complete) {
                t.DoComplete();
            }
            t.DoKill();
        }

        /// <summary>Jumps to the end (not for infinite loops) and runs OnComplete.</summary>
        public static void Complete(this Tween t)
        {
            t.DoComplete();
        }

        public static T Play<T>(this T t) where T : Tween
        {
            if (t.active) {
                t.playing = true;
            }
            return t;
        }

        public static bool IsActive(this Tween t)
        {
            return t.active;
        }

        public static bool IsPlaying(this Tween t)
        {
            return t.active && t.playing && !t.completed;
        }

        /// <summary>How far the tween is, its delay left out: 0 to 1, of all loops or of this one.</summary>
        public static float ElapsedPercentage(this Tween t, bool includeLoops = true)
        {
            float time = Math.Max(t.elapsed - t.delay, 0f);
            if (t.duration <= 0f) {
                return t.completed ? 1f : 0f;
            }
            if (includeLoops) {
                return t.loops < 0 ? 0f : Math.Min(time / t.FullDuration, 1f);
            }
            if (t.completed) {
                return 1f;
            }
            return (time % t.duration) / t.duration;
        }
    }
}
