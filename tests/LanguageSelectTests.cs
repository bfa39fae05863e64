/*
 * Drives the language choice through the boot flow and the font setup of the localization library.
 * The first test builds the language-select scene from code, boots into it and clicks its buttons,
 * checking the current language, the saved settings and the move to the title scene. The second
 * gives the localization source a font term for each text font, then checks that the saved
 * language, and a later change, each set the matching fallback font on every font asset.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LanguageSelectTests
{
    [Fact]
    public void ChoosingALanguageAppliesItSavesItInTheSettingsAndGoesToTheTitle()
    {
        using var boot = new BootFixture();
        var buttons = new Dictionary<string, Button>();
        // The factory builds the scene's objects under an inactive root, so the view and scene
        // components already have their private fields set when the root is activated at the end.
        boot.SceneContent["LanguageSelect"] = () =>
        {
            var root = BootFixture.Child(null, "LanguageSelect");
            root.SetActive(false);
            var view = BootFixture.Child(root, "LanguageSelectView").AddComponent<LanguageSelectViewController>();
            var languageButtons = new List<LanguageSelectViewController.LanguageButton>();
            foreach (string language in new[] { "English", "Japanese", "Arabic" })
            {
                buttons[language] = BootFixture.Child(view.gameObject, language).AddComponent<Button>();
                languageButtons.Add(new LanguageSelectViewController.LanguageButton { button = buttons[language], language = language });
            }
            BootFixture.Set(view, "languageButtons", languageButtons);
            BootFixture.Wired(view);
            var scene = root.AddComponent<LanguageSelectScene>();
            BootFixture.Set(scene, "languageSelectViewController", view);
            // The title scene is where a choice leads, and the test later waits until it is shown.
            BootFixture.Set(scene, "titleSceneData", BootFixture.Scene("Title"));
            BootFixture.Set(scene, "transitionData", boot.Transition);
            root.SetActive(true);
        };
        boot.BootstrapObject(true, BootFixture.Scene("LanguageSelect")).SetActive(true);
        Assert.True(BootFixture.RunUntil(() => BootFixture.Shown("LanguageSelect")));
        Assert.Equal("English", I2.Loc.LocalizationManager.CurrentLanguage);

        // The player clicks Japanese.
        buttons["Japanese"].onClick.Invoke();

        Assert.Equal("Japanese", I2.Loc.LocalizationManager.CurrentLanguage);
        // Loading the settings again shows that the choice was stored, not only applied.
        Assert.Equal("Japanese", SavedSettings.Load().language);
        Assert.True(BootFixture.RunUntil(() => BootFixture.Shown("Title")));
        // Only the first choice counts: a later click changes nothing.
        buttons["Arabic"].onClick.Invoke();
        Assert.Equal("Japanese", I2.Loc.LocalizationManager.CurrentLanguage);
        Assert.Empty(BootFixture.Exceptions);
    }

    [Fact]
    public void SetLanguageAppliesTheSavedLanguageThenFollowsAChangeWithEachFontsFallback()
    {
        using var boot = new BootFixture();
        var japaneseFont = BootFixture.Asset<TMPro.TMP_FontAsset>("NotoSansJP SDF");
        var arabicFont = BootFixture.Asset<TMPro.TMP_FontAsset>("NotoSansArabic SDF");
        boot.Languages.Assets.AddRange(new Object[] { japaneseFont, arabicFont });
        // Each font term's second and third entries name the Japanese and Arabic assets added
        // above, so a language change swaps each font's fallback to that asset.
        foreach (string font in new[] { "Asset/ChelaOne-Regular SDF", "Asset/GermaniaOne-Regular SDF", "Asset/Constantine SDF" })
            boot.Languages.mTerms.Add(new I2.Loc.TermData { Term = font, Languages = new[] { "", "NotoSansJP SDF", "NotoSansArabic SDF" } });
        // The saved language is set before the component is enabled, and after one frame it is
        // already applied.
        Contexts.sharedInstance.framework.SetSavedSettings(new SavedSettings { language = "Japanese" });
        var go = BootFixture.Child(null, "SetLanguage");
        go.SetActive(false);
        var setLanguage = go.AddComponent<SetLanguage>();
        var fonts = new[] { "chelaFontAsset", "germaniaFontAsset", "constantineFontAsset" };
        foreach (string field in fonts)
            BootFixture.Set(setLanguage, field, BootFixture.Asset<TMPro.TMP_FontAsset>(field));
        go.SetActive(true);

        BootFixture.Frame();

        Assert.Equal("Japanese", I2.Loc.LocalizationManager.CurrentLanguage);
        foreach (string field in fonts)
            Assert.Same(japaneseFont, BootFixture.Get<TMPro.TMP_FontAsset>(setLanguage, field).fallbackFontAssets[0]);

        LocalizationHelper.SetLanguage("Arabic");

        Assert.True(LocalizationHelper.IsRightToLeft);
        foreach (string field in fonts)
            Assert.Same(arabicFont, BootFixture.Get<TMPro.TMP_FontAsset>(setLanguage, field).fallbackFontAssets[0]);
        Assert.Empty(BootFixture.Exceptions);
    }
}
