// Stands in for DOTween's modules (DG.Tweening: DOTweenModuleUI, DOTweenModuleSprite,
// DOTweenModuleAudio, DOTweenModulePhysics2D) and DOTween Pro's TextMesh Pro shortcuts
// (ShortcutExtensionsTMPText): the shortcut tweens src starts on UI, sprites, audio, bodies and texts.
using DG.Tweening.Plugins;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class DOTweenModuleUI
    {
        public static Tweener DOFade(this CanvasGroup target, float endValue, float duration)
        {
            return ValuePlugins.To(target, () => target.alpha, a => target.alpha = a, endValue, duration, ValuePlugins.Lerp);
        }

        /// <summary>Images, texts and every other graphic: tweens the colour's alpha.</summary>
        public static Tweener DOFade(this Graphic target, float endValue, float duration)
        {
            return ValuePlugins.To(target, () => target.color.a, a => {
                var color = target.color;
                color.a = a;
                target.color = color;
            }, endValue, duration, ValuePlugins.Lerp);
        }

        public static Tweener DOColor(this Graphic target, Color endValue, float duration)
        {
            return ValuePlugins.To(target, () => target.color, c => target.color = c, endValue, duration, ValuePlugins.Lerp);
        }

        /// <summary>Adds its change of colour each step, so other colour tweens on the graphic still count.</summary>
        public static Tweener DOBlendableColor(this Graphic target, Color endValue, float duration)
        {
            Color change = default;
            return ValuePlugins.By(target, duration, () => change = Difference(endValue, target.color),
                step => target.color = Add(target.color, change, step));
        }

        public static Tweener DOFillAmount(this Image target, float endValue, float duration)
        {
            return ValuePlugins.To(target, () => target.fillAmount, f => target.fillAmount = f, endValue, duration, ValuePlugins.Lerp);
        }

        public static Tweener DOAnchorPosX(this RectTransform target, float endValue, float duration, bool snapping = false)
        {
            return ValuePlugins.To(target, () => target.anchoredPosition.x, x => {
                var position = target.anchoredPosition;
                position.x = ValuePlugins.Snap(x, snapping);
                target.anchoredPosition = position;
            }, endValue, duration, ValuePlugins.Lerp);
        }

        public static Tweener DOAnchorPosY(this RectTransform target, float endValue, float duration, bool snapping = false)
        {
            return ValuePlugins.To(target, () => target.anchoredPosition.y, y => {
                var position = target.anchoredPosition;
                position.y = ValuePlugins.Snap(y, snapping);
                target.anchoredPosition = position;
            }, endValue, duration, ValuePlugins.Lerp);
        }

        public static Tweener DOSizeDelta(this RectTransform target, Vector2 endValue, float duration, bool snapping = false)
        {
            return ValuePlugins.To(target, () => target.sizeDelta, v => target.sizeDelta = ValuePlugins.Snap(v, snapping), endValue, duration, ValuePlugins.Lerp);
        }

        /// <summary>Shakes the anchored position by punch and comes back to where it started.</summary>
        public static Tweener DOPunchAnchorPos(this RectTransform target, Vector2 punch, float duration, int vibrato = 10, float elasticity = 1f, bool snapping = false)
        {
            Vector2 startValue = default;
            // The shake here is a single sine curve that fades linearly to the start value, while
            // DOTween's own punch moves through a set of computed points, so the motion matches it
            // only roughly.
            return new Tweener(target, duration, () => startValue = target.anchoredPosition,
                p => target.anchoredPosition = ValuePlugins.Snap(startValue + punch * ValuePlugins.Punch(p, vibrato, elasticity), snapping)).SetEase(Ease.Linear);
        }

        public static Tweener DOVerticalNormalizedPos(this ScrollRect target, float endValue, float duration, bool snapping = false)
        {
            return ValuePlugins.To(target, () => target.verticalNormalizedPosition, v => target.verticalNormalizedPosition = ValuePlugins.Snap(v, snapping), endValue, duration, ValuePlugins.Lerp);
        }

        internal static Color Difference(Color a, Color b) => new Color(a.r - b.r, a.g - b.g, a.b - b.b, a.a - b.a);

        internal static Color Add(Color a, Color change, float p) => new Color(a.r + change.r * p, a.g + change.g * p, a.b + change.b * p, a.a + change.a * p);
    }

    public static class DOTweenModuleSprite
    {
        public static Tweener DOFade(this SpriteRenderer target, float endValue, float duration)
        {
            return ValuePlugins.To(target, () => target.color.a, a => {
                var color = target.color;
                color.a = a;
                target.color = color;
            }, endValue, duration, ValuePlugins.Lerp);
        }

        public static Tweener DOColor(this SpriteRenderer target, Color endValue, float duration)
        {
            return ValuePlugins.To(target, () => target.color, c => target.color = c, endValue, duration, ValuePlugins.Lerp);
        }

        /// <summary>Adds its change of colour each step, so other colour tweens on the sprite still count.</summary>
        public static Tweener DOBlendableColor(this SpriteRenderer target, Color endValue, float duration)
        {
            Color change = default;
            return ValuePlugins.By(target, duration, () => change = DOTweenModuleUI.Difference(endValue, target.color),
                step => target.color = DOTweenModuleUI.Add(target.color, change, step));
        }
    }

    public static class DOTweenModuleAudio
    {
        public static Tweener DOFade(this AudioSource target, float endValue, float duration)
        {
            return ValuePlugins.To(target, () => target.volume, v => target.volume = v, endValue, duration, ValuePlugins.Lerp);
        }
    }

    public static class DOTweenModulePhysics2D
    {
        public static Tweener DOMove(this Rigidbody2D target, Vector2 endValue, float duration, bool snapping = false)
        {
            // Writes position directly on each step, so the body teleports; DOTween's own module
            // passes each value to MovePosition instead.
            return ValuePlugins.To(target, () => target.position, v => target.position = ValuePlugins.Snap(v, snapping), endValue, duration, ValuePlugins.Lerp);
        }
    }

    public static class ShortcutExtensionsTMPText
    {
        public static Tweener DOScale(this TMP_Text target, float endValue, float duration)
        {
            return target.transform.DOScale(endValue, duration).SetTarget(target);
        }

        public static Tweener DOFontSize(this TMP_Text target, float endValue, float duration)
        {
            return ValuePlugins.To(target, () => target.fontSize, s => target.fontSize = s, endValue, duration, ValuePlugins.Lerp);
        }

        public static Tweener DOMaxVisibleCharacters(this TMP_Text target, int endValue, float duration)
        {
            return ValuePlugins.To(target, () => target.maxVisibleCharacters, n => target.maxVisibleCharacters = n, endValue, duration, ValuePlugins.Lerp);
        }

        /// <summary>Writes endValue in over the current text, from the left.</summary>
        public static Tweener DOText(this TMP_Text target, string endValue, float duration, bool richTextEnabled = true, ScrambleMode scrambleMode = ScrambleMode.None, string scrambleChars = null)
        {
            // richTextEnabled, scrambleMode and scrambleChars are ignored here. Rich text tags are
            // written in letter by letter like any other text, and nothing is scrambled. DOTween
            // instead reveals tags whole when richTextEnabled is true, and it can fill the
            // unrevealed part with scrambled characters.
            return ValuePlugins.To(target, () => target.text, s => target.text = s, endValue, duration, ValuePlugins.Lerp);
        }
    }
}
