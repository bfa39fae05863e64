/*
 * Pooled floating text made of a main mesh and an end mesh, driven by animation assets. Play
 * stores the caller's callback and passes a cached delegate to the animation, so the finished
 * sequence hands this instance back. Center sizes the main mesh and, for XP text, places both
 * meshes side by side. Pool hooks set the sorting layer, face the camera and reset flags.
 */
using Gardaro.Core;
using UnityEngine;
using DG.Tweening;
using Sirenix.OdinInspector;
using TMPro;

public class CombatTextBehaviour : PoolableMonoBehaviour
{
    [Required]
    public TextMeshPro textMesh;
    public Transform transform;
    [Required]
    public TextMeshPro endMesh;
    public bool isXP;

    private TweenCallback onCompleteTweenCallback;
    private System.Action<CombatTextBehaviour> onComplete;

    private static Vector3 zero = Vector3.zero;

    private void Awake()
    {
        transform = GetComponent<Transform>();
        // The delegate is created once here and reused by every Play, instead of being built on
        // each call.
        onCompleteTweenCallback = OnComplete;
    }

    public void Play(CombatTextAnimation animation, System.Action<CombatTextBehaviour> onComplete)
    {
        this.onComplete = onComplete;
        animation.Play(this, onCompleteTweenCallback);
    }

    private void OnComplete()
    {
        if (onComplete != null)
            onComplete(this);
    }

    public void SetFont(TMP_FontAsset font)
    {
        textMesh.font = font;
        endMesh.font = font;
    }

    public void SetFontSize(float fontSize, float endFontSize = 0.0f)
    {
        textMesh.fontSize = fontSize;
        // endFontSize defaults to 0, so a caller that passes only the main size leaves the end
        // mesh at size zero.
        endMesh.fontSize = endFontSize;
    }

    public void SetColour(TMP_ColorGradient color)
    {
        textMesh.colorGradientPreset = endMesh.colorGradientPreset = color;
    }

    public void SetAlpha(float alpha)
    {
        textMesh.alpha = endMesh.alpha = alpha;
    }

    public void Center()
    {
        var preferredSize = textMesh.GetPreferredValues();
        textMesh.rectTransform.sizeDelta = preferredSize;
        if (isXP)
        {
            endMesh.gameObject.SetActive(true);
            var endPreferredSize = endMesh.GetPreferredValues();
            var spacing = 0.06f;
            // Example: widths 1.0 and 0.5 give a total of 1.56. The main mesh is centred at -0.28
            // and the end mesh at 0.53, so together they span -0.78 to 0.78 with a 0.06 gap
            // between them.
            var totalWidth = preferredSize.x + endPreferredSize.x + spacing;
            textMesh.rectTransform.anchoredPosition = new Vector2(preferredSize.x / 2.0f - totalWidth / 2.0f, 0.0f);
            endMesh.rectTransform.anchoredPosition = new Vector2(totalWidth / 2.0f - endPreferredSize.x / 2.0f, 0.0f);
        } else
        {
            endMesh.gameObject.SetActive(false);
            textMesh.rectTransform.anchoredPosition = zero;
        }
    }

    protected internal override void OnCreateInstance()
    {
        textMesh.sortingLayerID = Constants.SortingLayer.CombatText;
        endMesh.sortingLayerID = Constants.SortingLayer.CombatText;
    }

    protected internal override void OnGetInstance()
    {
		// set it to camera's rotation
		transform.eulerAngles = Camera.main.transform.eulerAngles;
		
		// local position must be zero
		transform.localPosition = zero;
	}

    protected internal override void OnReturnInstance()
    {
        isXP = false;
        textMesh.isRightToLeftText = false;
    }
}
