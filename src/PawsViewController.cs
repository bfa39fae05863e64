/*
 * Shows and hides a pair of paw graphics together: showing makes the shared canvas group opaque,
 * gives both paws a short scale punch and starts their animations, and hiding clears the alpha and
 * ends both animations.
 */
using DG.Tweening;
using UnityEngine;

public class PawsViewController : MonoBehaviour
{
    static Vector3 punchScale = new Vector3(1.1f, 1.1f, 1.1f);
    [SerializeField] private CanvasGroup canvasGroup;
    [SerializeField] private StaticAnimation leftPawAnimation;
    [SerializeField] private StaticAnimation rightPawAnimation;

    public void Show()
    {
        canvasGroup.alpha = 1f;
        // SetUpdate(true) runs the punch on unscaled time, so it still plays while the game's time
        // scale is paused.
        leftPawAnimation.transform.DOPunchScale(punchScale, 0.2f, 10, 1f).SetUpdate(true);
        rightPawAnimation.transform.DOPunchScale(punchScale, 0.2f, 10, 1f).SetUpdate(true);
        leftPawAnimation.StartAnimation();
        rightPawAnimation.StartAnimation();
    }

    public void Hide()
    {
        canvasGroup.alpha = 0f;
        leftPawAnimation.EndAnimation();
        rightPawAnimation.EndAnimation();
    }
}
