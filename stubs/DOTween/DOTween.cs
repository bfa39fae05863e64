// Stands in for DOTween (DG.Tweening): the DOTween entry points, the getter/setter delegates of
// DG.Tweening.Core, and the tween manager with the hidden component that advances every tween
// once a frame on the engine's clock.
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening.Core;
using DG.Tweening.Plugins;
using UnityEngine;

namespace DG.Tweening
{
    public static class DOTween
    {
        public static Sequence Sequence()
        {
            return new Sequence();
        }

        public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            return ValuePlugins.To(null, getter, setter, endValue, duration, ValuePlugins.Lerp);
        }

        public static Tweener To(DOGetter<Color> getter, DOSetter<Color> setter, Color endValue, float duration)
        {
            return ValuePlugins.To(null, getter, setter, endValue, duration, ValuePlugins.Lerp);
        }

        /// <summary>A tween of no target's value: it passes startValue to endValue into setter.</summary>
        public static Tweener To(DOSetter<float> setter, float startValue, float endValue, float duration)
        {
            return new Tweener(null, duration, null, p => setter(ValuePlugins.Lerp(startValue, endValue, p)));
        }

        /// <summary>Kills the running tweens whose target is targetOrId; returns how many.</summary>
        public static int Kill(object targetOrId, bool complete = false)
        {
            return TweenManager.Kill(targetOrId, complete);
        }
    }
}

namespace DG.Tweening.Core
{
    public delegate T DOGetter<out T>();

    public delegate void DOSetter<in T>(T pNewValue);

    internal static class TweenManager
    {
        private static readonly List<Tween> tweens = new List<Tween>();
        private static DOTweenComponent component;

        internal static void Add(Tween tween)
        {
            if (component == null) {
                // None yet, or the engine destroyed it (a reset): the tweens it ran went with it.
                tweens.Clear();
                var gameObject = new GameObject("[DOTween]");
                UnityEngine.Object.DontDestroyOnLoad(gameObject);
                component = gameObject.AddComponent<DOTweenComponent>();
                component.Run();
            }
            tweens.Add(tween);
        }

        internal static void Remove(Tween tween)
        {
            tweens.Remove(tween);
        }

        internal static int Kill(object target, bool complete)
        {
            int count = 0;
            foreach (var tween in tweens.ToArray()) {
                if (tween.active && target != null && target.Equals(tween.target)) {
                    if (complete) {
                        tween.DoComplete();
                    }
                    tween.DoKill();
                    count++;
                }
            }
            return count;
        }

        /// <summary>
        /// Advances the playing tweens of one update type; tweens made during this pass start on
        /// the next one. A tween whose target was destroyed is killed, and one that throws is
        /// logged and killed, so the others go on.
        /// </summary>
        internal static void Update(UpdateType updateType, float deltaTime, float unscaledDeltaTime)
        {
            foreach (var tween in tweens.ToArray()) {
                if (!tween.active || !tween.playing || tween.updateType != updateType) {
                    continue;
                }
                try {
                    if (tween.target is UnityEngine.Object unityTarget && unityTarget == null) {
                        tween.DoKill();
                    } else {
                        tween.Goto(tween.elapsed + (tween.isIndependentUpdate ? unscaledDeltaTime : deltaTime));
                    }
                } catch (Exception e) {
                    Debug.LogException(e);
                    tween.DoKill();
                }
            }
        }
    }

    /// <summary>
    /// The hidden object, made by the tween manager on first use and kept across scene loads, that
    /// advances the tweens each frame: Normal ones after Update, Late ones at the end of the frame,
    /// Fixed ones at each fixed step. Its coroutines do it, as the engine resumes coroutines in
    /// those phases.
    /// </summary>
    internal sealed class DOTweenComponent : MonoBehaviour
    {
        internal void Run()
        {
            StartCoroutine(Advance(UpdateType.Normal, null));
            StartCoroutine(Advance(UpdateType.Late, new WaitForEndOfFrame()));
            StartCoroutine(Advance(UpdateType.Fixed, new WaitForFixedUpdate()));
        }

        private static IEnumerator Advance(UpdateType updateType, object wait)
        {
            while (true) {
                yield return wait;
                if (updateType == UpdateType.Fixed) {
                    TweenManager.Update(updateType, Time.fixedDeltaTime, Time.fixedDeltaTime);
                } else {
                    TweenManager.Update(updateType, Time.deltaTime, Time.unscaledDeltaTime);
                }
            }
        }
    }
}
