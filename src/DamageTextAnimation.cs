/*
 * Damage-number animation. It styles both meshes through the behaviour's setters, lays them out
 * with Center, shifts the text by the set offsets plus random jitter, then scrolls it and fades it
 * out.
 */
using UnityEngine;
using DG.Tweening;

[System.Serializable]
[CreateAssetMenuAttribute(menuName = "CatQuest/Data/Combat Text Animation/Combat Text Animation (Damage)", fileName = "Assets/CQ2/Data/CombatText/NewCombatTextAnimation")]
public class DamageTextAnimation : CombatTextAnimation
{
    public override Sequence PlaySequence(CombatTextBehaviour instance)
    {
        instance.SetFont(font);
        instance.SetFontSize(fontSize, endFontSize);
        instance.SetColour(color);
        instance.SetAlpha(1.0f);

        /* Apply random offset */
        float randomHOffset = Random.Range(-1.0f, 1.0f) * horizontalVariance;
        float randomVOffset = Random.Range(-1.0f, 1.0f) * verticalVariance;
        // Each axis gets jitter within ±variance. For example, verticalOffset 0.5 with variance
        // 0.2 places the text between 0.3 and 0.7 above where it spawned.
        Vector3 randomOffset = new Vector3(horizontalOffset + randomHOffset, verticalOffset + randomVOffset, 0.0f);
        instance.Center();
        instance.transform.position += randomOffset;

        Sequence demonstrateSequence = null;
        // The move target is read after the shift, so verticalOffset is added again on top of
        // scrollHeight. Because the fade is appended, it starts only when the move ends, so the
        // sequence lasts duration plus fadeDuration.
        demonstrateSequence = DOTween.Sequence()
            .Append(instance.transform.DOMoveY(instance.transform.position.y + verticalOffset + scrollHeight, duration))
            .Append(
                DOTween.To(
                    (float v) => instance.SetAlpha(v),
                    1.0f,
                    0.0f,
                    fadeDuration
                ));

        return demonstrateSequence;
    }
}
