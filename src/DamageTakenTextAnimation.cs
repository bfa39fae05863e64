/*
 * Damage-taken animation. It styles only the main mesh, then runs a sequence that moves the text
 * by verticalOffset minus scrollHeight over duration while the text swells, shrinks and fades.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

[System.Serializable]
[CreateAssetMenu(menuName = "CatQuest/Data/Combat Text Animation/Combat Text Animation (Damage Taken)", fileName = "Assets/CQ2/Data/CombatText/NewCombatTextAnimation")]
public class DamageTakenTextAnimation : CombatTextAnimation
{
    public override Sequence PlaySequence(CombatTextBehaviour instance)
    {
        instance.textMesh.font = font;
        instance.textMesh.fontSize = fontSize;
        instance.textMesh.colorGradientPreset = color;
		instance.textMesh.alpha = 1.0f;

        // The tweens are joined, so they are timed from the same start. The text grows to 1.05×
        // size over 40% of duration. The shrink to 0.1× (over 90% of duration) and the fade both
        // wait 40% of duration, so they begin as the grow ends.
        var demonstrateSequence = DOTween.Sequence()
        .Append(instance.transform.DOMoveY(instance.transform.position.y + verticalOffset - scrollHeight, duration))
        .Join(
            instance.textMesh.DOFontSize(1.05f * fontSize, duration * 0.4f)
                .SetEase(Ease.OutCubic)
        )
        .Join(
            instance.textMesh.DOFontSize(0.1f * fontSize, duration * 0.9f)
                .SetEase(Ease.InCubic)
                .SetDelay(duration * 0.4f)
        )
        .Join(
            DOTween.To(
                (float v) => instance.textMesh.alpha = v,
                1.0f,
                0.0f,
                duration
            ).SetDelay(duration * 0.4f)
        );

        return demonstrateSequence;
    }
}
