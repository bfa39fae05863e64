/*
 * Shows the game-over screen: it enables the animator and canvas, fades the black mask in and
 * plays the UI_GameOver state. Hide disables both before the base hide.
 */
using UnityEngine;

public class GameOverPanelViewController : BasePanelViewController
{
    static int gameOverHash = Animator.StringToHash("UI_GameOver");

    [SerializeField]
    Animator animator;

    [SerializeField]
    BlackMaskViewController blackMask;

    public override void Show()
    {
        animator.enabled = true;
        baseCanvas.enabled = true;
        blackMask.FadeIn();
        animator.Play(gameOverHash);
    }

    public override void Hide()
    {
        animator.enabled = false;
        baseCanvas.enabled = false;
        base.Hide();
    }
}
