/*
 * Title panel that shows a translated or raw title. Show plays the game-over animator state and
 * hides the panel three seconds later through the base hide path.
 */
using UnityEngine;
using TMPro;
using DG.Tweening;
using Gardaro.Localization;

public class CaveTitlePanelViewController : BasePanelViewController {
    static int gameOverHash = Animator.StringToHash("UI_GameOver");
    [SerializeField]
    Animator animator;

    [SerializeField]
    TextMeshProUGUI titleText;

    public void SetData(string title) {
        titleText.SetTranslatedText(title);
    }

    public void SetDataForTrial(string text, bool ignoreRTL) {
        titleText.text = text;
        // The text is assigned without translation, so right-to-left layout follows the current
        // language unless ignoreRTL is set.
        titleText.isRightToLeftText = LocalizationHelper.IsRightToLeft && !ignoreRTL;
    }

    public override void Show() {
        baseCanvas.enabled = true;

        // The sequence is not stored, so an earlier Hide does not cancel the delayed Hide.
        DOTween.Sequence().
            AppendCallback(() => {
                animator.Play(gameOverHash);
            }).
            AppendInterval(3f).
            AppendCallback(() => {
                Hide();
            });
    }

    public override void Hide() {
        base.Hide();
    }
}
