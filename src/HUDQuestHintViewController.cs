/*
 * Shows a quest hint text with an icon for a main or side quest, fading a CanvasGroup in and out.
 * SetData must come before Show: it allows showing only for non-empty text, and Show does nothing
 * while the hint is already shown. Hide fades out but leaves the GameObject active, while
 * Initialize and TearDown deactivate it.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Gardaro.Localization;
using DG.Tweening;

public class HUDQuestHintViewController : MonoBehaviour
{
	public bool IsShown { get; private set; }

	[SerializeField] private Image icon;
	[SerializeField] private TextMeshProUGUI textMesh;
	[SerializeField] private Animation animation;
	[SerializeField] private AnimationClip showAnimationClip;
	[SerializeField] private CanvasGroup canvasGroup;
	[SerializeField] private Sprite mainQuestMetaIcon;
	[SerializeField] private Sprite sideQuestMetaIcon;

	private bool willShowQuestHint;

	public void Initialize()
	{
		gameObject.SetActive(false);
		IsShown = false;
	}

	public void TearDown()
	{
		gameObject.SetActive(false);
		IsShown = false;
    }

	public void SetData(string text, bool isMainQuest)
	{
        textMesh.SetTranslatedText(text);
        icon.sprite = isMainQuest ? mainQuestMetaIcon : sideQuestMetaIcon;
        // The icon is resized to the chosen sprite's own size, since main and side icons are set
        // on the same Image.
        icon.SetNativeSize();
		willShowQuestHint = !string.IsNullOrEmpty(text);
	}

	public void Show()
	{
		if (IsShown == true || willShowQuestHint == false)
		{
			// Already shown or shouldn't show, don't do anything
			return;
		}

        gameObject.SetActive(true);
        canvasGroup.DOKill();
        canvasGroup.DOFade(1f, 0.5f);
        IsShown = true;
	}

	public void Hide()
	{
		// IsShown turns false at once, so a Show during the fade-out is allowed and kills this
		// fade.
		canvasGroup.DOKill();
        canvasGroup.DOFade(0f, 0.5f);
		IsShown = false;
	}
}
