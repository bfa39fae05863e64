// Stands in for DOTween (DG.Tweening): Tween, Tweener and Sequence, and how a tween runs over time.
// A tween waits out its delay, reads its start value when it begins, moves its target's value to the
// end value over its duration with its ease (looping if set), then runs OnComplete and is killed.
// Written from the calls in src.
using System;
using System.Collections.Generic;
using DG.Tweening.Core;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum LoopType
    {
        Restart,
        Yoyo
    }

    public enum UpdateType
    {
        Normal,
        Late,
        Fixed
    }

    public enum PathType
    {
        Linear
    }

    public enum PathMode
    {
        TopDown2D
    }

    public enum ScrambleMode
    {
        None
    }

    public abstract class Tween
    {
        internal object target;
        internal float delay;
        internal float duration;
        internal int loops = 1;
        internal LoopType loopType = LoopType.Restart;
        internal Ease ease = Ease.OutQuad;
        internal UpdateType updateType = UpdateType.Normal;
        internal bool isIndependentUpdate;
        internal TweenCallback onStart, onUpdate, onComplete, onKill;
        internal Sequence sequenceParent;
        internal bool active = true;
        internal bool playing = true;
        internal bool started;
        internal bool completed;
        /// <summary>Time since the tween was first advanced, its delay included.</summary>
        internal float elapsed;

        internal float FullDuration => loops < 0 ? float.PositiveInfinity : duration * loops;

        /// <summary>Delay plus all loops: the time the tween takes inside a Sequence.</summary>
        internal float Span => delay + FullDuration;

        /// <summary>Reads the start values; runs once, when the delay is over.</summary>
        internal abstract void Startup();

        /// <summary>Sets the values for a time inside one loop.</summary>
        internal abstract void ApplyAt(float loopTime, int loop, bool backwards);

        internal void Goto(float to)
        {
            if (!active) {
                return;
            }
            elapsed = to;
            if (to < delay) {
                return;
            }
            if (!started) {
                started = true;
                Startup();
                onStart?.Invoke();
                if (!active) {
                    return;
                }
            }

            float t = to - delay;
            bool done = loops >= 0 && t >= FullDuration;
            int loop;
            float loopTime;
            if (done) {
                loop = Math.Max(loops, 1) - 1;
                loopTime = duration;
            } else if (duration <= 0f) {
                loop = 0;
                loopTime = duration;
            } else {
                loop = (int)(t / duration);
                loopTime = t - loop * duration;
            }
            ApplyAt(loopTime, loop, loopType == LoopType.Yoyo && loop % 2 == 1);
            if (!active) {
                return;
            }
            onUpdate?.Invoke();
            if (done && !completed) {
                completed = true;
                onComplete?.Invoke();
                if (sequenceParent == null) {
                    DoKill();
                }
            }
        }

        internal void DoComplete()
        {
            if (!active || loops < 0) {
                return;
            }
            Goto(Span);
        }

        internal virtual void DoKill()
        {
            if (!active) {
                return;
            }
            active = false;
            playing = false;
            TweenManager.Remove(this);
            onKill?.Invoke();
        }
    }

    /// <summary>A tween of one value: the shortcuts and DOTween.To make these.</summary>
    public class Tweener : Tween
    {
        private readonly Action startup;
        private readonly Action<float> apply;

        internal Tweener(object target, float duration, Action startup, Action<float> apply)
        {
            this.target = target;
            this.duration = duration;
            this.startup = startup;
            this.apply = apply;
            TweenManager.Add(this);
        }

        internal override void Startup()
        {
            startup?.Invoke();
        }

        internal override void ApplyAt(float loopTime, int loop, bool backwards)
        {
            float time = backwards ? duration - loopTime : loopTime;
            apply(Easing.Evaluate(ease, duration > 0f ? time / duration : 1f));
        }
    }

    /// <summary>
    /// Tweens and callbacks placed on one timeline. Its tweens run under it (not on their own), each
    /// from its place on the timeline; a looping Sequence replays them from the start each loop.
    /// </summary>
    public sealed class Sequence : Tween
    {
        private sealed class Entry
        {
            public float at;
            public Tween tween;
            public TweenCallback callback;
            public bool fired;
        }

        private readonly List<Entry> entries = new List<Entry>();
        private float lastAppendAt;
        private int currentLoop;

        internal Sequence()
        {
            ease = Ease.Linear;
            TweenManager.Add(this);
        }

        internal void DoInsert(float at, Tween tween)
        {
            TweenManager.Remove(tween);
            tween.sequenceParent = this;
            entries.Add(new Entry { at = at, tween = tween });
            duration = Math.Max(duration, at + tween.Span);
        }

        internal void DoInsertCallback(float at, TweenCallback callback)
        {
            entries.Add(new Entry { at = at, callback = callback });
            duration = Math.Max(duration, at);
        }

        internal void DoAppend(Tween tween)
        {
            lastAppendAt = duration;
            DoInsert(duration, tween);
        }

        internal void DoJoin(Tween tween)
        {
            DoInsert(lastAppendAt, tween);
        }

        /// <summary>A pause at the end; a Join after it starts with the pause.</summary>
        internal void DoAppendInterval(float interval)
        {
            lastAppendAt = duration;
            duration += interval;
        }

        internal void DoAppendCallback(TweenCallback callback)
        {
            DoInsertCallback(duration, callback);
        }

        internal override void Startup()
        {
        }

        internal override void ApplyAt(float loopTime, int loop, bool backwards)
        {
            // A Yoyo Sequence replays forwards like Restart: src loops no Sequence.
            if (loop != currentLoop) {
                currentLoop = loop;
                foreach (var entry in entries) {
                    entry.fired = false;
                    if (entry.tween != null) {
                        entry.tween.completed = false;
                        entry.tween.Goto(0f);
                    }
                }
            }
            foreach (var entry in entries.ToArray()) {
                if (!active) {
                    return;
                }
                if (loopTime < entry.at) {
                    continue;
                }
                if (entry.tween != null) {
                    if (!entry.tween.completed) {
                        entry.tween.Goto(loopTime - entry.at);
                    }
                } else if (!entry.fired) {
                    entry.fired = true;
                    entry.callback?.Invoke();
                }
            }
        }

        internal override void DoKill()
        {
            if (!active) {
                return;
            }
            base.DoKill();
            foreach (var entry in entries) {
                entry.tween?.DoKill();
            }
        }
    }
}
