/*
 * Saving indicator that enables its canvas on Show and hides itself after the configured
 * savingDisplayDuration through the base hide path.
 */
using UnityEngine;
using DG.Tweening;

public class SavingPanelViewController : BasePanelViewController {
    public override void Show() {
        baseCanvas.enabled = true;

        DOTween.Sequence().AppendInterval(Contexts.sharedInstance.config.gameConfig.value.panelSystemData.savingDisplayDuration).AppendCallback(() => {
            Hide();
        });
    }

    public override void Hide() {
        base.Hide();
    }
}
