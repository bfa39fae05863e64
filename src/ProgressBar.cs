/*
 * Shows a 0 to 1 progress value on image fill bars, with an optional midground bar that trails the
 * foreground when the change is animated.
 */
using UnityEngine;
using UnityEngine.UI;
using Sirenix.OdinInspector;
using DG.Tweening;

public class ProgressBar : MonoBehaviour
{
    [SerializeField]
    protected Canvas canvas;

    [SerializeField]
    protected Image icon;

    [SerializeField]
    protected Image backgroundBar;

    [SerializeField]
    protected Image midgroundBar;

    [SerializeField]
    protected Image foregroundBar;

    
    [Range(0, 1)]
    [OnValueChanged("OnValueChanged", false)]
    public float progress;



    public void SetWidth(float width)
    {
        var rect = canvas.GetComponent<RectTransform>();
        // Only the canvas width changes; the height is kept.
        rect.sizeDelta = new Vector2(width, rect.sizeDelta.y);
    }

    public void SetProgress(float progress,bool animated)
    {
        this.progress = progress;
        UpdateProgressBar(animated);
    }

    void UpdateProgressBar(bool animated=true)
    {
        // Kills running fill tweens so an older tween can't overwrite the new value.
        foregroundBar.DOKill();
        midgroundBar.DOKill();
        if (animated)
        {
            foregroundBar.DOFillAmount(progress, 0.2f);
            if(midgroundBar!=null)
                midgroundBar.DOFillAmount(progress, 0.2f).SetDelay(0.4f);
        }
        else
        {
            foregroundBar.fillAmount = progress;
            if(midgroundBar!=null)
                midgroundBar.fillAmount = progress;

        }
    }
}
