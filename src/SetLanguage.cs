/*
 * Applies the starting language and keeps the fallback fonts of three TextMeshPro font assets in
 * step with it, using I2 Localization. Start subscribes to language-change events, sets the
 * saved-settings language if there is one or else the inspector value, then updates the fallbacks
 * once; each later change updates them again. For each font, the translation of a term names a
 * localized font asset that becomes that font's only fallback.
 */
using System.Collections.Generic;
using I2.Loc;
using TMPro;
using UnityEngine;
using Sirenix.OdinInspector;

public class SetLanguage : MonoBehaviour
{
    [ValueDropdown("AvailableLanguages")]
    [OnValueChanged("OnLanguageChanged", false)]
    public string language;

    [SerializeField] TMP_FontAsset chelaFontAsset;
    [SerializeField] TMP_FontAsset germaniaFontAsset;
    [SerializeField] TMP_FontAsset constantineFontAsset;

    /// <summary>
    /// Each one-slot list is reused: its single entry is overwritten on every update and the same
    /// list is assigned again as the font's fallback list.
    /// </summary>
    List<TMP_FontAsset> chelaFallback = new List<TMP_FontAsset>
    {
        null
    };

    List<TMP_FontAsset> germaniaFallback = new List<TMP_FontAsset>
    {
        null
    };

    List<TMP_FontAsset> constantineFallback = new List<TMP_FontAsset>
    {
        null
    };

    /// <summary>
    /// Feeds the inspector dropdown; sources are loaded first when none are, so the language list
    /// can be filled before any language is set.
    /// </summary>
    List<string> AvailableLanguages()
    {
        var language = LocalizationManager.CurrentLanguage;
        if (LocalizationManager.Sources.Count == 0)
        {
            LocalizationManager.UpdateSources();
        }

        return LocalizationManager.GetAllLanguages();
    }

    private void Start()
    {
        LocalizationHelper.OnLanguageChanged += LocalizationHelper_OnLanguageChanged;

        if (Contexts.sharedInstance.framework.hasSavedSettings)
        {
            var settings = Contexts.sharedInstance.framework.savedSettings.value;
            LocalizationHelper.SetLanguage(settings.language);
        }
        else
        {
            LocalizationHelper.SetLanguage(language);
        }

        UpdateFontAssets();
    }

    void ApplyFallbackFontAsset(string term, TMP_FontAsset asset, List<TMP_FontAsset> fallback)
    {
        var value = LocalizationManager.GetTranslation(term);

        var fallbackAsset = LocalizationManager.GetTranslatedObject<TMP_FontAsset>(value);

        fallback[0] = fallbackAsset;
        asset.fallbackFontAssets = fallback;
    }

    private void LocalizationHelper_OnLanguageChanged(string obj)
    {
        UpdateFontAssets();
    }

    void UpdateFontAssets()
    {
        ApplyFallbackFontAsset("Asset/ChelaOne-Regular SDF", chelaFontAsset, chelaFallback);
        ApplyFallbackFontAsset("Asset/GermaniaOne-Regular SDF", germaniaFontAsset, germaniaFallback);
        ApplyFallbackFontAsset("Asset/Constantine SDF", constantineFontAsset, constantineFallback);
    }
}
