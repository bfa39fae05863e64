/*
 * Wraps the I2 localization manager for game data and UI text. Each lookup returns the translated
 * text for a term, reshaped and reversed for right-to-left languages. When the localization
 * feature is off or a term is missing, it falls back to the untranslated text. Text components can
 * be bound to terms. `SetLanguage` switches the language, raises `OnLanguageChanged`, and then
 * re-translates every bound component.
 */
using System.Collections.Generic;
using I2.Loc;
using RTLTMPro;
using UnityEngine;
using TMPro;
using CatQuest.Data;

public static class LocalizationHelper
{
	/// <summary>
	/// Maps each bound text component to its term. Entries stay until `Unbind` is called.
	/// </summary>
	private static Dictionary<TMP_Text, string> bindings = new();

#region Translation

	public static string GetEquipmentName(EquipmentItemData equipmentItemData)
	{
		return TranslateOrDefault(equipmentItemData.itemNameTerm, equipmentItemData.itemName);
	}

	public static string GetEquipmentPassiveDescription(EquipmentItemData equipmentItemData)
	{
		// Returns null when the item has no passive, or when neither a translation nor a default
		// description exists for its type.
		if (equipmentItemData.passiveAbility.type == PassiveType.None) {
			return null;
		}
		var passiveTextData = Contexts.sharedInstance.config.gameConfig.value.passiveTextData;
		var type = equipmentItemData.passiveAbility.type;

		string translation = null;
		// Only the first list entry whose type matches is used. An empty translation falls back to
		// that entry's untranslated description.
		foreach (var descriptionTuple in passiveTextData.descriptionList) {
			if (descriptionTuple.type == type) {
				translation = LocalizationManager.GetTranslation(descriptionTuple.descriptionTerm, false);
				if (string.IsNullOrEmpty(translation)) {
					translation = descriptionTuple.description;
				}
				break;
			}
		}

		if (string.IsNullOrEmpty(translation)) {
			return null;
		}

		// Roll-distance passives insert their float value and all other passives insert their int
		// value, substituted into `{0}` of the text.
		float value = type == PassiveType.IncreaseRollDistance ? equipmentItemData.passiveAbility.floatValue : equipmentItemData.passiveAbility.intValue;

		if (IsRightToLeft) {
			// For right-to-left text, the number is substituted before the shaping and reversal,
			// so the final string is reshaped as a whole.
			var str = string.Format(translation, value);
			return I2Utils.ReverseText(RTLSupport.FixRTL(str, true, true, false));
		}
		return string.Format(translation, value);
	}

	public static string GetCharacterName(CharacterData characterData)
	{
		return TranslateOrDefault(characterData.characterNameTerm, characterData.characterName);
	}

	public static string GetSpellName(SpellData spellData)
	{
		return TranslateOrDefault(spellData.spellNameTerm, spellData.spellName);
	}

	public static string GetSpellDescription(SpellData spellData)
	{
		return TranslateOrDefault(spellData.spellDescriptionTerm, spellData.spellDescription);
	}

	public static string GetQuestTitle(QuestID questID)
	{
		return TranslateOrDefault(questID.titleTerm, questID.title);
	}

	public static string GetQuestLevelString(QuestID questID)
	{
		return string.Format(ScriptLocalization.Script.LEVEL_FORMAT_PASCALCASE, questID.requiredLevel);
	}

	public static string GetSceneTitle(SceneData sceneData)
	{
		return TranslateOrDefault(sceneData.sceneTitleTerm, sceneData.sceneTitle);
	}

	public static string TranslateOrDefault(string term, string text)
	{
		// All bits of the Localization flag must be set in the features mask; otherwise the
		// untranslated text is returned as is.
		if ((Contexts.sharedInstance.framework.features.value & Features.Localization) != Features.Localization) {
			return text;
		}

		// A missing term logs a warning and returns the default text instead of querying the
		// manager.
		if (string.IsNullOrEmpty(term)) {
			UnityEngine.Debug.LogWarningFormat("LocalizationHelper::TranslateOrDefault - text is not translated: {0}", text);
			return text;
		}

		return Translate(term);
	}

	public static string Translate(string term)
	{
		if (IsRightToLeft) {
			return TranslateRTL(term);
		}
		return TranslateLTR(term);
	}

	public static string TranslateLTR(string term)
	{
		return LocalizationManager.GetTranslation(term, false);
	}

	public static string TranslateRTL(string term)
	{
		return GetRTLTranslation(term);
	}

	public static string GetTermTranslation(string term, string language)
	{
		// Unlike `Translate`, this looks the term up in the named language rather than the current
		// one, and does not apply right-to-left reshaping.
		return LocalizationManager.GetTermTranslation(term, true, 0, true, false, null, language);
	}

	public static string GetControllerWarning()
	{
		var platform = Contexts.sharedInstance.config.platform.value;
		// iOS, macOS and tvOS share one Apple-specific warning term. Every other platform gets the
		// general term.
		bool appleControllerWarning = platform == Platform.iOS || platform == Platform.MacOS || platform == Platform.tvOS;
		if (appleControllerWarning) {
			return Translate("Script/CONTROLLER_PREPARETWOCONTROLLERS_APPLE");
		}
		return Translate("Script/CONTROLLER_PREPARETWOCONTROLLERS");
	}

	private static string GetRTLTranslation(string term)
	{
		var translation = LocalizationManager.GetTranslation(term, false);
		var str = RTLSupport.FixRTL(translation, true, true, false);
		return I2Utils.ReverseText(str);
	}

#endregion

	public static event System.Action<string> OnLanguageChanged;

	public static void SetLanguage(string language)
	{
		// The language is set before the event fires and the bindings refresh, so both see the new
		// language and its direction.
		LocalizationManager.CurrentLanguage = language;

		if (OnLanguageChanged != null) {
			OnLanguageChanged(language);
		}
		UpdateBindings();
	}

	public static bool IsRightToLeft => LocalizationManager.IsRight2Left;

	public static void Bind(TMP_Text tmp, string term)
	{
		tmp.text = Translate(term);
		tmp.isRightToLeftText = IsRightToLeft;
		// `Dictionary.Add` throws if the same component is bound twice without `Unbind` in
		// between.
		bindings.Add(tmp, term);
	}

	public static void Unbind(TMP_Text tmp)
	{
		bindings.Remove(tmp);
	}

	private static void UpdateBindings()
	{
		// The direction is read once and applied to every bound component.
		bool isRightToLeft = IsRightToLeft;
		foreach (var kv in bindings) {
			kv.Key.text = Translate(kv.Value);
			kv.Key.isRightToLeftText = isRightToLeft;
		}
	}
}
