/*
 * Loops an idle scale or anchored-position tween on a RectTransform, going back and forth between
 * its resting state and a configured target.
 */
using UnityEngine;
using DG.Tweening;
using Sirenix.OdinInspector;
[RequireComponent(typeof(RectTransform))]
public class StaticAnimation : MonoBehaviour
{
    enum StaticAnimationType
    {
        None,
        Scale,
        TranslateY,
        TranslateX
    }

    /// <summary>
    /// Captured in Awake as the resting state that each StartAnimation resets to.
    /// </summary>
    Vector2 cachedAnchoredPosition;
    Vector3 cachedScale;
    RectTransform rect;
    [SerializeField]
    StaticAnimationType type;
    [SerializeField]
    float value;
    [SerializeField]
    float animationSpeed;
    [SerializeField]
    bool IsIndependentUpdate = true;
    void Awake()
    {
        rect = GetComponent<RectTransform>();
        cachedAnchoredPosition = rect.anchoredPosition;
        cachedScale = rect.localScale;
    }
    [Button]
    public void StartAnimation()
    {
        // Killing and resetting first means a restart never begins from a mid-tween position; type
        // None just stops any tween.
        rect.DOKill();
        switch (type)
        {
            case StaticAnimationType.Scale:
                rect.localScale = cachedScale;
                // SetLoops(-1, Yoyo) runs forever toward value and back; for Scale, value is a
                // uniform scale.
                rect.DOScale(value, animationSpeed).SetLoops(-1, LoopType.Yoyo).SetUpdate(IsIndependentUpdate);
                break;
            case StaticAnimationType.TranslateY:
                rect.anchoredPosition = cachedAnchoredPosition;
                rect.DOAnchorPosY(value, animationSpeed).SetLoops(-1, LoopType.Yoyo).SetUpdate(IsIndependentUpdate);
                break;
            case StaticAnimationType.TranslateX:
                rect.anchoredPosition = cachedAnchoredPosition;
                rect.DOAnchorPosX(value, animationSpeed).SetLoops(-1, LoopType.Yoyo).SetUpdate(IsIndependentUpdate);
                break;
        }
    }
    [Button]
    public void EndAnimation()
    {
        // Stops in place without restoring position or scale; ReturnNativeScale restores the
        // scale.
        rect.DOKill();
    }

    public void ReturnNativeScale()
    {
        if(rect!=null)
            rect.localScale = cachedScale;
    }
}
