/*
 * No-mana animation. It sets spacing and style on the main mesh, raises it by verticalOffset, then
 * pulses its size before the text moves by minus scrollHeight and fades.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

[System.Serializable]
[CreateAssetMenu(menuName = "CatQuest/Data/Combat Text Animation/Combat Text Animation (No Mana)", fileName = "Assets/CQ2/Data/CombatText/NewCombatTextAnimation")]
public class NoManaTextAnimation : CombatTextAnimation
{
    public override Sequence PlaySequence(CombatTextBehaviour instance)
    {
		instance.textMesh.characterSpacing = characterSpacing;
        instance.textMesh.font = font;
        instance.textMesh.fontSize = fontSize;
        instance.textMesh.colorGradientPreset = color;
		instance.textMesh.alpha = 1.0f;

		// shift its position vertically
		var newPosition = instance.transform.position;
		newPosition.y += verticalOffset;
		instance.transform.position = newPosition;

        // Appended steps run in order: grow 10% over 5% of duration, return to base size over
        // another 5%, then the move and the joined fade start together. The move target is read
        // after the earlier raise, so verticalOffset counts twice.
        var demonstrateSequence = DOTween.Sequence()
			.Append(
				instance.textMesh.DOFontSize(1.1f * fontSize, duration * 0.05f)
					.SetEase(Ease.OutCubic)
			)
			.Append(
				instance.textMesh.DOFontSize(1.0f * fontSize, duration * 0.05f)
					.SetEase(Ease.InCubic)
			)
			.Append(
				instance.transform.DOMoveY(instance.transform.position.y + verticalOffset - scrollHeight, duration)
				.SetEase(Ease.InCubic)
			)
			.Join(
				instance.textMesh.DOFade(0.0f, fadeDuration)
					.SetEase(Ease.InCubic)
			);

        return demonstrateSequence;
    }
}
