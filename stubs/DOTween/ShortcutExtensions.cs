// Stands in for DOTween (DG.Tweening): the shortcut tweens src starts on transforms, components and
// cameras (ShortcutExtensions), and DOKill. Each tween's target is the object it was started on.
using DG.Tweening.Core;
using DG.Tweening.Plugins;
using UnityEngine;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        /// <summary>Kills the running tweens started on target; returns how many.</summary>
        public static int DOKill(this Component target, bool complete = false)
        {
            return DOTween.Kill(target, complete);
        }

        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            return ValuePlugins.To(target, () => target.position, v => target.position = ValuePlugins.Snap(v, snapping), endValue, duration, ValuePlugins.Lerp);
        }

        public static Tweener DOMoveY(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return ValuePlugins.To(target, () => target.position.y, y => {
                var position = target.position;
                position.y = ValuePlugins.Snap(y, snapping);
                target.position = position;
            }, endValue, duration, ValuePlugins.Lerp);
        }

        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            return ValuePlugins.To(target, () => target.localPosition, v => target.localPosition = ValuePlugins.Snap(v, snapping), endValue, duration, ValuePlugins.Lerp);
        }

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return ValuePlugins.To(target, () => target.localPosition.y, y => {
                var position = target.localPosition;
                position.y = ValuePlugins.Snap(y, snapping);
                target.localPosition = position;
            }, endValue, duration, ValuePlugins.Lerp);
        }

        public static Tweener DOLocalMoveZ(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return ValuePlugins.To(target, () => target.localPosition.z, z => {
                var position = target.localPosition;
                position.z = ValuePlugins.Snap(z, snapping);
                target.localPosition = position;
            }, endValue, duration, ValuePlugins.Lerp);
        }

        public static Tweener DOBlendableMoveBy(this Transform target, Vector3 byValue, float duration, bool snapping = false)
        {
            return ValuePlugins.By(target, duration, null, change => target.position = ValuePlugins.Snap(target.position + byValue * change, snapping));
        }

        /// <summary>Turns the local euler angles the short way to endValue.</summary>
        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration)
        {
            return ValuePlugins.To(target, () => {
                var angles = target.localEulerAngles;
                return new Vector3(ValuePlugins.NearAngle(angles.x, endValue.x), ValuePlugins.NearAngle(angles.y, endValue.y), ValuePlugins.NearAngle(angles.z, endValue.z));
            }, v => target.localEulerAngles = v, endValue, duration, ValuePlugins.Lerp);
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return ValuePlugins.To(target, () => target.localScale, v => target.localScale = v, endValue, duration, ValuePlugins.Lerp);
        }

        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            return target.DOScale(new Vector3(endValue, endValue, endValue), duration);
        }

        public static Tweener DOScaleX(this Transform target, float endValue, float duration)
        {
            return ValuePlugins.To(target, () => target.localScale.x, x => {
                var scale = target.localScale;
                scale.x = x;
                target.localScale = scale;
            }, endValue, duration, ValuePlugins.Lerp);
        }

        public static Tweener DOScaleY(this Transform target, float endValue, float duration)
        {
            return ValuePlugins.To(target, () => target.localScale.y, y => {
                var scale = target.localScale;
                scale.y = y;
                target.localScale = scale;
            }, endValue, duration, ValuePlugins.Lerp);
        }

        public static Tweener DOBlendableScaleBy(this Transform target, Vector3 byValue, float duration)
        {
            return ValuePlugins.By(target, duration, null, change => target.localScale += byValue * change);
        }

        /// <summary>Shakes the scale by punch and comes back to where it started.</summary>
        public static Tweener DOPunchScale(this Transform target, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1f)
        {
            Vector3 startValue = default;
            // The shake here is a single sine curve that fades linearly to the start scale, while
            // DOTween's own punch moves through a set of computed points, so the motion matches it
            // only roughly.
            return new Tweener(target, duration, () => startValue = target.localScale,
                p => target.localScale = startValue + punch * ValuePlugins.Punch(p, vibrato, elasticity)).SetEase(Ease.Linear);
        }

        /// <summary>Moves along straight lines from the current position through the path's points, at an even speed.</summary>
        public static Tweener DOPath(this Transform target, Vector3[] path, float duration, PathType pathType, PathMode pathMode)
        {
            Vector3[] points = null;
            return new Tweener(target, duration, () => {
                points = new Vector3[path.Length + 1];
                points[0] = target.position;
                path.CopyTo(points, 1);
            }, p => target.position = ValuePlugins.AlongPath(points, p));
        }

        public static Tweener DOFieldOfView(this Camera target, float endValue, float duration)
        {
            return ValuePlugins.To(target, () => target.fieldOfView, v => target.fieldOfView = v, endValue, duration, ValuePlugins.Lerp);
        }
    }
}
