using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// First-run language choice: one button per language. Choosing one sets it through
/// LocalizationHelper.SetLanguage, whose OnLanguageChanged tells LanguageSelectScene; only the
/// first choice after Show counts.
/// </summary>
public class LanguageSelectViewController : MonoBehaviour
{
	[System.Serializable]
	public class LanguageButton
	{
		public Button button;
		/// <summary>
		/// Language name as the localization sources know it, e.g. "English".
		/// </summary>
		public string language;
	}

	[SerializeField] Canvas canvas;
	[SerializeField] CanvasGroup canvasGroup;
	[SerializeField] List<LanguageButton> languageButtons;

	private void Awake()
	{
		foreach (var languageButton in languageButtons)
		{
			string language = languageButton.language;
			// onClick answers both a click and a submit on the selected button.
			languageButton.button.onClick.AddListener(() => SelectLanguage(language));
		}
	}

	public void Show()
	{
		canvas.enabled = true;
		canvasGroup.blocksRaycasts = canvasGroup.interactable = true;
		canvasGroup.DOKill();
		// Unscaled time, so the fade plays whatever the time scale.
		canvasGroup.DOFade(1f, 0.25f).SetUpdate(true);

		// The current language's button starts selected, so submit (Return) confirms it.
		foreach (var languageButton in languageButtons)
		{
			if (languageButton.language == I2.Loc.LocalizationManager.CurrentLanguage)
			{
				languageButton.button.Select();
			}
		}
	}

	public void Hide()
	{
		canvasGroup.blocksRaycasts = canvasGroup.interactable = false;
		canvasGroup.DOKill();
		canvasGroup.DOFade(0f, 0.25f).SetUpdate(true).OnComplete(() =>
		{
			canvas.enabled = false;
		});
	}

	private void SelectLanguage(string language)
	{
		if (!canvasGroup.interactable)
		{
			return;
		}

		canvasGroup.interactable = false;
		LocalizationHelper.SetLanguage(language);
	}
}
