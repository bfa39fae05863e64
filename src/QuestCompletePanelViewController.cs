/*
 * Displays quest rewards by counting the gold and experience texts up from zero, then hiding the
 * panel. SetData sets the targets beforehand. Show resets the texts and starts a sequence in which
 * every update advances a timer and redraws both counters.
 */
using DG.Tweening;
using TMPro;
using UnityEngine;

public class QuestCompletePanelViewController : BasePanelViewController
{
    public TextMeshProUGUI expValueText;
    public TextMeshProUGUI goldText;
    private static string zero = "0";
    private float timeElapsed;

    private int goldTargetValue;
    private int expTargetValue;
    public float textAnimationDuration;

    public void SetData(int gold, int exp)
    {
        goldTargetValue = gold;
        expTargetValue = exp;
    }

    private void DoRewardAnimation()
    {
        timeElapsed = 0;
        // timeElapsed counts from the start of the sequence, so counting begins during the
        // fadeTime wait and reaches the target once textAnimationDuration has passed.
        DOTween.Sequence()
            .AppendInterval(fadeTime)
            .AppendInterval(textAnimationDuration)
            .AppendCallback(FinaliseGold)
            .AppendCallback(FinaliseExperience)
            .AppendInterval(1.5f)
            .AppendCallback(Hide)
            .OnUpdate(UpdateText);
    }

    private void UpdateExperience()
    {
        var display = GetDisplayValue(expTargetValue);
        expValueText.text = ((int) display).ToString();
    }

    private void FinaliseExperience()
    {
        expValueText.text = expTargetValue.ToString();
    }

    private void UpdateGold()
    {
        var display = GetDisplayValue(goldTargetValue);
        goldText.text = ((int) display).ToString();
    }

    private void UpdateText()
    {
        timeElapsed += Time.deltaTime;
        UpdateGold();
        UpdateExperience();
    }

    private void FinaliseGold()
    {
        goldText.text = goldTargetValue.ToString();
    }

    private float GetDisplayValue(int targetValue)
    {
        // Mathf.Lerp clamps its fraction to 0 to 1. With a target of 200 and a duration of 2, 0.5
        // s elapsed shows 50, and anything past 2 s shows 200.
        return Mathf.Lerp(0.0f, targetValue, timeElapsed / textAnimationDuration);
    }

    public override void Show()
    {
        expValueText.text = zero;
        goldText.text = zero;
        timeElapsed = 0f;
        DoRewardAnimation();
        baseCanvas.enabled = true;
    }
}
